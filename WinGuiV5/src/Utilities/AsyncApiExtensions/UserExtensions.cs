/*
 * Builds a display string for a User: the full name when both name parts are present, otherwise
 * the email, otherwise an empty string.
 */
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
	public static class UserExtensions
	{
		public static string GetDisplayName(this User user)
		{
			if (user == null)
				return string.Empty;

			if (string.IsNullOrEmpty(user.FirstName) || string.IsNullOrEmpty(user.LastName))
			{
				return !string.IsNullOrEmpty(user.Email) ? user.Email : string.Empty;
			}
			else
			{
				return $"{user.FirstName} {user.LastName}";
			}
		}

	}
}
