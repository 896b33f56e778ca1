/*
 * Turns mouse presses into view-model actions: a press on the grid flips the group's open state,
 * and a press on an inner item raises an event carrying that item's view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel.AccessLogs;

namespace WinGuiV5.View.AccessLogs
{
    /// <summary>
    /// Interaction logic for AccessLogsGroupView.xaml
    /// </summary>
    public partial class AccessLogsGroupView : UserControl
    {
        public AccessLogsGroupView()
        {
            InitializeComponent();
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var viewModel = DataContext as AccessLogsGroupViewModel;
            // Does nothing when the data context is not a group view model, such as before
            // binding.
            if (viewModel == null) return;

            viewModel.IsOpen = !viewModel.IsOpen;
        }

        private void ListItem_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            var senderView = sender as FrameworkElement;
            if(senderView == null) return;

            var senderViewModel = senderView.DataContext as AccessLogsItemViewModel;
            // Presses on elements bound to any other type are ignored.
            if(senderViewModel == null) return;

            // Nothing is raised when no handler is attached.
            InnerListItemMouseDown?.Invoke(senderViewModel);
        }

        public event Action<AccessLogsItemViewModel> InnerListItemMouseDown;
    }
}
