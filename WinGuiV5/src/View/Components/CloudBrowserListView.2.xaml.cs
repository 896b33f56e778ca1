/*
 * Code-behind for a list of cloud items that handles mouse, selection, sorting and scroll events.
 * Mouse and selection events go to the class's Handle methods. Column-header clicks move a sort
 * arrow between headers and pass a column and direction to the view model. Right-clicks on empty
 * space open a directory context menu. Each scroll queues a scan that collects the rows that fall
 * inside the list, then anchors a lock popup beside the visible file with the newest lock by
 * another user. `_lastHeaderClicked` and `_lastDirection` carry the sort state between clicks and
 * are seeded from the view model on load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserListView
    {
        /// <summary>
        /// Every scroll scan goes through this one queue instead of running on its own.
        /// </summary>
        private readonly AsyncQueue scrollQueue = new AsyncQueue(1, 1);
        /// <summary>
        /// Header and direction of the current sort. Clicking the same header again flips
        /// `_lastDirection`, and clicking another header restarts at Ascending.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked;
        private ListSortDirection _lastDirection;

        public CloudBrowserListView()
        {
            InitializeComponent();
        }

        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HandleOnSelectionChanged(e);
        }

        private void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemMouseDoubleClick(sender);
        }

        private void ListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemPreviewMouseLeftButtonUp(sender, ListView);
        }

        private void ListViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var headerClicked = e.OriginalSource as GridViewColumnHeader;

            if (headerClicked?.Column == null)
            {
                return;
            }

            if (_viewModel == null)
            {
                return;
            }

            // For example, a first click on Size gives Ascending and a second click on Size gives
            // Descending. A following click on Modified gives Ascending again.
            var direction = headerClicked != _lastHeaderClicked
                ? ListSortDirection.Ascending
                : _lastDirection == ListSortDirection.Ascending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;

            // Restores the plain header style on the previously sorted column, or on the name
            // column if none is recorded yet, so that only one header carries an arrow.
            if (_lastHeaderClicked == null)
            {
                NameColumn.HeaderContainerStyle = Application.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
            }
            else
            {
                _lastHeaderClicked.Column.HeaderContainerStyle = Application.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
            }

            var arrowStyle = direction == ListSortDirection.Ascending
                ? "ZenlavoGridViewColumnHeaderArrowUpStyle"
                : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            headerClicked.Column.HeaderContainerStyle = Application.Current.TryFindResource(arrowStyle) as Style;

            _lastHeaderClicked = headerClicked;
            _lastDirection = direction;

            // `Column.Header` may hold a `GridViewColumnHeader` element, whose `Content` text is
            // used, or a plain string. Any other header type makes no `SortingChanged` call.
            var headerName = headerClicked.Column.Header;
            var gridViewColumnHeader = headerName as GridViewColumnHeader;
            if (gridViewColumnHeader != null)
            {
                _viewModel.SortingChanged(GetSortBy(gridViewColumnHeader.Content.ToString()), direction);
            }
            else
            {
                var columnString = headerName as string;
                if (columnString != null)
                {
                    _viewModel.SortingChanged(GetSortBy(columnString), direction);
                }
            }
        }

        /// <summary>
        /// Matches header text exactly, including the four leading spaces of the name header.
        /// Unrecognised text falls back to Name.
        /// </summary>
        private static CloudBrowserColumns GetSortBy(string header)
        {
            if (header == "    Name")
            {
                return CloudBrowserColumns.Name;
            }
            if (header == "Sharing")
            {
                return CloudBrowserColumns.Sharing;
            }
            if (header == "Modified")
            {
                return CloudBrowserColumns.ModificationDate;
            }
            if (header == "Size")
            {
                return CloudBrowserColumns.Size;
            }
            if (header == "Editing")
            {
                return CloudBrowserColumns.Lock;
            }
            if (header == "Data location")
            {
                return CloudBrowserColumns.Datacenter;
            }
            return CloudBrowserColumns.Name;
        }

        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemMouseRightButtonUp();
        }

        private void ListItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleListItemOnPreviewMouseLeftButtonDown(sender, ListView, e);
        }

        private void CloudBrowserListView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // This is a hard cast, so a DataContext of another type throws. A null DataContext
            // leaves `_viewModel` null, which the handlers check for.
            _viewModel = (TresorsPage2ViewModel)DataContext;
        }

        private void ListView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press whose original source is the ScrollViewer itself, meaning a click
            // outside any row, opens the empty-area menu.
            if (!(e.OriginalSource is ScrollViewer))
            {
                return;
            }

            if (_viewModel == null)
            {
                return;
            }

            // The menu is opened inside a lambda handed to `ErrorHandlerUtils.HandleExceptions`.
            // The current directory is cast with `as`, so a directory of another type arrives as
            // null.
            ErrorHandlerUtils.HandleExceptions(
                () => SimpleIoc.Default
                    .GetInstance<DirectoryContextMenuFactory>()
                    .OpenContextMenuForEmptyArea(_viewModel.GetCurrentDirectoryViewModel() as FsDirectoryViewModel, MetricsSource.ContextMenuCloudBrowser));
        }

        private void HandleColumnResize(object sender, SizeChangedEventArgs e)
        {
            var element = sender as GridViewColumnHeader;
            if (element == null)
            {
                return;
            }

            GridViewColumnHeaderExtensions.HandleColumnResize(element, e);
        }

        private void ListView_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleOnMouseLeftButtonDown(e);
        }

        private void ListView_OnMouseMove(object sender, MouseEventArgs e)
        {
            HandleOnMouseMove(ListView, e);
        }

        private void CloudBrowserListView_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Re-applies the arrow for the sort the view model already holds, so the header
            // matches the order shown. Lock and Datacenter point at the name header.
            var viewModel = DataContext as TresorsPage2ViewModel;
            if (viewModel == null)
            {
                return;
            }

            _lastDirection = viewModel.SortDirection;
            var arrowStyle = viewModel.SortDirection == ListSortDirection.Ascending
                ? "ZenlavoGridViewColumnHeaderArrowUpStyle"
                : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            var arrow = Application.Current.Resources[arrowStyle] as Style;
            switch (viewModel.SortingBy)
            {
                case CloudBrowserColumns.Name:
                    _lastHeaderClicked = (GridViewColumnHeader)NameColumn.Header;
                    break;
                case CloudBrowserColumns.Sharing:
                    _lastHeaderClicked = (GridViewColumnHeader)SharingColumn.Header;
                    break;
                case CloudBrowserColumns.ModificationDate:
                    _lastHeaderClicked = (GridViewColumnHeader)ModificationColumn.Header;
                    break;
                case CloudBrowserColumns.Size:
                    _lastHeaderClicked = (GridViewColumnHeader)SizeColumn.Header;
                    break;
                case CloudBrowserColumns.Lock:
                    _lastHeaderClicked = (GridViewColumnHeader)NameColumn.Header;
                    break;
                case CloudBrowserColumns.Datacenter:
                    _lastHeaderClicked = (GridViewColumnHeader)NameColumn.Header;
                    break;
            }

            // `Let` applies the arrow only when both a header and its column exist.
            _lastHeaderClicked?.Column?.Let(c => c.HeaderContainerStyle = arrow);
        }

        private void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The handler returns at once, and the scan's task is handed to
            // `FireAndForgetQuietAsync` instead of being awaited.
            TaskUtilities.FireAndForgetQuietAsync(ScrollChangedAsync());
        }

        private Task ScrollChangedAsync()
        {
            // The scan is queued with `QueuePolicy.SkipIfBusy` on the shared `scrollQueue`.
            return scrollQueue.QueueAsync(UpdateVisibleItemsAsync, QueuePolicy.SkipIfBusy);
        }

        private async Task UpdateVisibleItemsAsync()
        {
            // The stack's order does not matter, because `CheckForLockedItems` re-sorts by lock
            // time.
            var fullyOrPartiallyVisibleItems = new Stack<ICloudBrowserItemViewModel>();

            var items = ListView.Items;

            // Item containers and layout belong to the UI thread, so the whole walk runs through
            // `Dispatcher.InvokeAsync`.
            await Dispatcher.InvokeAsync(() =>
            {
                foreach (ICloudBrowserItemViewModel item in items)
                {
                    var container = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    // A row that is virtualised or not yet generated has no container.
                    // `UpdateLayout` forces generation, and if the container is still null the
                    // item is treated as not visible.
                    if (container == null)
                    {
                        ListView.UpdateLayout();
                        container = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    }

                    var child = container as FrameworkElement;
                    if (child != null && IsFullyOrPartiallyVisible(child, ListView))
                    {
                        fullyOrPartiallyVisibleItems.Push(item);
                    }
                }
            });

            CheckForLockedItems(fullyOrPartiallyVisibleItems);
        }

        /// <summary>
        /// Maps the child's rectangle into the ancestor's coordinates and tests it for overlap with
        /// the ancestor's own area, so a row clipped at the top or bottom still counts.
        /// `TransformToAncestor` throws if `scrollViewer` is not an ancestor of `child`.
        /// </summary>
        protected bool IsFullyOrPartiallyVisible(FrameworkElement child, FrameworkElement scrollViewer)
        {
            var childBounds = child.TransformToAncestor(scrollViewer).TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            var control = new Rect(new Point(0, 0), scrollViewer.RenderSize);

            return control.IntersectsWith(childBounds);
        }

        /// <summary>
        /// Shows the lock popup for at most one file: the visible `FsFileViewModel` that is locked
        /// by someone else and has the newest `LockedFromDateTime`. If there is no such file, the
        /// popup flag is cleared.
        /// </summary>
        internal void CheckForLockedItems(Stack<ICloudBrowserItemViewModel> visibleItems)
        {
            var firstLockedFile = visibleItems
                .OfType<FsFileViewModel>()
                .Where(it => it.IsLockedByOther)
                .OrderByDescending(it => it.Locker.LockedFromDateTime)
                .ToList()
                .FirstOrDefault();

            if (firstLockedFile == null)
            {
                if (_viewModel != null)
                {
                    _viewModel.IsLockPopupVisible = false;
                }
                return;
            }

            // Bounds are recomputed against the current layout. If the row has no container or no
            // longer intersects the list, the popup is left as it is.
            var childContainer = ListView.ItemContainerGenerator.ContainerFromItem(firstLockedFile) as FrameworkElement;
            if (childContainer == null)
            {
                return;
            }

            var childBounds = childContainer.TransformToAncestor(ListView).TransformBounds(new Rect(new Point(0, 0), childContainer.RenderSize));
            var control = new Rect(new Point(0, 0), ListView.RenderSize);

            if (!control.IntersectsWith(childBounds))
            {
                return;
            }

            // Rows in the upper half get the popup below them, and rows in the lower half get it
            // above. For example, in a list 600 high, a 30-high row at Y=100 places the rectangle
            // at Y=130. A row at Y=400 places it at Y=140.
            var shouldRenderBelowElement = childBounds.Y < control.Height / 2;
            NewLockPopup.PlacementRectangle = new Rect(new Point(childBounds.X, childBounds.Y - (shouldRenderBelowElement ? -childContainer.RenderSize.Height : 260)), childContainer.RenderSize);
            _viewModel.LockPopupShowCommand.Execute(true);

            // Shows the arrow on the side facing the row: `TopArrow` when the popup is below, and
            // `BottomArrow` when it is above.
            BottomArrow.Visibility = shouldRenderBelowElement ? Visibility.Collapsed : Visibility.Visible;
            TopArrow.Visibility = shouldRenderBelowElement ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
