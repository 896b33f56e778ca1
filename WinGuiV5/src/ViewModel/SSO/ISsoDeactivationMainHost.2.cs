/*
 * Callbacks that an SSO deactivation flow makes on its host: hand over the recovery code URL,
 * report success, or show an error.
 */
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel.SSO
{
    internal interface ISsoDeactivationMainHost
    {
        /// <summary>
        /// The url arrives as a SecureString rather than a plain string.
        /// </summary>
        void SsoRecoveryCodeGet(SecureString url);

        void SsoDeactivationSucceed();

        /// <summary>
        /// All parameters are optional. errorCode defaults to the enum's zero value and restartFlow
        /// to false, and the returned Task can be awaited.
        /// </summary>
        Task ShowError(
            string title = null,
            string message = null,
            Error.Types.ErrorCode errorCode = default(Error.Types.ErrorCode),
            bool restartFlow = false);
    }
}
