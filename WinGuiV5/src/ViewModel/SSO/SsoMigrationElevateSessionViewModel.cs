/*
 * Password step of the migration, which asks the core for an elevated session. Attaching the step
 * immediately stops any elevated session. Done sends the password from the view and then moves the
 * host to two-factor or to success, or shows an error through the host. The forgot-password
 * command moves the host to the send-code step.
 */
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;


namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationElevateSessionViewModel : ViewModelBase, ISsoSubViewModel
    {
        public ICommand CommandPasswordSet { get; }
        public ICommand CommandForgetPassword { get; }
        public ICommand CommandDone { get; }
        public ICommand CommandStopElevateSession { get; }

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

        private bool canChangePassword;
        public bool CanChangePassword 
        {
            get => canChangePassword;
            set
            {
                if (canChangePassword == value)
                    return;

                canChangePassword = value;
                NotifyPropertyChanged();
            }
        }

        private SecureString password;
        public SecureString Password
        {
            get => password;
            private set
            {
                if (Equals(password, value))
                    return;

                password = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Whenever the host attaches this step, the stop command is fired without being awaited,
        /// so a new attempt begins with no elevated session open.
        /// </summary>
        public void OnAttached()
        {
            CommandStopElevateSession.Execute(null);
        }
        
        public void OnDetached()
        {
        }

        public SsoMigrationElevateSessionViewModel(ISsoMigrationMainHost host, IUserSpecificObjectsService userService, ICoreService coreService)
        {
            // Read once at construction and not refreshed afterwards.
            CanChangePassword = userService.UserSpecificObjects.UserspaceState.CanChangePasswordWithCode;
            
            // The view passes its secure password, and the "as" cast turns any other parameter
            // type into null.
            CommandPasswordSet = new DelegateCommand(a => Password = a as SecureString);
            CommandForgetPassword = new DelegateCommand(_ => host.ShowSendCode());
            CommandDone = new AsyncDelegateCommand
            (
                async a =>
                {
                    // IsLoading brackets the request so the view can show it is busy.
                    IsLoading = true;
                    await TryToElevateSessionAsync(host, coreService);
                    IsLoading = false;
                }
            );
            CommandStopElevateSession = new AsyncDelegateCommand
            (
                async a =>
                {
                    IsLoading = true;
                    await StopElevateSession(coreService);
                    IsLoading = false;
                }
            );
        }

        private static Task StopElevateSession(ICoreService coreService)
        {
            return coreService.Core.StopElevatedSessionAsync();
        }

        private async Task TryToElevateSessionAsync
        (
            ISsoMigrationMainHost host,
            ICoreService coreService
        )
        {
            // CallAsync splits the call into a result and an error, which are handled separately.
            var (resultElevated, errorElevated) = await coreService.Core.StartElevatedSessionAsync
            (
                password: Password.ToStringFromSecureString()
            ).CallAsync();

            // If an error was shown, the attempt stops here without navigating.
            if (await HandleElevatedSessionErrorAsync(host, errorElevated))
                return;

            // The null-conditional chain makes a null result, null options or an empty list
            // compare false and go to success. For example, with two options the host shows
            // two-factor and receives the same password.
            if (resultElevated?.TwoFactorOption?.Count > 0)
                host.ShowTwoFactor(Password, resultElevated.TwoFactorOption.ToList());
            else
                host.SsoElevationSucceed();
        }

        /// <summary>
        /// Returns false when there is no error. Otherwise it awaits the host's error display and
        /// returns true, so the caller stops.
        /// </summary>
        private async Task<bool> HandleElevatedSessionErrorAsync(ISsoMigrationMainHost host, Error error)
        {
            if (error.IsNotError())
                return false;

            switch (error.Code)
            {
                // This code gets the wrong-password title and message. Without restartFlow,
                // dismissing it returns to this step.
                case ErrorCode.BlockedCredentialsMustChangePasswordOnWeb:
                    await host.ShowError
                    (
                        Resources.SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Title,
                        Resources.SSO_MigrationWindow_GetPassword_ErrorWrongPassword_Message,
                        error.Code
                    );
                    break;

                // Too many two-factor attempts and a timed-out session both restart the flow
                // instead of returning here.
                case ErrorCode.TwoFactorConfirmationTooManyAttempts:
                    await host.ShowError
                    (
                        Resources.SSO_MigrationWindow_Activation_TwoFactorTooManyVerificationAttempts,
                        errorCode: error.Code,
                        restartFlow: true
                    );
                    break;

                case ErrorCode.ElevatedSessionTimedOut:
                    await host.ShowError
                    (
                        Resources.SSO_MigrationWindow_Activation_ElevateSessionTimeOut,
                        errorCode: error.Code,
                        restartFlow: true
                    );
                    break;

                // Any other code shows the host's default title with no message.
                default:
                    await host.ShowError(errorCode: error.Code);
                    break;
            }

            return true;
        }
    }
}
