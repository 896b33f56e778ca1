using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for PathLostWindow.xaml
    /// </summary>
    public partial class PathLostWindow : UserControl
    {
        public PathLostViewModel VM => DataContext as PathLostViewModel;

        public PathLostWindow()
        {
            InitializeComponent();
        }

        private void Cb_reconnect_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Keeps the two choices exclusive. Clearing the other box raises Unchecked, not
            // Checked, so the handlers never trigger each other.
            cb_disconnect.IsChecked = false;
        }

        private void Cb_disconnect_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            cb_reconnect.IsChecked = false;
        }

        /// <summary>
        /// The dialog is opened with CanClose false, so it closes here, through the dialog
        /// service, once a choice is confirmed; TresorService then reads CommandResult.
        /// </summary>
        private void OkButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SimpleIoc.Default.GetInstance<IDialogService>().CloseLastDialog(true);
        }
    }
}
