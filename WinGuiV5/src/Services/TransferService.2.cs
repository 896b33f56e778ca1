/*
 * Waits for a transfer group of a tresor to finish and collects the transfers that ended with an
 * error. WaitTransferResultAsync subscribes to the core's transfer and group events first, then
 * queries the current transfer states and group state once and runs the results through the same
 * handlers the events use. A one-slot semaphore is released when the group reports Finished and
 * can be removed, and the group is then removed once. After that the events are unsubscribed and
 * the collected states are returned. The slim variants wait the same way and reduce the result to
 * one error or a list of errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf.Collections;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Services
{
    public class TransferService : ITransferService
    {
        private readonly ICoreService _coreService;

        public TransferService(ICoreService coreService) { _coreService = coreService; }

        public async Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync(
            TresorId tresorId,
            Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            // Holds the group state that ends the wait; the group handler sets it before the
            // semaphore is released.
            TransferGroupState groupState = new TransferGroupState();
            // Keyed by Id2, so a later report for the same transfer overwrites the earlier one;
            // event threads share it under a lock on the dictionary itself.
            var transferStates = new Dictionary<Id2, TransferState>();
            // Starts at zero with a maximum of one, so it works as a one-shot signal that the
            // group has finished.
            var theSem = new SemaphoreSlim(0, 1);
            // Set before the removal call, so later Finished reports return true without removing
            // the group again.
            bool isRemoved = false;

            Func<ProtoWrapper<TransferGroupState>, Task<bool>> handleGroupStateIfFinished = async (state) =>
            {
                if (!state.Id.Equals(groupId))
                {
                    return false;
                }

                // Any state other than Finished, including plain progress updates, keeps the wait
                // running.
                if (state.Proto.State != TransferGroupState.Types.State.Finished)
                {
                    return false;
                }

                groupState = state.Proto;

                // A finished group that cannot yet be removed is recorded but does not end the
                // wait; a later report with CanRemove set does.
                if (!state.Proto.CanRemove)
                {
                    return false;
                }

                if (isRemoved) return true;

                isRemoved = true;

                try
                {
                    // A failed removal is swallowed and still returns true, so the wait ends
                    // anyway.
                    await _coreService.Core.RemoveTransferGroupAsync(groupId);
                }
                catch
                {
                    // could not remove group
                }

                return true;
            };

            // Every state whose Id matches goes to the progress callback, but only states with
            // progress of at least 1.0 and an error code other than NoError are kept; a missing
            // error counts as NoError.
            Action<List<ProtoWrapper<TransferState>>> handleTransferStatesIfFinished = (states) =>
            {
                foreach (var state in states)
                {
                    if (!state.Id.Equals(groupId))
                    {
                        continue;
                    }

                    progressAct?.Invoke(state);

                    if (state.Proto.Progress < 1.0 || (state.Proto?.Error?.Code ?? Error.Types.ErrorCode.NoError) == Error.Types.ErrorCode.NoError)
                    {
                        continue;
                    }

                    // The events come from several threads, so writes to the dictionary are
                    // serialised.
                    lock (transferStates)
                    {
                        transferStates[state.Id2] = state.Proto;
                    }
                }
            };

            var transferGroupEventHandler = new CoreEventDelegate<TransferGroupState>(async (coreBase, protoTransferGroupState) =>
            {
                groupProgressAct?.Invoke(protoTransferGroupState);

                if (!await handleGroupStateIfFinished(protoTransferGroupState))
                {
                    return;
                }

                // Skips a second release when the signal is already set; the catch handles two
                // handlers that both pass this check.
                if (theSem.CurrentCount >= 1) return;
                
                try
                {
                    theSem.Release();
                }
                catch (SemaphoreFullException)
                {
                }
            });

            // Serves both the added and the state-change events, and wraps the single state in a
            // list so the shared handler can be reused.
            var transferStateEventHandler = new CoreEventDelegate<TransferState>((core, state) =>
            {
                if (!state.Id.Equals(groupId))
                {
                    return;
                }

                handleTransferStatesIfFinished(new List<ProtoWrapper<TransferState>> { state });
            });

            // Subscribing before the queries below means an update that arrives between a query
            // and the subscription is not lost.
            _coreService.Core.TransferAddedEvent += transferStateEventHandler;
            _coreService.Core.TransferStateEvent += transferStateEventHandler;
            _coreService.Core.TransferGroupStateEvent += transferGroupEventHandler;

            await _coreService.Core.GetTransferStatesAsync(tresorId, groupId);

            // The semaphore keeps its count, so a release that happens during the queries below
            // still completes this wait.
            var awaiter = theSem.WaitAsync();

            try
            {
                handleTransferStatesIfFinished(await _coreService.Core.GetTransferStatesAsync(tresorId, groupId));
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer states", e);
            }

            try
            {
                var state = await _coreService.Core.GetTransferGroupStateAsync(groupId, tresorId, CancellationToken.None);
                // Runs the fetched group state through the event handler, so a group that finished
                // before the subscription still releases the wait.
                transferGroupEventHandler(_coreService.Core, state);
            }
            catch (InvalidOperationException)
            {
                // No group, no problem
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer group state", e);
            }

            // Completes only after a Finished group state with CanRemove set has been handled.
            await awaiter;

            _coreService.Core.TransferGroupStateEvent -= transferGroupEventHandler;
            _coreService.Core.TransferStateEvent -= transferStateEventHandler;
            _coreService.Core.TransferAddedEvent -= transferStateEventHandler;

            List<TransferState> finishedStates;
            // Copied under the lock because event handlers may still be running on other threads.
            lock (transferStates)
            {
                finishedStates = transferStates.Values.ToList();
            }

            return new Tuple<TransferGroupState, List<TransferState>>(groupState, finishedStates);
        }

        /// <summary>
        /// Waits like WaitTransferResultAsync, then reduces the outcome to a single error through
        /// GetError.
        /// </summary>
        public async Task<Error> WaitTransferResultSlimAsync(TresorId tresorId, Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            var tuple = await WaitTransferResultAsync(tresorId, groupId, progressAct, groupProgressAct);

            return GetError(tuple);
        }
        public async Task<List<Error>> WaitTransferResultsSlimAsync(TresorId tresorId, Id groupId,
            Action<ProtoWrapper<TransferState>> progressAct = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgressAct = null)
        {
            var tuple = await WaitTransferResultAsync(tresorId, groupId, progressAct, groupProgressAct);

            return GetErrors(tuple);
        }

        /// <summary>
        /// GetError and GetErrors pass the result tuple to the extension methods GetOneError and
        /// GetAllErrors.
        /// </summary>
        public Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            return errorTuple.GetOneError();
        }

        public List<Error> GetErrors(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            return errorTuple.GetAllErrors();
        }
    }
}
