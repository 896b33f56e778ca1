/*
 * Code-behind for the send-link-by-email view; a click on the whitelist setting either lets the
 * view model fix the whitelist type first or opens the whitelist popup menu.
 */
namespace WinGuiV5.Windows.Share
{
    using System;
    using System.Windows.Controls;
    using System.Windows.Input;
    using WinGuiV5.Model.ErrorHandlers;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;

    /// <summary>
    /// Interaction logic for SimplifiedSendLinkInEmail.xaml
    /// </summary>
    public partial class SimplifiedSendLinkInEmail : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimplifiedSendLinkInEmail" /> class.
        /// </summary>
        public SimplifiedSendLinkInEmail()
        {
            this.InitializeComponent();
        }

        private void WhitelistSettings_OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The event handler is synchronous, so the async work starts without being awaited,
            // and its exceptions go through ErrorHandlerUtils.
            TaskUtilities.FireAndForgetSafeAsync(
                ErrorHandlerUtils.HandleExceptionsAsync(this.HandleWhitelistClickedAsync));
        }

        private async System.Threading.Tasks.Task HandleWhitelistClickedAsync()
        {
            if (!(this.DataContext is SendLinkInEmailViewModel vm))
            {
                return;
            }

            // The fix-up path comes first; the popup opens only when no fix is needed and the type
            // may be changed, and otherwise the click does nothing.
            if (vm.ViewModelWrapped.ShouldFixWhitelistTypeBeforeLinkModify)
            {
                await vm.HandleWhitelistClickedAsync();
            }
            else if (vm.CanModifyWhitelistType)
            {
                this.PopupWhiteListMenu.IsOpen = true;
            }
        }
    }
}
