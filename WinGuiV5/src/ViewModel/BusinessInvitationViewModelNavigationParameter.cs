/*
 * Carries the values handed to the business-invitation view model on navigation: the inviter,
 * domain, emails, a link, and a public key with its own presence flag, plus update and
 * SSO-registration flags.
 */
using Zenlavo.AsyncApi.Messages;
using WinGui;

namespace WinGuiV5.ViewModel
{
    public class BusinessInvitationViewModelNavigationParameter
    {
        public User DomainInviter { get; set; }
        public string DomainName { get; set; }
        public string UrlToSeePols { get; set; }
        public string YourEmail { get; set; }
        public bool IsUpdate { get; set; }
        public string PublicKey { get; set; }
        public bool HasPublicKey { get; set; }
        public string AdminEmail { get; set; }
        public bool IsSsoRegistration { get; set; }
    }
}
