/*
 * Host callbacks for SSO deactivation: receiving a recovery-code URL as a SecureString, reporting
 * success, or showing an error that can restart the flow.
 */
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;


namespace WinGuiV5.ViewModel.SSO
{
    internal interface ISsoDeactivationMainHost
    {
        void SsoRecoveryCodeGet(SecureString url);

        void SsoDeactivationSucceed();

        Task ShowError(string title = null, string message = null, Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode), bool restartFlow = false);
    }
}
