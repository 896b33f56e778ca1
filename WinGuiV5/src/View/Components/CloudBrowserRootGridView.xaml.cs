/*
 * Code-behind for the cloud browser root grid view. It forwards list item and list view mouse and
 * selection events to the shared handlers in CloudBrowserViewBase, and passes the ListView to the
 * handlers that need it. _viewModel is kept equal to the DataContext, and the empty-area
 * right-click depends on that field being set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using SimpleIoc = GalaSoft.MvvmLight.Ioc.SimpleIoc;

namespace WinGuiV5.View.Components
{
    public partial class CloudBrowserRootGridView : CloudBrowserViewBase
    {
        public CloudBrowserRootGridView()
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
            // A direct cast, so a DataContext of another type throws InvalidCastException, while a
            // null DataContext leaves _viewModel null, which the right-click handler checks.
            _viewModel = (TresorsPage2ViewModel) DataContext;
        }

        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HandleOnSelectionChanged(e);
        }

        private void ListView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only presses whose original source is the ScrollViewer itself, meaning the empty
            // space between items, open the empty-area menu. Presses on items are left to the item
            // handlers.
            if (!(e.OriginalSource is ScrollViewer))
            {
                return;
            }

            if (_viewModel == null)
            {
                return;
            }

            // The factory is resolved from the IoC container on each click, and any exception is
            // routed through ErrorHandlerUtils. The `as` cast passes null when the current
            // directory is not an FsDirectoryViewModel.
            ErrorHandlerUtils.HandleExceptions(() => { GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<View.ContextMenuFactory.CloudBrowserImplementation.DirectoryContextMenuFactory>().OpenContextMenuForEmptyArea(_viewModel.GetCurrentDirectoryViewModel() as FsDirectoryViewModel, MetricsSource.ContextMenuCloudBrowser); });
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
    }
}
