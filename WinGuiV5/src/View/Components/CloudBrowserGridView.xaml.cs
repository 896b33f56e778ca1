/*
 * Code-behind for a ListView-based cloud browser grid that forwards mouse and selection events to
 * the shared handlers of CloudBrowserViewBase. The TresorsPage2ViewModel in _viewModel is taken
 * from DataContext each time it changes. Every scroll change queues a visibility pass that checks
 * each item's container against the ListView's rendered area and hands the visible items to the
 * view model. A right-click on the empty area opens the directory context menu for the current
 * folder.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using System.Collections.Generic;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserGridView : CloudBrowserViewBase
    {
        /// <summary>
        /// Runs the visibility pass: each scroll event queues ShowVisibleItemsAsync here with
        /// QueuePolicy.SkipIfBusy instead of calling it directly.
        /// </summary>
        private readonly AsyncQueue _scrollQueue = new AsyncQueue(1, 1);

        public CloudBrowserGridView()
        {
            InitializeComponent();
        }

        private void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemMouseDoubleClick(sender);
        }

        private void ListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemPreviewMouseLeftButtonUp(sender, ListView);
        }

        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            HandleOnListItemMouseRightButtonUp();
        }

        private void CloudBrowserGridView_OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            _viewModel = (TresorsPage2ViewModel)DataContext;
        }

        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HandleOnSelectionChanged(e);
        }

        private void ListView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a press that lands on the ScrollViewer itself, not on an item, counts as the
            // empty area.
            if (!(e.OriginalSource is ScrollViewer)) return;
            if (_viewModel == null) return;

            ErrorHandlerUtils.HandleExceptions(() =>
                {
                    SimpleIoc.Default.GetInstance<DirectoryContextMenuFactory>()
                        .OpenContextMenuForEmptyArea(_viewModel.GetCurrentDirectoryViewModel() as FsDirectoryViewModel,
                            MetricsSource.ContextMenuCloudBrowser);
                });
        }

        private void ListItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleListItemOnPreviewMouseLeftButtonDown(sender, ListView, e);
        }

        private void ListView_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HandleOnMouseLeftButtonDown(e);
        }

        private void ListView_OnMouseMove(object sender, MouseEventArgs e)
        {
            HandleOnMouseMove(ListView, e);
        }

        private static bool IsFullyOrPartiallyVisible(FrameworkElement child, FrameworkElement scrollViewer)
        {
            // Maps the item's own rectangle into the ScrollViewer's coordinates, and any overlap
            // counts: a 50 px item starting at y=380 in a 400 px tall view is visible, while one
            // starting at y=410 is not.
            var itemBounds = child.TransformToAncestor(scrollViewer).TransformBounds(new Rect(new Point(0, 0), child.RenderSize));
            var visibleBounds = new Rect(new Point(0, 0), scrollViewer.RenderSize);

            return visibleBounds.IntersectsWith(itemBounds);
        }

        private async Task FileListBox_ScrollChangedAsync()
        {
            await _scrollQueue.QueueAsync(ShowVisibleItemsAsync, QueuePolicy.SkipIfBusy);
        }

        private async Task ShowVisibleItemsAsync()
        {
            var visibleItems = new List<ICloudBrowserItemViewModel>();

            var items = ListView.Items;
            await Dispatcher.InvokeAsync(() =>
            {
                foreach (FsEntryViewModel item in items)
                {
                    var container = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    // ContainerFromItem can return null if the item isn't realized yet; an UpdateLayout may be required
                    if (container == null)
                    {
                        ListView.UpdateLayout();
                        container = ListView.ItemContainerGenerator.ContainerFromItem(item);
                    }

                    // Items whose container is still null after the retry are counted as not
                    // visible.
                    if (container is FrameworkElement element && IsFullyOrPartiallyVisible(element, ListView))
                        visibleItems.Add(item);
                }
            });

            // Runs after the dispatcher work completes and replaces the view model's visible set
            // with this pass's result, which may be empty.
            _viewModel.SetCurrentVisibleItems(visibleItems);
        }

        private void ListView_OnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Not awaited: the handler returns at once and hands the task to
            // TaskUtilities.FireAndForgetQuietAsync.
            TaskUtilities.FireAndForgetQuietAsync(FileListBox_ScrollChangedAsync(), null);
        }
    }
}
