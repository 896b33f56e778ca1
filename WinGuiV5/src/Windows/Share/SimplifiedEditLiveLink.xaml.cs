namespace WinGuiV5.Windows.Share
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Window for editing an OnlinePublicKey
    /// </summary>
    public partial class SimplifiedEditLiveLink : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimplifiedEditLiveLink" /> class.
        /// </summary>
        public SimplifiedEditLiveLink()
        {
            // Creates the named controls for expiration, download limit, password and the other
            // link options; this view has no handlers.
            this.InitializeComponent();
        }

        private void TextBoxPassword_PasswordContentChanged(object sender, RoutedEventArgs e)
        {
            (DataContext as WinGuiV5.ViewModel.Share.Refactor.LiveLink.LinkSettingsViewModel)?.PasswordSetCommand?.Execute(TextBoxPassword.GetPassword());
        }
    }
}
