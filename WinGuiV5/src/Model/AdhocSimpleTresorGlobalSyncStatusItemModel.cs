/*
 * Tracks an ad hoc tresor operation that is not a transfer, such as remove, restore, delete, empty
 * trash, move or copy, and feeds a view model in the global sync status list. The constructor
 * reads the group's query for the parent name, item count and first item's name, and refuses
 * download and upload groups. Group change events drive a progress bar that never moves backwards,
 * using the per-instance base, multiplier and maximum fields. Group removal schedules the row's
 * removal on the GUI thread. Per-file events only serve to learn whether an added item is a
 * directory.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    class AdhocSimpleTresorGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {
        #region fields
        /// <summary>
        /// Per instance, so each group keeps its own base, multiplier and maximum.
        /// </summary>
        private double bas = 0.0, mult = 1.0, maxProgress = -1.0;
        #endregion

        /// <summary>
        /// Fixed at construction from the group's transfer type.
        /// </summary>
        internal TransferGroupState.Types.Type Type { get; }

        private AdhocSimpleTresorGlobalSyncStatusItemViewModel Vm { get; }

        public AdhocSimpleTresorGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu)
            : base(transferGroup.TresorId, transferGroup.Id, ssu, true)
        {
            // These defaults remain for Undefined and unlisted types: no names and a count of 1.
            string parentName = "";
            string shownName = "";
            int totalCount = 1;
            bool isSource = false;

            switch (transferGroup.GetTransferType())
            {
                case TransferGroupState.Types.Type.Download:
                case TransferGroupState.Types.Type.Downloadzip:
                case TransferGroupState.Types.Type.Upload:
                    throw new InvalidOperationException("Simple adhoc model is no good for download/upload");

                case TransferGroupState.Types.Type.Remove:
                    RemoveChildren removeQuery = transferGroup.Proto.RemoveQuery;

                    parentName = removeQuery.DirPath.GetFileName();
                    totalCount = removeQuery.Child.Count();
                    // The first child's name is the one shown; the count tells the view model how
                    // many more there are.
                    shownName = removeQuery.Child.FirstOrDefault().GetFileName();

                    break;

                case TransferGroupState.Types.Type.Restore:
                    RestoreChildren restoreQuery = transferGroup.Proto.RestoreQuery;

                    parentName = restoreQuery.DirPath.GetFileName();
                    totalCount = restoreQuery.Child.Count();
                    shownName = restoreQuery.Child.FirstOrDefault().GetFileName();
                    break;

                case TransferGroupState.Types.Type.Emptytrash:
                    // Emptying trash reads no query fields; it counts as one item with no names.
                    parentName = "";
                    totalCount = 1;
                    break;

                case TransferGroupState.Types.Type.PermanentDelete:
                case TransferGroupState.Types.Type.Delete:
                    DeleteChildren deleteQuery = transferGroup.Proto.DeleteQuery;

                    // Deletes show no parent folder name, only the first child.
                    parentName = "";
                    totalCount = deleteQuery.Child.Count();
                    shownName = deleteQuery.Child.FirstOrDefault().GetFileName();

                    break;

                case TransferGroupState.Types.Type.Move:
                    var moveQuery = transferGroup.Proto.MoveQuery;

                    // isSource is true when the source and target directories are the same rel
                    // path.
                    isSource = moveQuery.SourceDirectoryRelPath.Equals(moveQuery.TargetDirectoryRelPath);

                    parentName = moveQuery.TargetDirectoryRelPath.GetFileName();
                    totalCount = moveQuery.ItemToMove.Count;
                    shownName = (moveQuery.ItemToMove.FirstOrDefault()?.TargetName).GetFileName();
                    break;

                case TransferGroupState.Types.Type.Copy:
                    var copyQuery = transferGroup.Proto.CopyQuery;

                    parentName = copyQuery.TargetDirectoryRelPath.GetFileName();
                    totalCount = copyQuery.ItemToCopy.Count;
                    shownName = (copyQuery.ItemToCopy.FirstOrDefault()?.TargetName).GetFileName();
                    break;

                case TransferGroupState.Types.Type.Undefined:
                    break;

                default:
                    break;
            }

            Vm = new AdhocSimpleTresorGlobalSyncStatusItemViewModel(HostVm, transferGroup.Id, transferGroup.GetTransferType(), totalCount, 
                isSource, tresor.Name, parentName, shownName, null);
            Type = transferGroup.GetTransferType();
        }

        public override IGlobalSyncStatusItemViewModel GetViewModel()
        {
            return Vm;
        }

        private void CalculateProgress(ProtoWrapper<TransferGroupState> arg)
        {
            // Nothing changes when the total is zero or every item is done; in that case the
            // Finished branch in HandleTransferGroupChangedEvent fills the bar and count.
            if (arg.Proto.AllItems == 0 || arg.Proto.AllItems == arg.Proto.CompletedItems)
            {
                return;
            }

            // The finished count is updated only on events where some items are still pending.
            Vm.FinishedCount = (int)arg.Proto.CompletedItems;

            // Keeps the bar from moving back. Example: maxProgress 0.6 from an earlier event, bas
            // 0, mult 1; 1 of 5 gives 0.2, below 0.6, so bas becomes 0.6, mult 0.4 and p = 0.6 +
            // 0.2 * 0.4 = 0.68.
            double p = bas + (((double)arg.Proto.CompletedItems / arg.Proto.AllItems) * mult);
            if (p < maxProgress)
            {
                bas = maxProgress;
                mult = 1.0 - bas;
                // After rebasing, the rest of the bar is spread over the ratio; later events keep
                // the new base and multiplier until progress drops again.
                p = bas + (((double)arg.Proto.CompletedItems / arg.Proto.AllItems) * mult);
            }

            Vm.Progress = p;
            // maxProgress starts at -1, so the first computed value is always recorded.
            if(maxProgress < p)
            {
                maxProgress = p;
            }

        }

        protected override void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg)
        {
            CalculateProgress(arg);

            // An error takes precedence over Finished; on error FinishedCount keeps its last
            // value.
            if (arg.Proto.Error.IsError())
            {
                Vm.ErrorCode = arg.Proto.Error.Code;
                Vm.Progress = 1.0;
            }
            else if (arg.Proto.State == TransferGroupState.Types.State.Finished)
            {
                Vm.Progress = 1.0;
                // CalculateProgress skips the event where all items are done, so the count is
                // completed here.
                Vm.FinishedCount = Vm.TotalCount;
            }

            HostVm.UpdateFilter(false);
        }

        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            // The bar is filled at once and the row is removed later at idle priority on the GUI
            // thread; this model passes true to RemoveGlobalSyncStatusItem where the transfer
            // model passes false.
            Vm.Progress = 1.0;
            RunOnGuiAsync(() => 
                {
                    SyncStatusUpdater.RemoveGlobalSyncStatusItem(GetId(), true);
                }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            // Runs on the thread pool, asking the core whether the added item is a directory; each
            // added item overwrites IsDirectoryIfOneItem, and any failure is dropped.
            Task.Run(async () =>
            {
                try
                {
                    var relPathInfo = await TheCore.GetRelPathInfoAsync(arg.TresorId, arg.Proto.RelPath, arg.Proto.IsTrash);
                    Vm.IsDirectoryIfOneItem = relPathInfo.Result.IsDirectory;
                }
                catch
                {
                }
            }).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Per-file changes and removals do not affect this model's view.
        /// </summary>
        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg)
        {
        }
    }
}
