/*
 * Turns mouse input on a list of cloud browser items into selection changes, rename activation, a
 * context menu and drag-out. Selection lives in each item view model's IsSelected flag and is
 * synced with the page view model _viewModel through ClearSelection and UpdateSelection. Left
 * button down applies click, Shift-range or Ctrl-add selection and records the drag origin. Mouse
 * move builds file paths for the selection and starts a drag. Left button up narrows the selection
 * to the clicked item and may schedule a delayed rename.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services;
using WinGuiV5.Services.Drive;
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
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
        /// Page view model that owns the selection; the handlers read GetSelectedItems from it and
        /// call ClearSelection and UpdateSelection on it.
        /// </summary>
        protected TresorsPage2ViewModel _viewModel;
        /// <summary>
        /// Position relative to the window root, recorded on left button down; HandleOnMouseMove
        /// measures drag distance from it.
        /// </summary>
        private Point _dragStartPoint;

        /// <summary>
        /// Anchor for Shift range selection; it is set on plain clicks and mouse-ups, never on
        /// Shift or Ctrl clicks, so repeated Shift clicks pivot on the same item.
        /// </summary>
        private ListViewItem _lastSelectedListItem;
        /// <summary>
        /// Item of the last plain left mouse-up; a rename starts only when this same item is
        /// released again, and a right-click clears it to break that sequence.
        /// </summary>
        private ListViewItem _lastMouseUpListItem;
        /// <summary>
        /// Token for the pending rename delay; StartRenameActivation cancels it so only the latest
        /// click can turn renaming on.
        /// </summary>
        private CancellationTokenSource _renameCancellationTokenSource = new CancellationTokenSource();
        /// <summary>
        /// Time of the last plain mouse-up; the initial MinValue lets the 500 ms check pass at
        /// once.
        /// </summary>
        private DateTime _lastSelectionChangeDateTime = DateTime.MinValue;

        private readonly IDriveService _driveService;

        public CloudBrowserViewBase()
        {
            // Used only when building drag paths while the WebDAV drive is not available.
            _driveService = SimpleIoc.Default.GetInstance<IDriveService>();
        }

        protected void HandleOnSelectionChanged(SelectionChangedEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (_viewModel == null)
                {
                    return;
                }
                _viewModel.UpdateSelection();
            });
        }

        protected void HandleOnListItemMouseDoubleClick(object sender)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Only items whose DataContext is a cloud browser item react; double-clicks on
                // other elements are ignored.
                if (sender is ListViewItem item && item.DataContext is ICloudBrowserItemViewModel viewModel)
                {
                    viewModel.HandleDoubleClick();
                }
            }, new CoreExceptionOnlyErrorHandler());
        }

        protected void HandleOnListItemPreviewMouseLeftButtonUp(object sender, ListView listView)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (sender is ListViewItem listItem && listItem.DataContext is ICloudBrowserItemViewModel viewModel)
                {
                    // Checked before the selection is reset below, because SetLastSelectedListItem
                    // with isMouseUp restarts the 500 ms window.
                    if (_viewModel.GetSelectedItems().Count == 1 && viewModel.IsSelected)
                    {
                        StartRenameActivation(listItem);
                    }

                    // With Ctrl or Shift held, the selection made on button down is kept;
                    // otherwise it narrows to the clicked item, so three selected items become one
                    // after a plain click, while a drag of all three could still start before
                    // release.
                    if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                    {
                        return;
                    }
                    SetLastSelectedListItem(listItem, true);
                    SetSelection(listView, IndexOfListViewItem(listView, listItem));
                }
            }, new CoreExceptionOnlyErrorHandler());
        }

        protected void HandleOnListItemMouseRightButtonUp()
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (_viewModel == null)
                {
                    return;
                }
                // Clearing this means the next left mouse-up cannot complete a rename sequence.
                _lastMouseUpListItem = null;
                // The menu acts on the current selection; a right-click does not change the
                // selection here.
                SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>().OpenContextMenu(_viewModel.GetSelectedItems(), MetricsSource.ContextMenuCloudBrowser);
            });
        }

        protected void HandleListItemOnPreviewMouseLeftButtonDown(object sender, ListView listView, MouseButtonEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Recorded before the type checks, so a press on any element resets the drag
                // origin.
                _dragStartPoint = e.GetPosition(null);
                if (!(sender is ListViewItem listItem && listItem.DataContext is ICloudBrowserItemViewModel viewModel))
                {
                    return;
                }

                // Inaccessible or invited tresors are never selected; the press is handled like a
                // double-click instead.
                if (viewModel is TresorViewModel2 tresorViewModel && (tresorViewModel.IsNotAccessible || tresorViewModel.IsInvited))
                {
                    viewModel.HandleDoubleClick();
                    return;
                }
                List<ICloudBrowserItemViewModel> selectedItems = _viewModel.GetSelectedItems();
                int index = IndexOfListViewItem(listView, listItem);
                if (selectedItems.Count == 0)
                {
                    SetSelection(listView, index);
                    SetLastSelectedListItem(listItem);
                }
                else if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0)
                {
                    // Shift replaces the selection with the range from the anchor, or from index 0
                    // without one: anchor 2 and click 5 selects 2..5, click 0 selects 0..2 via the
                    // swap in SetSelection.
                    int fromSelection = _lastSelectedListItem != null ? IndexOfListViewItem(listView, _lastSelectedListItem) : 0;
                    int toSelection = IndexOfListViewItem(listView, listItem);
                    SetSelection(listView, fromSelection, toSelection);
                }
                else if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
                {
                    // Ctrl adds the item without clearing; SelectItem only sets flags to true, so
                    // Ctrl on a selected item keeps it selected.
                    SetSelection(listView, index, -1, false);
                }
                else if (!viewModel.IsSelected)
                {
                    SetSelection(listView, index);
                    SetLastSelectedListItem(listItem);
                }
            });
        }

        protected void HandleOnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            var hit = VisualTreeHelper.HitTest(this, e.GetPosition(this));
            var visualHit = hit.VisualHit;

            App.Current.Logger.LogDebug(visualHit.GetType().ToString());
            // A hit on the ScrollViewer itself means empty space was clicked, which clears the
            // selection without recording a drag origin.
            if (visualHit is ScrollViewer)
            {
                _viewModel.ClearSelection();
                return;
            }

            this._dragStartPoint = e.GetPosition(null);
        }

        protected void HandleOnMouseMove(ListView listView, MouseEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Thumb covers scrollbar thumbs and column header grippers, so dragging those
                // never starts a file drag.
                if (_viewModel == null || e.LeftButton != MouseButtonState.Pressed || e.OriginalSource is System.Windows.Controls.Primitives.Thumb)
                {
                    return;
                }

                Vector dragDistance = Point.Subtract(_dragStartPoint, e.GetPosition(null));

                // Skip unexpected large drag distances
                if (Math.Abs(dragDistance.X) > 20 || Math.Abs(dragDistance.Y) > 20)
                {
                    return;
                }

                // Exceeding the system minimum on either axis is enough; together with the 20 px
                // cap, a drag starts only inside that band on both axes.
                bool isDragDistanceUnderMinimum = (Math.Abs(dragDistance.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(dragDistance.Y) < SystemParameters.MinimumVerticalDragDistance);

                if (isDragDistanceUnderMinimum)
                {
                    return;
                }

                var selectedItems = _viewModel.GetSelectedItems();
                // Item order is kept so paths[i] matches selectedItems[i].
                if (selectedItems.Count == 0 || selectedItems.Any(x => x.IsTrash))  //Can't drag item of trash
                {
                    return;
                }

                var paths = new String[selectedItems.Count];
                for (int i = 0; i < selectedItems.Count; i++)
                {
                    var selectedItem = selectedItems[i];
                    // WebDAV case: drive letter root, tresor name and relPath are joined and
                    // slashes turned to backslashes, so a relPath a/b.txt contributes a\b.txt.
                    if (WebDavUiHandler.DriveAvailable)
                    {
                        var tresorName = SimpleIoc.Default.GetInstance<ICoreService>().Cache.GetTresorNameForDrive(selectedItem.TresorId);
                        var webDavRootRelPath = WebDavMountHelper.DriveLetter + ":\\";
                        var path = MyPath.Combine(true, webDavRootRelPath, tresorName, selectedItem.RelPath);
                        paths[i] = path.Replace('/', '\\');
                    }
                    else
                    {
                        // Mounted drive: the drive service maps the parent folder and file name to
                        // a local path.
                        if (_driveService.GetCurrentDriveType() == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Mounted)
                        {
                            paths[i] = _driveService.GetDrivePathForRelPath(selectedItem.TresorId, RelPathUtils.GetParentRelPathOrEmpty(selectedItem.RelPath), RelPathUtils.GetFileName(selectedItem.RelPath));
                        }
                        else
                        {
                            // Neither drive: the entry is the tresor id joined with relPath rather
                            // than a local file system path.
                            paths[i] = RelPathUtils.Combine(selectedItem.TresorId.Value.ToString(), selectedItem.RelPath);
                        }
                    }
                }
                DataObject dataObject = new DataObject(DataFormats.FileDrop, paths);
                dataObject.SetData(DataFormats.StringFormat, dataObject); //Required to let browser application know this is an internal software drag action, since browsers can't send data to an application through FileDrop
                // DoDragDrop blocks until the drop ends, and only the Copy effect is offered.
                DragDrop.DoDragDrop(listView, dataObject, DragDropEffects.Copy);
            });
        }

        /// <summary>
        /// Without isMouseUp only the Shift anchor moves; the rename timer and mouse-up target stay
        /// as they were.
        /// </summary>
        private void SetLastSelectedListItem(ListViewItem listViewItem, bool isMouseUp = false)
        {
            if (isMouseUp)
            {
                _lastSelectionChangeDateTime = DateTime.Now;
                // A source canceled by an earlier activation is replaced, so a fresh one is in
                // place after each mouse-up.
                if (_renameCancellationTokenSource.IsCancellationRequested)
                {
                    _renameCancellationTokenSource = new CancellationTokenSource();
                }
                _lastMouseUpListItem = listViewItem;
            }
            _lastSelectedListItem = listViewItem;
        }

        private void StartRenameActivation(ListViewItem listViewItem)
        {
            // Cancels any rename scheduled by an earlier click, so fast repeated clicks never
            // stack renames.
            _renameCancellationTokenSource.Cancel();
            _renameCancellationTokenSource = new CancellationTokenSource();
            // Example: mouse-up on an item at t=0, then release it again at t=300 ms gives no
            // rename; at t=800 ms renaming turns on near t=1300 ms unless another activation
            // cancels it. Only FsEntryViewModel items qualify.
            if (listViewItem == _lastMouseUpListItem && _lastSelectionChangeDateTime.Add(TimeSpan.FromMilliseconds(500)) <= DateTime.Now && listViewItem.DataContext is FsEntryViewModel viewModel)
            {
                CancellationToken renameToken = _renameCancellationTokenSource.Token;
                TaskUtilities.FireAndForgetUnsafeAsync(Task.Run(async () =>
                {
                    // When canceled during the delay the task ends before IsRenaming is set.
                    await Task.Delay(500, renameToken);
                    viewModel.IsRenaming = true;
                }));
            }
        }

        /// <summary>
        /// Linear search comparing each Items entry to the item's DataContext by reference; returns
        /// -1 for a null item or no match, which SetSelection then ignores.
        /// </summary>
        private static int IndexOfListViewItem(ListView listView, ListViewItem listViewItem)
        {
            if (listViewItem == null)
            {
                return -1;
            }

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
        /// endIndex -1 means a single item. A reversed range is swapped, and that recursive call
        /// uses the default clearPrevious of true.
        /// </summary>
        private void SetSelection(ListView listView, int startIndex, int endIndex = -1, bool clearPrevious = true)
        {
            if (startIndex < 0)
            {
                return;
            }

            if (endIndex < 0)
            {
                endIndex = startIndex;
            }

            if (endIndex < startIndex)
            {
                SetSelection(listView, endIndex, startIndex);
                return;
            }

            if (clearPrevious)
            {
                _viewModel.ClearSelection();
            }
            // Inclusive range, so 2..5 selects four items.
            for (int i = startIndex; i <= endIndex; i++)
            {
                SelectItem(listView, i);
            }
            _viewModel.UpdateSelection();
        }

        private void SelectItem(ListView listView, int index)
        {
            // Only the upper bound needs checking, since SetSelection never passes a negative
            // index here.
            if (index >= listView.Items.Count)
            {
                return;
            }

            if (!(listView.Items[index] is ICloudBrowserItemViewModel selectedItem))
            {
                return;
            }

            if (selectedItem is TresorViewModel2 tresorViewModel)
            {
                // Tresors take CanBeSelected, so a tresor that cannot be selected stays unselected
                // even inside a Shift range.
                tresorViewModel.IsSelected = tresorViewModel.CanBeSelected;
            }
            else
            {
                selectedItem.IsSelected = true;
            }
        }
    }
}
