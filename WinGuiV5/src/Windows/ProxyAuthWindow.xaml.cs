/*
 * Code-behind for the proxy credentials view; each password change in the box is copied into the
 * view model's Password.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ProxyAuthWindow.xaml
    /// </summary>
    public partial class ProxyAuthWindow : UserControl
    {
        public ProxyAuthViewModel VM => DataContext as ProxyAuthViewModel;

        public ProxyAuthWindow()
        {
            InitializeComponent();
        }

        private void watermarkedPasswordField_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Events from other senders are skipped, and the value is always read from
            // watermarkedPasswordField itself.
            if (!(sender is Controls.BorderedRegTextbox)) return;
            VM.Password = ContextEnvironment.GetPasswordFromPasswordBox(watermarkedPasswordField);
        }
    }
}
