/*
 * Runs a move or copy of selected tresor entries into a folder the user picks in a dialog tree.
 * Initialize builds MoveCopyViewModel and wires its commands, LoadTheRootTreeAsync fills the
 * folder tree lazily through loadItem, and picking a folder runs selectPathAndExecute once. Move
 * sends all items in one core call and repeats it only for names that hit AlreadyExists. Copy
 * sends one item per call and retries an item after the user answers a conflict. Both paths log
 * metrics and then close the dialog; shared state is the one-shot selected flag, the initializing
 * flag that blocks expansion, and the items, operation and tresor set in Initialize.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using WinGuiV5.Properties;
using Path = System.IO.Path;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Backs the move/copy folder picker. Initialize must run first, because every other member
    /// reads MoveCopyVM or the fields it sets.
    /// </summary>
    class MoveCopyModel : ZenlavoModelBase, IDisposable, ICreatableModel
    {
        private string tresorName;
        private TresorId tresorId;
        private UserSpecificObjects CurrentUser;
        /// <summary>
        /// Entries being moved or copied. A move takes its source folder from the first item's
        /// parent and sends only item names, so every item is treated as living in that folder.
        /// </summary>
        private FsEntryViewModel[] items;
        private MoveCopyOperation operation;
        private ManualResetEventSlim moveProgressResetEvent;
        /// <summary>
        /// Set by the first selection and never reset here, so each instance runs the operation at
        /// most once and later selections return at once.
        /// </summary>
        private bool selected;
        public MoveCopyViewModel MoveCopyVM { get; set; }
        /// <summary>
        /// The cast throws if the parameters are of another type; TresorId must be a key of
        /// CurrentUser.Tresors.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            var inputParams = (MoveCopyModelInputParameters) parameters;
            CurrentUser = inputParams.CurrentUser;
            operation = inputParams.Operation;
            items = inputParams.Items;
            tresorId = inputParams.TresorId;
            var tresorState = CurrentUser.Tresors[inputParams.TresorId];
            // Picks the remembered "warning okayed" flag that matches the operation, so copy and
            // move keep separate answers.
            var warningOkayed = operation == MoveCopyOperation.Move
                ? inputParams.MoveWarningOkayed
                : inputParams.CopyWarningOkayed;
            // The callback runs with the dialog's "don't show again" choice. False leaves the
            // stored flags untouched, and true stores the flag for the current operation only.
            this.MoveCopyVM = new MoveCopyViewModel(tresorState.Name, items.Select(x => x.RelPath).ToArray(), warningOkayed,
            dontshow =>
            {
                if (!dontshow) return;
                if (operation == MoveCopyOperation.Copy)
                {
                    CurrentUser.UserSpecificData.SetCopyWarningOkayed(true);
                }
                else if (operation == MoveCopyOperation.Move)
                {
                    CurrentUser.UserSpecificData.SetMoveWarningOkayed(true);
                }
            }, operation, inputParams.TargetFolder);
            this.MoveCopyVM.Operation = this.operation;
            tresorName = tresorState.Name;
            // Expansion is ignored while the tree is still being built, for arguments that are not
            // tree nodes, and for the root, whose children LoadTheRootTreeAsync loads itself.
            this.MoveCopyVM.ExpandItemCommand = new DelegateCommand(arg =>
            {
                if (initializing) return;
                if ((!(arg is ClassicTreeItemViewModel ctvm))) return;
                if (ctvm.IsRootItem()) return;
                // loadItem returns straight away for nodes whose IsLoading is false, so only nodes
                // still waiting for children trigger core calls.
                DoTaskAsync(async () => { await loadItem(ctvm); });
            });

            // Accepts a tree node or a raw relative path. The root node maps to "", the tresor
            // root.
            this.MoveCopyVM.SelectCommand = new DelegateCommand(async arg =>
            {
                if (arg is ClassicTreeItemViewModel node)
                {
                    var relPath = node.IsRootItem() ? "" : node.NameAndRelPath;
                    await selectPathAndExecute(relPath);
                }
                else if (arg is string s)
                {
                    await selectPathAndExecute(s);
                }
            });
        }


        /// <summary>
        /// When the view model is already in progress mode, this replays selection with the stored
        /// TargetFolder; the selected guard keeps it from running the operation a second time.
        /// </summary>
        public void CheckForWork()
        {
            if (!this.MoveCopyVM.IsProgressMode) return;
            this.MoveCopyVM.SelectCommand.Execute(this.MoveCopyVM.TargetFolder);
        }

        /// <summary>
        /// Starts true so expand commands that arrive before the root tree exists are ignored.
        /// </summary>
        bool initializing = true;

        public void LoadTheRootTreeAsync()
        {
            initializing = true;
            this.MoveCopyVM.InitializingTree = true;
            ClassicTreeItemViewModel root = null;
            // Closing the root item selects the tresor root as the target.
            async void RootTreeItemOnClose()
            {
                await selectPathAndExecute("");
            }

            // Runs on the GUI at idle priority. The root's children are loaded before it is put
            // into RootItem, and only then are expansion and the tree's initializing state
            // released.
            RunOnGui(async () =>
            {
                root = new ClassicTreeItemViewModel(tresorName, null, RootTreeItemOnClose);
                await loadItem(root);
                this.MoveCopyVM.RootItem = new ObservableCollection<ClassicTreeItemViewModel>() {root};
                MoveCopyVM.RootItem.First().IsExpanded = true;
                initializing = false;
                MoveCopyVM.InitializingTree = false;
            }, DispatcherPriority.ApplicationIdle);
        }

        private async Task selectPathAndExecute(string relPath)
        {
            await DoTaskAsync(async () =>
            {
                // One-shot guard: a second SelectCommand or CheckForWork call returns here without
                // touching anything.
                if (selected) return;
                selected = true;
                MoveCopyVM.SelectedFolder = relPath;
                MoveCopyVM.TargetFolder = MoveCopyVM.SelectedFolder;
                var stopped = false;
                // Cancel only sets stopped. Neither operation loop reads it; it is read only at
                // the end, where it decides whether this method closes the dialog.
                MoveCopyVM.CancelCommand = new DelegateCommand(arg => { stopped = true; });
                MoveCopyVM.IsProgressMode = true;
                MoveCopyVM.IsSelectMode = false;
                var conflictResult = ConflictResult.None;

                if (operation == MoveCopyOperation.Move)
                {
                    foreach (var item in items)
                    {
                        // A target that HasParentPath relates to any moved item aborts the whole
                        // move before any core call, closes the dialog and shows an error box.
                        if (relPath.HasParentPath(item.RelPath))
                        {
                            RunOnGui(async () =>
                            {
                                MoveCopyVM.CloseDialog(ModalDialogResult.No);
                                // The short pause lets the dialog close before the error box
                                // opens.
                                await Task.Delay(200);
                                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                                    MessageBoxText: "Cannot move folder into itself.", MessageBoxCancelClick: Resources.MessageBox_OK,
                                    MessageBoxIconType: MessageBoxIconTypes.Error);
                            }, DispatcherPriority.ApplicationIdle);
                            // Returning here skips the metrics and the final close, since the
                            // dialog is already closed; selected stays true.
                            return;
                        }
                    }

                    var stopwatch = Stopwatch.StartNew();
                    var conflictedFiles = 0;
                    var conflictedFolders = 0;
                    var sourceFolder = MyPath.GetDirectoryName(items[0].RelPath, false);
                    var targetFolder = MoveCopyVM.SelectedFolder;
                    var moveItems = new List<Move.Types.Item>();
                    foreach (var item in items)
                    {
                        moveItems.Add(new Move.Types.Item { SourceName = item.Name, TargetName = item.Name });
                    }
                    var keepBoth = false;
                    var skipped = false;

                    try
                    {
                        // Each pass moves moveItems. Files that collide fail unless keepBoth is
                        // set, in which case they are renamed; folders always merge. A pass with
                        // no AlreadyExists transfers ends the loop.
                        while (true)
                        {
                            Tuple<TransferGroupState, List<TransferState>> transferResult = null;
                            try
                            {
                                var moveResult = await TheCore.MoveAsync(tresorId, sourceFolder, targetFolder, moveItems,
                                    keepBoth ? Move.Types.FileCollisionHandling.Rename : Move.Types.FileCollisionHandling.Fail,
                                    Move.Types.DirectoryCollisionHandling.Merge);
                                // Waits for the whole transfer group; Item2 holds one state per
                                // transfer and is scanned for collisions.
                                transferResult = await WaitTransferResult(tresorId, moveResult.Result.GroupIdWrapper, null, null);
                            }
                            catch (CoreException ex)
                            {
                                stopwatch.Stop();
                                App.Current.Logger.LogError("MoveFile exception", ex);
                                // Rethrown so the outer catch shows the failure toast, as the copy
                                // path does.
                                throw;
                            }

                            var transfers = transferResult.Item2;
                            var conflTrs = transfers.Where(x => x.Error.Code == Error.Types.ErrorCode.AlreadyExists).ToList();
                            if (conflTrs.Count <= 0) break;

                            conflictedFiles += conflTrs.Count;
                            // The conflict list is built on the GUI thread, and the answer is read
                            // from ActualConflictResult after WaitForConflictResolution returns.
                            MoveCopyVM.InitiateConflict();
                            RunOnGui(() =>
                            {
                                var conflictingFiles = new List<ConflictingFileViewModel>();
                                foreach (var transfer in conflTrs)
                                {
                                    conflictingFiles.Add(new ConflictingFileViewModel(MyPath.GetFileName(transfer.RelPath, false), transfer.IsDirectory));
                                }
                                MoveCopyVM.ShowMultiConflict(conflictingFiles);
                            }, DispatcherPriority.ApplicationIdle);
                            MoveCopyVM.WaitForConflictResolution();
                            conflictResult = MoveCopyVM.ActualConflictResult;

                            var skip = false;
                            var cancel = false;
                            // KeepBoth repeats the move with renaming, Skip stops and leaves the
                            // colliding items where they are, and every other answer cancels.
                            switch (conflictResult)
                            {
                                case ConflictResult.KeepBoth:
                                    keepBoth = true;
                                    break;
                                case ConflictResult.Skip:
                                    skip = true;
                                    break;
                                default:
                                    cancel = true;
                                    break;
                            }

                            if (cancel || skip) break;

                            // The retry holds only the colliding names. Example: moving a, b and c
                            // where b already exists in the target moves a and c on the first
                            // pass, then moves b alone with Rename on the second.
                            if (keepBoth)
                            {
                                moveItems = new List<Move.Types.Item>();
                                foreach (var transfer in conflTrs)
                                {
                                    moveItems.Add(new Move.Types.Item
                                    {
                                        SourceName = MyPath.GetFileName(transfer.RelPath, false),
                                        TargetName = MyPath.GetFileName(transfer.RelPath, false)
                                    });
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Core and other failures end up here: the error is logged and a toast
                        // shown, but metrics are still logged and the dialog is still closed.
                        App.Current.Logger.LogError("Failed to move files.", ex);
                        ToastManager.Instance.ShowToastNotification(Resources.Toast_FailedToMoveFiles, MessageBoxIconTypes.Error);
                    }

                    if (stopwatch.IsRunning)
                    {
                        stopwatch.Stop();
                    }

                    var conflictResponse = "";
                    if (keepBoth)
                    {
                        conflictResponse = "rename";
                    }
                    if (skipped)
                    {
                        conflictResponse = "skip";
                    }

                    // File and folder counts come from the requested items, not from what was
                    // actually moved.
                    var metrics = new Dictionary<string, string>
                    {
                        { "files", items.Count(x => !x.IsDirectory).ToString() },
                        { "folders", items.Count(x => x.IsDirectory).ToString() },
                        { "time", stopwatch.ElapsedMilliseconds.ToString() },
                        { "conflicted_files", conflictedFiles.ToString() },
                        { "conflicted_folders", conflictedFolders.ToString() },
                        { "conflict_response", conflictResponse }
                    };
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Moved, metrics, false);
                }
                else if (operation == MoveCopyOperation.Copy)
                {
                    // Items are copied one per core call. index advances only on success or Skip,
                    // so a conflict retries the same item with the handling mapped from the user's
                    // answer.
                    try
                    {
                        // When true, the current conflict answer carries over to later items
                        // instead of being cleared after each success.
                        var applyAll = false;
                        var stopwatch = Stopwatch.StartNew();
                        var fileConflicts = 0;
                        var folderConflicts = 0;
                        var index = 0;
                        while (index < items.Length)
                        {
                            var itemRelPath = items[index].RelPath;
                            var fileName = items[index].Name;
                            var targetPath = MyPath.Combine(false, MoveCopyVM.SelectedFolder, fileName);
                            // Copying an item into its own folder would collide with itself, so
                            // KeepBoth is forced for it and for all later items. Example:
                            // "Docs/a.txt" copied into "Docs" makes a renamed duplicate.
                            if (CommonUtils.RelPathEquals(itemRelPath, targetPath, false))
                            {
                                conflictResult = ConflictResult.KeepBoth;
                                applyAll = true;
                            }

                            try
                            {
                                // Mapping: KeepBoth renames both files and folders, Overwrite
                                // overwrites files and merges folders, MergeFolders fails files
                                // and merges folders, and any other answer fails both.
                                var keepBoth = conflictResult == ConflictResult.KeepBoth;
                                var overwrite = conflictResult == ConflictResult.Overwrite;
                                // Until answered, folder collisions fail here instead of merging,
                                // so they reach the conflict dialog too; the answer given is then
                                // sent for files and folders alike.
                                var copyResult = await TheCore.CopyAsync(tresorId, MyPath.GetDirectoryName(itemRelPath, false), MoveCopyVM.SelectedFolder,
                                    new List<Move.Types.Item> { new Move.Types.Item { SourceName = fileName, TargetName = fileName } },
                                    keepBoth ? Move.Types.FileCollisionHandling.Rename : overwrite ? Move.Types.FileCollisionHandling.Overwrite : Move.Types.FileCollisionHandling.Fail,
                                    keepBoth ? Move.Types.DirectoryCollisionHandling.Rename
                                        : overwrite || conflictResult == ConflictResult.MergeFolders ? Move.Types.DirectoryCollisionHandling.Merge : Move.Types.DirectoryCollisionHandling.Fail);
                                // The group result is awaited but not inspected, so only a thrown
                                // CoreException counts as a failed item.
                                await WaitTransferResultSlim(tresorId, copyResult.Result.GroupIdWrapper, null, null);
                                index++;
                                MoveCopyVM.FinishedFileCount++;
                                // Without apply-all, the answer covers this one item and the next
                                // item starts with no conflict handling again.
                                if (!applyAll)
                                {
                                    conflictResult = ConflictResult.None;
                                }
                            }
                            catch (CoreException ex)
                            {
                                // The stopwatch is never restarted, so the time metric covers only
                                // the span up to the first core exception.
                                stopwatch.Stop();
                                await App.Current.Logger.LogError("CopyFile exception", ex);
                                // AlreadyExists opens the conflict dialog unless an apply-all
                                // KeepBoth is already in force. In that case, and for any other
                                // error, the exception goes to the outer catch.
                                if (ex.Error.Code == Error.Types.ErrorCode.AlreadyExists &&
                                    (!applyAll || conflictResult != ConflictResult.KeepBoth))
                                {
                                    if (items[index].IsDirectory)
                                    {
                                        folderConflicts++;
                                    }
                                    else
                                    {
                                        fileConflicts++;
                                    }
                                    MoveCopyVM.InitiateConflict();
                                    RunOnGui(() => MoveCopyVM.ShowConflict(fileName), DispatcherPriority.ApplicationIdle);
                                    MoveCopyVM.WaitForConflictResolution();
                                    conflictResult = MoveCopyVM.ActualConflictResult;
                                    // Skip moves past the item and counts it as finished; any
                                    // other answer retries the same index.
                                    if (conflictResult == ConflictResult.Skip)
                                    {
                                        index++;
                                        MoveCopyVM.FinishedFileCount++;
                                    }
                                    applyAll = MoveCopyVM.ActualApplyAll;
                                    continue;
                                }
                                // Ends the copy loop: the outer catch logs, shows a toast, and the
                                // remaining items are not copied.
                                throw ex;
                            }
                        }

                        stopwatch.Stop();
                        var conflictResponse = "";
                        // Reports the last answer still in effect. Without apply-all it was reset
                        // to None after the last success, so the response is usually "".
                        switch (conflictResult)
                        {
                            case ConflictResult.KeepBoth:
                                conflictResponse = "rename";
                                break;
                            case ConflictResult.Overwrite:
                                conflictResponse = "overwrite";
                                break;
                            case ConflictResult.Skip:
                                conflictResponse = "skip";
                                break;
                            case ConflictResult.MergeFolders:
                            case ConflictResult.ResolveConflicts:
                            case ConflictResult.None:
                                conflictResponse = "";
                                break;
                        }

                        var metrics = new Dictionary<string, string>
                        {
                            { "files", items.Count(x => !x.IsDirectory).ToString() },
                            { "time", stopwatch.ElapsedMilliseconds.ToString() },
                            { "conflicts", fileConflicts.ToString() },
                            { "conflict_response", conflictResponse },
                            { "is_duplicate", "false" }
                        };
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Copied, metrics, false);
                    }
                    catch (Exception ex)
                    {
                        App.Current.Logger.LogError("Failed to copy files.", ex);
                        ToastManager.Instance.ShowToastNotification(Resources.Copy_FailedToCopy, MessageBoxIconTypes.Error);
                    }
                }

                // The dialog is closed with Yes here only if cancel was not pressed.
                if (!stopped)
                {
                    RunOnGui(() => MoveCopyVM.CloseDialog(stopped ? ModalDialogResult.No : ModalDialogResult.Yes),
                        DispatcherPriority.ApplicationIdle);
                }
            });
        }

        /// <summary>
        /// Fills node with its subfolders. It returns false only when the node is not waiting to
        /// load, and true in every other case, errors included. Each listed folder is watched only
        /// while it is read and unwatched in a finally block.
        /// </summary>
        private async Task<bool> loadItem(ClassicTreeItemViewModel node)
        {
            if (!node.IsLoading) return false;
            try
            {
                var relPath = "";

                if (!node.IsRootItem())
                {
                    relPath = node.NameAndRelPath;
                }

                // On a watch error the method returns before any children are set, so the node
                // stays in its loading state.
                var watchresult = await TheCore.WatchDirectoryAsync(tresorId, relPath, false, 0);
                if (watchresult.Error.IsError())
                {
                    return true;
                }

                try
                {
                    // Only directories are kept, because the tree offers folders as targets.
                    var children = (await TheCore.GetDirectoryChildrenAsync(tresorId, relPath, false))
                        .Result.Child.Where(x => x.IsDirectory);
                    
                    if (children.Any())
                    {
                        var newItems = new List<ClassicTreeItemViewModel>();
                        var time = Time.GetTime();
                        // Becomes true once more than 3000 ms have passed since listing began. The
                        // child that trips the limit is still probed, but later ones are not.
                        // Example: with five children and the limit crossed at the fourth, the
                        // fourth is probed and the fifth is not.
                        var wrong = false;
                        foreach (var data in children)
                        {
                            ClassicTreeItemViewModel childRet = null;
                            // Tree items are created synchronously on the GUI thread; each one's
                            // select callback selects its own relative path.
                            RunOnGuiBlock(() =>
                            {
                                var relP = TreeViewItemViewModelBase.BuildRelPath(data.Name, node);
                                childRet = new ClassicTreeItemViewModel(relP, node,
                                    async () => { await selectPathAndExecute(relP); });
                            });
                            if (!wrong)
                            {
                                wrong = Time.GetTime() - time > 3000; // More than 3s spent. Need to skip this
                                try
                                {
                                    var innerRelPath = childRet.NameAndRelPath;
                                    try
                                    {
                                        // Probes one level down so that folders without subfolders
                                        // can be marked as having no children before the user
                                        // expands them.
                                        var resInner = await TheCore.WatchDirectoryAsync(tresorId, innerRelPath, false, 0);
                                        if (resInner.Error.IsError())
                                        {
                                            await App.Current.Logger.LogError("Failed to watch directory: " + resInner.Error?.Code);
                                        }
                                        else
                                        {
                                            var resGetChildren = await TheCore.GetDirectoryChildrenAsync(tresorId, innerRelPath, false);
                                            if (resGetChildren.Error.IsError())
                                            {
                                                await App.Current.Logger.LogError("Failed to get directory children: " + resGetChildren.Error?.Code);
                                            }
                                            else if (resGetChildren.Result.Child.All(x => !x.IsDirectory))
                                            {
                                                // Children of unprobed folders, or of folders whose
                                                // probe failed, are left uninitialized and load
                                                // later through ExpandItemCommand.
                                                childRet.InitEmptyChildren();
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        App.Current.Logger.LogError("Failed to check if directory has other directories!", ex);
                                    }
                                    finally
                                    {
                                        await TheCore.UnwatchDirectoryAsync(tresorId, innerRelPath, false, 0);
                                    }
                                }                                
                                catch
                                {
                                }
                            }
                            newItems.Add(childRet);
                        }

                        // Children are initialized empty and then filled with the items in their
                        // own sort order, so the list is replaced rather than appended to.
                        node.InitEmptyChildren();
                        newItems.Sort();
                        node.Children.AddRange(newItems);
                    }
                    else
                    {
                        node.InitEmptyChildren();
                    }
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Failed to load directory children elements!", ex);
                    // A failed listing leaves the node with empty children, so it shows as a
                    // folder with no subfolders.
                    node.InitEmptyChildren();
                }
                finally
                {
                    await TheCore.UnwatchDirectoryAsync(tresorId, relPath, false, 0);
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Something went really wrong when loading selective sync tree item!", ex);
                node.InitEmptyChildren();
            }

            return true;
        }

        /// <summary>
        /// Lowercased localized "copy" or "move" label, chosen by the operation.
        /// </summary>
        private string moveCopyText => operation == MoveCopyOperation.Copy ? Resources.CloudBrowser_FileContextMenu_Copy.ToLower() : Resources.CloudBrowser_FileContextMenu_Move.ToLower();
        
        /// <summary>
        /// Returns null if Initialize has not run yet.
        /// </summary>
        public object GetViewModel()
        {
            return this.MoveCopyVM;
        }

        public void Dispose()
        {
        }
    }
}
