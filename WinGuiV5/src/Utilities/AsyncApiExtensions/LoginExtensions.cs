/*
 * Picks the login type to use from the types a login result offers.
 */
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Login.Types;
using Login = Zenlavo.AsyncApi.Messages.Login;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class LoginExtensions
    {
        public static LoginType? GetPreferredLoginType(this LoginResult loginResult)
        {
            var availableLoginTypes = loginResult.Result.AvailableLoginType.ToList();
            if (availableLoginTypes.Count == 0) return null;
            // Opaque wins whenever it is listed; otherwise Plaintext is returned even if it is not
            // in the list, and null only when the list is empty.
            return availableLoginTypes.Contains(LoginType.Opaque) ? LoginType.Opaque : LoginType.Plaintext;
        }
    }
}
