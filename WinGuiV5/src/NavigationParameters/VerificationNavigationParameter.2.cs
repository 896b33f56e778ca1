/*
 * Carries the email to verify and whether navigation started from login.
 */
using Zenlavo.AsyncApi.Messages;


namespace WinGuiV5.NavigationParameters
{
    public class VerificationNavigationParameter
    {
        public string Email { get; set; }
        public bool   FromLogin { get; set; }
    }
}
