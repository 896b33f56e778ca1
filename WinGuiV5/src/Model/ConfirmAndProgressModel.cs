/*
 * Runs one confirm-and-progress dialog for emptying the trash, restoring, moving to trash,
 * permanent deletion, downloads and expired-link removal. Initialize reads the input parameters,
 * builds the ConfirmAndProgressViewModel and its cancel command, then queues WorkAsync, which
 * picks one private routine by OperationType. The trash, restore, delete and download routines ask
 * the core to start transfer groups, record the group ids in someDeleteIds, wait for the result,
 * then show a toast or dialog and close the dialog through CloseDialog. The link routines call
 * RemoveLiveLinkAsync instead. Cancellation is shared through isCanceled and isFinished: the
 * cancel command sets isCanceled and removes every recorded group, and a routine that gets a group
 * id after that removes the group itself instead of waiting on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Logger;
using WinGuiV5.ViewModel;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Model half of the dialog: the window binds to the view model returned by GetViewModel, and
    /// this class drives it from the core's async calls and transfer events.
    /// </summary>
    internal class ConfirmAndProgressModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        /// <summary>
        /// Created in Initialize and returned by GetViewModel; every operation, not just deletion,
        /// reports progress, asks for confirmation and closes the dialog through it.
        /// </summary>
        public ConfirmAndProgressViewModel DeleteConfirmVM { get; set; }

        /// <summary>
        /// Target of every core call made with a tresor id; when it equals default(TresorId),
        /// Initialize skips the tresor lookup and tresor stays null.
        /// </summary>
        private TresorId tresorId;

        /// <summary>
        /// Source directory of the selected entries, passed to the restore, delete and trash calls;
        /// its last segment becomes SourceDirectoryName when it is not empty.
        /// </summary>
        private string parentRelPath;

        /// <summary>
        /// Entries the operation acts on, taken from the input's Items; may be null when the input
        /// carries link ids only.
        /// </summary>
        private List<FsEntryViewModel> selectedItems;

        /// <summary>
        /// Set only in deleteOrTrashNow once a delete or trash result is known, or after a
        /// CoreException; while it is set, the cancel command returns at once.
        /// </summary>
        private bool isFinished;
        /// <summary>
        /// Set by the cancel command; routines check it right after the core returns a group id and
        /// then remove that group instead of waiting, and removeExpiredLinks checks it before each
        /// link.
        /// </summary>
        private bool isCanceled;

        /// <summary>
        /// Looked up from CurrentUser.Tresors in Initialize; supplies the name shown in the dialog
        /// and toasts and the CanEdit check in startDeletion.
        /// </summary>
        private TresorState tresor;

        public UserSpecificObjects CurrentUser { get; set; }

        /// <summary>
        /// Transfer group ids of the running operation. Each routine replaces the list before
        /// starting groups, so the cancel command finds and removes exactly the groups started so
        /// far; null until a routine stores one.
        /// </summary>
        private List<Id> someDeleteIds;

        /// <summary>
        /// Must run before GetViewModel is useful; it builds the view model synchronously and
        /// queues the actual work, so it returns before any core call is made.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            ConfirmAndProgressModelInputParameters dcmip = parameters as ConfirmAndProgressModelInputParameters;

            // Any other parameter type, or null, is rejected before any field is set.
            if (dcmip == null)
                throw new InvalidOperationException("BadInput (c)");


            CurrentUser = dcmip.CurrentUser;
            tresorId = dcmip.TresorId;
            parentRelPath = dcmip.SourceDirRelPath;
            selectedItems = dcmip.Items;
            
            // Prefers Items over LinkIds and falls back to 0. Example: Items null and LinkIds
            // holding 3 ids gives 3. An empty but non-null Items list gives 0 even when LinkIds
            // has entries, because ?? only falls through on null.
            int itemCount = dcmip.Items?.Count ?? dcmip.LinkIds?.Count ?? 0;
            
            
            // A non-default id that is missing from the current user's tresors throws, so a stale
            // id fails here instead of in a later core call.
            if (tresorId != default(TresorId))
            {
                if (!CurrentUser.Tresors.ContainsKey(tresorId))
                    throw new Exception("Tresor does not exist!");

                tresor = CurrentUser.Tresors[tresorId];
            }
            // The dialog names the source directory by the last segment of parentRelPath. With no
            // path it uses the tresor name, and with neither it uses an empty string.
            var sourceDirName = "";
            if (!string.IsNullOrEmpty(parentRelPath))
            {
                sourceDirName = MyPath.GetFileName(parentRelPath, false);
            }
            else
                sourceDirName = tresor?.Name ?? "";


            // ItemNameIfOnlyOneItem receives the first item's name whenever Items is non-empty,
            // whatever the count; startDeletion sets it again from the selection.
            DeleteConfirmVM = new ConfirmAndProgressViewModel(dcmip.OperationType)
            {
                ItemCount = itemCount,
                ItemNameIfOnlyOneItem = dcmip.Items?.Count > 0 ? dcmip.Items[0].Name : null,
                SourceDirectoryName = sourceDirName,
                TresorName = tresor?.Name
            };
            // Cancel handler: it marks the run cancelled, removes the recorded transfer groups,
            // counts how many items finished, shows a warning toast with that count, and closes
            // the dialog with Cancel. It does nothing once deleteOrTrashNow has set isFinished.
            DeleteConfirmVM.CancelProgressCommand = new AsyncDelegateCommand(async (sender) =>
            {
                try
                {
                    if (isFinished)
                    {
                        return;
                    }

                    isCanceled = true;

                    #region RemoveTransferGroups

                    // Every recorded group starts at zero, so a group that raises no state event
                    // still counts, as zero completed items.
                    Dictionary<Id, ulong> completedItems = new Dictionary<Id, ulong>();
                    if (someDeleteIds?.Count > 0)
                    {
                        foreach (var someDeleteId in someDeleteIds)
                        {
                            completedItems[someDeleteId] = 0;
                        }

                        ((CoreBase)TheCore).TransferGroupStateEvent += (core, groupState) =>
                        {
                            // States of groups this run did not start are ignored. The handler is
                            // attached before the removals so any group state raised while they
                            // run replaces the stored count with that group's latest
                            // CompletedItems.
                            if (!someDeleteIds.Contains(groupState.Id))
                            {
                                return;
                            }
                            completedItems[groupState.Id] = groupState.Proto.CompletedItems;
                        };

                        // Groups are removed one at a time in the order they were started, each
                        // with a default TresorId argument.
                        foreach (var someDeleteId in someDeleteIds)
                        {
                            await ((CoreBase)TheCore).RemoveTransferGroupAsync(someDeleteId, new TresorId());
                        }
                    }

                    #endregion

                    // Completed counts of all groups are summed and cast to int. Example: two
                    // groups reporting 3 and 5 completed items give 8.
                    int completedItemCount =
                        completedItems.Sum(
                            x => (int) x.Value);
                    
                    // Expired-link removal starts no transfer groups, so its count comes from the
                    // CompletedItemCount that removeExpiredLinks increments per link.
                    if (DeleteConfirmVM.OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinks)
                    {
                        completedItemCount = (int) DeleteConfirmVM.CompletedItemCount;
                    }

                    // Operation types without a case below, such as RemoveExpiredLink and
                    // RemoveExpiredLinkToCreateNew, keep this empty message.
                    string toastMessage = "";
                    // With nothing completed, the zero-done resource strings are used; they are
                    // shown without formatting.
                    if (completedItemCount == 0)
                    {
                        switch (DeleteConfirmVM.OperationType)
                        {
                            case ConfirmAndProgressOperationType.Restore:
                                toastMessage = Resources.Toast_RestoreCanceled_ZeroDone;
                                break;
                            case ConfirmAndProgressOperationType.EmptyTrash:
                                toastMessage = Resources.Toast_EmptyTrashCancelled_ZeroDone;
                                break;
                            case ConfirmAndProgressOperationType.MoveToTrash:
                                toastMessage = Resources.Toast_MoveToTrashCancelled_ZeroDone;
                                break;
                            case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                            case ConfirmAndProgressOperationType.PermanentDelete:
                                toastMessage = Resources.Toast_PermanentDeleteCancelled_ZeroDone;
                                break;
                            case ConfirmAndProgressOperationType.AdHocDownload:
                                toastMessage = Resources.Toast_DownloadCancelled_ZeroDone;
                                break;

                            case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                                toastMessage = Resources.RemoveExpiredLinks_CanceledToast_ZeroDone;
                                break;
                        }
                    }
                    else
                    {
                        // Same mapping as above but with the texts that carry a placeholder for
                        // the completed count.
                        switch (DeleteConfirmVM.OperationType)
                        {
                            case ConfirmAndProgressOperationType.Restore:
                                toastMessage = Resources.Toast_RestoreCancelled;
                                break;
                            case ConfirmAndProgressOperationType.EmptyTrash:
                                toastMessage = Resources.Toast_EmptyTrashCancelled;
                                break;
                            case ConfirmAndProgressOperationType.MoveToTrash:
                                toastMessage = Resources.Toast_MoveToTrashCancelled;
                                break;
                            case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                            case ConfirmAndProgressOperationType.PermanentDelete:
                                toastMessage = Resources.Toast_PermanentDeleteCancelled;
                                break;
                            case ConfirmAndProgressOperationType.AdHocDownload:
                                toastMessage = Resources.Toast_DownloadCancelled;
                                break;

                            case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                                toastMessage = Resources.RemoveExpiredLinks_CanceledToast;
                                break;
                        }

                        // SmartFormat fills the count into the chosen text; with 8 completed
                        // items, the first placeholder becomes 8.
                        toastMessage = Smart.Format(toastMessage, completedItemCount);
                    }

                    ToastManager.Instance.ShowToastNotification(toastMessage, MessageBoxIconTypes.Warning);
                    // The dialog closes with Cancel only after the toast has been raised and a
                    // further 250 milliseconds have passed.
                    await Task.Delay(250);

                    DeleteConfirmVM.CloseDialog.Invoke(ModalDialogResult.Cancel);
                }
                catch (Exception e)
                {
                    // A failure while interrupting is logged and reported with an error toast; the
                    // dialog is not closed on this path.
                    await App.Current.Logger.LogError("Error interrupting operation", e);

                    ToastManager.Instance.ShowToastNotification(Resources.Trash_FailedToInterrupt,
                        MessageBoxIconTypes.Error);
                }
            });

            // The work runs on a thread-pool task that waits 100 milliseconds and then marshals
            // WorkAsync onto the GUI dispatcher at ApplicationIdle priority, so it starts only
            // after the dialog has been shown and laid out. The returned task is not observed by
            // Initialize.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                await RunOnGuiAsync(async () => await WorkAsync(dcmip), DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Chooses the routine by the view model's OperationType and awaits it; each routine closes
        /// the dialog itself on its own paths.
        /// </summary>
        public async Task WorkAsync(ConfirmAndProgressModelInputParameters dcmip)
        {
            Task task = null;
            switch (DeleteConfirmVM.OperationType)
            {
                case ConfirmAndProgressOperationType.Restore:
                    task = restora();
                    break;

                case ConfirmAndProgressOperationType.EmptyTrash:
                    task = emptyTrash();
                    break;

                case ConfirmAndProgressOperationType.MoveToTrashOrPermanentDelete:
                case ConfirmAndProgressOperationType.MoveToTrash:
                case ConfirmAndProgressOperationType.PermanentDelete:
                    // All three delete variants share the confirmation step in startDeletion,
                    // which chooses between trash and permanent delete.
                    task = startDeletion();
                    break;

                case ConfirmAndProgressOperationType.AdHocDownload:
                    // The download gets the selected entries and the input's RemoveDrm flag, which
                    // only affects single-file downloads.
                    task = downloadItems(selectedItems, dcmip.RemoveDrm);
                    break;

                case ConfirmAndProgressOperationType.RemoveExpiredLinks:
                    task = removeExpiredLinks(dcmip.LinkIds);
                    break;

                case ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew:
                case ConfirmAndProgressOperationType.RemoveExpiredLink:
                    // Only the first link id is used; the flag is true when the type is
                    // RemoveExpiredLinkToCreateNew.
                    task = removeExpiredLink(dcmip.LinkIds.First(), DeleteConfirmVM.OperationType == ConfirmAndProgressOperationType.RemoveExpiredLinkToCreateNew);
                    break;
            }

            await task;
        }

        /// <summary>
        /// Raised with true just before the core is asked to empty the trash and with false from
        /// the finally block, so subscribers see both edges even when the call throws or is
        /// cancelled.
        /// </summary>
        public event Action<TresorId, bool, ConfirmAndProgressModel> EmptyingTrash;
        #region emptyTrash()
        /// <summary>
        /// Empties the trash of tresorId without asking for confirmation here; the dialog goes
        /// straight to progress mode.
        /// </summary>
        private async Task emptyTrash()
        {
            DeleteConfirmVM.IsInProgressMode = true;

            try
            {
                EmptyingTrash?.Invoke(tresorId, true, this);
                var res = await ((CoreBase)TheCore).EmptyTrashAsync(tresorId);

                // The group id is stored before the cancel check so a cancel click from this point
                // on can remove the group through someDeleteIds.
                someDeleteIds = new List<Id> {res.Result.GroupIdWrapper};

                // The cancel click came while EmptyTrashAsync was pending, so nothing had been
                // recorded for the handler to remove; the group is removed here, and the finally
                // block still closes the dialog with Yes.
                if (isCanceled)
                {
                    await ((CoreBase)TheCore).RemoveTransferGroupAsync(res.Result.GroupIdWrapper, new TresorId());
                    return;
                }

                // WaitTransferResultSlim resolves with an Error object once the group ends, and
                // IsError tells failure from success.
                var err = await WaitTransferResultSlim(tresorId, res.Result.GroupIdWrapper);
                if (err.IsError())
                {
                    App.Current.Logger.LogError("Failed to empty trash!", err);
                    // Failures, whether reported by the transfer result or thrown, are logged and
                    // shown as a toast naming the tresor.
                    ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_FailedToEmptyTrash, tresor.Name),
                        MessageBoxIconTypes.Error);
                }
                else
                {
                    // success!
                    if (!err.IsError())
                    {
                        ToastManager.Instance.ShowToastNotification(
                            Smart.Format(Resources.Trash_EmptyTrashSuccessful, tresor.Name), MessageBoxIconTypes.Success);
                    }
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to empty trash!", ex);
                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_FailedToEmptyTrash, tresor.Name),
                    MessageBoxIconTypes.Error);
            }
            finally
            {
                // Closes with Yes whether the trash was emptied, failed or was cancelled.
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes);

                EmptyingTrash?.Invoke(tresorId, false, this);
            }
        }
        #endregion

        #region restora()
        /// <summary>
        /// Moves the selected entries, by name, out of the trash at parentRelPath. Colliding files
        /// use AskIfDifferent and colliding directories are merged.
        /// </summary>
        private async Task restora()
        {
            DeleteConfirmVM.IsInProgressMode = true;


            try
            {
                var res = await ((CoreBase)TheCore).MoveFromTrashAsync(this.tresorId, this.parentRelPath,
                    selectedItems.Select(item => item.Name), Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.AskIfDifferent,
                    Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.Merge);

                // Stored before the cancel check, as in emptyTrash, so a later cancel click can
                // find the group.
                someDeleteIds = new List<Id> {res.Result.GroupIdWrapper};

                // A cancel that arrived while MoveFromTrashAsync was pending removes the new group
                // here instead of waiting on it.
                if (isCanceled)
                {
                    await ((CoreBase)TheCore).RemoveTransferGroupAsync(res.Result.GroupIdWrapper, new TresorId());
                    return;
                }


                var err = await WaitTransferResultSlim(this.tresorId, res.Result.GroupIdWrapper);

                if (!err.IsError())
                {
                    // The success toast counts the selected entries, not the items the transfer
                    // reported.
                    ToastManager.Instance.ShowToastNotification(
                        Smart.Format(Resources.Trash_ItemsRestoredFroMTrash, selectedItems.Count),
                        MessageBoxIconTypes.Success);
                }
                else
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Trash_RestoreFails,
                        MessageBoxIconTypes.Error);
                    App.Current.Logger.LogError("Failed to restore items!", err);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged through Log rather than LogError and produce no toast; the
                // finally block still closes the dialog with Yes.
                App.Current.Logger.Log("Failed to move items from trash!", e);
            }
            finally
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes);
            }
        }
        #endregion

        #region startDeletion()
        /// <summary>
        /// Validates the selection, fills the confirmation view, waits for the user's answer, and
        /// then hands the chosen action to deleteOrTrashNow.
        /// </summary>
        private async Task startDeletion()
        {
            // Without edit rights an error dialog is shown and no core call is made.
            if (!tresor.CanEdit)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Resources.CloudBrowser_FolderDeleteNoPermission,
                    Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                return;
            }

            // A move to trash refuses a selection that mixes trashed and untrashed entries.
            // Permanent delete accepts it because deleteOrTrashNow splits the two into separate
            // core calls.
            if (!DeleteConfirmVM.IsPermanentDelete)
            {
                if (selectedItems.Any(x => x.IsTrashed) && selectedItems.Any(x=>!x.IsTrashed))
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Trash_MoveToTrashTrashedAndNormal,
                        Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                    return;
                }
            }

            // The permanent-delete checkbox starts unchecked each time the confirmation is shown.
            DeleteConfirmVM.IsPermanentDeleteChecked = false;

            // These flags and the first entry's name let the view word the question for files,
            // directories or both.
            DeleteConfirmVM.IsFilePresent = selectedItems.Any(x => x is FsFileViewModel);
            DeleteConfirmVM.IsDirectoryPresent = selectedItems.Any(x => x is FsDirectoryViewModel);
            DeleteConfirmVM.ItemNameIfOnlyOneItem = selectedItems.First().Name;

            // Any answer other than Yes closes the dialog with Exit and starts nothing.
            if ((await DeleteConfirmVM.GetResultAsync()) != ModalDialogResult.Yes)
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);
                return;
            }
            DeleteConfirmVM.IsInProgressMode = true;

            // Either the checkbox or a permanent-delete operation type leads to Delete; otherwise
            // the entries are moved to the trash.
            if (DeleteConfirmVM.IsPermanentDeleteChecked || DeleteConfirmVM.IsPermanentDelete)
            {
                deleteOrTrashNow(DeleteOrTrashResult.Delete);
            }
            else
            {
                deleteOrTrashNow(DeleteOrTrashResult.Trash);
            }
        }
        #endregion

        #region deleteOrTrashNow()
        /// <summary>
        /// Runs the chosen delete or trash action. Results are reported through toasts or an error
        /// dialog, and the dialog is closed on every path that gets past the None check.
        /// </summary>
        private async Task deleteOrTrashNow(DeleteOrTrashResult res)
        {
            if (res == DeleteOrTrashResult.None)
            {
                return;
            }

            // Set only on the error paths that already closed the dialog with Exit, so the finally
            // block does not close it again with No there.
            bool closed = false;

            FsEntryViewModel peldaItem = selectedItems.First();
            // The selection size is captured before any work and used in the success toasts.
            int sic = selectedItems.Count;
            try
            {
                // A fresh list for this run; each group id is added as soon as it exists so the
                // cancel command can remove it.
                someDeleteIds = new List<Id>();
                if (res == DeleteOrTrashResult.Delete)
                {
                    //PermanentDelete

                    List<string> trash = selectedItems.Where(x => x.IsTrashed).Select(item => item.Name).ToList();
                    // Trashed and untrashed entries go to separate DeletePermanentlyAsync calls,
                    // with true and false as the third argument, because a permanent delete may
                    // mix both.
                    List<string> nonTrashed = selectedItems.Where(x => !x.IsTrashed).Select(item => item.Name).ToList();
                    
                    // Starts as a non-error, so a run in which every group was cancelled is not
                    // reported as a failure. When both groups run, the first error is kept.
                    Garrimex.Asyncapi.Messages.Error err = new Garrimex.Asyncapi.Messages.Error()
                    {
                        Code = Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.None
                    };
                    
                    // The trashed group runs first and is waited on to its end before the
                    // untrashed group is started.
                    if (trash.Count > 0)
                    {
                        var deletePermanentlyResult =
                            await ((CoreBase)TheCore).DeletePermanentlyAsync(tresorId, parentRelPath, true, trash);
                        someDeleteIds.Add(deletePermanentlyResult.Result.GroupIdWrapper);

                        // After a cancel the group is removed and err keeps its non-error start
                        // value.
                        if (isCanceled)
                        {
                            await ((CoreBase)TheCore).RemoveTransferGroupAsync(deletePermanentlyResult.Result.GroupIdWrapper, new TresorId());
                        }
                        else
                        {
                            err = await WaitTransferResultSlim(tresorId, deletePermanentlyResult.Result.GroupIdWrapper);
                        }
                    }

                    if (nonTrashed.Count > 0)
                    {
                        var deletePermanentlyResult =
                            await ((CoreBase)TheCore).DeletePermanentlyAsync(tresorId, parentRelPath, false, nonTrashed);
                        someDeleteIds.Add(deletePermanentlyResult.Result.GroupIdWrapper);

                        if (isCanceled)
                        {
                            await ((CoreBase)TheCore).RemoveTransferGroupAsync(deletePermanentlyResult.Result.GroupIdWrapper, new TresorId());
                        }
                        else
                        {
                            var nonTrashedErr = await WaitTransferResultSlim(tresorId, deletePermanentlyResult.Result.GroupIdWrapper);
                            if (!err.IsError())
                                err = nonTrashedErr;
                        }
                    }

                    // After a cancel nothing is reported here, because the cancel command shows
                    // its own toast. Otherwise isFinished is set so that a later cancel click is
                    // ignored.
                    if (!isCanceled)
                    {
                        isFinished = true;

                        if (!err.IsError())
                        {
                            // With 3 entries selected, the formatted success text receives 3,
                            // whether they were trashed or not.
                            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Trash_ItemsPermanentlyDeleted, sic),
                                MessageBoxIconTypes.Success
                            );
                        }
                        else
                        {
                            // On failure the error is logged, a modal error dialog is awaited, and
                            // the dialog closes with Exit before returning.
                            App.Current.Logger.LogError("DeleteFolder error", err);
                            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_DirectoryDelete_UnknownError,
                                Resources.MessageBox_OK,
                                MessageBoxIconTypes.Error, true, "");

                            DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);
                            closed = true;
                            return;
                        }
                    }
                }
                else if (res == DeleteOrTrashResult.Trash)
                {
                    // MOve to trash
                    var moveToTrashResult =
                        await ((CoreBase)TheCore).MoveToTrashAsync(tresorId, parentRelPath, selectedItems.Select(item => item.Name).ToList());
                    // The whole selection goes to the trash in one group.
                    someDeleteIds.Add(moveToTrashResult.Result.GroupIdWrapper);

                    if (isCanceled)
                    {
                        await ((CoreBase)TheCore).RemoveTransferGroupAsync(moveToTrashResult.Result.GroupIdWrapper, new TresorId());
                    }
                    else
                    {
                        var err = await WaitTransferResultSlim(tresorId, moveToTrashResult.Result.GroupIdWrapper);

                        // isFinished is set once the wait ends, whatever the result; only success
                        // produces a toast on this path.
                        isFinished = true;

                        if (!err.IsError())
                        {
                            ToastManager.Instance.ShowToastNotification(
                                Smart.Format(Resources.Trash_ItemsMovedToTrash, sic), MessageBoxIconTypes.Success
                            );
                        }
                    }
                }

                // Reached after either action completes or after a cancel, closing with Yes.
                DeleteConfirmVM.CloseDialog.Invoke(ModalDialogResult.Yes);
            }
            catch (CoreException ex)
            {
                // Only CoreException is caught here; it marks the run finished and is reported
                // like a failed transfer. Any other exception leaves the method after the finally
                // block runs.
                isFinished = true;

                App.Current.Logger.LogError("DeleteFolder error", ex);
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_DirectoryDelete_UnknownError,
                    Resources.MessageBox_OK,
                    MessageBoxIconTypes.Error, true, "");

                DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);
                closed = true;
            }
            finally
            {
                // Runs after the Yes close and after the uncaught-exception path, but not after
                // the two paths that closed with Exit.
                if (!closed)
                    DeleteConfirmVM.CloseDialog(ModalDialogResult.No);
            }
        }
        #endregion

        #region downloadSingleFile()
        /// <summary>
        /// Downloads one file to a path chosen in a save dialog, shows percentage progress in the
        /// dialog, and on success selects the file in Explorer.
        /// </summary>
        private async Task downloadSingleFile(FsFileViewModel fsFile, bool removeDrm = false)
        {
            string filenameWithoutExt;
            string defaultExt;

            // The DRM-decrypted name is used only when removal was requested and the file is
            // subject to DRM.
            string fileName = (removeDrm && fsFile.InnerItem.IsSubjectToDrm) ? fsFile.InnerItem.DrmDecryptedFileName : fsFile.Name;

            try
            {
                // The name is split at its first dot. Example: "report.final.pdf" gives the base
                // "report" and the extension ".final.pdf".
                if (CommonUtils.HasExtension(fileName))
                {
                    filenameWithoutExt = fileName.Substring(0, fileName.IndexOf('.'));
                    defaultExt = fileName.Substring(fileName.IndexOf('.'));
                }
                else
                {
                    filenameWithoutExt = fileName;
                    defaultExt = "";
                }
                

            }
            catch (Exception ex)
            {
                // Fallback if the split throws: MyPath gives the base name and
                // CommonUtils.GetTrueExtension the extension, with a dot prefixed.
                filenameWithoutExt = MyPath.GetFileNameWithoutExtension(fileName, false);
                defaultExt = "." + CommonUtils.GetTrueExtension(fileName);

                App.Current.Logger.LogError("Failed to provide filename and extension for a file.", ex);
            }

            string filePath = "";

            // For names not valid locally, the core suggests a replacement for the base name and
            // for the extension separately; an empty extension or a bare "." is left as it is.
            if (fsFile.IsLocallyInvalid)
            {
                var o = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(filenameWithoutExt);
                filenameWithoutExt = o.Result.Path;
                if (!string.IsNullOrEmpty(defaultExt) && defaultExt != ".")
                {
                    o = await CoreBase.GetLocallyInvalidPathElementFixSuggestionAsync(defaultExt);
                    defaultExt = o.Result.Path;
                }
            }

            try
            {
                // The dialog prompts before overwriting and shows all files; FileName and
                // DefaultExt carry the suggested base name and extension.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog() {
                    Title = Resources.CloudBrowser_FileSave_SaveDialogHeader,
                    FileName = filenameWithoutExt,
                    DefaultExt = defaultExt,
                    OverwritePrompt = true,
                    Filter = "All Files (*.*)|*.*"
                    
                };

                try
                {
                    // The stored last path is only read here. When it is null, or contains
                    // "system32" or "v0.8" in any letter case, the dialog starts in the Downloads
                    // folder; otherwise InitialDirectory is left unset.
                    string lastPath = ThirdParty.GetLastPathFromRegistry.GetLastPath("*");
                    
                    if (lastPath == null || lastPath.ToLower().Contains("system32") || lastPath.ToLower().Contains("v0.8"))
                    {
                        sfd.InitialDirectory = CommonUtils.DownloadsPath;
                    }
                    
                    
                }
                catch (Exception ex)
                {
                    // Failing to read the last path is logged and does not stop the dialog from
                    // being shown.
                    App.Current.Logger.LogError("Failed to get last path!!!!", ex);
                }


                // ShowDialog returns a nullable bool; anything but true returns without starting a
                // download.
                if (sfd.ShowDialog() == true)
                {
                    filePath = sfd.FileName;
                    var chosenDir = MyPath.GetDirectoryName(filePath, true);
                }
                else
                {
                    return;
                }

                string thePath = filePath;

                // The DRM handling follows removeDrm alone: RemoveDrm when it is set, NoConversion
                // otherwise.
                var result = await ((CoreBase)TheCore).DownloadFileAsync(this.tresorId, fsFile.RelPath, fsFile.IsTrashed, thePath, 0, removeDrm ? Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.RemoveDrm : Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.NoConversion);
                someDeleteIds = new List<Id> { result.Result.GroupIdWrapper };

                // A cancel that came while the dialog or the core call was pending removes the new
                // group at once.
                if (isCanceled)
                {
                    await ((CoreBase)TheCore).RemoveTransferGroupAsync(result.Result.GroupIdWrapper, new TresorId());
                    return;
                }

                try
                {
                    // Turns the transfer's 0 to 1 progress into a percentage; 0.42 shows as 42.
                    void Progress(ProtoWrapper<TransferState> transferState)
                    {
                        DeleteConfirmVM.Progress = transferState.Proto.Progress * 100;
                    }
                    
                    // TransferException from the wait is logged without a toast; any other
                    // exception reaches the outer catch.
                    var err = await WaitTransferResultSlim(this.tresorId, result.Result.GroupIdWrapper, Progress);
                    if (!err.IsError())
                    {
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileDownloaded,fileName), MessageBoxIconTypes.Success);
                        // Explorer opens at the downloaded file only after a successful transfer.
                        CommonUtils.OpenExplorerAndSelectFile(thePath);
                    }
                }
                catch (TransferException ex)
                {
                    await App.Current.Logger.LogError("WaitTransferResult error", ex);
                }
            }
            catch (Exception ex)
            {
                // Covers failures from the save dialog, the core download call and the cancel-time
                // removal.
                App.Current.Logger.LogError(
                    "Failed to choose target file to download from cloud browser!!!!",
                    ex);
            }
        }

        #endregion

        #region downloadItems()

        /// <summary>
        /// Downloads several entries into a chosen folder, running trashed and untrashed entries as
        /// separate groups and combining their progress into one bar. Every path closes the dialog:
        /// with Exit before the core is called, and with Yes from then on.
        /// </summary>
        private async Task downloadItems(List<FsEntryViewModel> items, bool removeDrm = false)
        {
            // Progress mode is switched on before any check, and there is no confirmation step for
            // downloads.
            DeleteConfirmVM.IsInProgressMode = true;

            if (items == null)
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);
                return;
            }

            // Only file and directory view models are counted; these counts choose the single-file
            // path and word the final toast.
            var files = items.Where(x => x is FsFileViewModel).ToList();
            var directories = items.Where(x => x is FsDirectoryViewModel).ToList();

            if (files.Count == 0 && directories.Count == 0)
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);

                return;
            }

            // Exactly one file and no directories goes through the save-file dialog instead of a
            // folder picker.
            if (files.Count == 1 && directories.Count == 0)
            {
                await downloadSingleFile(files.First() as FsFileViewModel, removeDrm);

                DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes); // manager should return selection

                return;
            }


            // The local parentRelPath shadows the field: it is the directory of the first file, or
            // of the first directory when there are no files, and every entry is sent relative to
            // it.
            FsEntryViewModel peldaItem = files.Count > 0 ? files.First() : directories.First();
            string parentRelPath = MyPath.GetDirectoryName(peldaItem.RelPath, false);


            // The folder picker starts in the Downloads folder; an empty result means the user
            // cancelled, so the dialog closes with Exit.
            string saveToTarget = CommonUtils.ChooseFolderPath(CommonUtils.DownloadsPath,
                App.Current.MainWindow, false);
            if (string.IsNullOrEmpty(saveToTarget))
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Exit);
                return;
            }

            try
            {
                bool hadSuccess = false;

                // These are lazy queries over items, evaluated again at each use.
                IEnumerable<string> nonTrash = items.Where(x => !x.IsTrashed).Select(x => x.Name);

                IEnumerable<string> trash = items.Where(x => x.IsTrashed).Select(x => x.Name);

                DownloadItemsResult theRes = null;
                DownloadItemsResult theTraRes = null;

                someDeleteIds = new List<Id>();

                // Untrashed entries are sent with false for the trash flag and trashed ones with
                // true; both merge colliding directories and ask when colliding files differ.
                if (nonTrash.Any())
                {
                    theRes = await ((CoreBase)TheCore).DownloadItemsAsync(this.tresorId, parentRelPath,
                        false, nonTrash, saveToTarget,
                        Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.Merge,
                        Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.AskIfDifferent,
                        Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.NoConversion);
                    someDeleteIds.Add(theRes.Result.GroupIdWrapper);

                    if (isCanceled)
                    {
                        await ((CoreBase)TheCore).RemoveTransferGroupAsync(theRes.Result.GroupIdWrapper, new TresorId());
                    }
                }

                if (trash.Any())
                {
                    theTraRes = await ((CoreBase)TheCore).DownloadItemsAsync(this.tresorId, parentRelPath,
                        true, trash, saveToTarget,
                        Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling.Merge,
                        Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling.AskIfDifferent,
                        Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling.NoConversion);
                    someDeleteIds.Add(theTraRes.Result.GroupIdWrapper);

                    if (isCanceled)
                    {
                        await ((CoreBase)TheCore).RemoveTransferGroupAsync(theTraRes.Result.GroupIdWrapper, new TresorId());
                    }
                }

                // After a cancel, the groups have already been removed one by one above, and the
                // finally block closes with Yes.
                if (isCanceled)
                {
                    return;
                }

                // Declared outside the try so the finally block can detach the same delegate.
                CoreEventDelegate transferRemoved = null;
                try
                {
                    Task<Error> trashTask = null, nTrashTask = null;

                    double trashProgress = 0;
                    double nonTrashProgress = 0;

                    ulong trashCompleted = 0;
                    ulong nonTrashCompleted = 0;

                    ulong trashItems = 0;
                    ulong nonTrashItems = 0;

                    // When both groups run, the per-transfer share of progress is halved, and so
                    // is the untrashed share.
                    bool containsBoth = nonTrash.Any() && trash.Any();

                    double denominator = containsBoth ? 2 : 1;

                    // Partial progress (0 to 1) of each transfer that has reported but not yet
                    // finished, keyed by Id2.
                    Dictionary<Id2, double> progress = new Dictionary<Id2, double>();

                    var reportProgress = new Action(() =>
                    {
                        // Example: 4 trashed and 6 untrashed items, two transfers at 0.5 each,
                        // both groups running, gives 1.0 / 10 / 2 * 100 = 5.
                        var gp = progress.Sum(x => x.Value) / (double) (trashItems + nonTrashItems) / denominator * 100;

                        // Each group's share is its completed items over its total items as a
                        // percentage, or 0 while that group has reported no total.
                        nonTrashProgress = nonTrashItems == 0 ? 0 : ((double) nonTrashCompleted / (double) nonTrashItems * 100);
                        trashProgress = trashItems == 0 ? 0 : ((double) trashCompleted / (double) trashItems * 100);

                        DeleteConfirmVM.CompletedItemCount = (trashCompleted + nonTrashCompleted);

                        // Continuing the example: 2 of 4 trashed done is 50, 3 of 6 untrashed done
                        // is 50 halved to 25, plus 5, giving 80. Math.Min caps the bar at 100.
                        double prog = trashProgress + (nonTrashProgress / denominator) + gp;

                        DeleteConfirmVM.Progress = Math.Min(prog, 100);

                        // RemainingItemCount is the total items of both groups minus the completed
                        // items of both.
                        DeleteConfirmVM.RemainingItemCount = (trashItems + nonTrashItems) - (trashCompleted + nonTrashCompleted);
                    });
                    
                    // Detached once the download ends.
                    transferRemoved = (core, transfer) =>
                    {
                        // Remove returns true only for a tracked transfer, so removal events of
                        // unrelated transfers do not refresh the display.
                        if (progress.Remove(transfer.Id2))
                        {
                            reportProgress();
                        }
                        
                    };
                    ((CoreBase)TheCore).TransferRemovedEvent += transferRemoved;
                    
                    // Group states carry item totals and completed counts. A group whose
                    // DownloadItemsQuery is null or not IsTrash updates the untrashed counters.
                    Action<ProtoWrapper<TransferGroupState>> groupProgressChanged = (transferGroupState) =>
                    {
                        if (transferGroupState == null || transferGroupState.Proto == null)
                            return;
                        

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

                        reportProgress();
                    };

                    // The first report adds a transfer and later reports update it; a tracked
                    // transfer at 1.0 or more is dropped so finished transfers stop counting as
                    // partial progress.
                    Action<ProtoWrapper<TransferState>> progressChanged = (transferState) =>
                    {
                        if (transferState == null || transferState.Proto == null)
                            return;

                        if (progress.ContainsKey(transferState.Id2))
                        {
                            if (transferState.Proto.Progress >= 1.0)
                                progress.Remove(transferState.Id2);
                            else
                                progress[transferState.Id2] = (transferState.Proto.Progress);
                        }
                        else
                        {
                            progress.Add(transferState.Id2, transferState.Proto.Progress);
                        }

                        reportProgress();
                    };

                    // trashTask waits on theRes, the untrashed group, and nTrashTask waits on
                    // theTraRes, the trashed group; both share the same progress handlers.
                    if (theRes != null)
                        trashTask = WaitTransferResultSlim(tresorId, theRes.Result.GroupIdWrapper, progressChanged,
                            groupProgressChanged);
                    if (theTraRes != null)
                        nTrashTask = WaitTransferResultSlim(tresorId, theTraRes.Result.GroupIdWrapper, progressChanged,
                            groupProgressChanged);

                    Error[] ret = null;

                    // With both groups, WhenAll gathers both errors in order. With one group, ret
                    // holds its single error, and with none ret stays null.
                    if (trashTask != null && nTrashTask != null)
                    {
                        ret = await Task.WhenAll(trashTask, nTrashTask);
                    }
                    else
                    {
                        if (trashTask != null)
                        {
                            var e = await trashTask;
                            ret = new[] {e};
                        }
                        else if (nTrashTask != null)
                        {
                            var e = await nTrashTask;
                            ret = new[] {e};
                        }
                    }

                    // Neither group was started; the exception is caught and logged by the general
                    // catch below.
                    if (ret == null)
                    {
                        throw new Exception("Nothing is downloaded.");
                    }

                    // Only the first failing group decides the message; all results are logged
                    // together.
                    if (ret.Any(x => x.IsError()))
                    {
                        var err = ret.First(x => x.IsError());

                        App.Current.Logger.LogError("WaitTransferResult error", ret);

                        bool isDiskFull = false;
                        try
                        {
                            // Disk-full is detected from the cause's message containing
                            // "diskspace" in any case; a missing cause or message counts as not
                            // disk-full.
                            isDiskFull = err.Cause.Message.ToLower().Contains("diskspace");
                        }
                        catch
                        {
                        }

                        // A disk error whose message matches gets a modal dialog after a 300
                        // millisecond pause; any other failure gets an error toast.
                        if (err.Code == Garrimex.Asyncapi.Messages.Error.Types.ErrorCode.DiskError && isDiskFull)
                        {
                            await Task.Delay(300);
                            MessageBoxShows.ShowUnknownErrorDialog(Resources.FilesInError_DiskFull,
                                Resources.MessageBox_OK, MessageBoxIconTypes.Error, false,
                                Properties.Resources.Resources_Download_DiskIsFull);
                        }
                        else
                        {
                            ToastManager.Instance.ShowToastNotification(Resources.Toast_DownloadFailed,
                                MessageBoxIconTypes.Error);
                        }
                    }

                    // One successful group is enough to open Explorer and show the success toast,
                    // even when the other group failed.
                    if (ret.Any(x => !x.IsError()))
                    {
                        hadSuccess = true;
                    }
                }
                catch (TransferException ex)
                {
                    App.Current.Logger.LogError("WaitTransferResult error", ex);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("WaitTreansferResult exception", ex);
                }
                finally
                {
                    ((CoreBase)TheCore).TransferRemovedEvent -= transferRemoved;
                }

                if (hadSuccess)
                {
                    // Explorer selects the first entry's name inside the target folder.
                    CommonUtils.OpenExplorerAndSelectFile(MyPath.Combine(true, saveToTarget, peldaItem.Name));

                    // The toast counts files when there are any, and otherwise counts directories.
                    if (files.Count > 0)
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FilesDownloaded,files.Count),
                            MessageBoxIconTypes.Success);
                    else
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FolderDownloaded,directories.Count),
                            MessageBoxIconTypes.Success);
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("Download failed!", ex);
            }
            finally
            {
                // Every path that reached the try closes with Yes, including cancellation and
                // failures.
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes);
            }
        }
        #endregion

        #region removeExpiredLinks()

        /// <summary>
        /// Asks for confirmation, then removes the links one by one on a thread-pool thread,
        /// updating count and progress after each.
        /// </summary>
        private async Task removeExpiredLinks(List<Id> linkIds)
        {
            DeleteConfirmVM.IsPermanentDeleteChecked = false;
            ModalDialogResult gr = await DeleteConfirmVM.GetResultAsync();

            // The dialog closes with the user's own answer when it is not Yes.
            if (gr != ModalDialogResult.Yes)
            {
                DeleteConfirmVM.CloseDialog(gr);

                return;
            }

            DeleteConfirmVM.IsInProgressMode = true;

            await Task.Run(async () =>
            {
                foreach (var linkId in linkIds)
                {
                    // Cancellation is checked before each link, so a link whose removal is already
                    // running is completed.
                    if (isCanceled)
                    {
                        return;
                    }

                    try
                    {
                        await ((CoreBase)TheCore).RemoveLiveLinkAsync(linkId);
                    }
                    catch (Exception e)
                    {
                        // A failed removal is logged and still counted below, so the loop always
                        // moves on to the next link.
                        App.Current.Logger.LogError("Failed to remove expired link", e);
                    }

                    DeleteConfirmVM.CompletedItemCount += 1;
                    // Progress uses ItemCount from Initialize, the LinkIds count when Items is
                    // null. Example: 1 of 4 links done gives 25.
                    DeleteConfirmVM.Progress = DeleteConfirmVM.CompletedItemCount / (double) DeleteConfirmVM.ItemCount * 100.0;
                }
            });

            // The success toast reports CompletedItemCount, which includes links whose removal
            // threw.
            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.RemoveExpiredLinks_ToastSuccess, DeleteConfirmVM.CompletedItemCount),
                MessageBoxIconTypes.Success);

            DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes);
        }

        #endregion

        #region removeExpiredLink()

        /// <summary>
        /// Reads the link's state to name it and set its type in the view, asks for confirmation,
        /// removes the link, and sends a LinkRevoked metric on success.
        /// </summary>
        private async Task removeExpiredLink(Id linkId, bool isReactivate)
        {
            ProtoWrapper<LiveLinkState> lls = null;

            bool shouldExit = false;

            // The state is read on a thread-pool thread and, because of ConfigureAwait(false), the
            // view-model properties below are set from that thread.
            await Task.Run(async () =>
            {
                try
                {
                    lls = await ((CoreBase)TheCore).GetLiveLinkStateAsync(linkId).ConfigureAwait(false);
                    // A missing state or payload sets shouldExit instead of throwing.
                    if (lls?.Proto == null)
                    {
                        shouldExit = true;
                        return;
                    }
                         
                    // Tresor links are named after their tresor, file links after their file name,
                    // and folder links after the last segment of their relative path.
                    if (ExtensionMethods.IsTresorLink(lls.Proto))
                    {
                        DeleteConfirmVM.ItemNameIfOnlyOneItem = 
                            CurrentUser.GetTresorName(lls.TresorId);
                        DeleteConfirmVM.LinkType = LinkTypes.TresorLink;
                    }
                    else if (!lls.Proto.IsDirectory)
                    {
                        DeleteConfirmVM.ItemNameIfOnlyOneItem = lls.Proto.FileName;
                        DeleteConfirmVM.LinkType = LinkTypes.FileLink;
                    }
                    else
                    {
                        DeleteConfirmVM.ItemNameIfOnlyOneItem = MyPath.GetFileName(lls.Proto.RelPath, false);
                        DeleteConfirmVM.LinkType = LinkTypes.FolderLink;
                    }
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogError("Couldn't get live link", e);
                    shouldExit = true;
                }
            });

            // When the state could not be read, the dialog is closed with No.
            if (shouldExit)
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.No);
            }

            DeleteConfirmVM.IsPermanentDeleteChecked = false;
            // As in removeExpiredLinks, any answer but Yes closes the dialog with that answer.
            var gr = await DeleteConfirmVM.GetResultAsync();

            if (gr != ModalDialogResult.Yes)
            {
                DeleteConfirmVM.CloseDialog(gr);

                return;
            }

            DeleteConfirmVM.IsInProgressMode = true;


            bool success = false;
            // success becomes true only after RemoveLiveLinkAsync returns without throwing.
            await Task.Run(async () =>
            {
                try
                {
                    await ((CoreBase)TheCore).RemoveLiveLinkAsync(linkId).ConfigureAwait(false);
                    success = true;

                    // Metrics are sent inside their own try with an empty catch, so a metrics
                    // failure leaves success true.
                    try
                    {
                        // Comparisons on the nullable chain are false when any part is null.
                        // Example: OpenLimit 5 and OpenCount 5 with a limit set gives
                        // openLimitExceeded true.
                        bool badPwLimitExceeded = lls?.Proto?.IsPasswordProtected == true && lls?.Proto?.IsBadPasswordLimitExceeded == true;
                        bool openLimitExceeded = lls?.Proto?.IsOpenLimitSet == true && (lls?.Proto?.OpenCount >= lls?.Proto?.OpenLimit);
                        
                        // The flow records a revoked link. type, expired, reactivate and
                        // other_uploads are sent as fixed values, while the two limit flags come
                        // from the state read before confirmation.
                        WinGuiV5.Utilities.UserSessionLogger.Helper.AddFlow(MetricsFlow.LiveLinkFlow,
                            WinGuiV5.Utilities.ExtendedMetricsType.LinkRevoked, MetricsSource.Share);

                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "type",
                            "tresor");

                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "expired",
                            "yes");

                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow,
                            "reactivate", "yes");

                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow,
                            "other_uploads", "no");
                        
                        
                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow,
                            "bad_password_limit_exceeded", badPwLimitExceeded ? "yes" : "no");
                        WinGuiV5.Utilities.UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow,
                            "open_limit_exceeded", openLimitExceeded ? "yes" : "no");
                        
                        

                        WinGuiV5.Utilities.UserSessionLogger.Helper.SendMetrics(MetricsFlow.LiveLinkFlow,
                            WinGuiV5.Utilities.ExtendedMetricsType.LinkRevoked);
                    }
                    catch
                    {
                    }
                }
                catch (Exception e)
                {
                    // A failed removal is logged and shown in a modal dialog with a Continue
                    // button; success stays false, so the dialog closes with No.
                    await App.Current.Logger.LogError("Couldn't remove expired link", e);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Link_FailedToRemoveExpired,
                        Resources.MessageBox_Continue, MessageBoxIconTypes.None, false, "");
                }
            });

            if (success)
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.Yes);
            }
            else
            {
                DeleteConfirmVM.CloseDialog(ModalDialogResult.No);
            }
        }

        #endregion

        /// <summary>
        /// Satisfies IDisposable; no work is done here.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Returns the view model built by Initialize; it is null before Initialize unless a caller
        /// set DeleteConfirmVM.
        /// </summary>
        public object GetViewModel()
        {
            return DeleteConfirmVM;
        }
    }
}
