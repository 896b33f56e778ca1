/*
 * Builds the name shown for a user. It joins first and last name with a space when both are
 * present, otherwise returns the email, and otherwise returns an empty string, which is also the
 * result for a null user.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class UserExtensions
    {
        public static string GetDisplayName(this User user)
        {
            if (user == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(user.FirstName) || string.IsNullOrEmpty(user.LastName))
            {
                if (!string.IsNullOrEmpty(user.Email))
                {
                    return user.Email;
                }

                return string.Empty;
            }

            return user.FirstName + " " + user.LastName;
        }
    }
}
