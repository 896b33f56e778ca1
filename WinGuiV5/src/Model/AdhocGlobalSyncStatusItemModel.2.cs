/*
 * Tracks a download or upload transfer group for the footer status bar. The constructor reads the
 * group's request to get the parent folder name and, when exactly one item is transferred, its
 * name, relative path and trash flag. It then builds the view model from these. Group state events
 * set the overall progress; per-file events keep two dictionaries keyed by Id2, one for files in
 * progress and one for files in error, and mirror them into the view model's visible lists.
 * InitAsync later finds out whether a single item is a directory: for uploads it checks the local
 * path, for downloads it asks the core.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Adhoc statusbar items for all kinds of items except sync.
    /// </summary>
    internal class AdhocGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {
        #region Properties

        private AdhocTresorGlobalSyncStatusItemViewModel Vm { get; }

        /// <summary>
        /// Holds every non-errored transfer seen, including ones already trimmed from the visible
        /// Vm.AdhocFiles list, so later state events can still update them.
        /// </summary>
        public ConcurrentDictionary<Id2, SyncFileItemViewModel> AdhocProgressFiles { get; set; }
        public ConcurrentDictionary<Id2, SyncFileItemViewModel> AdhocErroredFiles { get; set; }

        internal TransferGroupState.Types.Type Type => TransferGroup.GetTransferType();

        private ProtoWrapper<TransferGroupState> TransferGroup { get; }

        /// <summary>
        /// These stay null unless exactly one item is transferred, except that DownloadFileQuery
        /// always sets them; InitAsync uses null to skip its directory lookup.
        /// </summary>
        private string nameIfOneItem;
        private string relPathIfOneItem;
        private bool? isTrashIfOneItem;

        #endregion

        #region Constructors and destructors

        public AdhocGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu)
            : base(transferGroup.TresorId, transferGroup.Id, ssu, subscribe: true)
        {
            this.TransferGroup = transferGroup;
            string parentName;
            int itemCountToTransfer = 1;
            // Only the two download types and UploadQuery are accepted; any other type throws
            // before the view model exists.
            switch (transferGroup.GetTransferType())
            {
                case TransferGroupState.Types.Type.DownloadFileQuery:
                    var dfq = transferGroup.Proto.DownloadFileQuery;
                    parentName = dfq.TargetPath.GetDirectoryName().GetFileName();
                    nameIfOneItem = dfq.RelPath.GetFileName();
                    relPathIfOneItem = dfq.RelPath; //in simple must exclude name so it's a dirrel path, but here we didn't need it
                    isTrashIfOneItem = dfq.IsTrash;
                    break;

                case TransferGroupState.Types.Type.DownloadItemsQuery:
                    var dq = transferGroup.Proto.DownloadItemsQuery;
                    parentName = dq.TargetPath.GetFileName();
                    itemCountToTransfer = dq.Item.Count;
                    if (itemCountToTransfer == 1)
                    {
                        nameIfOneItem = (dq.Item.FirstOrDefault()?.SourceName ?? string.Empty).GetFileName();
                        // The single item's relative path is its parent's relative path plus the
                        // item name, for the directory lookup in InitDownloadAsync.
                        relPathIfOneItem = MyPath.Combine(false, dq.ParentRelPath, nameIfOneItem);
                        isTrashIfOneItem = dq.IsTrash;
                    }

                    break;

                case TransferGroupState.Types.Type.UploadQuery:
                    var uq = transferGroup.Proto.UploadQuery;
                    parentName = uq.TargetDirPath.GetFileName();
                    itemCountToTransfer = uq.Item.Count;
                    if (itemCountToTransfer == 1)
                    {
                        // Upload leaves relPathIfOneItem and isTrashIfOneItem null; InitUpload
                        // uses the local source path instead.
                        nameIfOneItem = (uq.Item.FirstOrDefault()?.TargetName).GetFileName();
                    }

                    break;

                default:
                    throw new ArgumentException("This progress adhoc model is no good for this transfer type.",
                        transferGroup.GetTransferType().ToString());
            }
            Vm = new AdhocTresorGlobalSyncStatusItemViewModel(HostVm, transferGroup.Id, tresor.Name,
                this.TransferGroup.GetTransferType(), false, itemCountToTransfer, parentName, nameIfOneItem);
            AdhocProgressFiles = new ConcurrentDictionary<Id2, SyncFileItemViewModel>();
            AdhocErroredFiles = new ConcurrentDictionary<Id2, SyncFileItemViewModel>();
        }


        #endregion

        public override IGlobalSyncStatusItemViewModel GetViewModel() => Vm;

        protected override void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg)
        {
            Vm.FinishedCount = (int) arg.Proto.CompletedItems;
            switch (Type)
            {
                case TransferGroupState.Types.Type.DownloadItemsQuery:
                    // Item-count ratio, for example 3 of 4 completed gives 0.75.
                    Vm.Progress = (double) arg.Proto.CompletedItems / arg.Proto.AllItems;
                    break;
                case TransferGroupState.Types.Type.DownloadFileQuery:

                    //kinyitjuk az elso fileTransfer-et o a file, ami miatt egyedul downloadol, azt elfoglalhatjuk.
                    var ftmValueTupleFile = AdhocProgressFiles.FirstOrDefault();
                    if (ftmValueTupleFile.Value != null)
                    {
                        Vm.Progress = ftmValueTupleFile.Value.Progress;
                    }
                    break;
                case TransferGroupState.Types.Type.UploadQuery:
                    // Byte ratio when the total byte count is known, for example 512 of 2048 bytes
                    // gives 0.25; otherwise it falls back to the item ratio.
                    Vm.Progress = arg.Proto.TotalBytes != 0
                        ? arg.Proto.CompletedBytes / (double) arg.Proto.TotalBytes
                        : (double) arg.Proto.CompletedItems / arg.Proto.AllItems;
                    break;
            }

            // The error and completion checks come after the per-type calculation so that they
            // override it and fill the bar.
            if (arg.Proto.Error.IsError())
            {
                Vm.ErrorCode = arg.Proto.Error.Code;
                Vm.Progress = 1;
            }

            if (arg.Proto.State == TransferGroupState.Types.State.Completed)
            {
                Vm.Progress = 1;
            }
        }

        /// <summary>
        /// The bar is filled at once, but removal from the updater is queued on the GUI at idle
        /// priority and not awaited.
        /// </summary>
        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            Vm.Progress = 1;
            RunOnGuiAsync(() => { SyncStatusUpdater.RemoveGlobalSyncStatusItem(GetId(), false); }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            AddNewAdhocFile(arg);
        }

        /// <summary>
        /// Errored transfers go to the error list once per Id2 and later only update their state;
        /// non-errored ones are added at most once because of TryAdd.
        /// </summary>
        private void AddNewAdhocFile(ProtoWrapper<TransferState> arg)
        {
            if (arg.Proto.Error.IsError())
            {
                if (!AdhocErroredFiles.ContainsKey(arg.Id2))
                {
                    var ftm = new SyncFileItemViewModel(arg.Proto);
                    AdhocErroredFiles.TryAdd(arg.Id2, ftm);
                    Vm.AdhocErrorFiles.Add(ftm);
                }
                else
                {
                    AdhocErroredFiles[arg.Id2].UpdateState(arg.Proto);
                }
            }
            else
            {
                var ftm = new SyncFileItemViewModel(arg.Proto);
                if (AdhocProgressFiles.TryAdd(arg.Id2, ftm))
                    Vm.AdhocFiles.Add(ftm);
            }

            // With more than two visible files, the first one close to finishing is hidden to keep
            // the list short; it stays in AdhocProgressFiles.
            if (Vm.AdhocFiles.Count > 2)
            {
                var index = -1;
                for (int i = 0; i < Vm.AdhocFiles.Count; i++)
                {
                    if (Vm.AdhocFiles[i].IsCloseToFinish)
                    {
                        index = i;
                        break;
                    }
                }

                if (index >= 0)
                    Vm.AdhocFiles.RemoveAt(index);
            }
            // Refreshes the host's filter after the visible lists change.
            HostVm.UpdateFilter(false);
        }

        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
            // A state event for an unknown transfer is treated as an added event; errored
            // transfers never enter AdhocProgressFiles, so they take this path every time.
            if (!AdhocProgressFiles.ContainsKey(arg.Id2))
            {
                AddNewAdhocFile(arg);
                return;
            }

            if (arg.Proto.Error.IsError())
            {
                if (AdhocErroredFiles.ContainsKey(arg.Id2))
                    AdhocErroredFiles[arg.Id2].UpdateState(arg.Proto);
                else
                    AddNewAdhocFile(arg);
                // A transfer that becomes errored moves out of the progress dictionary and the
                // visible list, leaving only its entry in the error list.
                if (!AdhocProgressFiles.ContainsKey(arg.Id2)) return;
                if (AdhocProgressFiles.TryRemove(arg.Id2, out SyncFileItemViewModel ftm))
                {
                    Vm.AdhocFiles.Remove(ftm);
                    return;
                }
            }
            else
            {
                // For a single-file download, the file's progress is also the group's progress.
                AdhocProgressFiles[arg.Id2].UpdateState(arg.Proto);
                if (Type == TransferGroupState.Types.Type.DownloadFileQuery)
                    Vm.Progress = arg.Proto.Progress;
            }
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg) => HandleRemovedEventAsync(arg).FireAndForgetQuietAsync();

        private async Task HandleRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            // Errored entries are left in place, so their rows are not removed.
            if (AdhocProgressFiles.ContainsKey(arg.Id2) && AdhocProgressFiles[arg.Id2].IsInError)
                return;
            if (AdhocProgressFiles.ContainsKey(arg.Id2))
            {
                // The entry leaves the dictionary at once, but its row stays visible for two
                // seconds before removal; any exception from that removal is ignored.
                if (AdhocProgressFiles.TryRemove(arg.Id2, out SyncFileItemViewModel ftm))
                {
                    await Task.Delay(2000);
                    try
                    {
                        Vm.AdhocFiles.Remove(ftm);
                    }
                    catch
                    {
                    }                    
                    HostVm.UpdateFilter(false);
                }
            }
        }

        private void InitUpload()
        {
            if (nameIfOneItem == null)
                return;

            // Directory.Exists returns false for a null path, so a missing first item means the
            // item is treated as not a directory.
            Vm.IsDirectoryIfOneItem = System.IO.Directory.Exists(TransferGroup.Proto.UploadQuery.Item.FirstOrDefault()?.SourcePath);
        }

        private async Task InitDownloadAsync()
        {
            // Skips the lookup unless a single download item has a known path and trash flag,
            // which holds for DownloadFileQuery and for a one-item DownloadItemsQuery.
            if (!isTrashIfOneItem.HasValue || relPathIfOneItem == null)
                return;

            try
            {
                // Asks the core whether the relative path, in the trash or not, is a directory; on
                // failure the error is logged and IsDirectoryIfOneItem stays unchanged.
                var rp = await Core.Master.GetRelPathInfoAsync(TransferGroup.TresorId, relPathIfOneItem, isTrashIfOneItem.Value);
                Vm.IsDirectoryIfOneItem = rp.Result.IsDirectory;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("InitAsync/GetRelPathInfoAsync error", e);
            }
        }

        /// <summary>
        /// Uploads are checked on the local file system; every other accepted type is a download
        /// and is checked through the core.
        /// </summary>
        public override async Task InitAsync()
        {
            if (Type == TransferGroupState.Types.Type.UploadQuery)
            {
                InitUpload();
                return;
            }

            await InitDownloadAsync();
        }
    }
}
