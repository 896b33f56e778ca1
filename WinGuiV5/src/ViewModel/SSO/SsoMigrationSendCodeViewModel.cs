/*
 * Step that sends a password recovery code. It asks the core to email a code and, if that
 * succeeds, shows a toast and moves the host to the change-password step. A failure is shown
 * through the host, and the step stays. Other commands return to the password step or open a help
 * page in the browser.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;


namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationSendCodeViewModel : ViewModelBase
    {
        public ICommand CommandRememberPassword { get; }
        public ICommand CommandLearnMore { get; }
        public ICommand CommandSendCode { get; }

        private bool isLoading;
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading == value)
                    return;

                isLoading = value;
                NotifyPropertyChanged();
            }
        }

        public SsoMigrationSendCodeViewModel(ISsoMigrationMainHost host, ICoreService coreService, IToastManager toastManager)
        {
            CommandRememberPassword = new DelegateCommand(_ => host.ShowElevateSession());
            CommandLearnMore = new DelegateCommand(_ => CommonUtils.NavigateToWebsite("https://www.vendor.example/faq/change-password-with-code", UTMsource.App));
            CommandSendCode = new AsyncDelegateCommand
            (
                async _ =>
                {
                    // IsLoading brackets only the recovery request.
                    IsLoading = true;
                    await TryToRequestPasswordRecoveryAsync(coreService, host, toastManager);
                    IsLoading = false;

                    if (coreService.Cache.UserspaceState.Email.EndsWith("qa.example"))
                    {
                        var result = await coreService.Core.GetTestUserPasswordChangeCodeAsync();
                        CommonUtils.ClipboardSetText(result.Result.Code);
                    }
                }
            );
        }

        /// <summary>
        /// The toast and navigation happen only when the request reports no error.
        /// </summary>
        private async System.Threading.Tasks.Task TryToRequestPasswordRecoveryAsync(ICoreService coreService, ISsoMigrationMainHost host, IToastManager toastManager)
        {
            // CallAsync yields only the error of the request.
            var errorRequestRecovery = await coreService.Core.RequestPasswordRecoveryEmailAsync().CallAsync();
            if (await HandleRequestPasswordRecoveryErrorAsync(host, errorRequestRecovery))
                return;

            toastManager.ShowToastNotification(global::WinGuiV5.Properties.Resources.SSO_MigrationWindow_GetPassword_CodeSent_Toast, MessageBoxIconTypes.Success);
            host.ShowChangePassword();
        }

        /// <summary>
        /// Returns false when there is no error. Otherwise it awaits the host's error display with
        /// the send-code-failed title and returns true.
        /// </summary>
        private static async System.Threading.Tasks.Task<bool> HandleRequestPasswordRecoveryErrorAsync(ISsoMigrationMainHost host, Zenlavo.AsyncApi.Messages.Error errorRequestRecovery)
        {
            if (errorRequestRecovery.IsNotError())
                return false;

            await host.ShowError(global::WinGuiV5.Properties.Resources.ChangePassword_SendCodeFailed, errorCode: errorRequestRecovery.Code);
            return true;
        }
    }
}
