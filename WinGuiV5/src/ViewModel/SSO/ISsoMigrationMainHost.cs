/*
 * Host callbacks that drive the SSO migration screens. They report activation or elevation success
 * and open the elevate-session, change-password, send-code and two-factor views. An awaitable
 * error display takes an errorCode that defaults to the enum's zero value.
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

        void ShowTwoFactor(SecureString password, List<TwoFactorOption> twoFactorOption);

        Task ShowError(string title = null, string message = null, Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode), bool restartFlow = false);
    }
}
