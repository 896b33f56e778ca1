/*
 * Holds DRM sign-in credentials: the email becomes a plain string at construction, while the
 * password stays the given SecureString.
 */
using System.Security;


namespace WinGuiV5.DRM
{
    public class DrmUserCredentials
    {
        public DrmUserCredentials(SecureString email, SecureString password)
        {
            DrmEmailAddress = email.ToStringFromSecureString();
            DrmPassword = password;
        }

        public string DrmEmailAddress { get; set; }
        public SecureString DrmPassword { get; set; }
    }
}
