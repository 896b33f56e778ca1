/*
 * Embeds the two-factor step of the SSO migration. Instances come only from the nested Factory,
 * which supplies the host. The constructor takes a TwoFactorAuthModel from the container and
 * initializes it with the offered options and the password, then sets its view to embedded. The
 * model's elevation result goes to HandleTwoFactorResultAsync without being awaited, and that
 * method reports success to the host or shows a message chosen by error code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using static WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationTwoFactorViewModel : ViewModelBase
    {
        private SsoMigrationTwoFactorViewModel(ISsoMigrationMainHost host, SecureString password, List<TwoFactorOption> twoFactorOption)
        {
            var twoFactorModel = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<TwoFactorAuthModel>(true, false);
            twoFactorModel.Initialize(new TwoFactorModelInputParameters
            {
                AvaliableTwoFactorOptions = twoFactorOption.ToList(),
                Credentials = new RegisterCredentials()
                {
                    Password = password
                },
                ElevateSessionResultHandler = (result, error) =>
                {
                    // The result handler is synchronous, so the async handling is started here and
                    // not awaited.
                    TaskUtilities.FireAndForgetQuietAsync(HandleTwoFactorResultAsync(host, result, error));
                } 
            });
            twoFactorModel.TwoFactorAuthVm.IsEmbedded = true;
        }

        private async Task HandleTwoFactorResultAsync(ISsoMigrationMainHost host, StartElevatedSessionResultInner result, Error error)
        {
            if (await HandleTwoFactorErrorAsync(host, error))
            {
                return;
            }
            
            host.SsoElevationSucceed();
        }

        /// <summary>
        /// Returns false when there is no error, and otherwise shows one message and returns true.
        /// Too many attempts and unavailable get their own titles with the extra true argument,
        /// access denied uses the general failure title, and any other code gets a message from the
        /// code alone.
        /// </summary>
        private async Task<bool> HandleTwoFactorErrorAsync(ISsoMigrationMainHost host, Error error)
        {
            if (error.IsNotError())
            {
                return false;
            }
            switch (error.Code)
            {
                case Error.Types.ErrorCode.FailedLimitExceeded:
                    await host.ShowError(SSO_MigrationWindow_Activation_TwoFactorTooManyVerificationAttempts, null, error.Code, true);
                    break;
                case Error.Types.ErrorCode.AccessDenied:
                    await host.ShowError(TwoFactor_FailedGeneral, null, error.Code);
                    break;
                case Error.Types.ErrorCode.Unavailable:
                    await host.ShowError(SSO_MigrationWindow_Activation_ElevateSessionTimeOut, null, error.Code, true);
                    break;
                default:
                    await host.ShowError(null, null, error.Code);
                    break;
            }

            return true;
        }
        
        /// <summary>
        /// Keeps the host so that callers only supply the per-use password and options.
        /// </summary>
        public class Factory
        {
            private readonly ISsoMigrationMainHost host;

            public Factory(ISsoMigrationMainHost host)
            {
                this.host = host;
            }

            public SsoMigrationTwoFactorViewModel Create(SecureString password, List<TwoFactorOption> twoFactorOption)
            {
                return new SsoMigrationTwoFactorViewModel(host, password, twoFactorOption);
            }
        }
    }
}
