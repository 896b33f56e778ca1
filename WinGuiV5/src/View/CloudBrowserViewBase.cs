/*
 * Turns keyboard shortcuts and file drag-and-drop in a cloud browser list into calls on the view
 * model that derived views supply and on services fetched from SimpleIoc. Key handlers read the
 * selection from ViewModel.Items filtered by IsSelected, and some of them fall back to the current
 * directory when nothing is selected. OnDragOver decides on copy, move or upload, stores the
 * choice in _operationType and updates the host tooltip. OnDrop then passes that stored value to
 * the upload service, so a drop depends on a drag-over having run before it. Service calls are
 * started fire-and-forget, and most handlers run inside ErrorHandlerUtils.HandleExceptions.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.View.Components;
using Zenlavo.AsyncCore.ManagedWrapper;
using SmartFormat;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;

namespace WinGuiV5.View
{
    public abstract class CloudBrowserViewBase : ViewBase
    {
        /// <summary>
        /// Supplied by the derived view. Every handler reads the current tresor, path and items
        /// through it.
        /// </summary>
        protected abstract TresorsPage2ViewModel ViewModel { get; }
        /// <summary>
        /// Written on each drag-over and read by OnDrop. It keeps its last value between drags, and
        /// before any drag-over it holds the enum's default.
        /// </summary>
        private DragAndDropOperations _operationType;

        #region Event Handlers

        /// <summary>
        /// The Apps (context menu) key opens the context menu for the current selection. This runs
        /// on key up, not key down.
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
            // The whole handler runs inside HandleExceptions, so no exception from a shortcut
            // leaves the event handler.
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Keys typed into a text box are left to the box, except Escape, which ends the
                // search. Returning here stops typed letters from firing shortcuts or
                // jump-to-char.
                if (e.OriginalSource is TextBox)
                {
                    if (e.Key == Key.Escape)
                    {
                        ViewModel.SearchViewModel.Finish();
                    }
                    return;
                }

                // Shortcuts apply only while the list or one of its items has keyboard focus.
                if (Keyboard.FocusedElement is not (ListViewItem or ListView) || Keyboard.FocusedElement is Grid)
                    return;

                // Modifiers is a flag set, so Control and Shift are each tested by bit and can
                // both be down.
                var isControlDown = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
                var isShiftDown = (Keyboard.Modifiers & ModifierKeys.Shift) != 0;

                switch (e.Key)
                {
                    case Key.Return:
                        // This opens an item only when the selection holds one item, or when
                        // nothing is selected and the current directory stands in. With several
                        // items selected, GetSingleSelectedItem returns null and nothing happens.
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
                        if (isControlDown) HandleCopyZenlavoPathShortcut();
                        break;

                    // Ctrl+Shift+C is tested before plain Ctrl+C, because both combinations have
                    // Control down.
                    case Key.C:
                        if (isControlDown && isShiftDown)
                            HandleCopyZenlavoPathShortcut();
                        else if (isControlDown)
                            HandleCopyShortcut();
                        break;

                    case Key.X:
                        if (isControlDown) HandleCutShortcut();
                        break;

                    case Key.V:
                        if (isControlDown) HandlePasteShortcut();
                        break;

                    case Key.N:
                        if (isControlDown && isShiftDown)
                            ViewModel.CreateFolderCommand.Execute(MetricsSource.KeyboardShortcut);
                        break;

                    case Key.F:
                        if (isControlDown)
                            GetToolbar()?.SearchBox.Expand();
                        break;

                    case Key.OemComma:
                        if (isControlDown)
                            ViewModel.OpenSettingsCommand.Execute(MetricsSource.Shortcut);
                        break;

                    case Key.A:
                        if (isControlDown)
                            ViewModel.SelectAllItems();
                        break;

                    case Key.Down:
                        if (isShiftDown)
                            ViewModel.ExtendOrShrinkSelectionDown();
                        else
                            ViewModel.SelectSingleNextItem();
                        break;

                    case Key.Up:
                        if (isShiftDown)
                            ViewModel.ExtendOrShrinkSelectionUp();
                        else
                            ViewModel.SelectSinglePreviousItem();
                        break;
                }

                // This runs after the switch, so an unmodified letter such as D also jumps: Key.D
                // becomes "D", then "d", then 'd'. A letter with Ctrl or Shift held does not jump.
                if (!isControlDown && !isShiftDown && e.Key >= Key.A && e.Key <= Key.Z)
                {
                    ViewModel.JumpToChar(e.Key.ToString().ToLower()[0]);
                }
            });
        }

        /// <summary>
        /// Copies a path only for one non-trash item. Files pass true for the flag, from
        /// !IsDirectory, and folders pass false. A tresor passes its id with an empty path and
        /// false.
        /// </summary>
        private void HandleCopyZenlavoPathShortcut()
        {
            var item = GetSingleSelectedItem();
            if (item is null || item.IsTrash)
            {
                return;
            }
            var zenlavoPathService = SimpleIoc.Default.GetInstance<IZenlavoPathService>();
            if (item is FsEntryViewModel fsEntryViewModel)
            {
                zenlavoPathService.CopyZenlavoPathAsync(fsEntryViewModel.TresorId, fsEntryViewModel.RelPath, !fsEntryViewModel.IsDirectory, MetricsSource.Shortcut).FireAndForgetSafeAsync();
            }
            else if (item is TresorViewModel2 tresor)
            {
                zenlavoPathService.CopyZenlavoPathAsync(tresor.TresorId, string.Empty, false, MetricsSource.Shortcut).FireAndForgetSafeAsync();
            }
        }

        /// <summary>
        /// Returns the first result that is not CanCopy and stops there. An empty selection never
        /// enters the loop, so it yields CanCopy.
        /// </summary>
        private Enums.CanCopyResult IsSelectionCanBeCopied()
        {
            var copyResult = CanCopyResult.CanCopy;
            foreach (var item in SelectedItems)
            {
                copyResult = item.CanCopy();
                if (copyResult != CanCopyResult.CanCopy)
                {
                    return copyResult;
                }
            }
            return copyResult;
        }

        /// <summary>
        /// Works like the copy check: the first blocking result wins, and an empty selection yields
        /// CanMove.
        /// </summary>
        private Enums.CanMoveResult IsSelectionCanBeMoved()
        {
            var moveResult = CanMoveResult.CanMove;
            foreach (var item in SelectedItems)
            {
                moveResult = item.CanMove();
                if (moveResult != CanMoveResult.CanMove)
                {
                    return moveResult;
                }
            }
            return moveResult;
        }

        /// <summary>
        /// A tresor can only be copied alone. If one is selected together with other items, nothing
        /// happens. Copying a single tresor sends its id, an empty path and a list holding one
        /// empty name. Otherwise the names are taken relative to the view model's current
        /// directory. This reads SelectedItems with no fallback, so an empty selection passes both
        /// checks and sends an empty name list.
        /// </summary>
        private void HandleCopyShortcut()
        {
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            if (IsSelectionCanBeCopied() != CanCopyResult.CanCopy)
            {
                return;
            }
            if (SelectedItems.Any(item => item is TresorViewModel2))
            {
                if (SelectedItems.Count > 1)
                {
                    return;
                }
                moveCopyService.CopyToClipboardAsync(SelectedItems.First().TresorId, string.Empty, new List<string> { string.Empty }, MetricsSource.Shortcut).FireAndForgetSafeAsync();
                return;
            }
            moveCopyService.CopyToClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, GetSelectedItemNames(), MetricsSource.Shortcut).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Cut allows either exactly one item whose name is empty, or only items with names.
        /// Example: one tresor gives counts 1 and 0, so it is cut by its own tresor id with no
        /// names. Two files give 0 and 2, so they are cut by name. A tresor plus a file gives 1 and
        /// 1, so the method returns.
        /// </summary>
        private void HandleCutShortcut()
        {
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            var selectedItemNames = GetSelectedItemNames();
            if (IsSelectionCanBeMoved() != CanMoveResult.CanMove)
            {
                return;
            }

            var emptyRelPathSelected = selectedItemNames.Where(x => x.IsNullOrEmpty()).ToList().Count;
            var notEmptyRelPathSelected = selectedItemNames.Where(x => x.IsNotNullOrEmpty()).ToList().Count;
            if (emptyRelPathSelected > 0 && notEmptyRelPathSelected > 0 || emptyRelPathSelected > 1)
                return;

            if (emptyRelPathSelected == 1)
            {
                // The tresor id comes from the selected item whose RelPath is empty, not from the
                // current view. The name list is empty.
                moveCopyService.CutToClipboardAsync(ViewModel.GetSelectedItems().FirstOrDefault(x => x.RelPath.IsNullOrEmpty())!.TresorId, ViewModel.RelPath, new List<string>(), MetricsSource.Shortcut).FireAndForgetSafeAsync();
            }
            if (notEmptyRelPathSelected > 0)
            {
                moveCopyService.CutToClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, selectedItemNames, MetricsSource.Shortcut).FireAndForgetSafeAsync();
            }
        }

        /// <summary>
        /// Always pastes into the directory the view model currently shows, whatever is selected.
        /// </summary>
        private void HandlePasteShortcut()
        {
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            moveCopyService.PasteFromClipboardAsync(ViewModel.TresorId, ViewModel.RelPath, MetricsSource.Shortcut).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Tresors are renamed through the tresor service and file entries through their own
        /// command. Other item types, and selections of more than one item, are ignored.
        /// </summary>
        private void HandleRename()
        {
            if (GetSingleSelectedItem() is not { } item)
                return;

            if (item is TresorViewModel2 tresor)
            {
                var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
                tresorService.RenameTresorAsync(tresor.TresorId).FireAndForgetSafeAsync();
            }
            else if (item is FsEntryViewModel fsEntryViewModel)
            {
                fsEntryViewModel.RenameNowCommand.Execute(MetricsSource.Shortcut);
            }
        }

        private void HandleContextMenu()
        {
            var contextMenuFactory = SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>();
            contextMenuFactory.OpenContextMenu(ViewModel.GetSelectedItems(), MetricsSource.ContextMenuCloudBrowser);
        }

        /// <summary>
        /// Uses GetSelectedItems, so with nothing selected the current directory is the target.
        /// moreItems is built from the full selection and decides below between moving to trash and
        /// deleting permanently.
        /// </summary>
        private void HandleDelete()
        {
            var selectedItems = GetSelectedItems();
            if (selectedItems.FirstOrDefault() == null)
                return;

            var moreItems = new FsMoreItemsViewModel(selectedItems);

            // Delete single tresor
            if (selectedItems.Count == 1 && selectedItems.First() is TresorViewModel2 tresor)
            {
                var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
                if (tresor.TresorState.CanDeleteTresor == ErrorCode.Success)
                {
                    tresorService.RemoveTresorAsync(tresor.TresorId, MetricsSource.Unknown).FireAndForgetSafeAsync();
                }
                else if(tresor.TresorState.CanLeave)
                    tresorService.LeaveTresorAsync(tresor.TresorId).FireAndForgetSafeAsync();
                return;
            }

            // Delete files
            var fsItems = selectedItems.OfType<IFsEntryViewModel>().ToList();
            if (fsItems.IsEmpty())
                return;

            // Nothing is deleted while any selected file has an active unsigned sign link.
            if (fsItems.Any(model => model is FsEntryViewModel { HasActiveUnsignedSignLink: true }))
                return;

            if (fsItems.Any(item => item is TresorViewModel2 { CanDeleteTresor: true }))
                return;

            // Deleting is refused when edit actions are hidden for the current directory.
            if(!ViewModel.ActualDirectoryViewModel.AreEditActionsVisible)
                return;

            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();

            // Moving to trash takes priority over permanent deletion. Both use the first selected
            // item's tresor id for the whole batch.
            if (moreItems.CanMoveToTrash)
            {
                cloudBrowserService.DeleteItemsAsync(selectedItems.First().TresorId, fsItems, MetricsSource.Shortcut).FireAndForgetQuietAsync();
            }
            else if (moreItems.IsPermanentDeleteAvailable)
            {
                cloudBrowserService.DeletePermanentlyAsync(selectedItems.First().TresorId, fsItems, MetricsSource.Shortcut).FireAndForgetQuietAsync();
            }
        }

        /// <summary>
        /// The window is brought to the front and the tooltip cleared before the data is checked,
        /// so this happens even for drops that carry no files. The target is the DataContext of the
        /// element under the cursor.
        /// </summary>
        protected void OnDrop(object sender, DragEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                e.Handled = true;
                SimpleIoc.Default.GetInstance<IWindowService>().ShowAndActivate();
                ResetDragAndDropTooltip();
                if (e.Data.GetData(DataFormats.FileDrop) is not string[] items || items.Length == 0)
                    return;

                var uploadService = SimpleIoc.Default.GetInstance<IUploadService>();
                var targetObj = (InputHitTest(e.GetPosition(this)) as FrameworkElement)?.DataContext;

                // Clears the hover highlight that drag-over set on a target item.
                ViewModel.SetDropHoverOnItemAndReturnChanged(null);

                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
                // The default id has no value. A hit on anything other than the page or an item
                // therefore fails the check below and aborts the drop.
                TresorId targetTresorId = default;
                if (targetObj is TresorsPage2ViewModel viewModel)
                {
                    targetTresorId = viewModel.TresorId;
                    // At the root of a page with IsEngageRooms set, drops onto the page itself are
                    // refused.
                    if (viewModel.IsRoot && viewModel.IsEngageRooms)
                        return;
                }
                else if (targetObj is ICloudBrowserItemViewModel tresorViewModel)
                {
                    targetTresorId = tresorViewModel.TresorId;
                }

                // ContainsKey is checked before the indexer, so an uncached tresor returns here
                // instead of throwing. The target tresor must also allow editing.
                if (!targetTresorId.HasValue || !coreService.Cache.Tresors.ContainsKey(targetTresorId) || !coreService.Cache.Tresors[targetTresorId].Proto.CanEdit)
                    return;

                // A directory target receives the files in its own path, and a tresor target
                // receives them at its root. Anything else falls back to the directory currently
                // shown. Each case passes the _operationType from the last drag-over.
                if (targetObj is FsDirectoryViewModel directory)
                {
                    if (!directory.AreEditActionsVisible)
                        return;

                    uploadService.UploadItemsAsync(directory.TresorId, directory.RelPath, items.ToList(), MetricsSource.DragAndDrop, _operationType).FireAndForgetSafeAsync();
                }
                else if (targetObj is TresorViewModel2 vaultViewModel)
                {
                    uploadService.UploadItemsAsync(vaultViewModel.TresorId, string.Empty, items.ToList(), MetricsSource.DragAndDrop, _operationType).FireAndForgetSafeAsync();
                }
                else
                {
                    if(!ViewModel.ActualDirectoryViewModel.AreEditActionsVisible)
                        return;

                    uploadService.UploadItemsAsync(ViewModel.TresorId, ViewModel.RelPath, items.ToList(), MetricsSource.DragAndDrop, _operationType).FireAndForgetSafeAsync();
                }
            }, new CoreExceptionOnlyErrorHandler());
        }

        /// <summary>
        /// Runs repeatedly while the pointer moves. Data without a file list is ignored here, and
        /// the tooltip is left as it was.
        /// </summary>
        protected void OnDragOver(object sender, DragEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (e.Data.GetData(DataFormats.FileDrop) is not string[] items)
                    return;
                
                var targetObj = (InputHitTest(e.GetPosition(this)) as FrameworkElement)?.DataContext;

                TresorId targetTresorId = default;
                if (targetObj is TresorsPage2ViewModel viewModel)
                {
                    targetTresorId = viewModel.TresorId;
                }
                else if (targetObj is ICloudBrowserItemViewModel tresorViewModel)
                {
                    targetTresorId = tresorViewModel.TresorId;
                }

                var coreService = SimpleIoc.Default.GetInstance<ICoreService>();

                // If the hovered tresor cannot be found in the cache or does not allow editing,
                // the highlight and tooltip are cleared.
                if (!targetTresorId.HasValue ||
                    !coreService.Cache.Tresors.ContainsKey(targetTresorId) ||
                    !coreService.Cache.Tresors.TryGetValue(targetTresorId, out ProtoWrapper<TresorState>? state) ||
                    !state.Proto.CanEdit)
                {
                    ResetDragAndDropTooltip();
                    return;
                }

                var pathResolver = SimpleIoc.Default.GetInstance<IFsPathResolverService>();

                // The drop is treated as internal only when every dropped path resolves to a
                // tresor id. If that fails, a shared parent tresor found by RelPathUtils is
                // accepted instead.
                var isAllPathResolved = items.All(item => pathResolver.ResolvePath(item, false)?.Item1.HasValue == true);

                if (!isAllPathResolved)
                {
                    var commonRoot = RelPathUtils.GetCommonTresoIdParentRelPathAndNames(items.ToList());
                    if (commonRoot is not null && commonRoot.Item1 != default)
                    {
                        isAllPathResolved = true;
                    }
                }

                // For internal items, holding Ctrl means copy and anything else means move. Paths
                // that do not resolve mean upload.
                if(isAllPathResolved)
                    _operationType = e.KeyStates.HasFlag(DragDropKeyStates.ControlKey) ? DragAndDropOperations.Copy : DragAndDropOperations.Move;
                else
                    _operationType = DragAndDropOperations.Upload;

                if (targetObj is FsDirectoryViewModel directory)
                {
                    if (!directory.AreEditActionsVisible)
                    {
                        ResetDragAndDropTooltip();
                        return;
                    }

                    // When the hover call reports no change, the tooltip set by an earlier event
                    // for this item stays as it is and is not rebuilt.
                    if (!ViewModel.SetDropHoverOnItemAndReturnChanged(directory))
                        return;
                    if (isAllPathResolved)
                    {
                        // The copy or move resource text is formatted with the directory name
                        // through SmartFormat.
                        SetDragAndDropTooltip(_operationType == Enums.DragAndDropOperations.Copy ? Smart.Format(Properties.Resources.CloudBrowser_Drop_Copy, directory.Name) : Smart.Format(Properties.Resources.CloudBrowser_Drop_Move, directory.Name), _operationType);
                    }
                    else
                    {
                        SetDragAndDropTooltip(Smart.Format(Properties.Resources.CloudBrowser_Drop_Upload, directory.Name), Enums.DragAndDropOperations.Upload);
                    }
                }
                else if (targetObj is TresorViewModel2 tresor)
                {
                    // Tresor targets follow the same hover and tooltip steps as directories, using
                    // the tresor's name.
                    if (!ViewModel.SetDropHoverOnItemAndReturnChanged(tresor))
                        return;
                    if (isAllPathResolved)
                    {
                        SetDragAndDropTooltip(_operationType == Enums.DragAndDropOperations.Copy ? Smart.Format(Properties.Resources.CloudBrowser_Drop_Copy, tresor.Name) : Smart.Format(Properties.Resources.CloudBrowser_Drop_Move, tresor.Name), _operationType);
                    }
                    else
                    {
                        SetDragAndDropTooltip(Smart.Format(Properties.Resources.CloudBrowser_Drop_Upload, tresor.Name), Enums.DragAndDropOperations.Upload);
                    }
                }
                else
                {
                    // Over empty space, the generic drop text is shown only when upload is
                    // visible. _operationType still holds the value computed above, and that is
                    // what OnDrop passes on.
                    if(!ViewModel.IsUploadVisible)
                    {
                        ResetDragAndDropTooltip();
                        return;
                    }
                    SetDragAndDropTooltip(Properties.Resources.CloudBrowser_DropFiles, Enums.DragAndDropOperations.Upload);
                }
            });
        }

        /// <summary>
        /// Leaving the control clears both the hover highlight and the tooltip.
        /// </summary>
        protected void OnDragLeave(object sender, DragEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(ResetDragAndDropTooltip);
        }

        /// <summary>
        /// Shared by drag-leave, drop and refused drag-overs. It clears the item hover, then hides
        /// the tooltip on the window host.
        /// </summary>
        private void ResetDragAndDropTooltip()
        {
            ViewModel.SetDropHoverOnItemAndReturnChanged(null);
            SimpleIoc.Default.GetInstance<IWindowService>().GetHost().DeactivateDragDropTooltip();
        }

        /// <summary>
        /// The op defaults to None when no operation is given.
        /// </summary>
        private void SetDragAndDropTooltip(string title, DragAndDropOperations op = DragAndDropOperations.None)
        {
            SimpleIoc.Default.GetInstance<IWindowService>().GetHost().UpdateDragDropTooltipText(title, op);
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Each name is the last segment of an item's RelPath. The copy, cut and paste calls treat
        /// these names as relative to ViewModel.RelPath.
        /// </summary>
        private List<string> GetSelectedItemNames()
        {
            return SelectedItems.Select(x => RelPathUtils.GetFileName(x.RelPath)).ToList();
        }

        /// <summary>
        /// With nothing selected, the current directory view model is returned as a one-item list,
        /// so delete, rename and Return act on the directory itself.
        /// </summary>
        private List<ICloudBrowserItemViewModel> GetSelectedItems()
        {
            var selectedItems = SelectedItems;
            if (selectedItems.Count != 0)
            {
                return selectedItems;
            }

            // if no item has selected.
            return (ViewModel.GetCurrentDirectoryViewModel() as ICloudBrowserItemViewModel).ToSingleList();
        }

        /// <summary>
        /// Returns null when more than one item is selected. Otherwise it returns the single item,
        /// or the directory fallback.
        /// </summary>
        private ICloudBrowserItemViewModel? GetSingleSelectedItem()
        {
            var items = GetSelectedItems();
            return items.Count > 1 ? null : items.FirstOrDefault();
        }

        /// <summary>
        /// Filters ViewModel.Items into a new list on every access, so each use sees the selection
        /// as it is at that moment.
        /// </summary>
        private List<ICloudBrowserItemViewModel> SelectedItems => ViewModel.Items.Where(x => x.IsSelected).ToList();

        /// <summary>
        /// Clearing focus leaves no element focused, so OnKeyDown's focus check fails. Shortcuts
        /// stay off until the list gets focus again.
        /// </summary>
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            Keyboard.ClearFocus();
        }

        /// <summary>
        /// Supplied by the derived view. Ctrl+F expands its search box, and a null toolbar is
        /// skipped.
        /// </summary>
        protected abstract WinGuiV5.View.Components.CloudBrowserToolbar GetToolbar();


        #endregion
    }
}
