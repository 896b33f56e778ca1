/*
 * Hosts the embedded two-factor prompt used during SSO migration and forwards its result to
 * ISsoMigrationMainHost. Instances come only from the nested Factory, which holds the host and
 * passes in the password and the available options. The constructor sets up a TwoFactorAuthModel
 * from the IoC container, and the model's result handler reports either success or a code-specific
 * error to the host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoMigrationTwoFactorViewModel : ViewModelBase
    {
        /// <summary>
        /// Keeps the host, so callers need to supply only the password and the options for each new
        /// instance.
        /// </summary>
        public class Factory
        {
            private readonly ISsoMigrationMainHost host;

            public Factory(ISsoMigrationMainHost host) => this.host = host;

            public SsoMigrationTwoFactorViewModel Create(SecureString password, List<TwoFactorOption> twoFactorOption)
            {
                return new SsoMigrationTwoFactorViewModel(host, password, twoFactorOption);
            }
        }

        private SsoMigrationTwoFactorViewModel(ISsoMigrationMainHost host, SecureString password, List<TwoFactorOption> twoFactorOption)
        {
            TwoFactorAuthModel elevateTwoFactorAuthModel = SimpleIoc.Default.GetInstance<TwoFactorAuthModel>(true);

            // ToList copies the option list, so later changes to the caller's list do not reach
            // the model. The result handler is fire-and-forget, so the model does not wait for the
            // host's error or success handling.
            elevateTwoFactorAuthModel.Initialize(
                new TwoFactorModelInputParameters
                {
                    AvaliableTwoFactorOptions = twoFactorOption.ToList(),
                    Credentials = new RegisterCredentials
                    {
                        Password = password
                    },
                    ElevateSessionResultHandler = (result, error) => HandleTwoFactorResultAsync(host, result, error).FireAndForgetQuietAsync()
                });

            elevateTwoFactorAuthModel.TwoFactorAuthVm.IsEmbedded = true;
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
        /// Returns true after showing an error. Each listed code gets its own message and any other
        /// code gets a generic one. Only a non-error result returns false, which lets the caller
        /// report success.
        /// </summary>
        private async Task<bool> HandleTwoFactorErrorAsync(ISsoMigrationMainHost host, Error error)
        {
            if (error.IsNotError())
            {
                return false;
            }

            switch (error.Code)
            {
                case Error.Types.ErrorCode.LocalUserSsoTwoFactorTooManyVerificationAttempts:
                    await host.ShowError(Properties.Resources.SSO_MigrationWindow_Activation_TwoFactorTooManyVerificationAttempts, null, error.Code);
                    break;
                case Error.Types.ErrorCode.InvalidCredentials:
                    await host.ShowError(Properties.Resources.TwoFactor_FailedGeneral, null, error.Code, false);
                    break;
                case Error.Types.ErrorCode.LocalUserSsoElevateSessionTimedOut:
                    await host.ShowError(Properties.Resources.SSO_MigrationWindow_Activation_ElevateSessionTimeOut, null, error.Code);
                    break;
                default:
                    await host.ShowError(null, null, error.Code, false);
                    break;
            }

            return true;
        }
    }
}
