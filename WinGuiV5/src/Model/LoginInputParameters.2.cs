/*
 * Login inputs: whether to prefill the email, the email and an SSO redirect URL.
 */
namespace WinGuiV5.Model
{
    public class LoginInputParameters : IModelInputParameters
    {
        public bool ShouldFillEmail { get; set; }
        public string Email { get; set; }
        public string SsoRedirectUrl { get; set; }
    }
}
