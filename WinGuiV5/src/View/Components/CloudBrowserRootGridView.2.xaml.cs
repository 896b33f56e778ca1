/*
 * Code-behind for the root grid view of the cloud browser. It forwards list-item and list-view
 * mouse and selection events to handlers inherited from CloudBrowserViewBase, and passes the
 * ListView to the handlers that take it. The view-model field those handlers and this class use is
 * refreshed from DataContext on every data-context change. A right click on empty space opens a
 * directory context menu for the current directory, resolved through the IoC container.
 */
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View.Components {
    public partial class CloudBrowserRootGridView : CloudBrowserViewBase {
        public CloudBrowserRootGridView() => InitializeComponent();

        private void ListItem_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            HandleOnListItemMouseDoubleClick(sender);
        }

        private void ListItem_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            HandleOnListItemPreviewMouseLeftButtonUp(sender, ListView);
        }

        private void ListItem_MouseRightButtonUp(object sender, MouseButtonEventArgs e) {
            HandleOnListItemMouseRightButtonUp();
        }

        private void CloudBrowserGridView_OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e) {
            // A direct cast, so a non-null DataContext of another type throws
            // InvalidCastException. A null DataContext leaves the field null, which the
            // right-click handler checks for.
            _viewModel = (TresorsPage2ViewModel) DataContext;
        }

        private void ListView_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            HandleOnSelectionChanged(e);
        }

        private void ListView_OnPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            // Acts only when the press lands on the ScrollViewer itself, meaning empty space
            // between items. Right clicks on items go through ListItem_MouseRightButtonUp instead.
            if (!(e.OriginalSource is ScrollViewer)) return;
            if (_viewModel == null) {
                return;
            }

            // Failures while building or opening the menu are handed to ErrorHandlerUtils instead
            // of escaping from the input event handler.
            ErrorHandlerUtils.HandleExceptions(() => {
                SimpleIoc.Default.GetInstance<DirectoryContextMenuFactory>().OpenContextMenuForEmptyArea(_viewModel.GetCurrentDirectoryViewModel(), MetricsSource.ContextMenuCloudBrowser);
            });
        }

        private void ListItem_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            HandleListItemOnPreviewMouseLeftButtonDown(sender, ListView, e);
        }

        private void ListView_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            HandleOnMouseLeftButtonDown(e);
        }

        private void ListView_OnMouseMove(object sender, MouseEventArgs e) {
            HandleOnMouseMove(ListView, e);
        }

      }
}
