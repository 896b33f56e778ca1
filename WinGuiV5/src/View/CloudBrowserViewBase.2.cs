/*
 * Turns keyboard shortcuts, the context-menu key and file drag-and-drop on a cloud browser view
 * into calls on its view model and on services taken from the SimpleIoc container. Subclasses
 * supply the view model and toolbar and forward their WPF event handlers to the protected OnKeyUp,
 * OnKeyDown, OnDragOver, OnDragLeave and OnDrop methods. The selection is read from the view
 * model's Items by IsSelected; when nothing is selected, the helpers fall back to the current
 * directory view model, so shortcuts act on the open folder. Copy, cut, paste, rename, delete and
 * upload work is started fire-and-forget, so handlers return at once. Drag-over and drop share the
 * hover item held by the view model and the host window's drag tooltip, both cleared by
 * ResetDragAndDropTooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.View.Components;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View
{
    public abstract class CloudBrowserViewBase : ViewBase
    {
        /// <summary>
        /// Supplied by each subclass and read on every input event handled here.
        /// </summary>
        protected abstract TresorsPage2ViewModel ViewModel { get; }
        /// <summary>
        /// May return null; the Ctrl+F handler calls it null-conditionally, so with no toolbar that
        /// shortcut does nothing.
        /// </summary>
        protected abstract CloudBrowserToolbar GetToolbar();

        /// <summary>
        /// The context menu opens when the Apps key is released, not when it is pressed.
        /// </summary>
        protected void OnKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Apps)
            {
                HandleContextMenu();
            }
        }

        protected void OnKeyDown(object sender, KeyEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Keys typed into a text box such as the search box are left to that box: only
                // Escape is intercepted, to finish the search, and neither shortcuts nor
                // type-ahead apply.
                if (e.OriginalSource is TextBox)
                {
                    if (e.Key == Key.Escape)
                    {
                        ViewModel.SearchViewModel.Finish();
                    }
                    return;
                }

                // Both modifier flags are read from the global keyboard state at the time of the
                // event, so Ctrl+Shift combinations can be told apart from plain Ctrl ones.
                bool ctrlPressed = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
                bool shiftPressed = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

                switch (e.Key)
                {
                    case Key.Enter:
                        // Opens the item as a double-click would, but only when at most one item
                        // is selected; with several selected the helper returns null and nothing
                        // happens, and with none it acts on the current directory.
                        GetSingleSelectedItem()?.HandleDoubleClick();
                        break;

                    case Key.Back:
                        ViewModel.NavigateUpCommand.Execute(null);
                        break;

                    case Key.F2:
                        HandleRename();
                        break;

                    case Key.Delete:
                        HandleDelete();
                        break;

                    case Key.L:
                        if (ctrlPressed)
                        {
                            // Ctrl+L and Ctrl+Shift+C both copy the path of the single selected
                            // item.
                            HandleCopyZenlavoPathShortcut();
                        }
                        break;

                    case Key.C:
                        // Ctrl+Shift is tested before plain Ctrl, so Ctrl+Shift+C copies the path
                        // instead of copying the items to the clipboard.
                        if (ctrlPressed && shiftPressed)
                        {
                            HandleCopyZenlavoPathShortcut();
                        }
                        else if (ctrlPressed)
                        {
                            HandleCopyShortcut();
                        }
                        break;

                    case Key.X:
                        if (ctrlPressed)
                        {
                            HandleCutShortcut();
                        }
                        break;

                    case Key.V:
                        if (ctrlPressed)
                        {
                            HandlePasteShortcut();
                        }
                        break;

                    case Key.N:
                        if (ctrlPressed && shiftPressed)
                        {
                            // Needs both Ctrl and Shift; Ctrl+N alone is ignored.
                            ViewModel.CreateFolderCommand.Execute(MetricsSource.KeyboardShortcut);
                        }
                        break;

                    case Key.F:
                        if (ctrlPressed)
                        {
                            GetToolbar()?.SearchBox.Expand();
                        }
                        break;

                    case Key.OemComma:
                        if (ctrlPressed)
                        {
                            ViewModel.OpenSettingsCommand.Execute(MetricsSource.Shortcut);
                        }
                        break;

                    case Key.A:
                        if (ctrlPressed)
                        {
                            ViewModel.SelectAllItems();
                        }
                        break;

                    case Key.Down:
                        if (shiftPressed)
                        {
                            // Shift+Down grows or shrinks the selection, while a plain Down
                            // replaces it with the next item.
                            ViewModel.ExtendOrShrinkSelectionDown();
                        }
                        else
                        {
                            ViewModel.SelectSingleNextItem();
                        }
                        break;

                    case Key.Up:
                        if (shiftPressed)
                        {
                            ViewModel.ExtendOrShrinkSelectionUp();
                        }
                        else
                        {
                            ViewModel.SelectSinglePreviousItem();
                        }
                        break;
                }

                // Type-ahead runs after the switch, so unmodified letters whose cases act only
                // with Ctrl, such as C, L or F, still jump. Example: pressing D gives Key.D, whose
                // name "D" is lower-cased to 'd' and passed to JumpToChar.
                if (!ctrlPressed && !shiftPressed && e.Key >= Key.A && e.Key <= Key.Z)
                {
                    ViewModel.JumpToChar(e.Key.ToString().ToLower()[0]);
                }
            });
        }

        /// <summary>
        /// Trash entries and multi-selections are skipped. Files and folders pass their tresor id
        /// and relative path, with the last argument true only when the entry is not a directory; a
        /// tresor passes an empty relative path to copy the path of its root.
        /// </summary>
        private void HandleCopyZenlavoPathShortcut()
        {
            ICloudBrowserItemViewModel item = GetSingleSelectedItem();
            if (item == null || item.IsTrash)
            {
                return;
            }
            IZenlavoPathService zenlavoPathService = SimpleIoc.Default.GetInstance<IZenlavoPathService>();
            if (item is FsEntryViewModel fsEntry)
            {
                TaskUtilities.FireAndForgetSafeAsync(
                    zenlavoPathService.CopyZenlavoPathAsync(fsEntry.TresorId, fsEntry.RelPath, !fsEntry.IsDirectory));
            }
            else if (item is TresorViewModel2 tresorVm)
            {
                TaskUtilities.FireAndForgetSafeAsync(zenlavoPathService.CopyZenlavoPathAsync(tresorVm.TresorId, ""));
            }
        }

        private void HandleCopyShortcut()
        {
            // Copies the last path segments of the selected items, relative to the directory
            // shown, and passes that directory's tresor id and RelPath so the service can resolve
            // the names; with nothing selected the name list is empty.
            TaskUtilities.FireAndForgetSafeAsync(SimpleIoc.Default.GetInstance<IMoveCopyService>().CopyToClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, GetSelectedItemNames(), MetricsSource.Shortcut));
        }

        private void HandleCutShortcut()
        {
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            var selectedItemNames = GetSelectedItemNames();
            // Empty names are treated as selected roots, matching the item looked up by an empty
            // RelPath below, while non-empty names are ordinary entries; the two counts decide
            // which cut runs.
            int chooseFolderCount = selectedItemNames.Where(x => x.IsNullOrEmpty()).ToList().Count;
            int nameCount = selectedItemNames.Where(x => x.IsNotNullOrEmpty()).ToList().Count;

            // Mixing a root with named entries, or selecting more than one root, cuts nothing.
            // Example: names ["", "a.txt"] give counts 1 and 1 and return here; [""] cuts that
            // root; ["a", "b"] cuts both names.
            if (chooseFolderCount > 0 && nameCount > 0 || chooseFolderCount > 1)
            {
                return;
            }
            if (chooseFolderCount == 1)
            {
                // A single root is cut under its own tresor id with an empty name list, not under
                // the tresor id of the directory shown.
                TaskUtilities.FireAndForgetSafeAsync(moveCopyService.CutToClipboardAsync(ViewModel.GetSelectedItems().FirstOrDefault(x => x.RelPath.IsNullOrEmpty()).TresorId, ViewModel.RelPath, new List<string>(), MetricsSource.Shortcut));
            }
            if (nameCount > 0)
            {
                TaskUtilities.FireAndForgetSafeAsync(moveCopyService.CutToClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, selectedItemNames, MetricsSource.Shortcut));
            }
        }

        private void HandlePasteShortcut()
        {
            // Pastes into the directory shown, whatever is selected.
            TaskUtilities.FireAndForgetSafeAsync(SimpleIoc.Default.GetInstance<IMoveCopyService>().PasteFromClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, MetricsSource.Shortcut));
        }

        /// <summary>
        /// Tresors are renamed through the tresor service, while files and folders start an inline
        /// rename through their own command; any other item, or a multi-selection, is ignored.
        /// </summary>
        private void HandleRename()
        {
            var selected = GetSingleSelectedItem();
            switch (selected)
            {
                case TresorViewModel2 tresor:
                    TaskUtilities.FireAndForgetSafeAsync(SimpleIoc.Default.GetInstance<ITresorService>().RenameTresorAsync(tresor.TresorId));
                    break;
                case FsEntryViewModel fs:
                    fs.RenameNowCommand.Execute(MetricsSource.Shortcut);
                    break;
            }
        }

        private void HandleContextMenu()
        {
            // Uses the view model's own GetSelectedItems, not this class's helper of the same name
            // with its current-directory fallback.
            SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>().OpenContextMenu(
                ViewModel.GetSelectedItems(), MetricsSource.ContextMenuCloudBrowser);
        }

        private void HandleDelete()
        {
            // With nothing selected this falls back to the current directory view model, so Delete
            // can act on the open folder or tresor.
            var deletableViewModels = this.GetSelectedItems();

            var tresorOrFs = deletableViewModels.FirstOrDefault();
            if (tresorOrFs == null)
            {
                return;
            }

            // A lone tresor is removed when CanDelete is 0, or else left when CanLeave is set; if
            // neither holds nothing happens. A tresor among several items goes to the branch
            // below, where OfType keeps only file-system entries.
            if (deletableViewModels.Count == 1 && tresorOrFs is TresorViewModel2 tresorViewModel)
            {
                ITresorService tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
                if (tresorViewModel.TresorState.CanDelete == 0)
                {
                    TaskUtilities.FireAndForgetSafeAsync(tresorService.RemoveTresorAsync(tresorViewModel.TresorId, MetricsSource.Unknown));
                }
                else if (tresorViewModel.TresorState.CanLeave)
                {
                    TaskUtilities.FireAndForgetSafeAsync(tresorService.LeaveTresorAsync(tresorViewModel.TresorId));
                }
            }
            else
            {
                var fsEntryViewModels = deletableViewModels.OfType<IFsEntryViewModel>().ToList();
                if (fsEntryViewModels.IsEmpty())
                {
                    return;
                }

                // Deleting files is refused when the directory shown hides its edit actions.
                if (!this.ViewModel.ActualDirectoryViewModel.AreEditActionsVisible)
                {
                    return;
                }

                ICloudBrowserService cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
                // All entries are deleted under the tresor id of the first selected item.
                TaskUtilities.FireAndForgetQuietAsync(cloudBrowserService.DeleteItemsAsync(tresorOrFs.TresorId, fsEntryViewModels));
            }
        }

        protected void OnDrop(object sender, DragEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Marked handled before any check, so the event stops routing even when one of the
                // early returns below is taken.
                e.Handled = true;

                SimpleIoc.Default.GetInstance<IWindowService>().ShowAndActivate();

                // The hover highlight and tooltip are cleared first, so they disappear even when
                // the drop is rejected.
                ResetDragAndDropTooltip();
                // Only FileDrop data, an array of local paths, is accepted; other data or an empty
                // array ends the drop.
                if (!(e.Data.GetData(DataFormats.FileDrop) is string[] filesAndFolders) || filesAndFolders.Length == 0)
                {
                    return;
                }

                var uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
    
                // The target is the data context of the element under the cursor: the page view
                // model, an item, or anything else, which falls to the default case below.
                object item = (this.InputHitTest(e.GetPosition(this)) as FrameworkElement)?.DataContext;
                this.ViewModel.SetDropHoverOnItemAndReturnChanged(null);

                ICoreService coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                // A default TresorId has no value and is rejected below; the tresor must also be
                // in the core cache and editable.
                TresorId tresorId = item switch
                {
                    TresorsPage2ViewModel lastBrowsedTresor => lastBrowsedTresor.TresorId,
                    ICloudBrowserItemViewModel cloudBrowserItemViewModel => cloudBrowserItemViewModel.TresorId,
                    _ => new TresorId()
                };
                if (!tresorId.HasValue || !coreService.Cache.Tresors.ContainsKey(tresorId) ||
                    !coreService.Cache.Tresors[tresorId].Proto.CanEdit)
                {
                    return;
                }

                // A folder receives the upload at its own path, a tresor at its root (empty path)
                // and anything else in the directory shown; the folder and fallback targets also
                // need edit actions visible.
                switch (item)
                {
                    case FsDirectoryViewModel fsDirectoryViewModel:
                        if (!fsDirectoryViewModel.AreEditActionsVisible)
                        {
                            return;
                        }
                        TaskUtilities.FireAndForgetSafeAsync(uploadService.UploadItemsAsync(fsDirectoryViewModel.TresorId, fsDirectoryViewModel.RelPath, filesAndFolders.ToList(), MetricsSource.DragAndDrop));
                        break;

                    case TresorViewModel2 tresorViewModel:
                        TaskUtilities.FireAndForgetSafeAsync(uploadService.UploadItemsAsync(tresorViewModel.TresorId, string.Empty, filesAndFolders.ToList(), MetricsSource.DragAndDrop));
                        break;

                    default:
                        if (!this.ViewModel.ActualDirectoryViewModel.AreEditActionsVisible)
                        {
                            return;
                        }
                        TaskUtilities.FireAndForgetSafeAsync(uploadService.UploadItemsAsync(this.ViewModel.TresorId, this.ViewModel.RelPath, filesAndFolders.ToList(), MetricsSource.DragAndDrop));
                        break;
                }
            }, new CoreExceptionOnlyErrorHandler());
        }

        /// <summary>
        /// Runs as a fire-and-forget async lambda because deciding between move and upload awaits
        /// the drive service, so the tooltip may be set after this handler has returned.
        /// </summary>
        protected void OnDragOver(object sender, DragEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                if (!(e.Data.GetData(DataFormats.FileDrop) is string[] filesAndFolders))
                {
                    return;
                }

                object dc = (this.InputHitTest(e.GetPosition(this)) as FrameworkElement)?.DataContext;
                TresorId tresorId = dc switch
                {
                    TresorsPage2ViewModel lastBrowsedTresor => lastBrowsedTresor.TresorId,
                    ICloudBrowserItemViewModel cloudBrowserItemViewModel => cloudBrowserItemViewModel.TresorId,
                    _ => new TresorId()
                };
                ICoreService coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                IDriveService driveService = SimpleIoc.Default.GetInstance<IDriveService>();

                // An unknown or read-only target tresor clears the hover and the tooltip.
                if (!tresorId.HasValue || !coreService.Cache.Tresors.ContainsKey(tresorId) ||
                    !coreService.Cache.Tresors.TryGetValue(tresorId, out ProtoWrapper<TresorState> tresor) ||
                    !tresor.Proto.CanEdit)
                {
                    ResetDragAndDropTooltip();
                    return;
                }

                // Is the item dropped to a WebDav drive?
                // If so, then the specific drop target does not matter, we know that it will result in a move operation
                bool allInWebDav = filesAndFolders.All(WebDavUiHandler.IsWebDavPath);

                // Is the item from the cloud? If so, then the target does not matter, we know that it will end up moving
                var isDroppedTasks = new List<Task<bool>>();
                // Each dragged path is checked concurrently; the drag counts as coming from the
                // cloud only if every path does. With an empty array, All yields true here and for
                // WebDav.
                filesAndFolders.ToList().ForEach(item => isDroppedTasks.Add(driveService.IsDroppedFromTheCloudAsync(item)));
                await Task.WhenAll(isDroppedTasks.ToArray());
                // The results are read only after WhenAll has completed every task.
                bool allInTheCloud = isDroppedTasks.All(task => task.Result);

                // If the item is dropped to the cloud, or between tresors etc... it is a move operation
                // and the target directory matters.
                switch (dc)
                {
                    // Over a folder without edit actions the tooltip is cleared; otherwise, when
                    // SetDropHoverOnItemAndReturnChanged returns false, the handler returns and
                    // leaves the tooltip as it was.
                    case FsDirectoryViewModel fsDirViewModel:
                        if (!fsDirViewModel.AreEditActionsVisible)
                        {
                            ResetDragAndDropTooltip();
                        }
                        else if (!ViewModel.SetDropHoverOnItemAndReturnChanged(fsDirViewModel))
                        {
                            return;
                        }
                        else if (allInWebDav || allInTheCloud)
                        {
                            // Move wording applies when every path is on a WebDav drive or from
                            // the cloud; upload wording applies otherwise.
                            SetDragAndDropTooltip($"Drop to move into {fsDirViewModel.Name}");
                        }
                        else
                        {
                            SetDragAndDropTooltip($"Drop to upload into {fsDirViewModel.Name}");
                        }
                        break;

                    // Tresors are hovered without the edit-actions check that folders need.
                    case TresorViewModel2 tresorViewModel:
                        if (!ViewModel.SetDropHoverOnItemAndReturnChanged(tresorViewModel))
                        {
                            return;
                        }
                        if (allInWebDav || allInTheCloud)
                        {
                            SetDragAndDropTooltip($"Drop to move into {tresorViewModel.Name}");
                        }
                        else
                        {
                            SetDragAndDropTooltip($"Drop to upload into {tresorViewModel.Name}");
                        }
                        break;

                    default:
                        // Elsewhere the tooltip depends only on whether upload is shown for the
                        // current directory.
                        if (!ViewModel.IsUploadVisible)
                        {
                            ResetDragAndDropTooltip();
                        }
                        else
                        {
                            SetDragAndDropTooltip(Properties.Resources.CloudBrowser_DropFiles);
                        }
                        break;
                }
            }));            
        }

        protected void OnDragLeave(object sender, DragEventArgs e)
        {
            // Leaving the view clears the hover item and hides the tooltip.
            ErrorHandlerUtils.HandleExceptions(ResetDragAndDropTooltip);
        }

        /// <summary>
        /// Shared by drag-over, drop and drag-leave: it clears the view model's hover item and
        /// hides the host window's tooltip.
        /// </summary>
        private void ResetDragAndDropTooltip()
        {
            this.ViewModel.SetDropHoverOnItemAndReturnChanged(null);
            SimpleIoc.Default.GetInstance<IWindowService>().GetHost().DeactivateDragDropTooltip();
        }

        private void SetDragAndDropTooltip(string title)
        {
            SimpleIoc.Default.GetInstance<IWindowService>().GetHost().UpdateDragDropTooltipText(title);
        }

        private List<string> GetSelectedItemNames()
        {
            // Returns only the last path segment of each selected item, without the
            // current-directory fallback.
            return this.SelectedItems.Select(x => PathUtilities.RelPathUtils.GetFileName(x.RelPath)).ToList();
        }

        private List<ICloudBrowserItemViewModel> GetSelectedItems()
        {
            var selectedItems = this.SelectedItems;
            // When nothing is selected, returns a one-element list holding the current directory
            // view model.
            return selectedItems.Count != 0 ? selectedItems : this.ViewModel.GetCurrentDirectoryViewModel().ToSingleList();
        }

        private ICloudBrowserItemViewModel GetSingleSelectedItem()
        {
            List<ICloudBrowserItemViewModel> selectedItems = GetSelectedItems();
            // Null when more than one item is selected; otherwise the only selected item, or the
            // current directory from the fallback.
            return selectedItems.Count <= 1 ? selectedItems.FirstOrDefault() : null;
        }

        /// <summary>
        /// Recomputed on every access by filtering Items on IsSelected.
        /// </summary>
        private List<ICloudBrowserItemViewModel> SelectedItems =>
            this.ViewModel.Items.Where(x => x.IsSelected).ToList();

        /// <summary>
        /// Clearing keyboard focus on a mouse press takes focus out of any text box, so later key
        /// events no longer come from it and the shortcuts in OnKeyDown apply again.
        /// </summary>
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.ClearFocus();
        }
    }
}
