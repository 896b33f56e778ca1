/*
 * Tracks a transfer group that is not a download or upload, such as remove, restore, empty trash,
 * delete, move or copy, for the footer status bar. The constructor takes the item count, parent
 * folder name and first item name from the group's request and builds the view model. Only group
 * state events change the display: the item ratio is scaled so the bar never moves backwards, and
 * an error or completion fills it. Per-transfer added events are used only to look up whether an
 * item is a directory, and changed or removed events are ignored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    internal class AdhocSimpleTresorGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {
        #region Properties

        internal TransferGroupState.Types.Type Type { get; }

        private AdhocSimpleTresorGlobalSyncStatusItemViewModel Vm { get; }

        #endregion

        #region Constructors and destructors

        public AdhocSimpleTresorGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu)
            : base(transferGroup.TresorId, transferGroup.Id, ssu, subscribe: true)
        {
            string parentName = "";
            string name = "";
            int itemCountToTransfer = 1;
            bool allItemOneLevelUp = false;

            // Download and upload types throw; types not listed keep the empty defaults and a
            // count of one.
            switch (transferGroup.GetTransferType())
            {
                case TransferGroupState.Types.Type.DownloadFileQuery:
                case TransferGroupState.Types.Type.DownloadItemsQuery:
                case TransferGroupState.Types.Type.UploadQuery:
                    throw new InvalidOperationException("Simple adhoc model is no good for download/upload");

                case TransferGroupState.Types.Type.RemoveQuery:
                    parentName = transferGroup.Proto.RemoveQuery.DirPath.GetFileName();
                    itemCountToTransfer = transferGroup.Proto.RemoveQuery.Child.Count();
                    name = transferGroup.Proto.RemoveQuery.Child.FirstOrDefault().GetFileName();
                    break;

                case TransferGroupState.Types.Type.RestoreQuery:
                    parentName = transferGroup.Proto.RestoreQuery.DirPath.GetFileName();
                    itemCountToTransfer = transferGroup.Proto.RestoreQuery.Child.Count();
                    name = transferGroup.Proto.RestoreQuery.Child.FirstOrDefault().GetFileName();
                    break;

                case TransferGroupState.Types.Type.EmptyTrashQuery:
                    parentName = "";
                    itemCountToTransfer = 1;
                    break;

                case TransferGroupState.Types.Type.DeleteQuery:
                    parentName = "";
                    itemCountToTransfer = transferGroup.Proto.DeleteQuery.Child.Count();
                    name = transferGroup.Proto.DeleteQuery.Child.FirstOrDefault().GetFileName();
                    break;

                case TransferGroupState.Types.Type.MoveQuery:
                    // allItemOneLevelUp is true when the source and target folders are the same
                    // relative path; it is passed to the view model unchanged.
                    allItemOneLevelUp = transferGroup.Proto.MoveQuery.SourceDirectoryRelPath.Equals(transferGroup.Proto.MoveQuery.TargetDirectoryRelPath);
                    parentName = transferGroup.Proto.MoveQuery.TargetDirectoryRelPath.GetFileName();
                    itemCountToTransfer = transferGroup.Proto.MoveQuery.ItemToMove.Count;
                    name = (transferGroup.Proto.MoveQuery.ItemToMove.FirstOrDefault()?.TargetName).GetFileName();
                    break;

                case TransferGroupState.Types.Type.CopyQuery:
                    parentName = transferGroup.Proto.CopyQuery.TargetDirectoryRelPath.GetFileName();
                    itemCountToTransfer = transferGroup.Proto.CopyQuery.ItemToCopy.Count;
                    name = (transferGroup.Proto.CopyQuery.ItemToCopy.FirstOrDefault()?.TargetName).GetFileName();
                    break;
            }
            Vm = new AdhocSimpleTresorGlobalSyncStatusItemViewModel(HostVm, transferGroup.Id, transferGroup.GetTransferType(), itemCountToTransfer,
                allItemOneLevelUp, tresor.Name, parentName, name);
            Type = transferGroup.GetTransferType();
        }

        #endregion

        public override IGlobalSyncStatusItemViewModel GetViewModel() => Vm;

        /// <summary>
        /// Skips groups with no items or with every item done; completion is handled by the
        /// caller's Completed branch, which sets FinishedCount to TotalCount.
        /// </summary>
        void CalculateProgress(ProtoWrapper<TransferGroupState> arg)
        {
            if (arg.Proto.AllItems == 0 || arg.Proto.AllItems == arg.Proto.CompletedItems)
                return;
            Vm.FinishedCount = (int)arg.Proto.CompletedItems;

            // The ratio fills the remaining range from bas, spread over mult. Starting with bas 0
            // and mult 1, 2 of 10 gives 0.2 and maxProgress becomes 0.2. If the next event reports
            // 2 of 20, giving 0.1, that is below the maximum, so bas becomes 0.2, mult 0.8 and
            // progress 0.2 + 0.1 × 0.8 = 0.28. A later 3 of 20 gives 0.32, so the bar never goes
            // back.
            var progress = bas + (arg.Proto.CompletedItems / (double)arg.Proto.AllItems) * (mult);
            if (progress < maxProgress)
            {
                bas = maxProgress;
                mult = 1 - bas;
                progress = bas + (arg.Proto.CompletedItems / (double)arg.Proto.AllItems) * mult;
            }
            Vm.Progress = progress;
            if (maxProgress < progress)
                maxProgress = progress;
        }

        protected override void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg)
        {
            CalculateProgress(arg);

            // An error takes precedence over completion; both fill the bar, and only completion
            // also sets the finished count to the total.
            if (arg.Proto.Error.IsError())
            {
                Vm.ErrorCode = arg.Proto.Error.Code;
                Vm.Progress = 1;
            }
            else if (arg.Proto.State == TransferGroupState.Types.State.Completed)
            {
                Vm.Progress = 1;
                Vm.FinishedCount = Vm.TotalCount;
            }
            HostVm.UpdateFilter(false);
        }

        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            Vm.Progress = 1;
            RunOnGuiAsync(() => { SyncStatusUpdater.RemoveGlobalSyncStatusItem(GetId(), true); }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// The directory lookup runs on the thread pool and its failures are ignored; each added
        /// transfer starts its own lookup, and whichever finishes last sets IsDirectoryIfOneItem.
        /// </summary>
        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            Task.Run(async () =>
            {
                try
                {
                    var fi = await ZenlavoModelBase.TheCore.GetRelPathInfoAsync(arg.TresorId, arg.Proto.RelPath, arg.Proto.IsTrash);
                    Vm.IsDirectoryIfOneItem = fi.Result.IsDirectory;
                }
                catch { }
            }).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Shared state for CalculateProgress: bas is the floor of the current scale, mult the
        /// range left above it, and maxProgress the highest value shown so far. It starts at -1 so
        /// that the first value is accepted.
        /// </summary>
        private double bas = 0;
        private double mult = 1;
        private double maxProgress = -1;

        /// <summary>
        /// Per-transfer state and removal events are ignored, so only group events drive this item.
        /// </summary>
        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg)
        {
        }
    }
}
