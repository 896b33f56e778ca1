/*
 * Carries a DRM user name and its password, held as a SecureString, between view models.
 */
using System.Security;

namespace WinGuiV5.ViewModel
{
    public class DrmCredentialsViewModelNavigationParameters
    {
        public string DrmUsername { get; set; }
        public SecureString DrmPassword { get; set; }
    }
}
