/*
 * Declares the login, registration and logout flow. It covers auto and manual login with a
 * SecureString password, and login type checks with optional SSO redirect and cancellation. It
 * also covers restriction and proxy error handling, navigation to the login window, the main view
 * and the account portal, and editing or resending the email during registration.
 */
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public interface ILoginService
    {
        /// <summary>
        /// IsLogin and IsLoggedIn are two separate properties.
        /// </summary>
        bool IsLogin { get; }
        bool IsLoggedIn { get; }

        void Initialize();
        /// <summary>
        /// logoutMode is nullable and defaults to null.
        /// </summary>
        Task GoToLoginWindowAsync(bool shouldLogout, Logout.Types.Mode? logoutMode = null);
        Task HandleNewRestrictionStateChangedAsync(UserspaceState.Types.RestrictionState restrictionState, string domainRecoveryAdminEmail);
        Task HandleProxyErrorAsync(ProxyErrorSource pes, bool justGoToSettingsPage = false);
        Task AutoLoginAsync();
        Task LoginAsync(string email, SecureString password);

        /// <summary>
        /// The result is nullable; ssoForceAuthentication defaults to false and cts to null.
        /// </summary>
        Task<Login.Types.LoginType?> CheckLoginTypeAsync(string email, bool ssoForceAuthentication = false, CancellationTokenSource cts = null);
        Task PrecheckLoginTypeAsync(string email);
        Task RedirectToSsoAuthenticationAsync(string ssoRedirectUrl, CancellationTokenSource cts);

        Task NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage subpage);
        
        Task NavigateToMainAsync(bool isVerificationNeeded, bool isLogin);
        Task RegisterAsync(SecureString password);
        Task EditEmailAsync();
        Task ResendEmailAsync();
    }
}
