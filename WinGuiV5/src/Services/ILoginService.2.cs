/*
 * Declares the entry points of the login flow. These are plain and automatic login, checks and
 * prechecks of the login type with SSO redirects, registration, editing the email and resending
 * it, proxy error handling, restriction state changes, and navigation to the login window, the
 * main page or the account portal. IsLogin and IsLoggedIn are kept as separate flags.
 */
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public interface ILoginService
    {
        /// <summary>
        /// Is software login window shown.
        /// </summary>
        bool IsLogin { get; }

        /// <summary>
        /// Is user logged in to his file system and work with it.
        /// </summary>
        bool IsLoggedIn { get; }

        void Initialize();

        /// <summary>
        /// logoutMode is nullable and stays null unless the caller picks a mode.
        /// </summary>
        Task GoToLoginWindowAsync(bool shouldLogout, Logout.Types.Mode? logoutMode = null);
        Task HandleNewRestrictionStateChangedAsync(UserspaceState.Types.RestrictionState restrictionState, string domainRecoveryAdminEmail);
        Task HandleProxyErrorAsync(ProxyErrorSource pes, bool justGoToSettingsPage = false);
        Task AutoLoginAsync();
        /// <summary>
        /// The password is passed as a SecureString, as in RegisterAsync.
        /// </summary>
        Task LoginAsync(string email, System.Security.SecureString password);
        /// <summary>
        /// ssoForceAuthentication defaults to false and the CancellationTokenSource is optional.
        /// The nullable result leaves room for no login type.
        /// </summary>
        Task<Login.Types.LoginType?> CheckLoginTypeAsync(string email, bool ssoForceAuthentication = false, CancellationTokenSource cts = null);
        Task PrecheckLoginTypeAsync(string email);
        Task RedirectToSsoAuthenticationAsync(string ssoRedirectUrl, CancellationTokenSource cts);
        Task NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage subpage);
        Task NavigateToMainAsync(bool isVerificationNeeded, bool isLogin);
        Task RegisterAsync(System.Security.SecureString password);
        Task EditEmailAsync();
        Task ResendEmailAsync();
    }
}
