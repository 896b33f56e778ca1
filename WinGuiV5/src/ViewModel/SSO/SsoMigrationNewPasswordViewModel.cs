using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.ViewModel.SSO
{
    /// <summary>
    /// View model for new password entering.
    /// Represents properties and commands to handle the new <see cref="Password"/> and the
    /// password confirm. When password and the confirm is same, the <see cref="Password"/> will be
    /// valid, otherwise not.<br />
    /// When the password is set, the validation starts asynchronously (<see cref="PasswordValidatorViewModel"/>).<br />
    /// When the new <see cref="Password"/> is set on UI, this property have to change from the parameter of
    /// the associated <see cref="System.Windows.Input.ICommand"/>.
    /// View model must be executed over the host parameters: <see cref="ISsoMigrationMainHost"/>.
    /// </summary>
    internal class SsoMigrationNewPasswordViewModel : PasswordValidatorViewModel,
        ISsoSubViewModel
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
        /// Starts as an empty secure string so Code is not null before the user types anything.
        /// </summary>
        private SecureString code = "".ToSecureString();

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
        /// Command to open another ViewModel instance (flows down the current one) where we can remember the password.
        /// </summary>
        public ICommand CommandRememberPassword { get; }

        /// <summary>
        /// Command to receive the <see cref="Password"/> (where the arg is this
        /// secure string).
        /// </summary>
        public ICommand CommandPasswordSet { get; }

        /// <summary>
        /// Command to receive the <see cref="PasswordConfirm"/> (where the arg is this
        /// secure string).
        /// </summary>
        public ICommand CommandPasswordConfirmSet { get; }

        /// <summary>
        /// Command to start the password repair flow.
        /// </summary>
        public ICommand CommandChangePassword { get; }

        public SsoMigrationNewPasswordViewModel(
            ISsoMigrationMainHost host,
            ICoreService core,
            IToastManager toastManager)
        {
            CommandRememberPassword = new DelegateCommand(_ => { host.ShowElevateSession(); });
            // A non-SecureString argument makes Code null.
            CommandCodeSet = new DelegateCommand(a => Code = a as SecureString);
            // Each change to either password field stores the value and revalidates both fields.
            CommandPasswordSet = new AsyncDelegateCommand(a =>
            {
                Password = a as SecureString;
                return ValidatePasswordsAsync();
            });
            CommandPasswordConfirmSet = new AsyncDelegateCommand(a =>
            {
                PasswordConfirm = a as SecureString;
                return ValidatePasswordsAsync();
            });
            CommandChangePassword = new AsyncDelegateCommand(
                async _ =>
                {
                    // IsLoading covers the whole attempt, including the error dialogs, because
                    // those are awaited.
                    IsLoading = true;
                    await TryToRecoverPasswordAsync(
                        host,
                        core,
                        toastManager,
                        Code.ToStringFromSecureString());
                    IsLoading = false;
                });
        }

        public void OnAttached()
        {
            // Attaching and detaching both clear the code and the password fields, so a revisit
            // starts empty.
            Code = "".ToSecureString();
            ResetFields();
        }

        public void OnDetached()
        {
            Code = "".ToSecureString();
            ResetFields();
        }

        private async Task TryToRecoverPasswordAsync(
            ISsoMigrationMainHost host,
            ICoreService core,
            IToastManager toastManager,
            string recoveryCode)
        {
            // The checks run cheapest first: the mismatch check, then the password policy, and
            // only then the server call. The recovery code is therefore never sent together with a
            // rejected password.
            if (!Password.SecureStringEquals(PasswordConfirm))
            {
                await host.ShowError(Resources.SSO_DeactivationWindow_NewPassword_ErroPasswordMissmatch);
                return;
            }

            if (!await App.Current.Global.Validator.IsPasswordValidAsync(Password))
            {
                await host.ShowError(
                    Resources.SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Title,
                    Resources.SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Message);
                return;
            }

            var errorRecover = await core.Core.RecoverPasswordAsync(recoveryCode, Password.ToPasswordFromSecureString())
                .CallAsync<RecoverPasswordResult>();

            if (await HandleRecoverPasswordErrorAsync(host, errorRecover))
            {
                return;
            }

            // Reached only on success; the flow then returns to the elevate-session step.
            toastManager.ShowToastNotification(Resources.SSO_MigrationWindow_PasswordChangedSuccessfull_Toast,
                MessageBoxIconTypes.Success);
            host.ShowElevateSession();
        }

        /// <summary>
        /// Returns true when an error was shown so the caller stops there; false means success.
        /// </summary>
        private static async Task<bool> HandleRecoverPasswordErrorAsync(
            ISsoMigrationMainHost host,
            Error errorRecover)
        {
            if (errorRecover.IsNotError())
            {
                return false;
            }

            // A wrong recovery code gets dedicated wording. Any other error passes only its code
            // and leaves the title and message null. Neither branch restarts the flow.
            if (errorRecover.Code == ErrorCode.MisspelledRecoveryCode)
            {
                await host.ShowError(
                    Resources.SSO_MigrationWindow_NewPassword_ErrorWrongCode_Title,
                    Resources.SSO_MigrationWindow_NewPassword_ErrorWrongCode_Message,
                    errorRecover.Code);
            }
            else
            {
                await host.ShowError(null, null, errorRecover.Code);
            }

            return true;
        }
    }
}
