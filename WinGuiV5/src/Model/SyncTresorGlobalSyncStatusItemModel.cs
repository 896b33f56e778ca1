/*
 * Follows one tresor's sync transfer group and mirrors it into a view model: files being synced,
 * distinct error codes, and tresor-level sync state. Per-transfer added, changed and removed
 * events each start an async handler without awaiting it. A changed transfer either records its
 * error and drops the file from the syncing set, or adds or updates the file. A tresor state
 * subscription made in the constructor is removed again in Dispose.
 */
using System;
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
    internal class SyncTresorGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {

        private SyncTresorGlobalSyncStatusItemViewModel Vm { get; set; }
        public bool IsFinished { get; set; }

        /// <summary>
        /// Keyed by transfer Id2; an entry leaves this map at once on removal, while its view model
        /// may stay on screen up to two seconds longer.
        /// </summary>
        public Dictionary<Id2, SyncFileItemViewModel> SyncingFiles { get; set; } = new Dictionary<Id2, SyncFileItemViewModel>();

        /// <summary>
        /// Holds at most one entry per Id2, keeping the first error code seen, so the view can drop
        /// a code only when its last transfer disappears.
        /// </summary>
        List<KeyValuePair<Id2, Error.Types.ErrorCode>> ErrorCodes { get; } = new List<KeyValuePair<Id2, Error.Types.ErrorCode>>();
        public SyncTresorGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor,
            ISyncStatusUpdater ssu) : base(transferGroup.TresorId, transferGroup.Id, ssu)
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
            }, DispatcherPriority.ApplicationIdle);
        }

        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            // Runs on the GUI dispatcher at idle priority and drops this item from the status list
            // by its id.
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupRemovedEventAsync());;
        }

        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            AddNewSyncingFile(arg);
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate Id2, so an Added event for a transfer already
        /// tracked fails here.
        /// </summary>
        private void AddNewSyncingFile(ProtoWrapper<TransferState> arg)
        {
            var item = new SyncFileItemViewModel(arg.Proto);
            SyncingFiles.Add(arg.Id2, item);
            Vm.SyncingFiles.Add(item);
            // Keeps the visible list short: once it holds three or more files, the first one close
            // to finish is removed, which may be the one just added.
            if (Vm.SyncingFiles.Count > 2)
            {
                int index = -1;
                for (var i = 0; i < Vm.SyncingFiles.Count; i++)
                {
                    if (Vm.SyncingFiles[i].IsCloseToFinish)
                    {
                        index = i;
                        break;
                    }
                }

                if (index >= 0)
                {
                    Vm.SyncingFiles.RemoveAt(index);
                }
            }

            // Passing the new state through the changed handler finds the file already tracked, so
            // it updates the entry and refreshes the host filter.
            HandleChangedEvent(arg);
        }

        /// <summary>
        /// Vm.Errors stays a set of distinct codes, while ErrorCodes records which transfer raised
        /// which code.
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
            // A failing transfer stops counting as syncing: its code is recorded and its file is
            // removed at once, with no delay.
            if (arg.Proto.Error != null && ExtensionMethods.IsError(arg.Proto.Error))
            {
                AddNewErrorItem(arg.Id2, arg.Proto.Error.Code);
                if (SyncingFiles.ContainsKey(arg.Id2))
                {
                    await RemoveSyncingFileAsync(arg.Id2, false);
                }
            }
            else
            {
                if (!SyncingFiles.ContainsKey(arg.Id2))
                {
                    AddNewSyncingFile(arg);
                }
                else
                {
                    SyncingFiles[arg.Id2].UpdateState(arg.Proto);
                }
            }

            HostVm.UpdateFilter(false);
        }

        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleChangedEventAsync(arg));
        }

        /// <summary>
        /// Any exception, such as a missing key, is swallowed, so a second removal of the same Id2
        /// does nothing.
        /// </summary>
        private async Task RemoveSyncingFileAsync(Id2 arg, bool isDelayed)
        {
            try
            {
                var item = SyncingFiles[arg];
                SyncingFiles.Remove(arg);

                // A delayed removal leaves a finished file visible for two seconds before it
                // leaves the view list.
                if (isDelayed)
                {
                    await Task.Delay(2000);
                }

                Vm.SyncingFiles.Remove(item);
            }
            catch
            {
                // ignored
            }
        }

        private async Task HandleRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            var error = ErrorCodes.FirstOrDefault(x => x.Key.Equals(arg.Id2));
            // FirstOrDefault returns the default pair when no error was recorded for this Id2, so
            // equality with default means no error.
            var wasError = !error.Equals(default(KeyValuePair<Id2, Error.Types.ErrorCode>));
            if (SyncingFiles.ContainsKey(arg.Id2))
            {
                // Successful transfers are removed with the delay; failed ones are removed at
                // once.
                await RemoveSyncingFileAsync(arg.Id2, !wasError);
            }

            if (!wasError)
            {
                return;
            }

            // For example, if transfers A and B both failed with code X, removing A leaves X shown
            // (count 2), and removing B then clears it (count 1).
            if (ErrorCodes.Count(x => x.Value == error.Value) == 1)
            {
                Vm.Errors.Remove(error.Value);
            }

            ErrorCodes.Remove(error);
            HostVm.UpdateFilter(false);
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleRemovedEventAsync(arg));
        }

        private async Task HandleTresorStateEventAsync(ProtoWrapper<TresorState> arg)
        {
            // Every tresor's state event reaches this handler, so events for other tresors are
            // ignored.
            if (!arg.TresorId.Equals(TresorId))
            {
                return;
            }

            await RunOnGuiAsync(() =>
            {
                // Without a sync error, the default error code is stored, which clears any earlier
                // tresor-level error.
                Vm.TresorLevelError = ExtensionMethods.IsError(arg.Proto.SyncError) ? arg.Proto.SyncError.Code : default(Error.Types.ErrorCode);
                Vm.Tresor = arg.Proto;
            }, DispatcherPriority.ApplicationIdle);
            // Called after the GUI update has finished, so the host's global state reflects the
            // new tresor state.
            HostVm.UpdateCurrentGlobalSyncState();
        }

        private void TheCore_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTresorStateEventAsync(arg));
        }

        public override void Dispose()
        {
            // Unsubscribing before base disposal stops further tresor events from reaching this
            // item.
            TheCore.TresorStateEvent -= TheCore_TresorStateEvent;
            base.Dispose();
        }
    }
}
