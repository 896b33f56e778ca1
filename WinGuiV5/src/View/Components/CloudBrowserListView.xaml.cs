/*
 * Code-behind for the cloud browser's list view. It forwards item mouse and selection events to
 * handlers inherited from CloudBrowserViewBase, and it turns column header clicks into sort
 * changes on the TresorsPage2ViewModel held in _viewModel. On load it restores the sort arrow from
 * that view model's SortingBy and SortDirection. Right-clicks on empty space open the directory
 * context menu for the current folder. Each scroll change queues a pass that, on the UI thread,
 * collects the items whose containers overlap the list and then places or hides the lock popup for
 * the most recently locked visible file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.View.Util.CloudBrowserImplementation;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserListView : CloudBrowserViewBase
    {
        /// <summary>
        /// Header whose container style currently carries the sort arrow; null until a header is
        /// clicked or the Loaded handler seeds it from the view model.
        /// </summary>
        private GridViewColumnHeader _lastHeaderClicked;
        /// <summary>
        /// Direction applied at the last sort; a repeat click on _lastHeaderClicked flips it.
        /// </summary>
        private System.ComponentModel.ListSortDirection _lastDirection;
        private readonly AsyncQueue scrollQueue = new AsyncQueue(1, 1);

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
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked == null || headerClicked.Column == null)
                return;

            if (_viewModel == null)
                return;

            System.ComponentModel.ListSortDirection direction;

            // Headers are compared by reference, so a different header always starts Ascending and
            // the same header toggles; e.g. clicking Name, Name, Size gives Ascending, Descending,
            // Ascending.
            if (!ReferenceEquals(headerClicked, _lastHeaderClicked))
            {
                direction = System.ComponentModel.ListSortDirection.Ascending;
            }
            else
            {
                direction = _lastDirection == System.ComponentModel.ListSortDirection.Ascending
                          ? System.ComponentModel.ListSortDirection.Descending
                          : System.ComponentModel.ListSortDirection.Ascending;
            }

            // Clears the arrow from the previous header; before any header has been recorded,
            // NameColumn's header is reset instead.
            if (_lastHeaderClicked == null)
                NameColumn.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
            else
                _lastHeaderClicked.Column.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;

            string styleKey = direction == System.ComponentModel.ListSortDirection.Ascending
                ? "ZenlavoGridViewColumnHeaderArrowUpStyle"
                : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            headerClicked.Column.HeaderContainerStyle = App.Current.TryFindResource(styleKey) as Style;

            // Remembered so the next click can tell a repeat on the same header from a click on a
            // new one.
            _lastHeaderClicked = headerClicked;
            _lastDirection = direction;

            // Column.Header is either a GridViewColumnHeader element, whose Content text names the
            // column, or a plain string; any other header type leaves the sort unchanged, although
            // the arrow style has already moved.
            var boundHeader = headerClicked.Column.Header;
            if (boundHeader is GridViewColumnHeader gridViewColumnHeader)
            {
                _viewModel.SortingChanged(GetSortBy(gridViewColumnHeader.Content.ToString()), direction);
                return;
            }
            if (boundHeader is string str)
            {
                _viewModel.SortingChanged(GetSortBy(str), direction);
            }
        }

        /// <summary>
        /// Maps header text to a column by exact, case-sensitive comparison; the Name header must
        /// include its four leading spaces, and any unmatched text falls back to Name.
        /// </summary>
        private static CloudBrowserColumns GetSortBy(string header)
        {
            if (header == "    Name")
                return CloudBrowserColumns.Name;

            if (header == "Sharing")
                return CloudBrowserColumns.Sharing;

            if (header == "Modified")
                return CloudBrowserColumns.ModificationDate;

            if (header == "Size")
                return CloudBrowserColumns.Size;

            if (header == "Editing")
                return CloudBrowserColumns.Lock;

            if (header == "Data location")
                return CloudBrowserColumns.Datacenter;

            return CloudBrowserColumns.Name;
        }

        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            ListViewItem item = sender as ListViewItem;
            if (item == null)
                return;
            FsEntryViewModel entry = item.Content as FsEntryViewModel;
            // When nothing is selected, the right-clicked entry is selected first, so the base
            // handler called next sees at least that item selected; an existing selection is kept
            // even if the click lands outside it.
            if (entry != null && _viewModel.GetSelectedItems().Count == 0)
            {
                entry.IsSelected = true;
            }

            HandleOnListItemMouseRightButtonUp();
        }

        private void ListItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleListItemOnPreviewMouseLeftButtonDown(sender, ListView, e);
        }

        private void CloudBrowserListView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Direct cast: a null DataContext clears _viewModel, while a DataContext of any other
            // type throws InvalidCastException.
            _viewModel = (TresorsPage2ViewModel)DataContext;
        }

        private void ListView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press that lands directly on the ScrollViewer, meaning empty space outside
            // any item, opens the menu; presses on items pass through to the item handlers.
            if (!(e.OriginalSource is ScrollViewer))
            {
                return;
            }
            
            if (_viewModel == null)
                return;

            // The menu targets the current directory; if that is not an FsDirectoryViewModel, the
            // as-cast hands null to the factory.
            ErrorHandlerUtils.HandleExceptions(
                () => SimpleIoc.Default.GetInstance<DirectoryContextMenuFactory>().OpenContextMenuForEmptyArea(
                    _viewModel.GetCurrentDirectoryViewModel() as FsDirectoryViewModel,
                    MetricsSource.ContextMenuCloudBrowser));
        }

        private void HandleColumnResize(object sender, SizeChangedEventArgs e)
        {
           var header = sender as GridViewColumnHeader;
           if (header == null)
              return;
            header.HandleColumnResize(e);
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
            // Without a TresorsPage2ViewModel as DataContext, no arrow is restored and
            // _lastHeaderClicked stays null.
            if (!(DataContext is TresorsPage2ViewModel vm))
                return;

            // Seeding the direction and header from the view model lets the next click on the
            // sorted header toggle from the stored direction instead of restarting at Ascending.
            _lastDirection = vm.SortDirection;
            string styleKey = vm.SortDirection == System.ComponentModel.ListSortDirection.Ascending
                ? "ZenlavoGridViewColumnHeaderArrowUpStyle"
                : "ZenlavoGridViewColumnHeaderArrowDownStyle";
            Style arrowStyle = App.Current.Resources[styleKey] as Style;
            // Each column's Header is cast to GridViewColumnHeader, so these columns must declare
            // their headers as that element type; a SortingBy outside the listed cases leaves
            // _lastHeaderClicked unchanged.
            switch (vm.SortingBy)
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
            // The arrow is applied only when both a header and its column were found.
            _lastHeaderClicked?.Column?.Let(c => c.HeaderContainerStyle = arrowStyle);
        }

        private void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // The scroll handler does not await the scan; the returned task is handed to
            // FireAndForgetQuietAsync, and each scan goes through scrollQueue under
            // QueuePolicy.SkipIfBusy.
            TaskUtilities.FireAndForgetQuietAsync(ScrollChangedAsync());
        }

        private Task ScrollChangedAsync()
        {
            return scrollQueue.QueueAsync(UpdateVisibleItemsAsync, QueuePolicy.SkipIfBusy);
        }

        private async Task UpdateVisibleItemsAsync()
        {
            // Collection order does not matter here, because CheckForLockedItems re-sorts the
            // items by lock time.
            var fullyOrPartiallyVisibleItems = new Stack<ICloudBrowserItemViewModel>();
            var items = ListView.Items;

            // Item containers and layout belong to the UI thread, so the whole walk runs through
            // the Dispatcher, and the await resumes once it has finished.
            await Dispatcher.InvokeAsync(() =>
            {
                foreach (ICloudBrowserItemViewModel item in items)
                {
                    var listItem = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    if (listItem == null)
                    {
                        // If an item has no generated container yet, a layout pass is forced and
                        // the lookup retried; items that still have no container are skipped.
                        ListView.UpdateLayout();
                        listItem = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    }

                    if (listItem is FrameworkElement frameworkElement && IsFullyOrPartiallyVisible(frameworkElement, ListView))
                    {
                        fullyOrPartiallyVisibleItems.Push(item);
                    }
                }
            });

            CheckForLockedItems(fullyOrPartiallyVisibleItems);
        }

        protected bool IsFullyOrPartiallyVisible(System.Windows.FrameworkElement child, System.Windows.FrameworkElement scrollViewer)
        {
            // Maps the child's own bounds into the scroll viewer's coordinates and tests for
            // overlap with the viewer's rectangle; e.g. a row at Y -10 with height 20 spans -10 to
            // 10 and still counts as visible in a 400-high viewer.
            Rect childBounds = child.TransformToAncestor(scrollViewer).TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            Rect scrollViewerBounds = new Rect(new Point(0, 0), scrollViewer.RenderSize);
            return scrollViewerBounds.IntersectsWith(childBounds);
        }

        internal void CheckForLockedItems(Stack<ICloudBrowserItemViewModel> visibleItems)
        {
            // Picks the visible file locked by someone else with the latest LockedFromDateTime;
            // folders and other item types are ignored.
            var firstLocked = visibleItems.OfType<FsFileViewModel>().Where(it => it.IsLockedByOther)
                .OrderByDescending(it => it.Locker.LockedFromDateTime).ToList().FirstOrDefault();

            // When no visible file is locked by another user, the popup is hidden.
            if (firstLocked == null)
            {
                if (_viewModel != null)
                {
                    _viewModel.IsLockPopupVisible = false;
                }
                return;
            }

            var item = ListView.ItemContainerGenerator.ContainerFromItem(firstLocked);

            // If the container is missing, or (below) no longer overlaps the list, the popup state
            // is left unchanged.
            if (!(item is FrameworkElement frameworkElement))
            {
                return;
            }

            Rect childBounds = frameworkElement.TransformToAncestor(ListView).TransformBounds(new Rect(new Point(0, 0), frameworkElement.RenderSize));
            Rect listViewBounds = new Rect(new Point(0, 0), ListView.RenderSize);

            if (!listViewBounds.IntersectsWith(childBounds))
            {
                return;
            }

            // Rows in the upper half get the popup below them with the top arrow, and rows in the
            // lower half get it placed 260 units higher with the bottom arrow; e.g. in a 400-high
            // list, a 30-high row at Y 100 gives popup Y 130, and a row at Y 300 gives Y 40.
            var isArrowDown = childBounds.Y < listViewBounds.Height / 2;
            NewLockPopup.PlacementRectangle = new Rect(new Point(childBounds.X, childBounds.Y - (isArrowDown ? -frameworkElement.RenderSize.Height : 260)), frameworkElement.RenderSize);
            _viewModel.LockPopupShowCommand.Execute(true);

            BottomArrow.Visibility = isArrowDown ? Visibility.Collapsed : Visibility.Visible;
            TopArrow.Visibility = isArrowDown ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
