/*
 * Handles two clicks on text in a recent-items view. Each handler reads the RecentItemViewModel
 * from the clicked TextBlock's DataContext and does nothing if either cast fails.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows.SelectedContents {
    /// <summary>
    /// Interaction logic for SelectedRecent.xaml
    /// </summary>
    public partial class SelectedRecent : UserControl {

        public SelectedRecent() {
            InitializeComponent();
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            var commonTb = sender as TextBlock;
            if (commonTb == null) return;
            var recentItem = commonTb.DataContext as RecentItemViewModel;
            if (recentItem == null) {
                return;
            }
            // Unlike the second handler, this one calls the utility directly instead of going
            // through a view-model command.
            CommonUtils.OpenExplorerAndSelectFile(recentItem.FileSyncPath, true);
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e) {
            var commonTb = sender as TextBlock;
            if (commonTb == null) return;
            var recentItem = commonTb.DataContext as RecentItemViewModel;
            // The item is both the target and the command parameter. The null-conditional skips
            // the call when the DataContext is not a RecentItemViewModel.
            recentItem?.OpenLocationCommand.Execute(recentItem);
        }
    }

}
