/*
 * Carries out the SSO activation step of the migration while the step is attached to its host.
 * Each OnAttached starts one attempt. The attempt asks the core to activate SSO, waits for the
 * response server to capture the browser redirect, and then calls activation again with the
 * captured response, telling the host on success. Every failure is shown through host.ShowError
 * and ends the attempt. The cancel command and OnDetached both cancel the current token source,
 * but only detaching also makes the attempt regard itself as detached.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Communication;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationActivateViewModel : ViewModelBase, ISsoSubViewModel
    {
        private readonly ISsoMigrationMainHost host;
        private readonly ISsoResponseServerService ssoResponseServerService;
        private readonly ICoreService coreService;
        /// <summary>
        /// Belongs to the current attempt and is null after detaching. A user cancel leaves it in
        /// place, so the cancelled-redirect message is still shown, while a detach clears it first.
        /// </summary>
        private CancellationTokenSource cancellationToken;

        public ICommand CommandCancel { get; }

        public SsoMigrationActivateViewModel(ISsoMigrationMainHost host,
            ISsoResponseServerService ssoResponseServerService, ICoreService coreService)
        {
            this.host = host;
            this.ssoResponseServerService = ssoResponseServerService;
            this.coreService = coreService;
            CommandCancel = new DelegateCommand(_ => cancellationToken?.Cancel());
        }

        public void OnAttached()
        {
            // The local copy lets the isDetached lambda compare identities. A later OnAttached or
            // OnDetached replaces the field, so any older attempt then sees itself as detached.
            var attempt = cancellationToken = new CancellationTokenSource();
            // Failures are already shown to the user through host.ShowError, so the task runs
            // without awaiting and any exception left over is dropped. Once this step is
            // detached, the attempt ends without showing anything.
            TaskUtilities.FireAndForgetQuietAsync(TryToActivateAsync(cancellationToken, () => cancellationToken != attempt, host, ssoResponseServerService, coreService));
        }

        public void OnDetached()
        {
            var attempt = cancellationToken;
            // Clearing before cancelling means isDetached already returns true when the
            // cancellation wakes the attempt, so its cancel error is skipped.
            cancellationToken = null;
            attempt?.Cancel();
        }

        /// <summary>
        /// Static and fed only through its parameters, so the attempt uses only what was passed in
        /// when it started.
        /// </summary>
        private static async Task TryToActivateAsync(CancellationTokenSource cancellationToken, System.Func<bool> isDetached, ISsoMigrationMainHost host,
            ISsoResponseServerService ssoResponseServerService, ICoreService coreService)
        {
            // The first call, made without a response, yields the SSO redirect URL that is then
            // awaited.
            var (resultActivate, errorActivate) = await coreService.Core.ActivateUserSsoAsync(false, "open", "http://localhost:8000/sso").CallAsync<ActivateUserSsoResult, ActivateUserSsoResultInner>();
            // isDetached is checked first, so with the short-circuit a detached attempt returns
            // before any error dialog.
            if (isDetached() || await HandleActiveUserSsoErrorAsync(host, errorActivate))
            {
                return;
            }

            // Failures come back through the exception in the returned pair and are examined
            // below. The token source cancels the wait.
            var redirectResponse = await ssoResponseServerService.GetRedirectResponseAsync(resultActivate.SsoRedirectUrl, cancellationToken);
            var (exception, response) = (redirectResponse.Item1, redirectResponse.Item2);
            if (isDetached() || await HandleGetRedirectResponseErrorAsync(host, exception))
            {
                return;
            }

            (resultActivate, errorActivate) = await coreService.Core.ActivateUserSsoAsync(false, "open", "http://localhost:8000/sso", response).CallAsync<ActivateUserSsoResult, ActivateUserSsoResultInner>();
            // Passing the captured response completes activation. If an error comes back or a
            // redirect URL is still returned, the attempt ends here.
            if (await HandleActiveUserSsoResponseErrorAsync(host, resultActivate, errorActivate))
            {
                return;
            }

            host.SsoActivationSucceed();
        }
        
        /// <summary>
        /// Returns true when an error was shown and the attempt must stop, and false when there is
        /// no error.
        /// </summary>
        private static async Task<bool> HandleActiveUserSsoErrorAsync(ISsoMigrationMainHost host, Error errorActivate)
        {
            if (errorActivate.IsNotError())
            {
                return false;
            }

            await host.ShowError(null, null, errorActivate.Code, true);
            return true;
        }

        private static async Task<bool> HandleActiveUserSsoResponseErrorAsync(ISsoMigrationMainHost host, ActivateUserSsoResultInner result, Error errorActivate)
        {
            if (errorActivate.IsError())
            {
                await host.ShowError(null, null, errorActivate.Code, true);
                return true;
            }

            // A redirect URL in the second reply means the login was not accepted, and it is
            // reported with the wrong-SSO-login title and message.
            if (result.SsoRedirectUrl.IsNotNullOrEmpty())
            {
                await host.ShowError(Resources.SSO_MigrationWindow_Activation_WrongSsoLogin_Title,
                    Resources.SSO_MigrationWindow_Activation_WrongSsoLogin_Message,
                    Error.Types.ErrorCode.Success, true);
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Maps the redirect failure to a message: timeout, cancellation, or a generic error for
        /// any other exception. Success is passed as the code because no core error is involved.
        /// </summary>
        private static async Task<bool> HandleGetRedirectResponseErrorAsync(ISsoMigrationMainHost host, System.Exception exception)
        {
            if (exception != null)
            {
                switch (exception)
                {
                    case System.TimeoutException _:
                        await host.ShowError(Resources.SSO_MigrationWindow_Activation_RedirectTimeoutError_Title,
                            Resources.SSO_MigrationWindow_Activation_RedirectTimeoutError_Message, Error.Types.ErrorCode.Success, true);
                        break;
                    case System.OperationCanceledException _:
                        await host.ShowError(Resources.SSO_MigrationWindow_Activation_RedirectCanceldError_Title,
                            Resources.SSO_MigrationWindow_Activation_RedirectCanceldError_Message, Error.Types.ErrorCode.Success, true);
                        break;
                    default:
                        await host.ShowError(null, null, Error.Types.ErrorCode.Success, true);
                        break;
                }
                return true;
            }

            return false;
        }
    }
}
