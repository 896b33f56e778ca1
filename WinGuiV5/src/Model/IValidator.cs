/*
 * Declares email and password validation. Passwords arrive as SecureString, and the two
 * MeetsCriteria overloads check either a full validation result or a bare strength value
 * synchronously.
 */
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model
{
    interface IValidator
    {
        Task<bool> ValidateEmailAsync(string email);

        Task<bool> IsPasswordValidAsync(SecureString password);

        Task<Email> GetSuggestedEmailFixAsync(string email);

        Task<ValidatePasswordResult> ValidatePasswordAsync(SecureString password);

        bool MeetsCriteria(ValidatePasswordResult vpr);

        bool MeetsCriteria(PasswordStrength ps);
    }
}
