/*
 * Carries out the operation a confirm-and-progress dialog was opened for: restoring items from
 * trash, emptying trash, moving to trash or deleting permanently, downloading, and removing or
 * inactivating live links. WorkAsync picks the branch from OperationType. Most branches ask the
 * core to start a transfer group, store its id, remove the group again if isCanceled is already
 * set, and otherwise wait for its result through the transfer service while progress properties
 * are updated. During a wait, EnableWatch attaches Core_TransferGroupStateEvent, which tracks the
 * group in _currentTranferGroudId, and DisableWatch detaches it in a finally block. The paths end
 * by closing the last dialog with a success flag and showing a toast or message box, and the
 * delete path also fills in and logs a Delete metric.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Metrics;
using static WinGuiV5.Metrics.Operations.Types;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.ViewModel
{
    public partial class ConfirmAndProgressViewModel
    {
        /// <summary>
        /// Tresor that the core calls in this part of the class target.
        /// </summary>
        private TresorId tresorId;
        /// <summary>
        /// Folder that the names in selectedItems are relative to; it is passed together with those
        /// names to the restore, delete and trash calls.
        /// </summary>
        private string parentRelPath;
        /// <summary>
        /// Entries the operation works on; their count feeds the toasts, the Delete metric and the
        /// file/folder split for downloads.
        /// </summary>
        private List<IFsEntryViewModel> selectedItems;
        /// <summary>
        /// State of the tresor, read for CanEdit before deleting and for Name in the empty-trash
        /// toasts.
        /// </summary>
        private TresorState tresor;
        /// <summary>
        /// Set to true once a delete or trash has collected its transfer results or failed with a
        /// CoreException.
        /// </summary>
        private bool isFinished;
        /// <summary>
        /// Checked right after each core call that creates a transfer group; when true, the new
        /// group is removed with RemoveTransferGroupAsync instead of being awaited.
        /// </summary>
        private bool isCanceled;
        /// <summary>
        /// Ids of the transfer groups started by the current operation. Each operation replaces or
        /// clears the list before adding to it, so it only holds ids from the latest run.
        /// </summary>
        private List<Id> someDeleteIds;

        /// <summary>
        /// Raised with true before the empty-trash call and with false in its finally block, so
        /// listeners get the false call on success, cancellation and failure alike.
        /// </summary>
        public Action<TresorId, bool> EmptyingTrash;

        /// <summary>
        /// Backing field for MetricsSource; StartDeletionAsync converts it into the Source of the
        /// Delete metric.
        /// </summary>
        private MetricsSource _metricsSource;

        public MetricsSource MetricsSource
        {
            get => _metricsSource;

            private set
            {
                // An equal value leaves the field untouched and raises no change notification.
                if (_metricsSource == value)
                {
                    return;
                }

                _metricsSource = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Backing field for CurrentUser, compared with Equals so equal but distinct objects raise
        /// no notification.
        /// </summary>
        private ZenlavoModel.UserSpecificObjects _currentUser;
        
        public ZenlavoModel.UserSpecificObjects CurrentUser
        {
            get => _currentUser;
            set
            {
                if (Equals(_currentUser, value))
                {
                    return;
                }

                _currentUser = value;
                NotifyPropertyChanged();
            }
        }
        
        /// <summary>
        /// Delete metric built fresh by StartDeletionAsync for each deletion; its Result and Time
        /// are filled in later, and Log is called once per outcome path.
        /// </summary>
        private Delete _metric;

        public Delete Metric
        {
            get => _metric;

            private set
            {
                if (Equals(_metric, value))
                {
                    return;
                }

                _metric = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Transfer group whose state events drive Progress in Core_TransferGroupStateEvent. Each
        /// new group overwrites it, so when a permanent delete starts two groups one after the
        /// other, only the latest is tracked.
        /// </summary>
        private Id _currentTranferGroudId;
        private readonly IUserSpecificObjectsService _userService;
        private readonly ICoreService _coreService;
        private readonly ITransferService _transferService;

        /// <summary>
        /// Only the link branches read dcmip, for its LinkIds. The other branches use the fields
        /// set on the view model. An OperationType with no matching case does nothing.
        /// </summary>
        public async Task WorkAsync(ConfirmAndProgressModelInputParameters dcmip)
        {
            switch (OperationType)
            {
                case ConfirmAndProgressOperationType.Restore:
                {
                    await RestoreAsync();
                    break;
                }
                case ConfirmAndProgressOperationType.EmptyTrash:
                {
                    await EmptyTrashAsync();
                    break;
                }
                case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                case ConfirmAndProgressOperationType.MoveToTrash:
                case ConfirmAndProgressOperationType.PermanentDelete:
                {
                    await StartDeletionAsync();
                    break;
                }
                case ConfirmAndProgressOperationType.AdHocDownload:
                {
                    await DownloadItemsAsync(selectedItems);
                    break;
                }
                case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                case ConfirmAndProgressOperationType.RemoveLink:
                case ConfirmAndProgressOperationType.RemoveLinks:
                {
                    await RemoveOrInactivateLinksAsync(dcmip.LinkIds);
                    break;
                }
                case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                case ConfirmAndProgressOperationType.RemoveExpiredLink:
                {
                    // Only the first link id is used. First throws on an empty LinkIds. The flag
                    // passed on is true only for RemoveExpiredLinkToCreateNew.
                    await RemoveExpiredLinkAsync(dcmip.LinkIds.First(), OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew);
                    break;
                }
            }
        }

        /// <summary>
        /// Empties the tresor's trash as one transfer group and waits for it. The dialog is closed
        /// and EmptyingTrash is raised with false in the outer finally, whether the call succeeds,
        /// is cancelled or throws.
        /// </summary>
        private async Task EmptyTrashAsync()
        {
            IsInProgressMode = true;
            try
            {
                // Raised before the core call so listeners are told before any work starts.
                EmptyingTrash?.Invoke(tresorId, true);
                var emptyTrashResult = await _coreService.Core.EmptyTrashAsync(tresorId);
                _currentTranferGroudId = emptyTrashResult.Result;
                someDeleteIds = new List<Id>() { emptyTrashResult.Result };
                // Cancelled after the group was created: the group is removed, and the return
                // still runs the outer finally, which closes the dialog and raises EmptyingTrash
                // with false.
                if (isCanceled)
                {
                    await _coreService.Core.RemoveTransferGroupAsync(emptyTrashResult.Result);
                    
                    return;
                }
            
                try
                {
                    EnableWatch();
                    // The watch is on only for this wait, so progress events reach the dialog only
                    // while the group runs; the inner finally detaches it before any outer
                    // handling.
                    var errTG = await _transferService.WaitTransferResultSlimAsync(tresorId, emptyTrashResult.Result);

                    if (errTG.IsError())
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to empty trash!", errTG);
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_FailedToEmptyTrash, tresor.Name), MessageBoxIconTypes.Error);
                    }
                    else if (!errTG.IsError())
                    {
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_EmptyTrashSuccessful, tresor.Name), MessageBoxIconTypes.Success);
                    }
                }
                finally
                {
                    DisableWatch();
                }
            }
            catch (Exception e)
            {
                // Catches exceptions from starting, removing or waiting for the group. They get
                // the same log entry and error toast as a group that ended with an error.
                await App.Current.Logger.LogErrorAsync("Failed to empty trash!", e);
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_FailedToEmptyTrash, tresor.Name), MessageBoxIconTypes.Error);
            }
            finally
            {
                //DeleteOrTrashViewModel closes
                DialogService.CloseLastDialog(true);
                EmptyingTrash?.Invoke(tresorId, false);
            }
        }

        /// <summary>
        /// Moves the selected entries out of trash back under parentRelPath. isClosed records
        /// whether the dialog was already closed after the wait, so the finally block closes it
        /// only on the cancel and exception paths.
        /// </summary>
        private async Task RestoreAsync()
        {
            IsInProgressMode = true;
            bool isClosed = false;
            
            try
            {
                // Item names go to the core together with parentRelPath. CreateConflict is passed
                // for file collisions and Merge for directory collisions.
                var moveFromTrashResult = await _coreService.Core.MoveFromTrashAsync(
                    tresorId, 
                    parentRelPath, 
                    selectedItems.Select(item => item.Name),
                    Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.CreateConflict, 
                    Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling.Merge,
                    Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source.Unknown);
                
                _currentTranferGroudId = moveFromTrashResult.Result;
                // The list is replaced, not appended to, so it holds only this restore's group.
                someDeleteIds = new List<Id>() { moveFromTrashResult.Result };
                if (isCanceled)
                {
                    await _coreService.Core.RemoveTransferGroupAsync(moveFromTrashResult.Result);
                    
                    return;
                }

                try
                {
                    EnableWatch();
                    var errTG = await _transferService.WaitTransferResultSlimAsync(tresorId, moveFromTrashResult.Result);

                    //DeleteOrTrashViewModel closes
                    DialogService.CloseLastDialog(true);
                    isClosed = true;

                    if (!errTG.IsError())
                    {
                        // The count in the toast is the number of selected entries, not a count
                        // reported by the transfer.
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_ItemsRestoredFroMTrash, selectedItems.Count), MessageBoxIconTypes.Success);
                    }
                    else
                    {
                        ToastManager.Instance.ShowToastNotification(Resources.Trash_RestoreFails, MessageBoxIconTypes.Error);
                        await App.Current.Logger.LogErrorAsync("Failed to restore items!", errTG);
                    }
                }
                finally
                {
                    DisableWatch();
                }
            }
            catch (Exception e)
            {
                // Failures here are logged as a warning only and show no toast; the finally block
                // still closes the dialog.
                await App.Current.Logger.LogAsync(
                    "Failed to move items from trash!", 
                    e, 
                    Zenlavo.AsyncApi.Messages.Log.Types.Severity.Warning);
            }
            finally
            {
                if (!isClosed)
                {
                    DialogService.CloseLastDialog(true);
                }
            }
        }

        /// <summary>
        /// Checks that the deletion is allowed and confirmed, then hands over to
        /// DeleteOrTrashNowAsync. Every early exit closes the dialog with false and logs the metric
        /// with Failure or Cancel.
        /// </summary>
        private async Task StartDeletionAsync()
        {
            // Files and folders are counted by view-model type, so an entry that is neither
            // FsFileViewModel nor FsDirectoryViewModel is counted in neither field.
            Metric = new Delete
            {
                Files = selectedItems.Count(item => item is FsFileViewModel),
                Folders = selectedItems.Count(item => item is FsDirectoryViewModel),
                Source = MetricsSource.ConvertMetricsSource(),
            };

            // Without edit rights nothing is deleted. The message is folder-specific or
            // file-specific for a single entry and generic for several.
            if (!tresor.CanEdit)
            {
                var msg = "";
                if (selectedItems.Count == 1)
                {
                    msg = selectedItems.First().IsDirectory
                        ? Resources.CloudBrowser_FolderDeleteNoPermission
                        : Resources.CloudBrowser_FileDeleteNoPermission;
                }
                else
                {
                    msg = Resources.CloudBrowser_MultipleDeleteNoPermission;
                }

                await DialogService.ShowMessageAsync(msg, null, Resources.MessageBox_OK, null,
                    Error.Types.ErrorCode.NoError, false, false, null, null, MessageBoxIconTypes.Error, null,
                    false, null, 550);
                DialogService.CloseLastDialog(false);
                Metric.Result = Result.Failure;
                Metric.Log();
                return;
            }

            // Only for move-to-trash. A selection that mixes trashed and non-trashed entries, for
            // example one of each, is refused before any confirmation is asked.
            if (!IsPermanentDelete)
            {
                var isThereAtLeastOneTrashed = selectedItems.Any(x => x.IsTrashed);
                var isThereAtLeastOneNonTrashed = selectedItems.Any(x => !x.IsTrashed);

                if (isThereAtLeastOneTrashed && isThereAtLeastOneNonTrashed)
                {
                    await DialogService.ShowMessageAsync(Resources.Trash_MoveToTrashTrashedAndNormal, null,
                        Resources.MessageBox_OK, null, Error.Types.ErrorCode.NoError, false, false, null, null,
                        MessageBoxIconTypes.Error, null, false, null, 550);
                    DialogService.CloseLastDialog(false);
                    Metric.Result = Result.Failure;
                    Metric.Log();
                    return;
                }
            }

            // A false result from GetResultAsync is recorded as Cancel, not Failure.
            var res = await GetResultAsync();
            if (!res)
            {
                DialogService.CloseLastDialog(false);
                Metric.Result = Result.Cancel;
                Metric.Log();
                return;
            }

            // Permanent delete is chosen when either the checkbox or the operation flag asks for
            // it; otherwise the entries go to trash.
            IsInProgressMode = true;
            await DeleteOrTrashNowAsync(IsPermanentDeleteChecked || IsPermanentDelete
                ? DeleteOrTrashResult.Delete
                : DeleteOrTrashResult.Trash);
        }


        /// <summary>
        /// Pairs with DisableWatch inside try/finally around each wait. Adding the handler twice
        /// without removing it would make every state event update progress twice.
        /// </summary>
        public void EnableWatch()
        {
            _coreService.Core.TransferGroupStateEvent += Core_TransferGroupStateEvent;
        }

        public void DisableWatch()
        {
            _coreService.Core.TransferGroupStateEvent -= Core_TransferGroupStateEvent;
        }

        /// <summary>
        /// Runs the confirmed delete or trash. Results are collected per key from
        /// WaitTransferResultsSlimAsync, then a success toast, a remaining-subfolders dialog or an
        /// error toast is chosen. Time and metric are logged in the finally block. With None it
        /// returns before the try, so no metric is logged and the dialog stays open.
        /// </summary>
        private async Task DeleteOrTrashNowAsync(DeleteOrTrashResult res)
        {
            Stopwatch sw = Stopwatch.StartNew();
            if (res == DeleteOrTrashResult.None)
            {
                return;
            }

            // Set by CloseFromDelete, so the finally block closes the dialog with false only when
            // no branch has closed it yet.
            bool closed = false;
            // The selection count is read once here for the success toasts.
            int sic = selectedItems.Count;
            try
            {
                someDeleteIds = new List<Id>();
                if (res == DeleteOrTrashResult.Delete)
                {
                    // Trashed entries are deleted with the flag true and non-trashed entries with
                    // false, as two groups started one after the other. Either list may be empty,
                    // and then its group is skipped.
                    Metric.DeletePermanently = true;
                    var pathsToPermanentDelete =
                        selectedItems.Where(x => x.IsTrashed).Select(item => item.Name).ToList();
                    var pathsToNormalDelete = selectedItems.Where(x => !x.IsTrashed).Select(item => item.Name).ToList();
                    // Stays empty when a group is skipped or cancelled, so a permanent delete with
                    // every group cancelled ends up with no results to judge.
                    var resultTransfers = new Dictionary<string, Error>();

                    if (pathsToPermanentDelete.Count > 0)
                    {
                        DeletePermanentlyResult deletePermanentlyResult =
                            await _coreService.Core.DeletePermanentlyAsync(tresorId, parentRelPath, true,
                                pathsToPermanentDelete,
                                Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source.Unknown);
                        _currentTranferGroudId = deletePermanentlyResult.Result;
                        someDeleteIds.Add(deletePermanentlyResult.Result);
                        if (isCanceled)
                        {
                            await _coreService.Core.RemoveTransferGroupAsync(deletePermanentlyResult.Result);
                        }
                        else
                        {
                            try
                            {
                                EnableWatch();
                                resultTransfers =
                                    await _transferService.WaitTransferResultsSlimAsync(tresorId,
                                        deletePermanentlyResult.Result);
                            }
                            finally
                            {
                                DisableWatch();
                            }
                        }
                    }

                    if (pathsToNormalDelete.Count > 0)
                    {
                        DeletePermanentlyResult deletePermanentlyResult =
                            await _coreService.Core.DeletePermanentlyAsync(tresorId, parentRelPath, false,
                                pathsToNormalDelete);
                        _currentTranferGroudId = deletePermanentlyResult.Result;
                        someDeleteIds.Add(deletePermanentlyResult.Result);
                        if (isCanceled)
                        {
                            await _coreService.Core.RemoveTransferGroupAsync(deletePermanentlyResult.Result);
                        }
                        else
                        {
                            try
                            {
                                EnableWatch();
                                var normalResults =
                                    await _transferService.WaitTransferResultsSlimAsync(tresorId,
                                        deletePermanentlyResult.Result);
                                // Merges the second group's results into the first. A key is
                                // overwritten only when it is new or the new value is an error, so
                                // an error wins over a success for the same key: a success first
                                // and an error second leaves the error.
                                foreach (var pair in normalResults)
                                {
                                    if (!resultTransfers.ContainsKey(pair.Key) || pair.Value.IsError())
                                    {
                                        resultTransfers[pair.Key] = pair.Value;
                                    }
                                }
                            }
                            finally
                            {
                                DisableWatch();
                            }
                        }
                    }

                    // A cancellation seen by either group skips the outcome handling and records
                    // Cancel.
                    if (!isCanceled)
                    {
                        isFinished = true;
                        var errTG = resultTransfers.Values.ToList();
                        //DeleteOrTrashViewModel closes
                        if (!errTG.Any(error => error.IsError()))
                        {
                            Metric.Result = Result.Success;
                            CloseFromDelete(true);
                            ToastManager.Instance.ShowToastNotification(
                                Smart.Format(Resources.Trash_ItemsPermanentlyDeleted, sic), MessageBoxIconTypes.Success);
                        }
                        else
                        {
                            Metric.Result = Result.Failure;
                            // Entries that failed with TrashedItemNotFound or ArchivedItemNotFound
                            // are listed in the remaining-subfolders dialog. Any other failure
                            // that is not DeleteDenied shows nothing here, and the finally block
                            // closes the dialog with false.
                            var permanentFailed = resultTransfers
                                .Where(pair => pair.Value.Code == ErrorCode.TrashedItemNotFound || pair.Value.Code == ErrorCode.ArchivedItemNotFound)
                                .Select(pair => pair.Key).ToList();
                            if (permanentFailed.IsNotEmpty())
                            {
                                await DialogService.ShowRemainingSubfoldersAfterDelete(tresorId, parentRelPath,
                                    permanentFailed);
                            }
                            else if (errTG.Any(error => error.Code == ErrorCode.DeleteDenied))
                            {
                                CloseFromDelete(false);
                                ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_Directory_Error_FolderHasDeletionRule, MessageBoxIconTypes.Error);
                            }
                        }
                    }
                    else
                    {
                        Metric.Result = Result.Cancel;
                    }
                }
                else if (res == DeleteOrTrashResult.Trash)
                {
                    // All selected names go into a single trash group, regardless of whether they
                    // are already trashed, since StartDeletionAsync has refused mixed selections.
                    MoveToTrashResult moveToTrashResult = await _coreService.Core.MoveToTrashAsync(tresorId,
                        parentRelPath, selectedItems.Select(item => item.Name).ToList(),
                        Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source.Unknown);
                    _currentTranferGroudId = moveToTrashResult.Result;
                    var resultTransfers = new Dictionary<string, Error>();
                    someDeleteIds.Add(moveToTrashResult.Result);
                    if (isCanceled)
                    {
                        // The metric result is set before removal, so it stays Cancel even if
                        // RemoveTransferGroupAsync throws and the CoreException handler does not
                        // run.
                        Metric.Result = Result.Cancel;
                        await _coreService.Core.RemoveTransferGroupAsync(moveToTrashResult.Result);
                    }
                    else
                    {
                        try
                        {
                            EnableWatch();
                            resultTransfers =
                                await _transferService.WaitTransferResultsSlimAsync(tresorId,
                                    moveToTrashResult.Result);
                        }
                        finally
                        {
                            DisableWatch();
                        }

                        
                        var errTG = resultTransfers.Values.ToList();
    
                        isFinished = true;
                        if (!errTG.Any(error => error.IsError()))
                        {
                            Metric.Result = Result.Success;
                            CloseFromDelete(true);
                            ToastManager.Instance.ShowToastNotification(
                                    Smart.Format(Resources.Trash_ItemsMovedToTrash, sic), MessageBoxIconTypes.Success);
                            
                        }
                        else
                        {
                            Metric.Result = Result.Failure;
                            
                            //failed to move objects to trash by subfolder deletion rule
                            var trashingFailed = resultTransfers
                                .Where(pair => pair.Value.Code == ErrorCode.TrashedItemNotFound || pair.Value.Code == ErrorCode.ArchivedItemNotFound)
                                .Select(pair => pair.Key).ToList();
                            
                            // Entries reported as TrashedItemNotFound or ArchivedItemNotFound are
                            // shown in the remaining-subfolders dialog, and then the dialog is
                            // closed by the finally block with false.
                            if (trashingFailed.IsNotEmpty())
                            {
                                await DialogService.ShowRemainingSubfoldersAfterDelete(tresorId, parentRelPath,
                                    trashingFailed);
                            }
                            else
                            {
                                CloseFromDelete(false);
                                
                                //toast notification for folder-deletion-policy
                                if (errTG.Any(error => error.Code == ErrorCode.DeleteDenied))
                                {
                                    ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_Directory_Error_FolderHasDeletionRule, MessageBoxIconTypes.Error);
                                }
                                else
                                {
                                    // The count given to the toast is the size of the whole result
                                    // dictionary, including successful entries.
                                    ToastManager.Instance.ShowToastNotification(Smart.Format(
                                        Resources.CloudBrowser_Delete_SomeItemsFail, resultTransfers.Count), MessageBoxIconTypes.Error);
                                }
                            }

                            // Every collected result, successful ones included, is passed to the
                            // logger.
                            await App.Current.Logger.LogErrorAsync("Failed to move to trash some files.",
                                errTG.ToArray());
                        }
                    }
                }
            }
            catch (CoreException e)
            {
                isFinished = true;
                Metric.Result = WinGuiV5.Metrics.Result.Failure;
                await App.Current.Logger.LogErrorAsync("DeleteFolder error", e);
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_DirectoryDelete_UnknownError,
                    Resources.MessageBox_OK, MessageBoxIconTypes.Error,
                    e.Error?.Code ?? Error.Types.ErrorCode.NoError);
                CloseFromDelete(false);
            }
            finally
            {
                // Runs on every path past the None check, so the elapsed time and result are
                // logged once, cancel included.
                sw.Stop();
                Metric.Time = sw.ElapsedMilliseconds;
                Metric.Log();
                if (!closed)
                {
                    CloseFromDelete(false);
                }
            }

            // Local helper that closes the dialog and records it in the closed flag, so the
            // finally block does not close it a second time.
            void CloseFromDelete(bool dialogResult)
            {
                DialogService.CloseLastDialog(dialogResult);
                closed = true;
            }
        }

        /// <summary>
        /// Runs for every transfer group state event while attached. Events for other groups are
        /// ignored, and the property updates are marshalled onto the GUI thread.
        /// </summary>
        private void Core_TransferGroupStateEvent(CoreBase core,
            ProtoWrapper<TransferGroupState> arg)
        {
            // A null arg compares a null Id with the current group id and is skipped unless that
            // id is also null.
            if (arg?.Id == _currentTranferGroudId)
            {
                DispatcherExtensions.RunOnGui(() =>
                {
                    // Floor of the completed share as a percentage: 3 of 8 items gives 37.5, which
                    // becomes 37. With zero AllItems the floating-point division yields NaN, not
                    // an exception.
                    Progress = Math.Floor((double)arg.Proto.CompletedItems / arg.Proto.AllItems * 100);
                    RemainingTime = TimeSpan.FromSeconds(arg.Proto.RemainingTime);
                    AllItemsCount = arg.Proto.AllItems;
                    CompletedItemsCount = arg.Proto.CompletedItems;
                    NotifyPropertyChanged(nameof(Progress));
                    NotifyPropertyChanged(nameof(RemainingTime));
                });
            }
        }

        /// <summary>
        /// Downloads one file to a path picked in a save dialog and waits for the transfer. It
        /// returns early on a cancelled dialog, on cancellation or on a start failure, and leaves
        /// closing the progress dialog to the caller.
        /// </summary>
        private async Task DownloadSingleFileAsync(IFsFileViewModel fsFile)
        {
            string fileName = fsFile.Name;

            // The save dialog's filter and default extension come from the file opener service,
            // based on the file's path and trash state.
            var (fileNameFilter, defaultExt) = await SimpleIoc.Default.GetInstance<IFileOpenerService>()
                .GetDownloadFileNameAndExtensionAsync(fsFile.TresorId, fsFile.RelPath, fsFile.IsTrashed);

            Id transferGroupId;
            string thePath;
            try
            {
                //Open Save File Dialog
                thePath = CommonUtils.ShowSaveFileDialog(Resources.CloudBrowser_FileSave_SaveDialogHeader,
                    fileNameFilter, defaultExt, "All Files (*.*)|*.*");
                // A null path means the save dialog was dismissed; nothing is downloaded and
                // nothing is logged.
                if (thePath == null)
                    return;

                DownloadFileResult theRes = await _coreService.Core.DownloadFileAsync(tresorId, fsFile.RelPath,
                    fsFile.IsTrashed, thePath);
                transferGroupId = theRes.Result;
                someDeleteIds = new List<Id>() { transferGroupId };
                if (isCanceled)
                {
                    await _coreService.Core.RemoveTransferGroupAsync(transferGroupId);
                    return;
                }
            }
            catch (Exception ex) //error coming from chosing target file or calling DownloadFile
            {
                await App.Current.Logger.LogErrorAsync("Failed to choose target file to download from cloud browser!!!!", ex);
                return;
            }

            try
            {
                var dRes = await _transferService.WaitTransferResultSlimAsync(tresorId, groupId: transferGroupId);
                
                if (!dRes.IsError())
                {
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileDownloaded, fileName), MessageBoxIconTypes.Success);
                    // On success, Explorer opens with the downloaded file selected.
                    CommonUtils.OpenExplorerAndSelectFile(thePath, true);
                }
                else
                {
                    await App.Current.Logger.LogErrorAsync("WaitTransferResult error", dRes);
                    
                    var isDiskSpace = false;
                    try
                    {
                        // Disk-full is recognised by "diskspace" appearing in the lowercased cause
                        // message. The empty catch makes a missing Cause or Message count as not
                        // disk-full.
                        isDiskSpace = dRes.Cause.Message.ToLower().Contains("diskspace");
                    }
                    catch { }
                    
                    // Only a FileSystemException with that message gets the disk-full dialog;
                    // every other error gets a failure toast naming the file.
                    if (dRes.Code == ErrorCode.FileSystemException && isDiskSpace)
                    {
                        // The disk-full dialog is shown after a 300 ms delay.
                        await Task.Delay(300);
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.FilesInError_DiskFull, 
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error, 
                            dRes.Code, 
                            true, 
                            Resources.Resources_Download_DiskIsFull);
                    }
                    else
                    {
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileDownloadFailed,
                            fsFile.Name), MessageBoxIconTypes.Error);
                    }
                }
            }
            catch (TransferException e)
            {
                await App.Current.Logger.LogErrorAsync("WaitTransferResult error", e);
            }
        }

        /// <summary>
        /// Downloads several entries into a chosen folder. A single file with no folders is routed
        /// to DownloadSingleFileAsync instead. Non-trashed and trashed entries become two download
        /// groups awaited together, their progress merged into one percentage, and the dialog is
        /// closed with true at the end.
        /// </summary>
        private async Task DownloadItemsAsync(List<IFsEntryViewModel> items)
        {
            IsInProgressMode = true;
            if (items == null)
            {
                DialogService.CloseLastDialog(false);
                return;
            }

            // Only file and directory view models are downloaded; other entries are dropped from
            // the split, but items is still used for the trash split further down.
            var files = items.Where(x => x is IFsFileViewModel).ToList();
            var directories = items.Where(x => x is IFsDirectoryViewModel).ToList();
            if (files.Count == 0 && directories.Count == 0)
            {
                DialogService.CloseLastDialog(false);
                return;
            }

            if (files.Count == 1 && directories.Count == 0)
            {
                await DownloadSingleFileAsync(files.First() as IFsFileViewModel);
                DialogService.CloseLastDialog(true);
                return;
            }

            // The parent folder of this first entry, a file if there is one and a directory
            // otherwise, is used as the source folder for every item. It is also the entry
            // selected in Explorer after success.
            IFsEntryViewModel peldaItem = files.Count > 0 ? files.First() : directories.First();
            string itemParentRelPath = MyPath.GetContainingDirectoryName(peldaItem.RelPath);

            string saveToTarget = CommonUtils.ChooseFolderPath();
            // A null or empty folder choice ends the operation with the dialog closed as false.
            if (string.IsNullOrEmpty(saveToTarget))
            {
                DialogService.CloseLastDialog(false);
                return;
            }

            try
            {
                bool hadSuccess = false;
                // Items are split by trash state because each DownloadItemsAsync call takes one
                // trash flag for all its items.
                var nonTrash = items.Where(x => !x.IsTrashed).Select(x => x.Name).ToList();
                var trash = items.Where(x => x.IsTrashed).Select(x => x.Name).ToList();

                DownloadItemsResult theRes = null;
                DownloadItemsResult theTraRes = null;

                someDeleteIds = new List<Id>();
                if (nonTrash.Any())
                {
                    // Each item keeps its name at the target. Folders that collide are merged and
                    // files that collide become conflict copies.
                    theRes = await _coreService.Core.DownloadItemsAsync(tresorId, itemParentRelPath, false,
                        nonTrash.Select(x => new Zenlavo.AsyncApi.Messages.Move.Types.Item()
                            { SourceName = x, TargetName = x }), targetPath: saveToTarget,
                        Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling.Merge,
                        Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.CreateConflict);
                    someDeleteIds.Add(theRes.Result);
                    if (isCanceled) //DialogService.CloseLastDialog already was called
                    {
                        await _coreService.Core.RemoveTransferGroupAsync(theRes.Result);
                    }
                }

                if (trash.Any())
                {
                    theTraRes = await _coreService.Core.DownloadItemsAsync(tresorId, itemParentRelPath, true,
                        trash.Select(x => new Zenlavo.AsyncApi.Messages.Move.Types.Item()
                            { SourceName = x, TargetName = x }), targetPath: saveToTarget,
                        Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling.Merge,
                        Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.CreateConflict);
                    someDeleteIds.Add(theTraRes.Result);
                    if (isCanceled) //DialogService.CloseLastDialog already was called
                    {
                        await _coreService.Core.RemoveTransferGroupAsync(theTraRes.Result);
                    }
                }

                if (isCanceled) //DialogService.CloseLastDialog already was called
                {
                    return;
                }

                // Declared outside the try so the finally block can detach the same delegate that
                // was attached.
                CoreEventDelegate transferRemoved = null;
                try
                {
                    Task<Error> t1 = null, t2 = null;
                    // State shared by the callbacks below. The per-group counters are overwritten
                    // by group events, and progress holds the partial fraction of each unfinished
                    // transfer.
                    double trashProgress = 0, nonTrashProgress = 0;
                    ulong trashCompleted = 0, nonTrashCompleted = 0, trashItems = 0, nonTrashItems = 0;
                    bool areBothResultsComing = nonTrash.Any() && trash.Any();
                    // With both groups running, the partial sum and the non-trash share are
                    // halved.
                    double denominator = areBothResultsComing ? 2 : 1;
                    var progress = new Dictionary<Id2, double>();

                    Action reportProgress = () =>
                        
                    {
                        // Traced with non-trashed items only: 4 items, 1 completed and one
                        // transfer at 0.5 give perc 0.5/4*100 = 12.5 and nonTrashProgress 25, so
                        // Progress is 37.5. With both groups at 1 of 2 and no partials,
                        // trashProgress 50 plus nonTrashProgress 50/2 gives 75. Math.Min caps the
                        // result at 100.
                        double perc = (progress.Sum(x => x.Value) / (trashItems + nonTrashItems)) / denominator * 100;
                        nonTrashProgress = nonTrashItems == 0 ? 0 : (nonTrashCompleted / (double)nonTrashItems) * 100;
                        trashProgress = trashItems == 0 ? 0 : (trashCompleted / (double)trashItems) * 100;
                        CompletedItemCount = trashCompleted + nonTrashCompleted;
                        double total = trashProgress + (nonTrashProgress / denominator) + perc;
                        Progress = Math.Min(total, 100);

                        ItemCount = (trashItems + nonTrashItems);
                        RemainingItemCount = (trashItems + nonTrashItems) - trashCompleted - nonTrashCompleted;
                    };

                    // Drops a transfer's partial fraction when the core removes it, so it is not
                    // counted in perc any more. It is detached once the download ends.
                    transferRemoved = (core, transfer) =>
                    {
                        if (progress.Remove(transfer.Id2))
                        {
                            reportProgress.Invoke();
                        }
                    };
                    // Removals from either group reach this handler until the finally block
                    // detaches it.
                    _coreService.Core.TransferRemovedEvent += transferRemoved;

                    var groupStateAction = new Action<ProtoWrapper<TransferGroupState>>(transferGroupState =>
                        {
                            if (transferGroupState?.Proto == null)
                            {
                                return;
                            }

                            // The group is taken as the trash download when its DownloadItemsQuery
                            // has IsTrash set. A group without a query counts as the non-trash
                            // download.
                            if (transferGroupState.Proto.DownloadItemsQuery?.IsTrash ?? false)
                            {
                                trashItems = transferGroupState.Proto.AllItems;
                                trashCompleted = transferGroupState.Proto.CompletedItems;
                            }
                            else
                            {
                                nonTrashItems = transferGroupState.Proto.AllItems;
                                nonTrashCompleted = transferGroupState.Proto.CompletedItems;
                            }

                            reportProgress.Invoke();
                        }
                    );

                    var groupTransferAction = new Action<ProtoWrapper<Zenlavo.AsyncApi.Messages.TransferState>>(
                        transferState =>
                        {
                            if (transferState?.Proto == null)
                            {
                                return;
                            }

                            // Finished transfers are dropped from the partial sum so they stop
                            // adding to perc. A transfer first seen already at 1 is added and
                            // stays until a later event or the removal handler drops it.
                            if (progress.ContainsKey(transferState.Id2))
                            {
                                if (transferState.Proto.Progress >= 1d)
                                {
                                    progress.Remove(transferState.Id2);
                                }
                                else
                                {
                                    progress[transferState.Id2] = transferState.Proto.Progress;
                                }
                            }
                            else
                            {
                                progress.Add(transferState.Id2, transferState.Proto.Progress);
                            }

                            reportProgress.Invoke();
                        }
                    );

                    // Both waits start before either is awaited, so the two groups run at the same
                    // time and share the same progress callbacks.
                    if (theRes != null)
                    {
                        t1 = _transferService.WaitTransferResultSlimAsync(tresorId, theRes.Result,
                            progressAct: groupTransferAction, groupProgressAct: groupStateAction);
                    }

                    if (theTraRes != null)
                    {
                        t2 = _transferService.WaitTransferResultSlimAsync(tresorId, theTraRes.Result,
                            progressAct: groupTransferAction, groupProgressAct: groupStateAction);
                    }

                    Error[] ret = null;

                    if (t1 != null && t2 != null)
                    {
                        // WhenAll returns the errors in t1, t2 order.
                        ret = await Task.WhenAll(t1, t2);
                    }
                    else if (t1 != null)
                    {
                        var err = await t1;
                        ret = new[] { err };
                    }
                    else if (t2 != null)
                    {
                        var err = await t2;
                        ret = new[] { err };
                    }

                    if (ret == null)
                    {
                        // Reached only when neither group was started; the generic catch below
                        // logs it.
                        throw new Exception("Nothing is downloaded.");
                    }

                    if (ret.Any(x => x.IsError()))
                    {
                        // Only the first error decides between the disk-full dialog and the
                        // generic failure toast, though all results are logged.
                        var err = ret.First(x => x.IsError());
                        await App.Current.Logger.LogErrorAsync("WaitTransferResult error", ret);

                        var isDiskSpace = false;
                        try
                        {
                            isDiskSpace = err.Cause.Message.ToLower().Contains("diskspace");
                        }
                        catch { }
                        
                        if (err.Code == ErrorCode.FileSystemException && isDiskSpace)
                        {
                            await Task.Delay(300);
                            MessageBoxShows.ShowUnknownErrorDialog(Resources.FilesInError_DiskFull, 
                                Resources.MessageBox_OK,
                                MessageBoxIconTypes.Error, 
                                err.Code, 
                                true, 
                                Resources.Resources_Download_DiskIsFull);
                        }
                        else
                        {
                            ToastManager.Instance.ShowToastNotification(Resources.Toast_DownloadFailed, MessageBoxIconTypes.Error);
                        }
                    }

                    // One successful group is enough to open Explorer and show the success toast,
                    // even if the other group failed and an error was shown.
                    if (ret.Any(x => !x.IsError()))
                    {
                        hadSuccess = true;
                    }
                }
                catch (TransferException e)
                {
                    await App.Current.Logger.LogErrorAsync("WaitTransferResult error", e);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("WaitTreansferResult exception", e);
                }
                finally
                {
                    // Detaches the removal handler whether the waits succeeded, failed or threw.
                    _coreService.Core.TransferRemovedEvent -= transferRemoved;
                }

                if (hadSuccess)
                {
                    CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, saveToTarget, peldaItem.Name), true);
                    // The toast counts files when any were selected, otherwise folders.
                    ToastManager.Instance.ShowToastNotification(
                        files.Count > 0
                            ? Smart.Format(Resources.Toast_FilesDownloaded, files.Count)
                            : Smart.Format(Resources.Toast_FolderDownloaded, directories.Count),
                        MessageBoxIconTypes.Success);
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Download failed!", e);
            }
            finally
            {
                // Closes with true on every exit from the try, including cancellation and
                // failures.
                DialogService.CloseLastDialog(true);
            }
        }

        /// <summary>
        /// Asks for confirmation, then inactivates or removes each live link one by one on a worker
        /// thread, updating the counters. A success toast follows, and the dialog is closed with
        /// true.
        /// </summary>
        private async Task RemoveOrInactivateLinksAsync(List<Id> linkIds)
        {
            //Delete or trash view model closes
            IsPermanentDeleteChecked = false;
            // A declined confirmation closes the dialog with false and touches no link.
            var res = await GetResultAsync();
            if (!res)
            {
                DialogService.CloseLastDialog(res);
                return;
            }

            // Expired links are always removed; non-expired links are inactivated when the core
            // allows it.
            bool isExpired = OperationType == ConfirmAndProgressOperationType.RemoveExpiredLink ||
                             OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks ||
                             OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew;
            
            IsInProgressMode = true;
            await Task.Run(async () =>
            {
                foreach (var li in linkIds)
                {
                    // Cancellation is checked before each link, so the links not yet handled are
                    // skipped, and the toast below is still shown with the count reached so far.
                    if (isCanceled) return;

                    try
                    {
                        // A cache lookup failure is caught with the call errors below, logged, and
                        // the loop moves on to the next link.
                        var linkState = _coreService.Cache.LiveLinks[li];

                        if (!isExpired && linkState.Proto.CanInactivate)
                            await _coreService.Core.InactivateLiveLinkAsync(li);
                        else
                            await _coreService.Core.RemoveLiveLinkAsync(li);
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to remove expired link", e);
                    }

                    // The counter grows for failed links too, so the toast count is the number of
                    // links attempted. With ItemCount 4, after two links Progress is 2/4*100 = 50.
                    CompletedItemCount += 1;
                    Progress = ((double)CompletedItemCount / ItemCount) * 100;
                }
            });

            ToastManager.Instance.ShowToastNotification(
                Smart.Format(
                    isExpired ? Resources.RemoveExpiredLinks_ToastSuccess : Resources.RemoveLinks_ToastSuccess,
                    (int)CompletedItemCount), MessageBoxIconTypes.Success);

            DialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Loads the link's state to fill in the confirmation text, asks for confirmation, then
        /// removes the link and sends revoke metrics. The dialog is closed with true only when the
        /// removal call returned without throwing.
        /// </summary>
        private async Task RemoveExpiredLinkAsync(Id linkId, bool isReactivate)
        {
            //try load live link state, if fails don't try to remove
            ProtoWrapper<LiveLinkState> lls = null;
            bool shouldExit = false;
            // Loading runs on a worker thread. A null state or any exception sets shouldExit, and
            // the dialog then closes with false before any confirmation is shown.
            await Task.Run(async () =>
            {
                try
                {
                    lls = await _coreService.Core.GetLiveLinkStateAsync(linkId);
                    if (lls?.Proto == null)
                    {
                        shouldExit = true;
                    }
                    else if (lls.Proto.IsTresorLink())
                    {
                        // A tresor link is named after its tresor, a file link after FileName, and
                        // a folder link after the last segment of its RelPath.
                        ItemNameIfOnlyOneItem = _userService.UserSpecificObjects.GetTresorName(lls.TresorId);
                        LinkType = LinkTypes.TresorLink;
                    }
                    else
                    {
                        if (!lls.Proto.IsDirectory)
                        {
                            ItemNameIfOnlyOneItem = lls.Proto.FileName;
                            LinkType = LinkTypes.FileLink;
                        }
                        else
                        {
                            ItemNameIfOnlyOneItem = MyPath.GetFileName(lls.Proto.RelPath);
                            LinkType = LinkTypes.FolderLink;
                        }
                    }
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Couldn't get live link", e);
                    shouldExit = true;
                }
            });

            if (shouldExit)
            {
                DialogService.CloseLastDialog(false);
                return;
            }

            IsPermanentDeleteChecked = false;
            var res = await GetResultAsync();
            if (!res)
            {
                //DeleteOrTrashViewModel closes
                DialogService.CloseLastDialog(res);
                return;
            }

            IsInProgressMode = true;

            //try to remove expired live link, wait for result
            bool success = false;
            await Task.Run(async () =>
            {
                try
                {
                    // success is set only after the core call returns. The metrics block has its
                    // own catch so a metrics failure cannot turn a completed removal into a
                    // failure.
                    await _coreService.Core.RemoveLiveLinkAsync(linkId);
                    success = true;

                    try //metrics
                    {
                        // Counted as bad-password-limit only when the link is password protected
                        // and the limit flag is set. The open limit counts as exceeded when a
                        // limit is set and OpenCount has reached OpenLimit.
                        var isBadPasswordLimitExceeded = lls?.Proto is { IsPasswordProtected: true, IsBadPasswordLimitExceeded: true };
                        var isOpenLimitExceeded = lls?.Proto is { IsOpenLimitSet: true } && lls?.Proto?.OpenCount >= lls?.Proto?.OpenLimit;
                        
                        UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkRevokeFlow, ExtendedMetricsType.LinkRevoked, MetricsSource.Share);
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "type", "tresor");
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "expired", true.ToMetricsBool());
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "reactivate", true.ToMetricsBool());
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "other_uploads", false.ToMetricsBool());
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "temporary_uploads", _coreService.Cache.UserspaceState.IsLiveLinkAutoDeletionEnabled.ToMetricsBool());
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "bad_password_limit_exceeded", isBadPasswordLimitExceeded.ToMetricsBool());
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkRevokeFlow, "open_limit_exceeded", isOpenLimitExceeded.ToMetricsBool());
                        // An empty string is sent when the link state or its DatabaseId is
                        // missing.
                        UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "link_id", lls?.Proto?.DatabaseId ?? string.Empty);
                        UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkRevokeFlow, ExtendedMetricsType.LinkRevoked, true);
                    }
                    catch { }
                }
                catch (CoreException e)
                {
                    await App.Current.Logger.LogErrorAsync("Couldn't remove expired link", e);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Link_FailedToRemoveExpired,
                        Resources.MessageBox_Continue, MessageBoxIconTypes.None, e.GetErrorCodeOrNoError());
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Couldn't remove expired link", e);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Link_FailedToRemoveExpired,
                        Resources.MessageBox_Continue, MessageBoxIconTypes.None, Error.Types.ErrorCode.NoError, false);
                }
            });
            
            // success is written inside the worker task, which has been awaited, so it holds the
            // final outcome here.
            if (success)
            {
                //DeleteOrTrashViewModel closes
                DialogService.CloseLastDialog(true);
            }
            else
            {
                //DeleteOrTrashViewModel closes
                DialogService.CloseLastDialog(false);
            }
        }
    }
}
