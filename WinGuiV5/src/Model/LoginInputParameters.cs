/*
 * Login inputs: an email, whether to prefill it, and an SSO redirect URL.
 */
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    public class LoginInputParameters : IModelInputParameters
    {
        public bool ShouldFillEmail { get; set; }
        public string Email { get; set; }
        public string SsoRedirectUrl { get; set; }
    }
}
