/*
 * Sets up the base admin-policy view model for the enforced two-factor restriction with its button
 * shown, and exposes a bindable command for setting up two-factor on the website.
 */
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class MustSetupTwoFactorViewModel : AdminPolicyViewModel
    {
        private System.Windows.Input.ICommand _setupTwoFactorOnWebsiteCommand;

        public System.Windows.Input.ICommand SetupTwoFactorOnWebsiteCommand
        {
            get { return _setupTwoFactorOnWebsiteCommand; }
            set { SetField(ref _setupTwoFactorOnWebsiteCommand, value); }
        }

        public void Initialize()
        {
        }

        public MustSetupTwoFactorViewModel()
            : base()
        {
            Initialize(UserspaceState.Types.RestrictionState.Enforced2FA, buttonVisible: true);
        }
    }
}
