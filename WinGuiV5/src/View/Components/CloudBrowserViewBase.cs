/*
 * Provides the shared mouse, drag and rename handling for list-based cloud browser views. The
 * protected handlers take the ListView and the row that raised the event, and build the selection
 * directly in the item view models held by `_viewModel`: a single pick, a Ctrl toggle, or a Shift
 * range from an anchor row. A second plain release on the only selected file or folder, at least
 * 1000 ms after the last selection change, schedules an inline rename 500 ms later, and a
 * double-click or the next click cancels it. Moving the mouse far enough from the recorded press
 * point starts a file drag of the selected items. Rename and new-folder text box events are passed
 * on to their rows' view models.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.Components
{
    public abstract class CloudBrowserViewBase : UserControl
    {
        /// <summary>
        /// Executing it resets the selection-change time, so a click within the next 1000 ms cannot
        /// start an inline rename.
        /// </summary>
        public ICommand InvalidateRenameCommand { get; }

        protected TresorsPage2ViewModel _viewModel;
        private Point _dragStartPoint;

        /// <summary>
        /// Cancelling this source drops a rename that is still waiting out its delay.
        /// `StartRenameActivation` replaces the source after each cancel, so a later rename can
        /// still be scheduled.
        /// </summary>
        private CancellationTokenSource _renameCancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Anchor for Shift range selection, set by plain presses and releases.
        /// </summary>
        private ListViewItem _lastSelectedListItem;
        /// <summary>
        /// Row of the last plain left-button release. A rename starts only when the next release
        /// lands on this same row. It is cleared by a right-click release and by a press on the
        /// ScrollViewer.
        /// </summary>
        private ListViewItem _lastMouseUpListItem;
        /// <summary>
        /// MinValue lets the very first qualifying click pass the 1000 ms check.
        /// </summary>
        DateTime _lastSelectionChangeDateTime = DateTime.MinValue;

        /// <summary>
        /// Resolved from the SimpleIoc container on first use of `DriveService`, not when the
        /// control is built.
        /// </summary>
        private readonly Lazy<IDriveService> _driveService = new Lazy<IDriveService>(() => SimpleIoc.Default.GetInstance<IDriveService>());

        protected CloudBrowserViewBase()
        {
            this.InvalidateRenameCommand = new DelegateCommand(_ =>
            {
                _lastSelectionChangeDateTime = DateTime.Now;
            });
        }

        public IDriveService DriveService => _driveService.Value;

        protected void HandleOnSelectionChanged(SelectionChangedEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(new Action(() =>
            {
                if (this._viewModel == null)
                    return;
                this._viewModel.UpdateSelection();
            }));
        }

        protected void HandleOnListItemMouseDoubleClick(object sender)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (!(sender is ListViewItem listViewItem) || !(listViewItem.DataContext is ICloudBrowserItemViewModel dataContext))
                    return;

                // Cancels a rename scheduled by the first click's release while its 500 ms delay
                // is still running, so the double-click opens the item instead of renaming it.
                _renameCancellationTokenSource.Cancel();
                dataContext.HandleDoubleClick();
            }, new CoreExceptionOnlyErrorHandler());
        }

        protected void HandleOnListItemPreviewMouseLeftButtonUp(object sender, ListView listView)
        {
            ErrorHandlerUtils.HandleExceptions(new Action(() =>
            {
                if (!(sender is ListViewItem listViewItem) || !(listViewItem.DataContext is ICloudBrowserItemViewModel dataContext))
                    return;

                // This runs before the current release is recorded, so `_lastMouseUpListItem`
                // still holds the previous release's row. Example: releases on row A at 0 ms and
                // again at 1500 ms pass the 1000 ms check and rename A at about 2000 ms. A second
                // release at 400 ms starts no rename.
                if (_viewModel.GetSelectedItems().Count == 1 && dataContext.IsSelected)
                {
                    StartRenameActivation(listViewItem);
                }

                // With Ctrl or Shift held, the press handler has already set the selection, so the
                // release moves neither the anchor nor the selection.
                if (((Keyboard.Modifiers & ModifierKeys.Control) | (Keyboard.Modifiers & ModifierKeys.Shift)) != 0)
                    return;

                // Records this item for the rename check and starts a new 1000 ms window with an
                // uncancelled cancellation source.
                SetLastSelectedListItem(listViewItem, true);
                // A plain release leaves only this row selected. This is where a multi-selection
                // kept on press for a drag gets narrowed.
                SetSelection(listView, IndexOfListViewItem(listView, listViewItem));
            }), new CoreExceptionOnlyErrorHandler());
        }

        protected void HandleOnListItemMouseRightButtonUp()
        {
            ErrorHandlerUtils.HandleExceptions(new Action(() =>
            {
                if ((this._viewModel == null))
                {
                    return;
                }
                // Forgetting the row means the next left release on it counts as a first click,
                // not as a rename click.
                _lastMouseUpListItem = null;
                SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>().OpenContextMenu(this._viewModel.GetSelectedItems(), MetricsSource.ContextMenuCloudBrowser);
            }));
        }

        protected void HandleListItemOnPreviewMouseLeftButtonDown(object sender, ListView listView, MouseButtonEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(new Action(() =>
            {
                // Recorded before any check, so `HandleOnMouseMove` measures from every press,
                // including presses that return early below.
                _dragStartPoint = e.GetPosition(null);

                if (!(sender is ListViewItem listViewItem) || !(listViewItem.DataContext is ICloudBrowserItemViewModel dataContext))
                    return;

                // Tresors the user cannot open or is only invited to react to a single press as to
                // a double-click, and that press does not select them.
                if (dataContext is TresorViewModel2 tresorViewModel2 && (tresorViewModel2.IsNotAccessible || tresorViewModel2.IsInvited))
                {
                    dataContext.HandleDoubleClick();
                    return;
                }

                var selectedItems = _viewModel.GetSelectedItems();
                var startIndex = IndexOfListViewItem(listView, listViewItem);
                // The ListView's own click selection runs after this handler and reaches the view
                // models through the TwoWay IsSelected binding: it would toggle a Ctrl+click back and
                // narrow a multi-selection pressed for a drag, so it is stopped in those two cases.
                e.Handled = (Keyboard.Modifiers & ModifierKeys.Control) != 0 || (dataContext.IsSelected && selectedItems.Count > 1);

                // With nothing selected, modifiers are ignored and the row becomes both the only
                // selection and the anchor.
                if (selectedItems.Count == 0)
                {
                    this.SetSelection(listView, startIndex);
                    SetLastSelectedListItem(listViewItem);
                    return;
                }

                if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                {
                    // Without an anchor the range starts at row 0. An anchor no longer in the list
                    // gives -1, and `SetSelection` then does nothing. The anchor is not moved, so
                    // repeated Shift presses extend from the same row.
                    var lastIndex = _lastSelectedListItem != null ? IndexOfListViewItem(listView, _lastSelectedListItem) : 0;
                    var currentIndex = IndexOfListViewItem(listView, listViewItem);
                    this.SetSelection(listView, lastIndex, currentIndex);
                    return;
                }

                if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
                {
                    // Toggles just this row and keeps the rest of the selection.
                    this.SetSelection(listView, startIndex, clearPrevious: false);
                    return;
                }

                // A plain press on an already selected row changes nothing, so a drag can carry
                // the whole selection. The release handler narrows it afterwards.
                if (!dataContext.IsSelected)
                {
                    this.SetSelection(listView, startIndex);
                    SetLastSelectedListItem(listViewItem);
                    return;
                }
            }));
        }

        protected void HandleOnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(this);
            var hittest = VisualTreeHelper.HitTest(this, point);

            DependencyObject d = hittest?.VisualHit;
            App.Current.Logger.LogDebug(d.GetType().ToString());

            // A hit whose visual is the ScrollViewer itself, not an element of a row, clears the
            // selection and the release row.
            if (d is ScrollViewer)
            {
                _lastMouseUpListItem = null;
                _viewModel.ClearSelection();
            }
            else
            {
                _dragStartPoint = e.GetPosition(null);
            }
        }

        protected void HandleOnMouseMove(ListView listView, MouseEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(new Action(() =>
            {
                // A Thumb as the source means a thumb control, such as a scroll bar's, is being
                // dragged, so no file drag starts.
                if (_viewModel == null ||
                    e.LeftButton != MouseButtonState.Pressed ||
                    e.OriginalSource is Thumb
                )
                    return;

                var position = e.GetPosition(null);
                var vector = _dragStartPoint - position;

                // Offsets are measured relative to the root element, as at the press. A move more
                // than 20 units from the press in either axis starts no drag.
                if (Math.Abs(vector.X) > 20 || Math.Abs(vector.Y) > 20)
                {
                    return;
                }

                // Both flags are true while the offset stays below the larger of the system drag
                // distance and 6. Example with a system distance of 4: an offset of (3, 8) makes
                // the vertical flag false and the drag goes ahead, while (3, 5) returns.
                var hasMovedHorizontally = Math.Abs(vector.X) < Math.Max(SystemParameters.MinimumHorizontalDragDistance, 6);
                var hasMovedVertically = Math.Abs(vector.Y) < Math.Max(SystemParameters.MinimumVerticalDragDistance, 6);

                if (hasMovedHorizontally && hasMovedVertically)
                    return;

                var items = _viewModel.GetSelectedItems();

                // A tresor can only be dragged when it is the sole selected item.
                if (items.Count > 1)
                {
                    if (items.Any(x => x is TresorViewModel2))
                        return;
                }

                // Every selected item must be movable, a real item, outside the trash and without
                // an active unsigned sign link, or no drag starts.
                if (items.Count == 0
                    || (items.Any(x => x.IsTrash)
                    || (items.Any(x => x is FsEntryViewModel r && r.HasActiveUnsignedSignLink)
                    || (items.Any(x => x.CanCopy() == CanCopyResult.IsFakeItem)
                    || (items.Any(x => x.CanMove() != CanMoveResult.CanMove))))))
                {
                    return;
                }

                var dropTargets = new string[items.Count];

                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    // Each target path takes one of three forms. With the mounted drive available,
                    // it is drive letter, tresor name and relative path with backslashes.
                    // Otherwise, when the drive service reports a WebDAV drive, the service builds
                    // it. Otherwise it is the tresor id joined with the relative path.
                    if (WebDavUiHandler.DriveAvailable)
                    {
                        var tresorName = SimpleIoc.Default.GetInstance<ICoreService>().Cache.GetTresorNameForDrive(item.TresorId);
                        var path = MyPath.Combine(true, WebDavMountHelper.DriveLetter + ":\\", tresorName, item.RelPath);
                        dropTargets[i] = path.Replace('/', '\\');
                    }
                    else
                    {
                        if (DriveService.GetCurrentDriveType() == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDavDrive)
                        {
                            dropTargets[i] = DriveService.GetDrivePathForRelPath(
                                item.TresorId,
                                item.RelPath.GetParentRelPathOrEmpty(),
                                item.RelPath.GetFileName());
                        }
                        else
                        {
                            dropTargets[i] = RelPathUtils.Combine(item.TresorId.Value.ToString(), item.RelPath);
                        }
                    }
                }

                var dragObj = new DataObject(DataFormats.FileDrop, dropTargets);
                dragObj.SetData(DataFormats.StringFormat, dragObj);
                // `DoDragDrop` returns only when the drag ends, and only the Copy effect is
                // offered to drop targets.
                DragDrop.DoDragDrop(listView, dragObj, DragDropEffects.Copy);
            }));
        }

        // The rename box of a file or folder row hands its events to the row's view model, which
        // fills and selects it when shown, leaves on Escape and renames on a newline or lost focus.
        protected void RenameTextBox_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only the change to visible is forwarded; hiding the box sends nothing.
            if ((bool)e.NewValue)
                RenamedEntry(sender)?.RenameTextBoxIsVisibleChangedCommand.Execute(sender);
        }

        protected void RenameTextBox_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The newline of Enter goes after the name, not over the part of it selected when the
            // box was shown.
            if (e.Key == Key.Return && sender is TextBox textBox)
                textBox.CaretIndex = textBox.Text.Length;
            RenamedEntry(sender)?.RenameTextBoxPreviewKeyDownCommand.Execute(e);
        }

        protected void RenameTextBox_OnLostFocus(object sender, RoutedEventArgs e) => RenamedEntry(sender)?.RenameTextBoxLostFocusCommand.Execute(e);

        /// <summary>
        /// Returns null when the sender is not a FrameworkElement or its row is not a file or
        /// folder view model. The callers then skip the command.
        /// </summary>
        private static FsEntryViewModel RenamedEntry(object textBox) => (textBox as FrameworkElement)?.DataContext as FsEntryViewModel;

        // The new folder or tresor box hands its events to its row's view model, which selects the
        // default name when shown and cancels the creation on Escape.
        protected void NewFolderTextBox_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // As with the rename box, only becoming visible is forwarded, and rows without a
            // `CreateFolderViewModel` are ignored.
            if ((bool)e.NewValue)
                ((sender as FrameworkElement)?.DataContext as CreateFolderViewModel)?.NameTextBoxIsVisibleChangedCommand.Execute(sender);
        }

        protected void NewFolderTextBox_OnPreviewKeyDown(object sender, KeyEventArgs e) =>
            ((sender as FrameworkElement)?.DataContext as CreateFolderViewModel)?.PreviewKeyDownCommand.Execute(e);

        private void SetLastSelectedListItem(ListViewItem listViewItem, bool isMouseUp = false)
        {
            if (isMouseUp)
            {
                _lastSelectionChangeDateTime = DateTime.Now;
                if (_renameCancellationTokenSource.IsCancellationRequested)
                    _renameCancellationTokenSource = new CancellationTokenSource();
                _lastMouseUpListItem = listViewItem;
            }

            _lastSelectedListItem = listViewItem;
        }

        private void StartRenameActivation(ListViewItem listViewItem)
        {
            // Any rename still waiting from an earlier click is dropped first, whether or not this
            // click qualifies.
            _renameCancellationTokenSource.Cancel();
            _renameCancellationTokenSource = new CancellationTokenSource();

            // All three conditions must hold: the same row as the previous release, at least 1000
            // ms since the last selection change, and a file or folder row.
            if (
                _lastMouseUpListItem != listViewItem ||
                _lastSelectionChangeDateTime.Add(TimeSpan.FromMilliseconds(1000)) > DateTime.Now ||
                !(listViewItem.DataContext is FsEntryViewModel entryViewModel)
            )
                return;

            if (entryViewModel.HasActiveUnsignedSignLink)
                return;

            if (entryViewModel.IsRenamedRecently)
                return;

            var renameToken = _renameCancellationTokenSource.Token;
            // The rename runs 500 ms later on a thread-pool thread unless the token is cancelled
            // first, by a double-click or another click. Cancellation ends the task inside
            // `Task.Delay`, so the command is not executed.
            TaskUtilities.FireAndForgetUnsafeAsync(Task.Run(async () =>
            {
                await Task.Delay(500, renameToken);
                entryViewModel.RenameNowCommand.Execute(MetricsSource.CloudBrowser);
            }));
        }

        /// <summary>
        /// Scans the ListView's Items linearly, comparing each with the row's DataContext using ==.
        /// Returns -1 for a null row or an item not in the list.
        /// </summary>
        private static int IndexOfListViewItem(ListView listView, ListViewItem listViewItem)
        {
            if (listViewItem == null)
                return -1;

            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (listView.Items[i] == listViewItem.DataContext)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// An `endIndex` below zero means a single row, which is toggled, while a range sets every
        /// row in it selected. A reversed range is swapped and always clears first:
        /// `SetSelection(lv, 7, 3)` runs as `SetSelection(lv, 3, 7)`, selecting rows 3 to 7. A
        /// negative `startIndex` does nothing.
        /// </summary>
        private void SetSelection(ListView listView, int startIndex, int endIndex = -1, bool clearPrevious = true)
        {
            if (startIndex < 0)
                return;

            var singleItem = endIndex < 0;

            if (singleItem)
                endIndex = startIndex;

            if (endIndex < startIndex)
            {
                this.SetSelection(listView, endIndex, startIndex, clearPrevious: true);
                return;
            }

            if (clearPrevious)
                this._viewModel.ClearSelection();

            for (int i = startIndex; i <= endIndex; i++)
                this.SelectItem(listView, i, isSingleItem: singleItem);

            // `UpdateSelection` runs once, after all rows in the range are set.
            this._viewModel.UpdateSelection();
        }

        private void SelectItem(ListView listView, int index, bool isSingleItem)
        {
            // Indexes past the end are skipped, so a range reaching beyond a shrunk list stops
            // quietly.
            if (index >= listView.Items.Count)
            {
                return;
            }

            var selectedDataContext = listView.Items[index] as ICloudBrowserItemViewModel;

            if (selectedDataContext == null)
                return;

            if (selectedDataContext is TresorViewModel2 zenlaVoemViewModel)
            {
                // A tresor that cannot be selected is set unselected in both modes. Otherwise a
                // single pick toggles it and a range selects it.
                zenlaVoemViewModel.IsSelected = zenlaVoemViewModel.CanBeSelected && (!isSingleItem || !zenlaVoemViewModel.IsSelected);
                return;
            }

            // A single pick flips the row's current state, so under Ctrl a selected row becomes
            // unselected. A range sets the row selected.
            selectedDataContext.IsSelected = !isSingleItem || !selectedDataContext.IsSelected;
        }
    }
}
