using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;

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
    /// View model must be executed over the host parameters: <see cref="ISsoDeactivationMainHost"/>.
    /// </summary>
    internal class SsoDeactivationNewPasswordViewModel : PasswordValidatorViewModel,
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
        /// Command to start the deactivation.
        /// </summary>
        public ICommand CommandDeactivate { get; }

        /// <summary>
        /// Clears the password fields on attach and on detach; the recovery code given at creation
        /// stays fixed.
        /// </summary>
        public void OnAttached()
        {
            ResetFields();
        }

        public void OnDetached()
        {
            ResetFields();
        }

        /// <summary>
        /// Private constructor: instances come only from Factory, and each instance is tied to one
        /// recovery code.
        /// </summary>
        private SsoDeactivationNewPasswordViewModel(
            ISsoDeactivationMainHost host,
            ICoreService core,
            string recoveryCode)
        {
            CommandPasswordSet = new AsyncDelegateCommand(arg =>
            {
                Password = arg as SecureString;
                return ValidatePasswordsAsync();
            });
            CommandPasswordConfirmSet = new AsyncDelegateCommand(arg =>
            {
                PasswordConfirm = arg as SecureString;
                return ValidatePasswordsAsync();
            });
            CommandDeactivate = new AsyncDelegateCommand(
                async _ =>
                {
                    IsLoading = true;
                    await TryToDeactivateAsync(
                        host,
                        core,
                        recoveryCode);
                    IsLoading = false;
                });
        }

        private async Task TryToDeactivateAsync(
            ISsoDeactivationMainHost host,
            ICoreService core,
            string recoveryCode)
        {
            // Same order as in the migration flow: mismatch, then policy, then the server call.
            if (!Password.SecureStringEquals(PasswordConfirm))
            {
                await host.ShowError(Resources.SSO_DeactivationWindow_NewPassword_ErroPasswordMissmatch);
                return;
            }

            if (!await App.Current.Global.Validator.IsPasswordValidAsync(Password))
            {
                await host.ShowError(Resources.SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Title,
                    Resources.SSO_DeactivationWindow_NewPassword_ErroInvalidPassword_Message);
                return;
            }

            var errorDeactivate =
                await core.Core.DeactivateUserSsoAsync(recoveryCode, Password.ToPasswordFromSecureString())
                    .CallAsync<DeactivateUserSsoResult>();

            if (await HandleDeactivateUserSsoErrorAsync(host, errorDeactivate))
            {
                return;
            }

            // Reached only after the server accepts the deactivation.
            host.SsoDeactivationSucceed();
        }

        private static async Task<bool> HandleDeactivateUserSsoErrorAsync(
            ISsoDeactivationMainHost host,
            Error errorDeactivate)
        {
            if (errorDeactivate.IsNotError())
            {
                return false;
            }

            // A wrong code restarts the flow, back to authentication for a new code, because this
            // instance cannot change its code.
            if (errorDeactivate.Code == Error.Types.ErrorCode.MisspelledRecoveryCode)
            {
                await host.ShowError(
                    Resources.SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Title,
                    Resources.SSO_DeactivationWindow_NewPassword_ErrorWrongCode_Message,
                    errorDeactivate.Code,
                    true);
            }
            else
            {
                await host.ShowError(null, null, errorDeactivate.Code);
            }

            return true;
        }

        /// <summary>
        /// Lets the host create one view model per recovery code, while the host and core are
        /// supplied once through the constructor.
        /// </summary>
        public class Factory
        {
            private readonly ISsoDeactivationMainHost host;
            private readonly ICoreService core;

            public Factory(ISsoDeactivationMainHost host, ICoreService core)
            {
                this.host = host;
                this.core = core;
            }

            public SsoDeactivationNewPasswordViewModel Create(
                string recoveryCode)
            {
                return new SsoDeactivationNewPasswordViewModel(host, core, recoveryCode);
            }
        }
    }
}
