using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Waits on core events until a transfer group is reported finished, then collects the group's
    /// final state and the states of its finished transfers.
    /// </summary>
    public class TransferService : ITransferService
    {
        private readonly ICoreService _coreService;

        public TransferService(ICoreService coreService)
        {
            _coreService = coreService;
        }

        /// <summary>
        /// Completes only once the group is Completed and CanRemove is set; there is no timeout or
        /// cancellation. With returnTransferStates false, only finished transfers with a non-zero
        /// error code are collected.
        /// </summary>
        public async Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null, bool returnTransferStates = false)
        {
            // Returns transfer group state and list of transfer states where we have error or finished transaction.
            // Its up to the caller to do the error check. groupState is supposed to be "TransferGroupState.Types.State.Completed" aka 1.
            
            var groupState = new TransferGroupState();
            // Keyed by Id2, so repeated events for the same transfer overwrite each other and the
            // last finished state wins.
            var transferStates = new Dictionary<Id2, TransferState>();
            // Starts at 0 with a maximum of 1, so the single wait below ends on the first release.
            var theSem = new SemaphoreSlim(0, 1);

            // Guards the removal call so that several Completed events for the group trigger it
            // only once.
            bool isRemoved = false;

            // Not thread-safe, assumed to be handled in a thread-safe context.
            Func<ProtoWrapper<TransferGroupState>, Task<bool>> handleGroupStateIfFinished = async (state) =>
            {
                if (!state.Id.Equals(groupId))
                {
                    return false;
                }

                if (state.Proto.State != TransferGroupState.Types.State.Completed) // group transfer still in progress, not ready yet
                {
                    return false;
                }

                // Kept even when the group can't be removed yet, so the caller gets the latest
                // completed state.
                groupState = state.Proto;

                if (!state.Proto.CanRemove)
                {
                    return false;
                }

                if (isRemoved)
                {
                    return true;
                }

                isRemoved = true;

                // Removal failures are ignored; the wait still ends and the result is returned.
                try
                {
                    await _coreService.Core.RemoveTransferGroupAsync(groupId);
                }
                catch { }              

                return true;
            };

            Action<List<ProtoWrapper<TransferState>>> handleTransferStatesIfFinished = states =>
            {
                foreach (var state in states)
                {
                    if (!state.Id.Equals(groupId))
                    {
                        continue;
                    }

                    progressAct?.Invoke(state);

                    if (state.Proto.Progress < 1.0) // transfer still in progress, not ready yet
                    {
                        continue;
                    }

                    if (!returnTransferStates) // these states are coming only for errors handling purposes
                    {
                        // A missing Proto or Error counts as code 0, so it is treated as a
                        // success.
                        if ((state.Proto?.Error?.Code).GetValueOrDefault() == 0) // so skipping the successful ones
                        {
                            continue;
                        }
                    }

                    lock (transferStates)
                    {
                        transferStates[state.Id2] = state.Proto;
                    }
                }
            };

            // Is called from unknown threads, so the events should be synchronized with a semaphore.
            CoreEventDelegate<TransferGroupState> transferGroupEventHandler = async (coreBase, protoTransferGroupState) =>
            {
                groupProgressAct?.Invoke(protoTransferGroupState);

                if (!await handleGroupStateIfFinished(protoTransferGroupState))
                {
                    return;
                }

                // using theSem, it will say when we can return a result. There are many ways to generate such an event from multiple threads, so need synchronization.

                if (theSem.CurrentCount >= 1)
                {
                    return;
                }

                try
                {
                    theSem.Release();
                }
                catch (SemaphoreFullException)
                {

                }
            };

            // Is called from unknown threads, so the events should be synchronized with a semaphore.
            CoreEventDelegate<TransferState> transferStateEventHandler = (core, state) =>
            {
                if (!state.Id.Equals(groupId))
                {
                    return;
                }

                handleTransferStatesIfFinished(new List<ProtoWrapper<TransferState>>() { state });
            };

            // Handlers are attached before the current state is read, so no event is lost between
            // reading and subscribing.
            _coreService.Core.TransferAddedEvent += transferStateEventHandler;
            _coreService.Core.TransferStateEvent += transferStateEventHandler;

            _coreService.Core.TransferGroupStateEvent += transferGroupEventHandler;

            await _coreService.Core.GetTransferStatesAsync(tresorId, groupId, default(Id2), CancellationToken.None);

            var sem = theSem.WaitAsync();

            try
            {
                // Picks up transfers that finished before the handlers were attached.
                var ts = await _coreService.Core.GetTransferStatesAsync(tresorId, groupId, default(Id2), CancellationToken.None);

                handleTransferStatesIfFinished(ts);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer states", ex);
            }

            try
            {
                // Feeds the current group state through the same handler, so a group that already
                // completed still releases the semaphore. An InvalidOperationException leaves the
                // wait to the events.
                var groupTs = await _coreService.Core.GetTransferGroupStateAsync(groupId, tresorId);

                transferGroupEventHandler(_coreService.Core, groupTs);
            }
            catch (InvalidOperationException)
            {
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer group state", ex);
            }

            await sem;

            // Detaches the handlers so later core events no longer reach this call's closures.
            _coreService.Core.TransferGroupStateEvent -= transferGroupEventHandler;

            _coreService.Core.TransferStateEvent -= transferStateEventHandler;
            _coreService.Core.TransferAddedEvent -= transferStateEventHandler;

            List<TransferState> finishedStates;
            lock (transferStates)
            {
                finishedStates = transferStates.Values.ToList();
            }

            return new Tuple<TransferGroupState, List<TransferState>>(groupState, finishedStates);
        }

        /// <summary>
        /// Reduces the result to one Error, taken only from failed transfers.
        /// </summary>
        public async Task<Error> WaitTransferResultSlimAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            var errorTuple = await WaitTransferResultAsync(tresorId, groupId, progressAct, groupProgressAct);

            return GetError(errorTuple);
        }

        public async Task<Dictionary<string, Error>> WaitTransferResultsSlimAsync(TresorId tresorId, Id groupId, Action<ProtoWrapper<TransferState>> progressAct = null, Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            var errorTuple = await WaitTransferResultAsync(tresorId, groupId, progressAct, groupProgressAct);
            
            return GetErrors(errorTuple);
        }
        
        public Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            return errorTuple.GetOneError();
        }

        /// <summary>
        /// The errors of the failed transfers by their relative path; with no failed transfer, the
        /// group's error (or NoError) under an empty path.
        /// </summary>
        public Dictionary<string, Error> GetErrors(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            var errors = new Dictionary<string, Error>();
            if (errorTuple.Item2?.Any(x => x.Error.IsError()) ?? false)
            {
                foreach (var transfer in errorTuple.Item2.Where(x => x.Error.IsError()))
                {
                    errors[transfer.RelPath] = transfer.Error;
                }
            }
            else
            {
                errors[string.Empty] = errorTuple.GetOneError();
            }
            return errors;
        }
    }
}
