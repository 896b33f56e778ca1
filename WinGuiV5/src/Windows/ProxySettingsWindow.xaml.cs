/*
 * Code-behind for the proxy settings dialog: it focuses the proxy type box on load and closes
 * through the view model's dialog service, with true after storing the password or false to
 * cancel.
 */
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ProxySettingsWindow.xaml
    /// </summary>
    public partial class ProxySettingsWindow : UserControl
    {
        public ProxySettingsViewModel VM => DataContext as ProxySettingsViewModel;

        public ProxySettingsWindow()
        {
            InitializeComponent();
            // Focus waits for Loaded, since the box cannot take focus before it is shown.
            Loaded += ProxySettingsWindow_Loaded;
        }

        private void ProxySettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ProxyTypeComboBox.Focus();
        }

        private void SetProxy_Click(object sender, RoutedEventArgs e)
        {
            VM.ProxyPassword = proxyWatermarkedPasswordBox.PasswordBox.SecurePassword;
            VM.DialogService.CloseLastDialog(true);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            VM.DialogService.CloseLastDialog(false);
        }
    }
}
