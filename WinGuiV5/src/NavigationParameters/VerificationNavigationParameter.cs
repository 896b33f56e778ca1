/*
 * Carries an email address and a flag recording whether navigation started from login; it contains
 * no logic.
 */
using WinGuiV5.NavigationParameters.Base;

namespace WinGuiV5.NavigationParameters
{
    public class VerificationNavigationParameter
    {
        public string Email { get; set; }

        public bool FromLogin { get; set; }
    }
}
