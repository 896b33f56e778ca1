/*
 * Code-behind for the details panel of a selected directory. On Loaded it has the
 * FsDirectoryViewModel load file info and then set up a dynamic context. Dispose later removes
 * that context through the factory resolved from the SimpleIoc container, keyed by tresor id,
 * relative path and trashed flag. Click handlers pass the view model to its own commands, and the
 * "more" button opens the shared cloud browser context menu with DetailsMore as the metrics
 * source.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedDirectory.xaml
    /// </summary>
    public partial class SelectedDirectory : IDisposable
    {
        public SelectedDirectory()
        {
            InitializeComponent();
            Loaded += SelectedDirectory_Loaded;
        }

        public void Dispose()
        {
            // Dispose acts only when the DataContext is a directory view model that is also a
            // cloud browser item. Any other context, including null, returns without doing
            // anything.
            if (!(DataContext is IFsDirectoryViewModel viewModel))
            {
                return;
            }

            if (!viewModel.IsDirectory)
            {
                return;
            }

            if (!(DataContext is ICloudBrowserItemViewModel))
            {
                return;
            }

            ICloudBrowserContextDynamicFactory dynamicContext =
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>();
            // If the container yields no factory, no teardown is attempted.
            if (dynamicContext == null)
            {
                return;
            }

            // The same three values identify the context for both setup and removal, so TresorId,
            // RelPath and IsTrashed must not change between Loaded and Dispose.
            dynamicContext.DestroyDynamicContextViewModel(viewModel.TresorId, viewModel.RelPath, viewModel.IsTrashed);
        }

        private void SelectedDirectory_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded needs the concrete FsDirectoryViewModel because SetupDynamicContext is called
            // on it. Contexts that only implement the interface are skipped.
            if (DataContext is not FsDirectoryViewModel viewModel)
            {
                return;
            }

            viewModel?.LoadFileInfoCommand.Execute(null);
            // Setup runs right after the file-info command starts.
            viewModel.SetupDynamicContext();
        }

        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as IFsDirectoryViewModel;
            // Each click handler does nothing when the DataContext is not an
            // IFsDirectoryViewModel.
            viewModel?.ShareFolderTrueCommand.Execute(viewModel);
        }

        private void tresorPath_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as IFsDirectoryViewModel;
            viewModel?.OpenFolderLocallyCommand.Execute(viewModel);
        }

        private void TextBlock_PreviewMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as IFsDirectoryViewModel;
            viewModel?.GetLinkUrlCommand.Execute(viewModel);
        }

        private void HoverButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void ContextMenuHoverCommon_OnPreviewMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is not ICloudBrowserItemViewModel viewModel)
            {
                return;
            }

            // The factory is looked up from the container on every click.
            GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>()
                .OpenContextMenu(viewModel, MetricsSource.DetailsMore);
        }
    }
}
