using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ConfirmWithLinkWindow.xaml
    /// </summary>
    public partial class ConfirmWithLinkWindow : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the control has no other code-behind logic.
        /// </summary>
        public ConfirmWithLinkWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is not a ConfirmWithLinkViewModel.
        /// </summary>
        public ConfirmWithLinkViewModel VM => DataContext as ConfirmWithLinkViewModel;

        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// OK and Cancel close the hosting dialog window with the matching result.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            (Window.GetWindow(this) as View.DialogWindow)?.OkCommand?.Execute(null);
        }

        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            (Window.GetWindow(this) as View.DialogWindow)?.CancelCommand?.Execute(null);
        }
    }
}
