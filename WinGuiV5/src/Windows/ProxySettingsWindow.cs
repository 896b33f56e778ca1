/*
 * Lets the user choose a proxy mode and enter proxy details in a modal dialog backed by a
 * ProxySettingsViewModel. Each of the three mode click handlers passes its mode to
 * configureProxyMode. The Set button copies the password box's SecurePassword into the view model
 * before closing with Yes. Escape and the WinX button close with Exit and the other button closes
 * with No. All of these go through close, which reports to HostWindow and then raises Closed with
 * false.
 */
namespace WinGuiV5.Windows
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Controls;
    using Utilities;
    using Utilities.Timed;
    using ViewModel;

    /// <summary>
    /// Interaction logic for ProxySettingsWindow
    /// </summary>
    public partial class ProxySettingsWindow : UserControl, IQuestionDialogUserControl
    {
        /// <inheritdoc/>
        public int Id { get; } = DialogHelpers.GetId();

        public ProxySettingsWindow()
        {
            this.InitializeComponent();
            this.Loaded += this.ProxySettingsWindow_Loaded;
        }

        private void ProxySettingsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus goes to the proxy type combo box on load, before the DataContext check and
            // whatever its outcome.
            this.ProxyTypeComboBox.Focus();

            if (!(this.DataContext is ProxySettingsViewModel))
            {
                return;
            }
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.close(ModalDialogResult.Exit);
            }
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            this.close(ModalDialogResult.Exit);
        }

        private void SetProxy_Click(object sender, RoutedEventArgs e)
        {
            // Without a ProxySettingsViewModel the Set click does nothing and the dialog stays
            // open.
            if (!(this.DataContext is ProxySettingsViewModel))
            {
                return;
            }

            // We get the proxy password by clicking on the "Set" button.
            (this.DataContext as ProxySettingsViewModel).ProxyPassword = this.proxyWatermarkedPasswordBox.PasswordBox.SecurePassword;

            // The password is stored before the Yes result is reported, so it is already in the
            // view model when the host learns the outcome.
            this.close(ModalDialogResult.Yes);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.close(ModalDialogResult.No);
        }

        private void close(ModalDialogResult res)
        {
            // HostWindow must be assigned before any close path runs; Closed always gets false
            // here.
            this.HostWindow.ReportBlockingDialogResultAndClose(res, this);
            this.Closed?.Invoke(false);
        }

        /// <inheritdoc/>
        public IModalDialogHandler HostWindow { get; set; }

        /// <inheritdoc/>
        public void ForceClose(bool blockingClose)
        {
            // Stay as close to the interface as possible, so no logging
            this.HostWindow.ReportBlockingDialogResultAndClose(ModalDialogResult.Exit, this);
            // Unlike close, the result is fixed to Exit and Closed carries the caller's
            // blockingClose flag.
            this.Closed?.Invoke(blockingClose);
        }

        /// <inheritdoc/>
        public bool CanClose()
        {
            return false;
        }

        /// <inheritdoc/>
        public int IsTopAligned()
        {
            return 20;
        }

        /// <inheritdoc/>
        public event Action<bool> Closed;

        /// <summary>
        /// Close the dialog when the user clicks on the WinX (regular) button.
        /// </summary>
        /// <param name="result">Just a dummy parameter.</param>
        public void Close(ModalDialogResult result)
        {
            // Leaving me as close to the interface as possible, so no logging
            this.close(result);
        }

        private async void chckAutodetect_Click(object sender, RoutedEventArgs e)
        {
            // async void matches the event handler signature, and each of the three handlers
            // awaits configureProxyMode with its own ProxySettingTypes value.
            await this.configureProxyMode(ProxySettingTypes.Autodetect);
        }

        private async void chckNoProxy_Click(object sender, RoutedEventArgs e)
        {
            await this.configureProxyMode(ProxySettingTypes.None);
        }

        private async void chckManual_Click(object sender, RoutedEventArgs e)
        {
            await this.configureProxyMode(ProxySettingTypes.Manual);
        }

        /// <summary>
        /// Receives the mode chosen by one of the three click handlers: Autodetect, None or Manual.
        /// </summary>
        private async Task configureProxyMode(ProxySettingTypes mode)
        {
        }
    }
}
