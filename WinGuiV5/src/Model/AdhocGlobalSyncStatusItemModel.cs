/*
 * Tracks one ad hoc download, zip download or upload transfer group and mirrors it into a view
 * model shown in the global sync status list. The constructor reads the group's query to find the
 * parent folder name and item count. For a single item it also records that item's name and path.
 * InitAsync then works out whether that single item is a directory. Group events set overall
 * progress, errors and removal, while per-file added, changed and removed events keep two
 * Id2-keyed dictionaries, one for files in progress and one for errored files, in step with the
 * view model's AdhocFiles and AdhocErrorFiles lists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.Model
{
    class AdhocGlobalSyncStatusItemModel : TresorGlobalSyncStatusItemModel
    {
        /// <summary>
        /// Set only when the group holds one item, which a plain Download always does; InitUpload
        /// treats null as a group of several items and skips its check.
        /// </summary>
        private string nameIfOneItem;
        /// <summary>
        /// Set for Download and single-item Downloadzip, never for Upload; together with
        /// isTrashIfOneItem it decides whether InitDownloadAsync asks the core anything.
        /// </summary>
        private string relPathIfOneItem;
        private bool? isTrashIfOneItem;

        private AdhocTresorGlobalSyncStatusItemViewModel Vm { get; }

        public ConcurrentDictionary<Id2, SyncFileItemViewModel> AdhocProgressFiles { get; set; }
        public ConcurrentDictionary<Id2, SyncFileItemViewModel> AdhocErroredFiles { get; set; }

        /// <summary>
        /// Computed from TransferGroup on every access; each event handler branches on it.
        /// </summary>
        internal TransferGroupState.Types.Type Type
        {
            get
            {
                return TransferGroup.GetTransferType();
            }
        }

        private ProtoWrapper<TransferGroupState> TransferGroup { get; }

        public AdhocGlobalSyncStatusItemModel(ProtoWrapper<TransferGroupState> transferGroup, TresorState tresor, ISyncStatusUpdater ssu)
            : base(transferGroup.TresorId, transferGroup.Id, ssu, true)
        {
            TransferGroup = transferGroup;

            string parentFolderName;
            // Stays 1 for a plain Download, whose query concerns one file.
            int totalItems = 1;

            switch (transferGroup.GetTransferType())
            {
                case TransferGroupState.Types.Type.Download:
                    DownloadFile download = transferGroup.Proto.DownloadFileQuery;
                    // For a plain download the parent shown is the name of the directory that
                    // contains the target path.
                    parentFolderName = MyPath.GetContainingDirectoryName(download.TargetPath).GetFileName();

                    nameIfOneItem = download.RelPath.GetFileName();
                    relPathIfOneItem = download.RelPath;
                    isTrashIfOneItem = download.IsTrash;

                    break;

                case TransferGroupState.Types.Type.Downloadzip:
                    DownloadItems downloadzip = transferGroup.Proto.DownloadItemsQuery;
                    // For a zip download the target path is itself the folder, so its own last
                    // segment is shown.
                    parentFolderName = downloadzip.TargetPath.GetFileName();
                    totalItems = downloadzip.Item.Count;

                    if (totalItems == 1)
                    {
                        // A missing item or source name becomes an empty name rather than a null.
                        nameIfOneItem = (downloadzip.Item.FirstOrDefault()?.SourceName ?? string.Empty).GetFileName();
                        // The rel path is rebuilt from the parent rel path and the name so
                        // InitDownloadAsync can ask the core about that item.
                        relPathIfOneItem = MyPath.Combine(false, downloadzip.ParentRelPath, nameIfOneItem);
                        isTrashIfOneItem = downloadzip.IsTrash;
                    }
                    break;

                case TransferGroupState.Types.Type.Upload:
                    Upload upload = transferGroup.Proto.UploadQuery;
                    parentFolderName = upload.TargetDirPath.GetFileName();
                    totalItems = upload.Item.Count;

                    if (totalItems == 1)
                    {
                        // Only the name is kept for uploads; with no rel path, the directory check
                        // is made on the local source path instead.
                        nameIfOneItem = (upload.Item.FirstOrDefault()?.TargetName).GetFileName();
                    }
                    break;

                default:
                    // Only the three transfer types above are accepted; any other type fails
                    // construction.
                    throw new ArgumentException("This progress adhoc model is no good for this transfer type.", transferGroup.GetTransferType().ToString());
            }

            // The view model is built after the switch because it needs the parent name, count and
            // single-item name found there.
            Vm = new AdhocTresorGlobalSyncStatusItemViewModel(HostVm, transferGroup.Id, tresor.Name, transferGroup.GetTransferType(), false, totalItems, parentFolderName, nameIfOneItem, null);

            AdhocProgressFiles = new ConcurrentDictionary<Id2, SyncFileItemViewModel>();
            AdhocErroredFiles = new ConcurrentDictionary<Id2, SyncFileItemViewModel>();
        }

        public override IGlobalSyncStatusItemViewModel GetViewModel()
        {
            return Vm;
        }

        protected override void HandleTransferGroupChangedEvent(ProtoWrapper<TransferGroupState> arg)
        {
            Vm.FinishedCount = (int)arg.Proto.CompletedItems;

            switch (Type)
            {
                case TransferGroupState.Types.Type.Downloadzip:
                    // Zip downloads report progress by item count, e.g. 3 of 12 items done gives
                    // 0.25.
                    Vm.Progress = (double)arg.Proto.CompletedItems / arg.Proto.AllItems;
                    break;

                case TransferGroupState.Types.Type.Download:
                    // A plain download copies the progress of its tracked file; while no file is
                    // tracked yet, the previous value stays.
                    var pair = AdhocProgressFiles.FirstOrDefault();
                    if (pair.Value != null)
                    {
                        Vm.Progress = pair.Value.Progress;
                    }
                    break;

                case TransferGroupState.Types.Type.Upload:
                    // Uploads prefer bytes, e.g. 300 of 1200 bytes gives 0.25, and fall back to
                    // item counts only when the total byte count is zero.
                    Vm.Progress = arg.Proto.TotalBytes != 0 ? (double)arg.Proto.CompletedBytes / arg.Proto.TotalBytes : (double)arg.Proto.CompletedItems / arg.Proto.AllItems;
                    break;

                default:
                    break;
            }

            // An error fills the bar so the row reads as ended, and keeps the error code for
            // display.
            if (arg.Proto.Error.IsError())
            {
                Vm.ErrorCode = arg.Proto.Error.Code;
                Vm.Progress = 1.0;
            }

            if (arg.Proto.State == TransferGroupState.Types.State.Finished)
            {
                Vm.Progress = 1.0;
            }
        }

        protected override void HandleTransferGroupRemovedEvent(ProtoWrapper<Empty> arg)
        {
            // The bar is filled at once, while the row itself is removed later on the GUI thread
            // at idle priority without awaiting.
            Vm.Progress = 1;
            RunOnGuiAsync(() =>
                {
                    SyncStatusUpdater.RemoveGlobalSyncStatusItem(GetId(), false);
                }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        protected override void HandleAddedEvent(ProtoWrapper<TransferState> arg)
        {
            AddNewAdhocFile(arg);
        }

        private void AddNewAdhocFile(ProtoWrapper<TransferState> arg)
        {
            // Errored files go to the errored dictionary and list; an Id2 already there is only
            // updated, so it never gets a second row.
            if (arg.Proto.Error.IsError())
            {
                if (!AdhocErroredFiles.ContainsKey(arg.Id2))
                {
                    var vm = new SyncFileItemViewModel(arg.Proto);
                    AdhocErroredFiles.TryAdd(arg.Id2, vm);

                    Vm.AdhocErrorFiles.Add(vm);
                }
                else
                {
                    AdhocErroredFiles[arg.Id2].UpdateState(arg.Proto);
                }
            }
            else
            {
                // TryAdd keeps a repeated added event for the same Id2 from adding a second row.
                var vm = new SyncFileItemViewModel(arg.Proto);
                if (AdhocProgressFiles.TryAdd(arg.Id2, vm))
                {
                    Vm.AdhocFiles.Add(vm);
                }
            }

            // we no longer display the progress of already finished files
            if (Vm.AdhocFiles.Count > 2)
            {
                // At most one finished row is dropped per call, the first one found; e.g. three
                // rows with the second close to finish leaves the first and third.
                int firstFinishedIndex = -1;
                for (int i = 0; i < Vm.AdhocFiles.Count; i++)
                {
                    if (Vm.AdhocFiles[i].IsCloseToFinish)
                    {
                        firstFinishedIndex = i;
                        break;
                    }
                }

                if (firstFinishedIndex >= 0)
                {
                    Vm.AdhocFiles.RemoveAt(firstFinishedIndex);
                }
            }

            // The host re-applies its filter after each list change so the visible rows match the
            // lists.
            HostVm.UpdateFilter(false);
        }

        protected override void HandleChangedEvent(ProtoWrapper<TransferState> arg)
        {
            // A change for an Id2 not yet in progress is handled as an add.
            if (!AdhocProgressFiles.ContainsKey(arg.Id2))
            {
                AddNewAdhocFile(arg);
                return;
            }

            if (arg.Proto.Error.IsError())
            {
                if (AdhocErroredFiles.ContainsKey(arg.Id2))
                {
                    AdhocErroredFiles[arg.Id2].UpdateState(arg.Proto);
                }
                else
                {
                    AddNewAdhocFile(arg);
                }

                // A file that turns errored moves from the progress dictionary and list to the
                // errored ones.
                if (AdhocProgressFiles.ContainsKey(arg.Id2))
                {
                    SyncFileItemViewModel vmToRemove;
                    if (AdhocProgressFiles.TryRemove(arg.Id2, out vmToRemove))
                    {
                        Vm.AdhocFiles.Remove(vmToRemove);
                    }
                }
            }
            else
            {
                AdhocProgressFiles[arg.Id2].UpdateState(arg.Proto);

                // For a plain download the group bar follows the file's own progress directly.
                if (Type == TransferGroupState.Types.Type.Download)
                {
                    Vm.Progress = arg.Proto.Progress;
                }
            }
        }

        protected override void HandleRemovedEvent(ProtoWrapper<Empty> arg)
        {
            // Not awaited, so the event handler returns before the delayed removal below.
            HandleRemovedEventAsync(arg).FireAndForgetQuietAsync();
        }

        private async Task HandleRemovedEventAsync(ProtoWrapper<Empty> arg)
        {
            // Files that are in error are left in place, so their rows stay visible.
            if (AdhocProgressFiles.ContainsKey(arg.Id2) && AdhocProgressFiles[arg.Id2].IsInError)
            {
                return;
            }

            if (!AdhocProgressFiles.ContainsKey(arg.Id2))
                return;

            SyncFileItemViewModel vmToRemove;
            // The entry leaves the dictionary at once, but its row leaves the list two seconds
            // later, so a just-finished file stays on screen briefly.
            if (!AdhocProgressFiles.TryRemove(arg.Id2, out vmToRemove))
                return;

            await Task.Delay(2000);

            try
            {
                Vm.AdhocFiles.Remove(vmToRemove);
            }
            catch
            {
            }

            HostVm.UpdateFilter(false);
        }

        private void InitUpload()
        {
            if (nameIfOneItem == null)
                return;

            var path = TransferGroup.Proto.UploadQuery.Item.FirstOrDefault()?.SourcePath;
            // Checks the local source path; a missing or null path gives false.
            Vm.IsDirectoryIfOneItem = System.IO.Directory.Exists(path);
        }

        private async Task InitDownloadAsync()
        {
            if (isTrashIfOneItem == null || relPathIfOneItem == null)
                return;

            try
            {
                // Asks the core whether the single rel path, in trash or not, is a directory; a
                // failure is logged and leaves the flag unchanged.
                var relPathInfo = await Core.Master.GetRelPathInfoAsync(TransferGroup.TresorId, relPathIfOneItem, isTrashIfOneItem.Value);
                Vm.IsDirectoryIfOneItem = relPathInfo.Result.IsDirectory;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("InitAsync/GetRelPathInfoAsync error", ex);
            }
        }

        /// <summary>
        /// Fills IsDirectoryIfOneItem from what the constructor recorded: uploads check
        /// synchronously, downloads ask the core.
        /// </summary>
        public override async Task InitAsync()
        {
            if (Type == TransferGroupState.Types.Type.Upload)
            {
                InitUpload();
            }
            else
            {
                await InitDownloadAsync();
            }
        }
    }
}
