/*
 * Callbacks that an SSO migration flow makes on its host. They report activation or elevation
 * success, switch to the elevate-session, change-password, send-code or two-factor screens, and
 * show errors.
 */
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.SSO
{
    internal interface ISsoMigrationMainHost
    {
        void SsoActivationSucceed();

        void SsoElevationSucceed();

        void ShowElevateSession();

        void ShowChangePassword();

        void ShowSendCode();

        /// <summary>
        /// Takes the password as a SecureString together with the list of two-factor options to
        /// offer.
        /// </summary>
        void ShowTwoFactor(SecureString password, List<TwoFactorOption> twoFactorOption);

        /// <summary>
        /// Same optional parameters and defaults as the deactivation host's ShowError.
        /// </summary>
        Task ShowError(string title = null,
            string message = null,
            Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode),
            bool restartFlow = false);
    }
}
