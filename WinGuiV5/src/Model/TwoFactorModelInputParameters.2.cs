/*
 * Carries the values TwoFactorAuthModel.Initialize copies: mode, credentials, options with the
 * default first, remember-me and new password.
 */
using System.Collections.Generic;
using Garrimex.Asyncapi.Messages;

namespace WinGuiV5.Model
{
    class TwoFactorModelInputParameters : CurrentUserInputParameters
    {
        public RegisterCredentials Credentials { get; set; }

        public bool ChangePasswordMode { get; set; }

        public List<TwoFactorOption> AvaliableTwoFactorOptions { get; set; }
        
        public bool RememberMe { get; set; }

        public System.Security.SecureString NewPassword { get; set; }
    }
}
