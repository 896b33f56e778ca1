using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.ViewModel.SSO
{
    /// <summary>
    /// Represents properties and commands to handle the new <see cref="Code"/> and the
    /// <see cref="CommandDone"/>.<br />
    /// <see cref="CommandSendCode"/> is used to resend the recovery code to the user email.
    /// View model must be executed over the host parameters: <see cref="ISsoDeactivationMainHost"/>.
    /// </summary>
    internal class SsoDeactivationAuthenticationViewModel : ViewModelBase, ISsoSubViewModel
    {
        private bool isLoading;

        public bool IsLoading
        {
            get => isLoading;
            set
            {
                if (isLoading == value)
                {
                    return;
                }

                isLoading = value;
                NotifyPropertyChanged(nameof(IsLoading));
            }
        }

        /// <summary>
        /// Null until CommandCodeSet runs, unlike the migration view model, which starts with an
        /// empty string.
        /// </summary>
        private SecureString code;

        public SecureString Code
        {
            get => code;
            private set
            {
                if (Equals(code, value))
                {
                    return;
                }

                code = value;
                NotifyPropertyChanged(nameof(Code));
            }
        }

        /// <summary>
        /// Command to receive the <see cref="Code"/> (where the arg is this
        /// secure string).
        /// </summary>
        public ICommand CommandCodeSet { get; }

        /// <summary>
        /// Command to send the recovery code to the user email.
        /// </summary>
        public ICommand CommandSendCode { get; }

        /// <summary>
        /// Command to pass the entered <see cref="Code"/> to the host.
        /// </summary>
        public ICommand CommandDone { get; }

        /// <summary>
        /// Attaching sends a code immediately, so entering this step always triggers an e-mail.
        /// </summary>
        public void OnAttached()
        {
            CommandSendCode.Execute(null);
        }

        public void OnDetached()
        {
        }

        public SsoDeactivationAuthenticationViewModel(
            ISsoDeactivationMainHost host,
            ICoreService coreService,
            IToastManager toastManager)
        {
            CommandCodeSet = new DelegateCommand(arg => Code = arg as SecureString);
            CommandSendCode = new AsyncDelegateCommand(
                async _ =>
                {
                    // IsLoading covers the request and any awaited error dialog.
                    IsLoading = true;
                    await TryToRequestPasswordRecoveryAsync(coreService, host, toastManager);
                    IsLoading = false;

                    if (coreService.Cache.UserspaceState.Email.EndsWith("testusers.example"))
                    {
                        CommonUtils.ClipboardSetText(
                            (await coreService.Core.GetTestUserDeactivateSsoCodeAsync())
                            .Result.Code);
                    }
                });
            // Passes Code unchanged; it is null if nothing was entered.
            CommandDone = new DelegateCommand(_ => { host.SsoRecoveryCodeGet(Code); });
        }

        private static async Task TryToRequestPasswordRecoveryAsync(
            ICoreService coreService,
            ISsoDeactivationMainHost host,
            IToastManager toastManager)
        {
            var errorRequestRecovery =
                await coreService.Core.RequestDeactivateUserSsoEmailAsync()
                    .CallAsync();

            if (await HandleRequestPasswordRecoveryErrorAsync(host, errorRequestRecovery))
            {
                return;
            }

            toastManager.ShowToastNotification(
                Resources.SSO_DeactivationWindow_Authentication_CodeSent_Toast,
                MessageBoxIconTypes.Success);
        }

        /// <summary>
        /// Any error shows the send-failure text with its code and does not restart the flow.
        /// Returns true when an error was shown.
        /// </summary>
        private static async Task<bool> HandleRequestPasswordRecoveryErrorAsync(
            ISsoDeactivationMainHost host,
            Error errorRequestRecovery)
        {
            if (errorRequestRecovery.IsNotError())
            {
                return false;
            }

            await host.ShowError(Resources.ChangePassword_SendCodeFailed, null,
                errorRequestRecovery.Code);
            return true;
        }
    }
}
