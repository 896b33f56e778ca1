/*
 * View model for the admin-policy screen shown when two-factor setup is required. The constructor
 * first initializes the base policy state with the MustSetupTwoFactor restriction, then wires
 * LearnMoreCommand to open a help page. Both command properties raise change notifications so
 * bound buttons pick up new instances.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class MustSetupTwoFactorViewModel : AdminPolicyViewModel
    {
        private System.Windows.Input.ICommand _setupTwoFactorOnWebsiteCommand;
        private System.Windows.Input.ICommand _learnMoreCommand;

        public System.Windows.Input.ICommand SetupTwoFactorOnWebsiteCommand
        {
            get => _setupTwoFactorOnWebsiteCommand;
            set
            {
                // Assigning the same command instance again returns early, so bindings are not
                // refreshed for nothing; LearnMoreCommand keeps the same guard.
                if (Equals(_setupTwoFactorOnWebsiteCommand, value)) return;
                _setupTwoFactorOnWebsiteCommand = value;
                NotifyPropertyChanged("SetupTwoFactorOnWebsiteCommand");
            }
        }

        public System.Windows.Input.ICommand LearnMoreCommand
        {
            get => _learnMoreCommand;
            set
            {
                if (Equals(_learnMoreCommand, value)) return;
                _learnMoreCommand = value;
                NotifyPropertyChanged("LearnMoreCommand");
            }
        }

        public void Initialize()
        {
        }

        public MustSetupTwoFactorViewModel()
        {
            Initialize(UserspaceState.Types.RestrictionState.MustSetupTwoFactor, true);
            // The command ignores its parameter and opens the setup help page in the browser,
            // tagging the visit with the App source.
            LearnMoreCommand = new DelegateCommand(a => CommonUtils.NavigateToWebsite("https://vendor.example/r/2fa-setup", UTMsource.App));
        }
    }
}
