/*
 * Wraps the core's email and password validation calls for the login and registration flows,
 * logging exceptions and turning them into false, a fallback result or null. ValidatePassword
 * returns the core's detailed per-criterion counts, and MeetsCriteria compares those counts
 * against their minimums. IsPasswordValid relies only on the core's single validity flag.
 */
using System;
using WinGuiV5.Utilities;
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Threading.Tasks;
using Garrimex.Asyncapi.Messages;
using System.Security;

namespace WinGuiV5.Model
{
    class Validator : IValidator
    {
        /// <summary>
        /// This method should be called before LoginModel creation!
        /// </summary>
        public async Task<bool> ValidateEmail(string email)
        {

            try
            {
                var valRes = await CoreBase.ValidateEmailAsync(email);
                // A null response or null result is treated as invalid rather than raising an
                // error.
                return valRes?.Result?.IsValid_ ?? false;
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
            }
            return false;
        }

        public void PreValidatePassword()
        {
        }


        /// <summary>
        /// The SecureString is converted to a plain string before it is sent to the core.
        /// </summary>
        public async Task<bool> IsPasswordValid(SecureString password)
        {
            try
            {
                var valRes = await CoreBase.ValidatePasswordAsync(password.ToStringFromSecureString());
                return valRes?.Result?.IsValid ?? false;
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
            }

            return false;
        }

        /// <summary>
        /// On success the core's result is returned unchanged. A CoreException yields a result
        /// carrying the query and the core error with a null Result, and any other exception
        /// returns null; MeetsCriteria returns false for both failure forms.
        /// </summary>
        public async Task<ValidatePasswordResult> ValidatePassword(SecureString password)
        {
            var query = new ValidatePassword { Password = password.ToStringFromSecureString() };
            try
            {
                var valRes = await CoreBase.ValidatePasswordAsync(query);
                return valRes;
            }
            catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
                return new ValidatePasswordResult {  Query = query, Error = ex.Error, Result = null };
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogError("ValidateEmailAsync exception", ex);
            }
            return null;
        }


        /// <summary>
        /// Every count must reach its minimum. For example, 10 characters, 2 uppercase and 0 digits
        /// against minimums of 8, 1 and 1 fails on the digit check alone.
        /// </summary>
        public bool MeetsCriteria(ValidatePasswordResult vpr)
        {
            if (vpr?.Result == null) return false;
            var p = vpr.Result;
            return p.CharacterCount >= p.MinimumCharactersRequired 
                && p.LowercaseCharacterCount >= p.MinimumLowercaseCharactersRequired
                && p.UppercaseCharacterCount >= p.MinimumUppercaseCharactersRequired
                && p.DigitCount >= p.MinimumDigitsRequired;
        }

    }
}
