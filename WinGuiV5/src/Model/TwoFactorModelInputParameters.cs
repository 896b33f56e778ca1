/*
 * Carries what a two-factor step needs: credentials, offered options, remember-me choice, an
 * optional new password, and callbacks for session elevation and password change results.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    internal class TwoFactorModelInputParameters : CurrentUserInputParameters
    {
        public RegisterCredentials Credentials { get; set; }
        public List<TwoFactorOption> AvaliableTwoFactorOptions { get; set; }
        public bool RememberMe { get; set; }
        public Action<StartElevatedSessionResultInner, Error> ElevateSessionResultHandler;
        public Action<StartElevatedSessionResultInner, Error> ChangePasswordResultHandler;
        public SecureString NewPassword { get; set; }
    }
}
