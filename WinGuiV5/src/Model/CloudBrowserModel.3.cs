/*
 * Handles drag-and-drop uploads and folder creation for the folder being browsed. It also turns
 * core directory entries into file and folder view models, and keeps the shown listing in step
 * with directory-change events from the core. The event handler only queues each change and
 * signals directoryChangeAggregator. DirectoryChangeShouldRun drains that queue on a worker task
 * and sends each change's removed and changed children to removeItems, addItems or updateItems.
 * Those three share actualDictionary, guarded by lockActualDictionary, which records the children
 * already seen, keyed by path and trash flag. View changes are marshalled through RunOnGui or
 * RunOnGuiBlock.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using WinGuiV5.Properties;
using Google.Protobuf.Collections;
using FileCollisionHandling = Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling;
using DirectoryCollisionHandling = Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling;
using ErrorCode = Garrimex.Asyncapi.Messages.Error.Types.ErrorCode;

namespace WinGuiV5.Model
{
    internal partial class CloudBrowserModel : ZenlavoModelBase, ICreatableModel, IDisposable, ISelectedContentHost
    {
        #region Drag and drop upload and related helpers
        /// <summary>
        /// Uploads dropped local paths into optionalTargetFolder, or into the folder being browsed
        /// when that argument is empty. Read-only tresors and trashed folders are refused with a
        /// toast. Dropped names are checked against a snapshot of the target's children, and the
        /// user is asked how to resolve clashes. The same window then shows progress while each
        /// path is uploaded in turn, using collision modes derived from the chosen ConflictResult.
        /// </summary>
        private  async Task uploadTheDropped(string[] dropped, string optionalTargetFolder = "")
        {
            // The DRM metric is logged before the edit-permission check, so a refused upload into
            // a DRM tresor is still counted.
            if (tresor.IsDrm)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowserUpload);
            }
            if (!tresor.CanEdit)
            {
                ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_ReaderUpload, MessageBoxIconTypes.Error);
                return;
            }

            if ((actualBrowsingItem.IsTrashed))
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_CannotUploadIntoTrash, MessageBoxIconTypes.Error);
                return;
            }

            // The permission and trash checks come first, so their toasts still appear for an
            // empty drop.
            if (dropped.Length == 0)
            {
                return;
            }

            // Example: dropping onto a subfolder tile passes that subfolder's rel path; dropping
            // onto the list itself passes "" and the current folder is used.
            var actRel = string.IsNullOrEmpty(optionalTargetFolder) ? actualBrowsingItem.RelPath : optionalTargetFolder;     //even though target is the TresorRoot, this can still be empty

            var hasFile = false;
            var hasDir = false;

            int fileCounter = 0;
            int dirCounter = 0;
            // This first pass only classifies the paths. A path that no longer exists counts as
            // neither file nor folder. hasFile and hasDir later choose the dialog wording: only
            // files, only folders or mixed.
            foreach (var singleDropped in dropped)
            {
                var itsFile = File.Exists(singleDropped);
                var itsDir = Directory.Exists(singleDropped);

                if (itsFile)
                {
                    fileCounter++;
                }

                if (itsDir)
                {
                    dirCounter++;
                }

                hasFile |= itsFile;
                hasDir |= itsDir;
            }

            // Clashes are judged against this one listing of the target folder, taken before any
            // dialog is shown.
            var children = (await TheCore.GetDirectoryChildrenAsync(tresorId, actRel)).Result.Child.ToList();
            // The await can outlast the model; if it was deactivated meanwhile, the method stops
            // before any window opens.
            if (!isActive)
            {
                return;
            }
            int conflictingFileCounter = 0;
            var fileMatchesDirs = 0;
            var dirMatchesFile = 0;
            var correctDroppedList = new List<string>();
            var conFiles = new List<string>();
            var correctDroppedListWithOverwrite = new List<string>();
            string[] changedDropped;

            foreach (var droppedFileFullPath in dropped)
            {
                var isFile = File.Exists(droppedFileFullPath);
                var isDirectory = Directory.Exists(droppedFileFullPath);

                hasFile |= isFile;
                hasDir |= isDirectory;

                // A clash needs the same name and the same kind, so a dropped file "a" beside a
                // cloud folder "a" is not a clash. Example: dropping report.pdf and Photos where
                // report.pdf already exists puts report.pdf in conFiles, Photos in
                // correctDroppedList, and both in correctDroppedListWithOverwrite.
                if (children.Any(child => ((isFile && !child.IsDirectory && child.Name == Path.GetFileName(droppedFileFullPath)) || (isDirectory && child.IsDirectory && child.Name == Path.GetFileName(droppedFileFullPath)))))
                {
                    conFiles.Add(droppedFileFullPath);
                    correctDroppedListWithOverwrite.Add(droppedFileFullPath);
                    conflictingFileCounter++;

                }
                else
                {
                    correctDroppedListWithOverwrite.Add(droppedFileFullPath);
                    correctDroppedList.Add(droppedFileFullPath);
                }
            }
            // None survives only if no branch below assigns a result; the switch further down then
            // logs it as unexpected.
            var userActionResult = ConflictResult.None;

            //logic with GUI
            App.Current.MainWindow.ShowWindow();
            App.Current.MainWindow.Activate();
            var conFilesSpecialText = "";

            if (fileMatchesDirs > 0)
            {
                conFilesSpecialText = Smart.Format(Resources.CloudBrowser_UploadConflict_FileMatchesDir, fileMatchesDirs);
            }

            if (dirMatchesFile > 0)
            {
                conFilesSpecialText += Smart.Format(Resources.CloudBrowser_UploadConflict_DirMatchesFile, dirMatchesFile);
            }

            var uploadId = new Id();
            // One view model serves both the clash question and the progress display, and
            // IsUploadMode switches between them. With an empty actRel the destination is the
            // tresor root and the tresor's name is shown. A single-item name is only filled in
            // when exactly one path was dropped.
            var conTres = new ConflictingFilesViewModel(0) { SpecialText = conFilesSpecialText, IsOnlyFiles = hasFile && !hasDir, IsOnlyFolders = hasDir && !hasFile, IsMixed = hasDir && hasFile, DestinationIsTresorRoot = string.IsNullOrEmpty(actRel), DestinationName = string.IsNullOrEmpty(actRel) ? tresor.Name : MyPath.GetFileName(actRel, false), ItemNameIfOnlyOneItem = (dropped.Length == 1 ? MyPath.GetFileName(dropped[0]) : "") };
            var cfw = new ConflictingFilesWindow { DataContext = conTres, HostWindow = App.Current.ModalHost };

            // Cancel asks the core to stop the execution identified by both parts of uploadId. It
            // then closes the window and, on the GUI thread, removes this upload's progress entry
            // and lowers DropdCount.
            conTres.CancelProgressCommand = new AsyncDelegateCommand(async o =>
            {
                await TheCore.CancelMemberExecutionAsync(ContextEnvironment.CreateForCurrentUser(tresor.Id), uploadId.First, uploadId.Second);
                ToastManager.Instance.ShowOrUpdateProgressNotification(Resources.Toast_Progress_UploadCanceled, 1, ToastIconTypes.UploadCanceled, Resources.Toast_ProgressTimeLeft_Computing);
                cfw.Close();
                RunOnGuiBlock(() =>
                {
                    this.actualBrowsingItem.ProgressUploadChange.Remove(uploadId.First);
                    this.actualBrowsingItem.DropdCount--;
                    this.actualBrowsingItem.NotifyVisuAndProgs();
                });

            });

            // Each dropped item gets a zero progress entry, so the dialog lists every item before
            // its first progress event. Items with the same file name share one entry, and empty
            // names are skipped.
            foreach (var singleFile in dropped)
            {
                var name = MyPath.GetFileName(singleFile);
                if (!string.IsNullOrEmpty(name))
                {
                    conTres.Progresses[name] = 0;
                }
            }
            var shown = false;
            // With clashes, the window opens in question mode and the method waits on
            // UserResponseEvent. The show call is not awaited, so the window stays open and is
            // reused for progress. An Exit result ends the method without uploading anything.
            if (conflictingFileCounter > 0)
            {
                conTres.IsUploadMode = false;

                foreach (var singleDroppedFile in conFiles)
                {
                    conTres.ConflictingFiles.Add(new ConflictingFileViewModel(MyPath.GetFileName(singleDroppedFile), Directory.Exists(singleDroppedFile)) { FullPath = singleDroppedFile });
                }
                shown = true;
                App.Current.ModalHost.ShowModalDialogQuestionAsync(cfw);
                await conTres.UserResponseEvent.WaitAsync();

                var result = conTres.ModalDialogFirstResult;
                if (result == ModalDialogResult.Exit)
                {
                    return;
                }
                result.IsTrue();
                userActionResult = conTres.ChosenConflictResult;
            }
            else
            {
                // Without clashes no question is asked. ResolveConflicts then maps below to
                // renaming files and overwriting folders.
                if (conflictingFileCounter == 0)
                {
                    if (fileMatchesDirs > 0 || dirMatchesFile > 0)
                    {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(conFilesSpecialText,Resources.MessageBox_OK,MessageBoxIconTypes.Warning,false);
                        userActionResult = ConflictResult.ResolveConflicts;

                    }
                    else
                    {
                        userActionResult = ConflictResult.ResolveConflicts;
                    }

                }
            }

            // Skip uploads only the paths without a clash; every other choice uploads all of them
            // and lets the collision mode settle each clash. Example: 3 dropped, all 3 clashing,
            // Skip chosen gives an empty changedDropped, and the next check returns without
            // uploading.
            if (userActionResult == ConflictResult.Skip)
            {
                changedDropped = correctDroppedList.ToArray();
            }
            else
            {
                changedDropped = correctDroppedListWithOverwrite.ToArray();
            }

            if (changedDropped.Length == 0)
            {
                return;
            }

            // The total size is set before the window switches to upload mode, so progress can be
            // shown against the whole amount.
            var totalSizeInBytes = ContextEnvironment.GetSizeOfFilesAndDirs(changedDropped);
            conTres.TotalSizeInBytes = totalSizeInBytes;
            conTres.IsUploadMode = true;
            // shown is true only when the clash question already opened this window, so the window
            // is never opened twice.
            if (!shown)
            {
                App.Current.ModalHost.ShowModalDialogQuestionAsync(cfw);
            }

            // Rename stays in effect when the switch reaches its default branch, after the
            // unexpected value is logged.
            var chosenMode = FileCollisionHandling.Rename;
            var chosenDirMode = DirectoryCollisionHandling.Rename;

            // MergeFolders keeps existing files (Cancel) but merges into existing folders. Skip
            // cancels both modes, although skipped items were already left out of changedDropped.
            switch (userActionResult)
            {
                case ConflictResult.KeepBoth:
                    chosenMode = FileCollisionHandling.Rename;
                    chosenDirMode = DirectoryCollisionHandling.Rename;
                    break;
                case ConflictResult.Overwrite:
                    chosenMode = FileCollisionHandling.Overwrite;
                    chosenDirMode = DirectoryCollisionHandling.Overwrite;
                    break;
                case ConflictResult.Skip:
                    chosenMode = FileCollisionHandling.Cancel;
                    chosenDirMode = DirectoryCollisionHandling.Cancel;
                    break;
                case ConflictResult.MergeFolders:
                    chosenMode = FileCollisionHandling.Cancel;
                    chosenDirMode = DirectoryCollisionHandling.Overwrite;
                    break;
                case ConflictResult.ResolveConflicts:
                    chosenMode = FileCollisionHandling.Rename;
                    chosenDirMode = DirectoryCollisionHandling.Overwrite;
                    break;
                case ConflictResult.None:
                default:
                    App.Current.Logger.LogError("Unexpected collision handling mode: " + userActionResult);
                    break;
            }
            // Items upload one after another. Each call reports through progressEventMap under the
            // shared uploadId, which is the id the cancel command uses.
            await DoTaskAsync(async delegate
            {
                var directoryChildrenLength = changedDropped.Length;
                long currentUploadedChildren = 0;

                try
                {
                    // isActive is checked before and after each item, so deactivating the model
                    // stops the loop at the next item boundary. Paths removed locally since the
                    // drop fall into the continue branch and are skipped.
                    foreach (var droppedFileFullPath in changedDropped)
                    {
                        if (!isActive)
                        {
                            break;
                        }
                        if (File.Exists(droppedFileFullPath))
                        {
                            await TheCore.UploadFileAsync(tresorId, droppedFileFullPath, actRel, MyPath.GetFileName(droppedFileFullPath), chosenMode, false, progressEventMap, uploadId);
                        }
                        else if (Directory.Exists(droppedFileFullPath))
                        {
                            await TheCore.UploadDirectoryAsync(tresorId, droppedFileFullPath, actRel, MyPath.GetFileName(droppedFileFullPath), chosenDirMode, false, progressEventMap, uploadId);
                        }
                        else
                        {
                            continue;
                        }
                        currentUploadedChildren++;
                        if (!isActive)
                        {
                            break;
                        }
                    }
                    // When the model has gone inactive, the progress cleanup and refresh of the
                    // current folder are skipped.
                    if (!isActive)
                    {
                        return;
                    }
                    // On completion, this upload's progress entry is dropped and the current
                    // folder item is refreshed from its own inner item.
                    RunOnGuiBlock(() =>
                        {
                            this.actualBrowsingItem.ProgressUploadChange.Remove(uploadId.First); // removing upload done/canceled progresses
                            this.actualBrowsingItem.Update(actualBrowsingItem.InnerItem);
                            this.actualBrowsingItem.NotifyVisuAndProgs();
                        });
                }
                catch (ModelCreationAbortedException)
                {
                    ToastManager.Instance.ShowOrUpdateProgressNotification(Resources.Toast_Progress_UploadCanceled, 1, ToastIconTypes.UploadCanceled, Resources.Toast_ProgressTimeLeft_Computing);
                    RunOnGuiBlock(() =>
                    {
                        this.actualBrowsingItem.ProgressUploadChange.Remove(uploadId.First);
                        this.actualBrowsingItem.DropdCount--;
                        this.actualBrowsingItem.NotifyVisuAndProgs();
                    });
                }
            });
        }
        #endregion

        #region Create folder (+GUI) and related helpers
        /// <summary>
        /// Asks for a name and validates it: empty, dot names and slashes are rejected, as are
        /// paths that are too long and names used by a shown non-trashed entry. The folder is then
        /// created under the current folder through the core. A cancelled dialog yields null, and
        /// checkFolderName rejects that without a message.
        /// </summary>
        private  async Task createFolder()
        {
            var newName = await getNewFolderName();

            if (!checkFolderName(newName))
            {
                return;
            }
            var fullPath = MyPath.Combine(false, actualBrowsingItem.RelPath, newName);

            if (!checkPathLength(fullPath))
            {
                return;
            }

            // Passing false means only non-trashed entries block the name; a trashed entry with
            // the same name does not.
            if (isNameUsedInCurrentDirectory(newName, false))
            {
                App.Current.Logger.LogError("Create folder failed. File or dir with this name already exist.");
                RunOnGuiBlock(async () =>
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.CloudBrowser_ErrorPanel_FileOrDirectoryAlreadyExists, icon: MessageBoxIconTypes.Error);
                });
                return;
            }

            // A failing core call produces an error toast and a log entry; the exception is not
            // rethrown.
            try
            {
                await TheCore.CreateDirectoryAsync(tresorId, fullPath);

                ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FolderCreated, newName),
                    MessageBoxIconTypes.Success);
            }
            catch (Exception ex)
            {
                ToastManager.Instance.ShowToastNotification(
                    Smart.Format(Resources.CloudBrowser_FolderCreationFailed, newName),
                    MessageBoxIconTypes.Error);
                await App.Current.Logger.LogError("Create folder error", ex);
            }
        }
        
        /// <summary>
        /// Null or empty names return false with no dialog, so a cancelled name prompt ends
        /// quietly. Only ".", ".." and "/" trigger the invalid-characters error; other characters
        /// are not checked here.
        /// </summary>
        private static bool checkFolderName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }

            if (name == "." || name == ".." || name.Contains("/"))
            {
                MessageBoxShows.ShowUnknownErrorDialog(Resources.NewTresor_PathcontainsInvalidChars);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Path.GetFullPath is called only to catch PathTooLongException. A relative path is
        /// resolved against the process's current directory, so that directory's length counts
        /// towards the limit. Any other exception from GetFullPath is ignored and the path is
        /// accepted.
        /// </summary>
        private static bool checkPathLength(string path)
        {
            try
            {
                Path.GetFullPath(path);
                return true;
            }
            catch (PathTooLongException)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Resources.NewTresor_PathTooLong);

                return false;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// The name is compared exactly, with ==, and only against the entries currently shown, not
        /// against a fresh listing from the core.
        /// </summary>
        private bool isNameUsedInCurrentDirectory(string name, bool isTrash)
        {
            return CloudBrowserVM.ActualFsEntries.Any(child => child.Name == name && child.IsTrashed == isTrash);
        }

        /// <summary>
        /// Returns the entered name only when the modal dialog is confirmed, otherwise null.
        /// </summary>
        private async static Task<string> getNewFolderName()
        {
            FolderCreatorViewModel fvm = new FolderCreatorViewModel();
            FolderCreator fc = new FolderCreator { DataContext = fvm, HostWindow = App.Current.ModalHost };

            return (await App.Current.ModalHost.ShowModalDialogQuestionAsync(fc)).IsTrue() ? fvm.NewFolderName : null;
        }
        #endregion

        #region converters
        /// <summary>
        /// Converts each child in order. The resulting view models' rel paths join parentRel and
        /// the child's name through MyPath.Combine.
        /// </summary>
        private List<FsEntryViewModel> convertDirectoryChildrenToViewModel(IEnumerable<RelPathInfo> children, string parentRel, bool useLazyIconLoad)
        {
            return
                children.Select(toConvert => convertDirectoryChildToViewModel(toConvert, parentRel, useLazyIconLoad))
                    .ToList();
        }

        /// <summary>
        /// Folders get neither the lazy-icon flag nor the live-link or DRM settings. Files take
        /// CanCreateLiveLink from the user's state equalling ErrorCode.None, and IsRmsDocument from
        /// the child's DRM flag.
        /// </summary>
        private FsEntryViewModel convertDirectoryChildToViewModel(RelPathInfo child, string parentRel, bool useLazyIconLoad)
        {
            if (child.IsDirectory)
            {
                return new FsDirectoryViewModel(CloudBrowserVM, child, child.Name, MyPath.Combine(false, parentRel, child.Name));
            }

            return new FsFileViewModel(CloudBrowserVM, child, child.Name, MyPath.Combine(false, parentRel, child.Name), useLazyIconLoad)
            {
                CanCreateLiveLink = CurrentUser.UserspaceState.CanCreateLiveLink == ErrorCode.None,
                IsRmsDocument = child.IsSubjectToDrm
            };
        }
        #endregion

        /// <summary>
        /// Runs on the core's event callback. It only queues the change and signals the aggregator,
        /// so all processing happens when DirectoryChangeShouldRun drains changeQueue.
        /// </summary>
        private void TheCore_DirectoryChildrenChangeEvent(CoreBase core, ProtoWrapper<DirectoryChildrenChange> arg)
        {
            string changedString = "";
            foreach (var relPathInfo in arg.Proto.Changed)
            {
                changedString = changedString + arg.Proto.ParentPath + "/" + relPathInfo.Name + "(" + relPathInfo.Status.ToString() + ")" + "|";
            }

            changeQueue.Enqueue(arg);
            directoryChangeAggregator.Handle();
        }

        /// <summary>
        /// Drains changeQueue on a thread-pool task, applying changes in arrival order. Deleting
        /// the watched folder navigates back, and a change for another tresor ends the drain. Very
        /// large changes force list view. Loading flags are updated, and removed and changed
        /// children are applied.
        /// </summary>
        private void DirectoryChangeShouldRun()
        {
            Task.Run(async () =>
            {

                // If content is still loading when a drain starts, ActualDirectory is reassigned
                // on the GUI thread.
                if (CloudBrowserVM.IsContentLoading)
                {
                    RunOnGui(() =>
                            {
                                CloudBrowserVM.ActualDirectory = actualBrowsingItem;
                            });
                }

                // tries counts failed dequeues. After three failed attempts with 500 ms pauses, a
                // fourth failure signals the aggregator again and ends this drain, leaving any
                // remaining items to a later run.
                var tries = 0;
                while (!changeQueue.IsEmpty)
                {
                    ProtoWrapper<DirectoryChildrenChange> change;
                    if (!changeQueue.TryDequeue(out change))
                    {
                        tries++;
                        if (tries > 3)
                        {
                            directoryChangeAggregator.Handle();
                            return;
                        }
                        await Task.Delay(500);
                        continue;
                    }

                    // Deletion of the watched folder triggers BackCommand and ends the drain;
                    // changes still queued wait for the next signal.
                    if (change.Proto.IsDeleted)
                    {
                        RunOnGui(() =>
                                {
                                    CloudBrowserVM.BackCommand.Execute(null);

                                });
                        return;
                    }

                    // A change for another tresor ends the whole drain rather than skipping just
                    // that change.
                    if (!change.TresorId.Equals(tresorId))
                        return;

                    // More than 1500 changed children switch the view to list mode and mark the
                    // mode as overridden.
                    if (change.Proto.Changed.Count > 1500)
                    {
                        CloudBrowserVM.ViewModeOverridden = true;
                        CloudBrowserVM.ViewMode = ListViewMode.List;
                        CloudBrowserVM.IsIconsView = false;
                        CloudBrowserVM.IsListView = true;
                    }

                    // Changes flagged IsLoading mean more batches will follow. Only a change
                    // without that flag clears IsContentLoading at the end of its iteration.
                    var shouldSetLoadingToFalse = !change.Proto.IsLoading;

                    if (change.Proto.IsLoading)
                    {
                        CloudBrowserVM.IsContentLoading = true;
                    }

                    string changedString = "";
                    foreach (var relPathInfo in change.Proto.Changed)
                    {
                        changedString = changedString + change.Proto.ParentPath + "/" + relPathInfo.Name + "(" +  relPathInfo.Status.ToString() + ")" + "|";
                    }


                    var theChange = change.Proto;

                    // goToRoot does nothing when the current item is already the root; otherwise
                    // it loads the root's content on the GUI thread.
                    Action goToRoot = (() =>
                    {
                        if (actualBrowsingItem.IsRoot)
                        {
                            return;
                        }

                        RunOnGui(() =>
                            {
                                loadDirContentToVm(root);
                            });

                        return;
                    });

                    if (theChange.IsDeleted)
                    {
                        goToRoot();
                        return;
                    }

                    // When the second item of watchedDirectory is false, the browser jumps to the
                    // root. Otherwise a non-trashed current folder has its info reloaded from the
                    // core, and failures are ignored so the remaining steps still run.
                    if (theChange.IsNormalDeleted)
                    {
                        if (!watchedDirectory.Item2)
                        {
                            goToRoot();
                            return;
                        }

                        if (!CloudBrowserVM.ActualDirectory.IsTrashed && !theChange.IsDeleted)
                        {
                            try
                            {
                                var currAdirItem = CloudBrowserVM.ActualDirectory;
                                var x = await TheCore.GetRelPathInfoAsync(tresorId, CloudBrowserVM.ActualDirectory.RelPath, true);
                                currAdirItem.UpdateInnerItem(x.Result);
                                CloudBrowserVM.NotifyActual();
                            }
                            catch
                            {
                                //ignored
                            }
                        }
                    }

                    // A trash deletion while a watched trashed folder is shown sends the browser
                    // to the root.
                    if (theChange.IsTrashDeleted && (CloudBrowserVM.ActualDirectory?.IsTrashed ?? false) && watchedDirectory.Item2)
                    {
                        goToRoot();
                        return;
                    }

                    // Any other change while a watched trashed folder is shown reloads that
                    // folder's info. Failures are ignored.
                    if ((CloudBrowserVM.ActualDirectory?.IsTrashed ?? false) && watchedDirectory.Item2 && !theChange.IsDeleted && !theChange.IsNormalDeleted && !theChange.IsTrashDeleted)
                    {
                        try
                        {
                            var x = await TheCore.GetRelPathInfoAsync(tresorId, CloudBrowserVM.ActualDirectory.RelPath, false);
                            CloudBrowserVM.ActualDirectory.UpdateInnerItem(x.Result);
                            CloudBrowserVM.NotifyActual();
                        }
                        catch
                        {
                            //ignored
                        }
                    }

                    // Removals run before changes. A name removed and re-added in one change is
                    // first dropped from actualDictionary, so updateItems treats it as new and
                    // adds it again.
                    if (theChange.Removed?.Count > 0)
                    {
                        removeItems(theChange.ParentPath, theChange.Removed);
                    }

                    if (theChange.Changed?.Count > 0)
                    {
                        // When watchFlag is set, this change is taken as a full listing: addItems
                        // rebuilds actualDictionary from it. The flag is then cleared, so later
                        // changes go through updateItems.
                        if (watchFlag)
                        {
                            watchFlag = false;
                            addItems(theChange.ParentPath, theChange.Changed, shouldSetLoadingToFalse);
                        }
                        else
                        {
                            updateItems(theChange.ParentPath, theChange.Changed, shouldSetLoadingToFalse);
                        }
                    }
                    else if (theChange.Changed?.Count == 0 && shouldSetLoadingToFalse)
                    {
                        CloudBrowserVM.ActualDirectory = actualBrowsingItem;
                    }

                    if (shouldSetLoadingToFalse)
                    {
                        CloudBrowserVM.IsContentLoading = false;
                    }
                }
            });
        }

        /// <summary>
        /// Ignores changes for any folder but the current one. Children absent from
        /// actualDictionary are recorded there and added as new view models; known children update
        /// their existing view model. Example: the dictionary holds "a" and the change lists a and
        /// b, so a is updated and b is added.
        /// </summary>
        private void updateItems(string parentRelPath, RepeatedField<RelPathInfo> changed, bool shouldSetLoadingToFalse)
        {
            if (!CommonUtils.RelPathEquals(parentRelPath, actualBrowsingItem.RelPath))
            {
                return;
            }

            List<RelPathInfo> toAdd = new List<RelPathInfo>();
            List<Tuple<FsEntryViewModel, RelPathInfo>> toUpdate = new List<Tuple<FsEntryViewModel, RelPathInfo>>();

            foreach (var changedItem in changed)
            {
                var relPath = new GuiRelPath(MyPath.Combine(false, parentRelPath, changedItem.Name), changedItem.IsTrash);

                var isContains = false;
                // The lookup and the insert happen under one lock, so addItems and removeItems
                // cannot change the dictionary between the two steps.
                lock (lockActualDictionary)
                {
                    if (!actualDictionary.ContainsKey(relPath))
                    {
                        actualDictionary[relPath] = changedItem;
                        //now we surely want to be notified if a change happens again (first top tuple), but we surely should not touch the VMs below, cause there does not exist any
                    }
                    else
                    {
                        isContains = true;
                        //and here we only know, that dictionary contained something, but this piece of information does not mean we also have a viewmodel, but it only means, that we have seen...
                    }
                }

                if (isContains)
                {
                    // The entries are copied with ToArray before searching. A known child with no
                    // matching view model is skipped.
                    var foundVm = CloudBrowserVM.ActualFsEntries.ToArray().FirstOrDefault(x => x.Name == changedItem.Name && x.IsTrashed == changedItem.IsTrash);
                    if (foundVm != null)
                    {
                        toUpdate.Add(new Tuple<FsEntryViewModel, RelPathInfo>(foundVm, changedItem));
                    }
                }
                else
                {
                    toAdd.Add(changedItem);
                }
            }

            // ActualDirectory is reassigned after updates only when nothing will be added;
            // otherwise AddActuals below follows. Without updates, the loading flag is cleared
            // here, and cleared again after any additions.
            if (toUpdate.Count > 0)
            {
                RunOnGuiBlock(() =>
                    {
                        foreach (var tuple in toUpdate)
                        {
                            ProgressProtoReceived(tuple.Item2);
                            tuple.Item1.Update(tuple.Item2);
                        }

                        if (toAdd.Count == 0)
                        {
                            CloudBrowserVM.ActualDirectory = actualBrowsingItem;
                        }
                    });
            }
            else if (shouldSetLoadingToFalse)
            {
                CloudBrowserVM.IsContentLoading = false;
            }

            if (toAdd.Count == 0)
            {
                return;
            }

            RunOnGuiBlock(() =>
                {
                    foreach (var addItem in toAdd)
                    {
                        ProgressProtoReceived(addItem);
                    }

                    CloudBrowserVM.AddActuals(convertDirectoryChildrenToViewModel(toAdd, parentRelPath, false), actualBrowsingItem);

                    if (shouldSetLoadingToFalse)
                    {
                        CloudBrowserVM.IsContentLoading = false;
                    }
                });
        }

        /// <summary>
        /// Only children recorded in actualDictionary are removed from the view. A shown entry that
        /// was never recorded there stays visible.
        /// </summary>
        private void removeItems(string parentRelPath, RepeatedField<RemovedChild> removedItems)
        {
            if (!CommonUtils.RelPathEquals(parentRelPath, actualBrowsingItem.RelPath))
            {
                return;
            }

            List<FsEntryViewModel> toRemove = new List<FsEntryViewModel>();
            foreach (var removedItem in removedItems)
            {
                var relPath = new GuiRelPath(MyPath.Combine(false, parentRelPath, removedItem.Name), removedItem.IsTrash);

                var isContains = false;
                lock (lockActualDictionary)
                {
                    if (actualDictionary.ContainsKey(relPath))
                    {
                        RelPathInfo relPathInfoToRemove;
                        actualDictionary.TryRemove(relPath, out relPathInfoToRemove);
                        isContains = true;
                    }
                }

                if (isContains)
                {
                    var foundVm = CloudBrowserVM.ActualFsEntries.ToArray().FirstOrDefault(x => x.Name == removedItem.Name && x.IsTrashed == removedItem.IsTrash);
                    if (foundVm != null)
                    {
                        toRemove.Add(foundVm);
                    }
                }
            }

            if (toRemove.Count == 0)
            {
                return;
            }

            // actualBrowsingItem may have changed while the loop ran, so the parent folder is
            // compared again before the view is touched.
            if (!CommonUtils.RelPathEquals(parentRelPath, actualBrowsingItem.RelPath))
            {
                return;
            }

            RunOnGuiBlock(() =>
                {
                    // Passes only the removal list; nothing is added.
                    CloudBrowserVM.UpdateActuals(null, toRemove);
                });

        }

        /// <summary>
        /// Replaces actualDictionary's contents with the given children, then adds their view
        /// models. If the model goes inactive partway, it returns: the dictionary may be left
        /// partly filled and the view is not changed.
        /// </summary>
        private void addItems(string parentRelPath, RepeatedField<RelPathInfo> added, bool setContentLoadingToFalse)
        {
            if (!CommonUtils.RelPathEquals(parentRelPath, actualBrowsingItem.RelPath))
            {
                return;
            }

            var li = convertDirectoryChildrenToViewModel(added, parentRelPath, false);
            if (!isActive)
            {
                return;
            }

            // The clear and the refill happen under one lock, so updateItems and removeItems wait
            // until the new contents are complete.
            lock (lockActualDictionary)
            {
                actualDictionary.Clear();
                foreach (var x in li)
                {
                    if (!isActive)
                    {
                        return;
                    }
                    actualDictionary[new GuiRelPath(x.RelPath, x.IsTrashed)] = x.InnerItem;
                }
            }

            if (!isActive)
            {
                return;
            }
            RunOnGuiBlock(() =>
                {
                    CloudBrowserVM.AddActuals(li, actualBrowsingItem);

                    if (setContentLoadingToFalse)
                    {
                        CloudBrowserVM.IsContentLoading = false;
                    }
                });
        }

        /// <summary>
        /// Maps the file's extension to a DRM access metric by exact string match on lowercase
        /// values. Any other extension falls to the Other metric.
        /// </summary>
        private ExtendedMetricsType getRmsLog(FsFileViewModel fsFileViewModel, bool isOpen)
        {
            switch (CommonUtils.GetTrueExtension(fsFileViewModel.Name))
            {
                case "doc":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Doc;
                case "docx":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Docx;
                case "xls":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Xls;
                case "xlsx":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Xlsx;
                case "ppt":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Ppt;
                case "pptx":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Pptx;
                case "ppdf":
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Ppdf;
                default:
                    return ExtendedMetricsType.ExtendedMetrics_DRM_CloudBrowser_Access_Other;
            }
        }

        public object GetViewModel()
        {
            return CloudBrowserVM;
        }
    }
}
