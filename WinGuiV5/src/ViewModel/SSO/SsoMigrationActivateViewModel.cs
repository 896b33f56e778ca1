/*
 * Activates single sign-on for the current user as one step of an SSO migration, while this view
 * model is attached to its host. Activation is a three-call exchange: the core returns a redirect
 * URL, a local response server waits for the answer to that URL, and the core is called again with
 * the answer. Each attach starts a new attempt with its own CancellationTokenSource. Detaching, or
 * attaching again, makes the older attempt stale so that it stops at its next check. Errors and
 * success are reported only through ISsoMigrationMainHost.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Services.Communication;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationActivateViewModel : ViewModelBase, ISsoSubViewModel
    {
        private readonly Services.ICoreService coreService;
        private readonly ISsoMigrationMainHost host;
        private readonly ISsoResponseServerService ssoResponseServerService;
        /// <summary>
        /// Belongs to the current attempt only and is null while detached. An attempt tells whether
        /// it is still current by the identity of this object, not only by whether it was
        /// cancelled.
        /// </summary>
        private CancellationTokenSource cancellationToken;

        public ICommand CommandCancel { get; }

        public SsoMigrationActivateViewModel(ISsoMigrationMainHost host, ISsoResponseServerService ssoResponseServerService, Services.ICoreService coreService)
        {
            this.host = host;
            this.ssoResponseServerService = ssoResponseServerService;
            this.coreService = coreService;

            // Cancels the current attempt's token, which is passed to the redirect wait. If that
            // wait reports OperationCanceledException while the view is still attached, the
            // canceled message is shown.
            CommandCancel = new DelegateCommand(_ => cancellationToken?.Cancel());
        }

        public void OnAttached()
        {
            var attempt = cancellationToken = new CancellationTokenSource();
            // This call is not awaited. Every outcome, success or error, reaches the user through
            // the host, never through the caller. Once this step is detached, the attempt ends
            // without showing anything.
            TryToActivateAsync(cancellationToken, () => cancellationToken != attempt, host, ssoResponseServerService, coreService).FireAndForgetQuietAsync();
        }

        public void OnDetached()
        {
            // The field is cleared before Cancel, so the running attempt's isDetached check
            // already reports the attempt as stale when cancellation wakes it.
            var attempt = cancellationToken;
            cancellationToken = null;
            attempt?.Cancel();
        }

        /// <summary>
        /// Static, so the attempt reaches instance state only through the isDetached callback and
        /// the arguments it was given.
        /// </summary>
        private static async Task TryToActivateAsync(CancellationTokenSource cancellationToken, Func<bool> isDetached, ISsoMigrationMainHost host, ISsoResponseServerService ssoResponseServerService, Services.ICoreService coreService)
        {
            (ActivateUserSsoResultInner resultActivate, Error errorActivate) = await coreService.Core.ActivateUserSsoAsync(false, "open", "http://localhost:8000/sso").CallAsync<ActivateUserSsoResult, ActivateUserSsoResultInner>();

            // The first call, made without a response, supplies SsoRedirectUrl. The flow stops if
            // the view was detached or if an error was shown.
            if (isDetached() || await HandleActiveUserSsoErrorAsync(host, errorActivate))
            {
                return;
            }

            (Exception exception, string response) = await ssoResponseServerService.GetRedirectResponseAsync(resultActivate.SsoRedirectUrl, cancellationToken);

            if (isDetached() || await HandleGetRedirectResponseErrorAsync(host, exception))
            {
                return;
            }

            (ActivateUserSsoResultInner resultActiveUser, Error errorActivateUser) = await coreService.Core.ActivateUserSsoAsync(false, "open", "http://localhost:8000/sso", response).CallAsync<ActivateUserSsoResult, ActivateUserSsoResultInner>();

            // The second activation call passes the redirect response. A result that still carries
            // a redirect URL is reported as a wrong SSO login and stops the flow.
            if (await HandleActiveUserSsoResponseErrorAsync(host, resultActiveUser, errorActivateUser))
            {
                return;
            }

            host.SsoActivationSucceed();
        }

        /// <summary>
        /// Returns true when an error was shown and the caller must stop; false lets the flow
        /// continue.
        /// </summary>
        private static async Task<bool> HandleActiveUserSsoErrorAsync(ISsoMigrationMainHost host, Error errorActivate)
        {
            if (errorActivate.IsNotError())
            {
                return false;
            }

            Error.Types.ErrorCode errorCodeCache = errorActivate.Code;
            await host.ShowError(null, null, errorActivate.Code);
            return true;
        }

        private static async Task<bool> HandleActiveUserSsoResponseErrorAsync(ISsoMigrationMainHost host, ActivateUserSsoResultInner result, Error errorActivate)
        {
            if (errorActivate.IsError())
            {
                Error.Types.ErrorCode errorCodeCache = errorActivate.Code;
                await host.ShowError(null, null, errorActivate.Code);
                return true;
            }

            if (result.SsoRedirectUrl.IsNotNullOrEmpty())
            {
                await host.ShowError(Properties.Resources.SSO_MigrationWindow_Activation_WrongSsoLogin_Title, Properties.Resources.SSO_MigrationWindow_Activation_WrongSsoLogin_Message, Error.Types.ErrorCode.Unknown);
                return true;
            }

            return false;
        }


        /// <summary>
        /// Turns the outcome of the redirect wait into a message. Timeout and cancellation each
        /// have their own message, and TaskCanceledException falls into the cancellation case
        /// because it derives from OperationCanceledException. A null exception lets the flow
        /// continue, and anything else shows an unknown error.
        /// </summary>
        private static async Task<bool> HandleGetRedirectResponseErrorAsync(ISsoMigrationMainHost host, Exception exception)
        {
            switch (exception)
            {
                case TimeoutException _:
                    await host.ShowError(Properties.Resources.SSO_MigrationWindow_Activation_RedirectTimeoutError_Title, Properties.Resources.SSO_MigrationWindow_Activation_RedirectTimeoutError_Message);
                    return true;
                case OperationCanceledException _:
                    await host.ShowError(Properties.Resources.SSO_MigrationWindow_Activation_RedirectCanceldError_Title, Properties.Resources.SSO_MigrationWindow_Activation_RedirectCanceldError_Message);
                    return true;
                default:
                    if (exception is null)
                    {
                        return false;
                    }

                    await host.ShowError(null, null, Error.Types.ErrorCode.Unknown);
                    return true;
            }
        }
    }
}
