/*
 * Wraps the core's email and password validation calls so that callers get fallback values instead
 * of exceptions. Core and general exceptions are logged, then the methods return false, an empty
 * Email or null. ValidatePasswordAsync returns the full strength result, and MeetsCriteria checks
 * that result against the minimums it carries.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using WinGuiV5;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Email = Zenlavo.AsyncApi.Messages.Email;

namespace WinGuiV5.Model
{
    class Validator : IValidator
    {
        public async Task<bool> ValidateEmailAsync(string email)
        {
            try
            {
                // A null response or result counts as invalid, the same as a thrown exception.
                return (await CoreBase.ValidateEmailAsync(email))?.Result?.IsValid_ ?? false;
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
            }
            return false;
        }

        public async Task<Email> GetSuggestedEmailFixAsync(string email)
        {
            try
            {
                // A null response gives null, but an exception gives a new empty Email, so callers
                // must handle both.
                return (await CoreBase.GetSuggestedEmailFixAsync(email))?.Result;
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(GetSuggestedEmailFixAsync)} exception", ex);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(GetSuggestedEmailFixAsync)} exception", ex);
            }
            return new Email();
        }

        public async Task<bool> IsPasswordValidAsync(SecureString password)
        {
            try
            {
                // The password is passed to the core as a plain string, and a null response or
                // result counts as invalid.
                return (await CoreBase.ValidatePasswordAsync(password.ToStringFromSecureString()))?.Result?.IsValid ?? false;
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
            }
            return false;
        }

        public async Task<ValidatePasswordResult> ValidatePasswordAsync(SecureString password)
        {
            var query = new ValidatePassword
            {
                Password = password.ToStringFromSecureString()
            };

            try
            {
                return await CoreBase.ValidatePasswordAsync(query);
            }
            catch (CoreException ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
                // A core failure keeps the query and the core's error but has no Result, so
                // MeetsCriteria reports false for it; any other exception falls through to null.
                return new ValidatePasswordResult { Query = query, Error = ex.Error, Result = null };
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync($"{nameof(ValidateEmailAsync)} exception", ex);
            }
            return null;
        }

        public bool MeetsCriteria(ValidatePasswordResult vpr)
        {
            // A null result object, or one without strength data, never meets the criteria.
            return vpr?.Result != null && MeetsCriteria(vpr.Result);
        }

        public bool MeetsCriteria(PasswordStrength r)
        {
            // Every count must reach its own minimum; for example, 8 characters against a minimum
            // of 10 fails even when the other counts pass.
            return r.CharacterCount >= r.MinimumCharactersRequired &&
                   r.LowercaseCharacterCount >= r.MinimumLowercaseCharactersRequired &&
                   r.UppercaseCharacterCount >= r.MinimumUppercaseCharactersRequired &&
                   r.DigitCount >= r.MinimumDigitsRequired;
        }
    }
}
