/*
 * Code-behind for a recent-item details panel bound to a RecentItemViewModel. On load it starts
 * the view model's InitInfoAsync in the background without awaiting it, and on unload it calls
 * Deinit, so each Loaded/Unloaded pair brackets the view model's info. The two text-click handlers
 * either open Explorer with the synced file selected or run the open-location command.
 */
using System.Windows;
using WinGuiV5.Utilities;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents
{
    /// <summary>
    ///     Interaction logic for SelectedRecent.xaml
    /// </summary>
    public partial class SelectedRecent
    {
        public SelectedRecent()
        {
            InitializeComponent();
        }
        
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // These handlers read the DataContext of the clicked TextBlock rather than the
            // control's own. Clicks on text bound to anything other than a RecentItemViewModel do
            // nothing.
            var viewModel = (sender as TextBlock)?.DataContext as RecentItemViewModel;
            if (viewModel == null)
            {
                return;
            }

            CommonUtils.OpenExplorerAndSelectFile(viewModel.FileSyncPath, true);
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            var viewModel = (sender as TextBlock)?.DataContext as RecentItemViewModel;
            viewModel?.OpenLocationCommand.Execute(viewModel);
        }

        private void SelectedRecent_OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as RecentItemViewModel;
            if (viewModel == null)
            {
                return;
            }
            
            // Because the task is fire-and-forget, Loaded returns at once, and Unloaded can call
            // Deinit before InitInfoAsync has finished.
            TaskUtilities.FireAndForgetBackgroundAsync(viewModel.InitInfoAsync());
        }

        private void SelectedRecent_OnUnloaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as RecentItemViewModel;
            if (viewModel == null)
            {
                return;
            }
            
            viewModel.Deinit();
        }
    }
}
