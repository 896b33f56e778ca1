/*
 * Follows one transfer group in one tresor, subscribing to the core's transfer events in the
 * constructor and unsubscribing in Dispose. Per-transfer states update TransferStates; a transfer
 * that reaches full progress with an error is also stored in TransferStateErrors. Group states
 * update GroupState. When the group is finished and removable, it is removed from the core once
 * and the semaphore is released. WaitTransferResultAsync first queries the current states, so a
 * group that finished before the events arrived is still handled. It then waits on the semaphore
 * and returns the group state together with the errors; the Light variants reduce this to one
 * error or a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.Services
{
    public sealed class TransferHandlerService : ITransferHandler, IDisposable
    {
        private readonly CoreBase core;
        private readonly TresorId tresorId;
        private readonly Id groupId;
        /// <summary>
        /// Ensures RemoveTransferGroupAsync is requested only once, even when several finished
        /// group events arrive.
        /// </summary>
        private bool isRemoved;
        private readonly Action<ProtoWrapper<TransferState>> progressAction;
        private readonly Action<ProtoWrapper<TransferGroupState>> groupProgressAction;

        public TransferGroupState GroupState { get; private set; } = new TransferGroupState();
        public Dictionary<Id2, TransferState> TransferStates { get; } = new Dictionary<Id2, TransferState>();
        public Dictionary<Id2, TransferState> TransferStateErrors { get; } = new Dictionary<Id2, TransferState>();
        /// <summary>
        /// Starts at 0 with a maximum of 1, so WaitTransferResultAsync blocks until the group
        /// handler releases it once.
        /// </summary>
        private readonly SemaphoreSlim semaphore = new SemaphoreSlim(0, 1);
        private bool isDisposing;
        private bool isDisposed;

        public TransferHandlerService(
            CoreBase coreBase,
            TresorId trId, Id id,
            Action<ProtoWrapper<TransferState>> progress = null,
            Action<ProtoWrapper<TransferGroupState>> groupProgress = null)
        {
            this.core = coreBase;
            isRemoved = false;

            this.tresorId = trId;
            this.groupId = id;
            this.progressAction = progress;
            this.groupProgressAction = groupProgress;

            core.TransferAddedEvent += TransferStateEventHandler;
            core.TransferStateEvent += TransferStateEventHandler;
            core.TransferGroupStateEvent += TransferGroupEventHandler;
        }

        /// <summary>
        /// Repeated calls do nothing. The handlers are detached before the semaphore is disposed,
        /// and the release path checks isDisposed.
        /// </summary>
        public void Dispose()
        {
            if (isDisposing || isDisposed)
            {
                return;
            }

            isDisposing = true;

            core.TransferGroupStateEvent -= TransferGroupEventHandler;
            core.TransferStateEvent -= TransferStateEventHandler;
            core.TransferAddedEvent -= TransferStateEventHandler;

            semaphore?.Dispose();
            isDisposed = true;
        }

        public async Task<Tuple<TransferGroupState, List<TransferState>>> WaitTransferResultAsync()
        {
            await core.GetTransferStatesAsync(tresorId, groupId);

            try
            {
                var states = await core.GetTransferStatesAsync(tresorId, groupId);
                HandleTransferStatesIfFinished(states);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer states", e);
            }
            
            try
            {
                // The fetched group state goes through the same handler as core events. An
                // InvalidOperationException is ignored without logging; other exceptions are
                // logged.
                var state = await core.GetTransferGroupStateAsync(groupId, tresorId);
                TransferGroupEventHandler(core, state);
            }
            catch (InvalidOperationException) { }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Error while getting transfer group state", e);
            }

            // This is released only after a finished group whose CanRemove is set has been
            // handled.
            await semaphore.WaitAsync();
            // The lock keeps the error snapshot from overlapping writes made by the event
            // handlers.
            lock (TransferStates)
            {
                return new Tuple<TransferGroupState, List<TransferState>>(GroupState, TransferStateErrors.Values.ToList());
            }
        }

        public async Task<Error> WaitTransferResultLightAsync()
        {
            var result = await WaitTransferResultAsync();
            return GetError(result);
        }

        public async Task<List<Error>> WaitTransferResultsLightAsync()
        {
            var result = await WaitTransferResultAsync();
            return GetErrors(result);
        }

        /// <summary>
        /// A null or empty list gives null. A first entry with no Error gives NoError.
        /// </summary>
        public Error GetFirstError(List<TransferState> errorList)
        {
            if (errorList != null && errorList.Any())
            {
                return errorList[0].Error ?? ErrorExtensions.NoError;
            }
            return null;
        }

        /// <summary>
        /// Only the first failed transfer is considered, and its error wins when set. Otherwise the
        /// group's error is returned, or NoError when the group or its error is null.
        /// </summary>
        public Error GetError(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            if (errorTuple.Item2 != null && errorTuple.Item2.Any())
            {
                if (errorTuple.Item2[0].Error != null)
                {
                    return errorTuple.Item2[0].Error;
                }
            }

            return errorTuple.Item1?.Error ?? ErrorExtensions.NoError;
        }

        private static List<Error> GetErrors(Tuple<TransferGroupState, List<TransferState>> errorTuple)
        {
            // Every transfer error that IsError reports is collected. If there are none, the
            // result is a single entry: the group error or NoError, so the list is never empty.
            if (errorTuple.Item2 != null && errorTuple.Item2.Any(x => x.Error.IsError()))
            {
                return errorTuple.Item2.Where(x => x.Error.IsError()).Select(x => x.Error).ToList();
            }
            return new List<Error>
                { errorTuple.Item1?.Error ?? ErrorExtensions.NoError };
        }

        /// <summary>
        /// Returns true only for this group once it is finished and removable. GroupState is stored
        /// even when CanRemove is false.
        /// </summary>
        private async Task<bool> HandleGroupStateIfFinishedAsync(ProtoWrapper<TransferGroupState> state)
        {
            if (!state.Id.Equals(groupId) || state.Proto.State != TransferGroupState.Types.State.Finished)
            {
                return false;
            }

            GroupState = state.Proto;

            if (!state.Proto.CanRemove)
            {
                return false;
            }

            if (isRemoved)
            {
                return true;
            }

            isRemoved = true;

            // Failures during removal are passed to ErrorHandlerUtils, and true is still returned,
            // so the waiter is released.
            await ErrorHandlerUtils.HandleExceptionsAsync(
                async () => { await core.RemoveTransferGroupAsync(groupId);});
            return true;
        }

        private async Task TransferGroupEventHandlerAsync(ProtoWrapper<TransferGroupState> protoTransferGroupState)
        {
            groupProgressAction?.Invoke(protoTransferGroupState);

            if (!await HandleGroupStateIfFinishedAsync(protoTransferGroupState))
            {
                return;
            }

            // If the semaphore is already released, a second release would go past its maximum of
            // 1.
            if (semaphore.CurrentCount >= 1)
            {
                return; 
            }

            // SemaphoreFullException is named here, which covers two handlers passing the count
            // check at the same time.
            ErrorHandlerUtils.HandleExceptions(() => {
                if (!isDisposed)
                {
                    semaphore.Release(); 
                }
            }, typeof(SemaphoreFullException));
        }

        private void TransferGroupEventHandler(CoreBase coreBase, ProtoWrapper<TransferGroupState> protoTransferGroupState)
        {
            // The core's event is synchronous, so the async handling is started without awaiting
            // it.
            TaskUtilities.FireAndForgetQuietAsync(TransferGroupEventHandlerAsync(protoTransferGroupState));
        }

        private void HandleTransferStatesIfFinished(List<ProtoWrapper<TransferState>> states)
        {
            foreach (var state in states.Where(state => state.Id.Equals(groupId)))
            {
                // The events come from several threads; TransferStates' lock also guards
                // TransferStateErrors.
                lock (TransferStates)
                {
                    TransferStates[state.Id2] = state.Proto;
                }
                progressAction?.Invoke(state);

                // An unfinished transfer is recorded and reported as progress, but not yet checked
                // for an error.
                if (state.Proto.Progress < 1.0)
                {
                    continue;
                }

                // A null Error or error code counts as NoError, so that transfer is not added to
                // the errors.
                if ((state.Proto?.Error?.Code ?? Error.Types.ErrorCode.NoError) == Error.Types.ErrorCode.NoError)
                {
                    continue;
                }

                lock (TransferStates)
                {
                    TransferStateErrors[state.Id2] = state.Proto;
                }
            }
        }

        private void TransferStateEventHandler(CoreBase coreBase, ProtoWrapper<TransferState> state)
        {
            if (!state.Id.Equals(groupId))
            {
                return;
            }

            // A single event is wrapped in a list so it takes the same path as the polled states.
            ErrorHandlerUtils.HandleExceptions(() => HandleTransferStatesIfFinished(new List<ProtoWrapper<TransferState>>() { state }));
        }
    }
}
