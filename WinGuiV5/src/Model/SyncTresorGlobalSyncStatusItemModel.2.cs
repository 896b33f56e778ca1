/*
 * Tracks the background sync of one tresor for the global sync status view. Core transfer events
 * arrive through the base class and go to fire-and-forget async handlers. These keep SyncingFiles,
 * which maps each transfer id to its file view model, in step with ErrorCodes, which holds the
 * first error code for each failed transfer. The view model shows a trimmed set of files plus one
 * entry per distinct error code. A TresorStateEvent subscription, made in the constructor and
 * removed in Dispose, updates the tresor-level error.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{

    /// <summary>
    /// This is the model for the syncing of files from a tresor in the background.
    /// </summary>
    internal class SyncTresorGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {
        private SyncTresorGlobalSyncStatusItemViewModel Vm { get; set; }

        public bool IsFinished { get; set; }

        public Dictionary<Id2, SyncFileItemViewModel> SyncingFiles { get; set; } = new Dictionary<Id2, SyncFileItemViewModel>();

        /// <summary>
        /// Holds at most one entry per id, while several ids may share the same code.
        /// </summary>
        private List<KeyValuePair<Id2, Error.Types.ErrorCode>> ErrorCodes { get; } = new List<KeyValuePair<Id2, Error.Types.ErrorCode>>();

        /// <summary>
        /// Subscribes to the core event right away, so Dispose must run to unsubscribe.
        /// </summary>
        public SyncTresorGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu) : base(transferGroup.TresorId, transferGroup.Id, ssu, true)
        {
            TheCore.TresorStateEvent += TheCore_TresorStateEvent;
            Vm = new SyncTresorGlobalSyncStatusItemViewModel(transferGroup.TresorId, tresor, HostVm);
        }

        public override IGlobalSyncStatusItemViewModel GetViewModel()
        {
            return Vm;
        }

        protected override void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg)
        {
        }

        private async Task HandleTransferGroupRemovedEventAsync()
        {
            await RunOnGuiAsync(() =>
            {
                SyncStatusUpdater.RemoveGlobalSyncStatusItem(GetId(), true);
            });
        }

        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupRemovedEventAsync());
        }

        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            AddNewSyncingFile(arg);
        }

        /// <summary>
        /// The id must not already be a key, since Dictionary.Add throws on a duplicate.
        /// </summary>
        private void AddNewSyncingFile(ProtoWrapper<TransferState> arg)
        {
            var x = new SyncFileItemViewModel(arg.Proto);
            SyncingFiles.Add(arg.Id2, x);
            Vm.SyncingFiles.Add(x);
            // With more than two files shown, the first one close to finishing is dropped from the
            // view only and stays in SyncingFiles. For example, with three shown and only the
            // second close to finishing, index 1 goes and two remain; if none is close, all three
            // stay.
            if (Vm.SyncingFiles.Count > 2) //build in logic to show only 2 of them...
            {
                var targetToKill = -1;
                for (int i = 0; i < Vm.SyncingFiles.Count; i++) //a nice loop to show the most iportant ones
                {
                    if (Vm.SyncingFiles[i].IsCloseToFinish)
                    {
                        targetToKill = i;
                        break;
                    }
                }
                if (targetToKill >= 0)
                {
                    Vm.SyncingFiles.RemoveAt(targetToKill);
                }
            }

            // The id is now a key, so the changed handler takes its update path for the new file.
            HandleChangedEvent(arg);
        }

        /// <summary>
        /// Each code appears once in the view, and each id keeps the first code recorded for it.
        /// </summary>
        private void AddNewErrorItem(Id2 id, Error.Types.ErrorCode code)
        {
            if (!Vm.Errors.Contains(code))
            {
                Vm.Errors.Add(code);
            }

            if (!ErrorCodes.Any(x => x.Key == id))
            {
                ErrorCodes.Add(new KeyValuePair<Id2, Error.Types.ErrorCode>(id, code));
            }
        }

        private async Task HandleChangedEventAsync(ProtoWrapper<TransferState> arg)
        {
            // A failed transfer leaves the syncing list at once, without the delay, and is then
            // shown only through its error code.
            if (arg.Proto.Error?.IsError() == true)
            {
                AddNewErrorItem(arg.Id2, arg.Proto.Error.Code);
                if (SyncingFiles.ContainsKey(arg.Id2))
                {
                    await RemoveSyncingFileAsync(arg.Id2, false);
                }
            }
            else if (!SyncingFiles.ContainsKey(arg.Id2))
            {
                AddNewSyncingFile(arg);
            }
            else
            {
                SyncingFiles[arg.Id2].UpdateState(arg.Proto);
            }
            HostVm.UpdateFilter();
        }

        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleChangedEventAsync(arg));
        }

        /// <summary>
        /// Removes the entry from the dictionary at once and from the view after an optional 2 s
        /// delay, so a finished file stays visible briefly. A missing id throws
        /// KeyNotFoundException, which the catch absorbs.
        /// </summary>
        private async Task RemoveSyncingFileAsync(Id2 arg, bool isDelayed)
        {
            try
            {
                var removedSyncingFileViewModel = SyncingFiles[arg];
                SyncingFiles.Remove(arg);
                if (isDelayed)
                {
                    await Task.Delay(2000);
                }
                Vm.SyncingFiles.Remove(removedSyncingFileViewModel);
            }
            catch
            {
                // NOP WHEN COLLISION
            }
        }

        private async Task HandleRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            var error = ErrorCodes.FirstOrDefault(x => x.Key.Equals(arg.Id2));
            // FirstOrDefault returns a default pair when nothing matches, so a result equal to the
            // default means no error was recorded for this transfer.
            var wasError = !error.Equals(default(KeyValuePair<Id2, Error.Types.ErrorCode>));

            if (SyncingFiles.ContainsKey(arg.Id2))
            {
                // Successful transfers stay visible for 2 s; transfers with an error go at once.
                await RemoveSyncingFileAsync(arg.Id2, !wasError);
            }

            if (!wasError)
            {
                return;
            }

            // A code leaves the view only with its last transfer. For two files sharing a code,
            // the first removal counts 2 and keeps the code, and the second counts 1 and removes
            // it.
            if (ErrorCodes.Count(x => x.Value == error.Value) == 1)
            {
                Vm.Errors.Remove(error.Value);
            }

            ErrorCodes.Remove(error);
            HostVm.UpdateFilter();
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleRemovedEventAsync(arg));
        }

        private async Task HandleTresorStateEventAsync(ProtoWrapper<TresorState> arg)
        {
            // The event fires for every tresor; only this item's tresor is handled.
            if (!arg.TresorId.Equals(TresorId))
            {
                return;
            }

            await RunOnGuiAsync(() =>
            {
                // Having no sync error maps to Ok, which clears any earlier tresor-level error.
                Vm.TresorLevelError = arg.Proto.SyncError.IsError() ? arg.Proto.SyncError.Code : Error.Types.ErrorCode.Ok;
                Vm.Tresor = arg.Proto;
            });

            HostVm.UpdateCurrentGlobalSyncState();

        }

        private void TheCore_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTresorStateEventAsync(arg));
        }

        public override void Dispose()
        {
            // Unsubscribing before the base cleanup stops new tresor events from reaching this
            // item.
            TheCore.TresorStateEvent -= TheCore_TresorStateEvent;
            base.Dispose();
        }
    }
}
