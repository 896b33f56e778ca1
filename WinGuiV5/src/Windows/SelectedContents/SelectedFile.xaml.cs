/*
 * Code-behind for the details panel of a selected file. When it loads, it runs the view model's
 * LoadFileInfoCommand with a null parameter. Its "more" button opens the cloud browser context
 * menu for the item, tagged with DetailsMore. It sets up no dynamic context and has nothing to
 * dispose.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedFile.xaml
    /// </summary>
    public partial class SelectedFile : UserControl
    {
        public SelectedFile()
        {
            InitializeComponent();
            Loaded += SelectedFile_Loaded;
        }

        /// <summary>
        /// If the DataContext does not implement IFsFileViewModel, loading is skipped silently.
        /// </summary>
        private void SelectedFile_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as IFsFileViewModel)?.LoadFileInfoCommand.Execute(null);
        }

        private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void ContextMenuHoverCommon_OnPreviewMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The context menu needs an ICloudBrowserItemViewModel; any other DataContext makes
            // the click a no-op.
            if (DataContext is not ICloudBrowserItemViewModel viewModel)
            {
                return;
            }

            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>()
                .OpenContextMenu(viewModel, MetricsSource.DetailsMore);
        }
    }
}
