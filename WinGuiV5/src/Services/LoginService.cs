/*
 * Runs the client's sign-in flows on top of the core engine: password login, SSO login through a
 * browser redirect, registration and auto-login. Each flow turns the outcome into page navigation,
 * toasts and dialogs. Public entry points validate the email and call the core's LoginAsync, then
 * send the result through HandleLoginSuccessAsync or HandleLoginErrorAsync; error codes that count
 * as errors end with a reset logout. After a successful login, page changes come from the
 * userspace state events that AutoLoginAsync subscribes to, which lead to the verification or main
 * page. Fields such as Email, IsLogin, _password and the verification and SSO flags carry each
 * call's context to those later handlers. The class also handles proxy errors through the proxy
 * settings dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Google.Protobuf.Collections;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Login.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Services.Communication;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.SSO;
using CommonUtils = WinGuiV5.Utilities.CommonUtils;
using MessageBoxShows = WinGuiV5.Utilities.MessageBoxShows;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Subscribes to the SSO service's redirect event in its constructor and detaches it in
    /// Dispose. Most flows act only while the current page is the login page, and return silently
    /// otherwise.
    /// </summary>
    public class LoginService : ILoginService, IDisposable
    {
        private readonly INavigationService _navigationService;
        private readonly ICoreService _coreService;
        private readonly CoreInitializer _coreInitializer;
        private readonly IDialogService _dialogService;
        private readonly ILogger _log;
        private readonly ISsoService _ssoService;

        private readonly Network.IProxyDetectionService _proxyDetector;

        /// <summary>
        /// Set by NavigateToVerificationAsync and cleared on a NotLoggedIn state or by
        /// EditEmailAsync. While it is true, a UserspaceReady state does not navigate to Main, so
        /// the verification page stays in charge.
        /// </summary>
        private bool _isVerificationNeeded;
        /// <summary>
        /// True only while AutoLoginAsync awaits the core's auto login and the first state request.
        /// NavigateToMainAsync reads it so that an auto login is not built as a registration.
        /// </summary>
        private bool _isAutoLoginHappening;
        /// <summary>
        /// Set by RegisterAsync. It feeds the undelivered-email metric and the EmailNotDelivered
        /// dialog.
        /// </summary>
        private bool _isRegistrationInfoPrefilled;
        /// <summary>
        /// Set by RegisterWithSsoAsync. The next NavigateToMainAsync consumes and clears it,
        /// building the main page parameters as a verification case.
        /// </summary>
        private bool _isSsoRegistrationHappening;
        private Tuple<string, Login.Types.LoginType?, string, UserspaceState.Types.RestrictionState?> _precheckedEmailSsoDetails;
        /// <summary>
        /// The error code of the latest GetLoginWithSsoRedirectUrlAsync call, Ok after a successful
        /// probe. CheckLoginTypeAsync reads it and resets it after showing the error.
        /// </summary>
        private Error.Types.ErrorCode _precheckedEmailSsoError;

        /// <summary>
        /// The last userspace state acted on, starting at the enum's default value. The state
        /// handler ignores repeats of it, apart from the SSO dialog check.
        /// </summary>
        private Zenlavo.AsyncApi.Messages.UserspaceState.Types.State previousState;
        /// <summary>
        /// The last SSO action a dialog was considered for. It is reset on NotLoggedIn so that the
        /// next signed-in user sees the dialog again.
        /// </summary>
        private UserspaceState.Types.SsoAction previousSsoAction;

        /// <summary>
        /// True for logins through LoginInnerAsync and false for the registration paths. It is
        /// passed as FromLogin to the verification page and as isLogin to NavigateToMainAsync.
        /// </summary>
        public bool IsLogin { get; private set; }
        /// <summary>
        /// Follows the userspace state: true on UserspaceReady, false on any other new state.
        /// </summary>
        public bool IsLoggedIn { get; private set; }
        /// <summary>
        /// The email of the flow in progress. SSO logins triggered by a browser redirect reuse it,
        /// so CheckLoginTypeAsync must have set it first.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Kept so that ResendEmailAsync can retry the login and the two-factor page gets the
        /// credentials. It is cleared once the userspace is ready.
        /// </summary>
        private SecureString _password;
        private string _notDeliveredToEmail;

        /// <summary>
        /// A 0/1 gate changed with Interlocked. A GoToLoginWindowAsync call that arrives while
        /// another is running returns at once.
        /// </summary>
        private int goingToLogin;

        /// <summary>
        /// The logger comes from the default SimpleIoc container rather than from a parameter. The
        /// redirect subscription keeps this instance referenced by the SSO service until Dispose
        /// runs.
        /// </summary>
        public LoginService(INavigationService navigationService, ICoreService coreService, IDialogService dialogService, ISsoService ssoService, Network.IProxyDetectionService proxyDetector)
        {
            _navigationService = navigationService;
            _coreService = coreService;
            _dialogService = dialogService;
            _ssoService = ssoService;
            _proxyDetector = proxyDetector;
            _log = SimpleIoc.Default.GetInstance<ILogger>();
            _coreInitializer = new CoreInitializer();
            _ssoService.RedirectReceivedEvent += OnRedirectReceivedEvent;
        }

        private void OnRedirectReceivedEvent(string url, CancellationTokenSource cts)
        {
            // Starts the SSO login with the received response without awaiting it, so the event
            // source is not blocked.
            LoginWithSsoAsync(url, cts).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Finishes an SSO registration after the user accepts a business invitation. It sends an
        /// Sso login for the stored Email with the domain recovery fingerprint and remember-me on.
        /// IsLogin false and the SSO registration flag make the following Main navigation a
        /// registration with verification.
        /// </summary>
        private async Task RegisterWithSsoAsync(string domainRecoveryFingerprint, CancellationTokenSource cts = null)
        {
            VMBase currentPageVm = _navigationService.CurrentPageViewModel;
            if (!(currentPageVm is LoginViewModel loginVm))
            {
                return;
            }

            IsLogin = false;
            _isSsoRegistrationHappening = true;

            LoginResult res;

            try
            {
                loginVm.IsBusy = true;

                res = await _coreService.Core
                                        .LoginAsync(LoginType.Sso,
                                                   Email,
                                                   domainRecoveryFingerprint: domainRecoveryFingerprint,
                                                   rememberMe: true);
            }
            catch (CoreException e)
            {
                await _log.LogAsync("RegisterWithSsoAsync exception", e);
                // A CoreException keeps its own error. Any other exception becomes Unknown, so the
                // result is never left null before the check below.
                res = new LoginResult {Error = e.Error};
            }
            catch (Exception e)
            {
                await _log.LogAsync("RegisterWithSsoAsync exception", e);
                res = new LoginResult {Error = new Error {Code = Error.Types.ErrorCode.Unknown}};
            }
            finally
            {
                // The busy flag is cleared in finally whether or not the call throws, before the
                // error or success handling runs.
                loginVm.IsBusy = false;
            }

            if (res.Error.IsError())
            {
                await HandleLoginErrorAsync(loginVm, res.Error.Code, res);
                return;
            }

            await HandleLoginSuccessAsync(loginVm, res, cts);
        }

        ///<summary>
        ///Performs Auto Login.</summary>
        public async Task AutoLoginAsync()
        {
            // This order matters. The flag marks the auto-login window, and the state handler is
            // attached before the state is requested, so the requested state reaches
            // Core_UserspaceStateEvent.
            _isAutoLoginHappening = true;
            await _coreInitializer.AutoLoginAsync();
            SimpleIoc.Default.GetInstance<ISystrayService>().Initialize();
            _coreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
            await _coreService.Core.GetUserspaceStateAsync();
            _isAutoLoginHappening = false;

            if (_coreInitializer.Config.UseMemoryServer)
            {
                // The memory server link is set up on the thread pool and awaited there, keeping
                // the work off the caller's thread.
                await Task.Run(async () =>
                {
                    await _coreInitializer.MemoryServerDPLinkInitAsync();
                });
            }

            // The last logged-in email is recorded only when the cached state is UserspaceReady
            // after auto login.
            if (_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.UserspaceReady)
            {
                App.Current.Global.GlobalSpecificData.LastLoggedInEmail = _coreService.Cache.UserspaceState.Email;
            }
        }


        /// <summary>
        /// The shared path for password and SSO logins. IsLogin, Email and _password are set before
        /// any check, so they change even when the method returns early. A missing credential for
        /// the chosen type returns without any message. The busy flag set below is cleared only by
        /// an invalid email or by HandleLoginErrorAsync; on success it stays on while navigation
        /// follows.
        /// </summary>
        private async Task LoginInnerAsync(LoginType loginType, string email, SecureString password = null, string ssoResponse = null, CancellationTokenSource cts = null)
        {
            IsLogin = true;
            Email = email;

            _password = password;
            if (loginType == LoginType.Password && password == null ||
                loginType == LoginType.Sso && ssoResponse == null)
            {
                return;
            }

            VMBase currentPageVm = _navigationService.CurrentPageViewModel;
            if (!(currentPageVm is LoginViewModel loginVm))
            {
                return;
            }

            // An empty email is rejected before the core's validation call.
            if (string.IsNullOrEmpty(Email))
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                loginVm.WrongEmailFormatError = true;
                return;
            }

            loginVm.IsBusy = true;
            try
            {
                var emailCheckResult = await CoreBase.ValidateEmailAsync(Email);
                loginVm.WrongEmailFormatError = !emailCheckResult.Result.IsValid_;
                if (loginVm.WrongEmailFormatError)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                }
            }
            catch (CoreException)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                loginVm.WrongEmailFormatError = true;
            }

            if (loginVm.WrongEmailFormatError)
            {
                loginVm.IsBusy = false;
                return;
            }

            string ssoCallbackUrl = null;
            string ssoCallbackMethod = null;
            if (loginType == LoginType.Sso)
            {
                // SSO logins ask the core for a landing page that opens the fixed local callback,
                // the same values GetLoginWithSsoRedirectUrlAsync sends.
                ssoCallbackUrl = "http://localhost:8000/sso";
                ssoCallbackMethod = "open";
            }

            LoginResult res = null;
            Error.Types.ErrorCode error;
            try
            {
                // Remember-me follows the login page's checkbox. The SecureString is turned into a
                // plain string only for this call.
                res = await _coreService.Core.LoginAsync(loginType,
                                                         Email,
                                                         password?.ToStringFromSecureString(),
                                                         rememberMe: loginVm.RememberMeOnThisComputer,
                                                         ssoResponse: ssoResponse,
                                                         ssoLandingPageMode: ssoCallbackMethod,
                                                         ssoLandingPageRedirectUrl: ssoCallbackUrl);
                // On failure res stays null, so HandleLoginErrorAsync sees no restriction state in
                // its default case.
                error = Error.Types.ErrorCode.Ok;
            }
            catch (CoreException e)
            {
                error = e.Error.Code;
            }
            catch (Exception)
            {
                error = Error.Types.ErrorCode.Unknown;
            }

            if (ExtensionMethods.IsError(error))
            {
                await HandleLoginErrorAsync(loginVm, error, res);
                return;
            }

            await HandleLoginSuccessAsync(loginVm, res, cts);
        }

        public async Task LoginAsync(string email, SecureString password)
        {
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
            {
                return;
            }

            // An empty password is shown as a wrong email or password without calling the core.
            if (password.Length == 0)
            {
                loginVm.WrongEmailOrPasswordError = true;
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailOrPassword, MessageBoxIconTypes.Error);
                return;
            }

            await LoginInnerAsync(LoginType.Password, email, password);
        }

        /// <summary>
        /// Signs up with the register page's email and names. IsLogin false makes the next Main
        /// navigation (from the userspace state) a registration with verification.
        /// </summary>
        public async Task RegisterAsync(SecureString password)
        {
            if (!(_navigationService.CurrentPageViewModel is RegisterViewModel registerVm))
            {
                return;
            }

            IsLogin = false;
            Email = registerVm.Email;
            _password = password;
            _isRegistrationInfoPrefilled = !string.IsNullOrEmpty(registerVm.Email) || password != null;

            try
            {
                // A validation call that throws counts as a wrong email format, the same as an
                // invalid result.
                registerVm.WrongEmailFormatError = !(await CoreBase.ValidateEmailAsync(Email)).Result.IsValid_;
            }
            catch (CoreException)
            {
                registerVm.WrongEmailFormatError = true;
            }

            if (registerVm.WrongEmailFormatError)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                return;
            }

            LoginResult res = null;
            Error.Types.ErrorCode error;
            try
            {
                // Registration goes through LoginAsync with shouldRegister and the typed names,
                // and remember-me is always on.
                res = await _coreService.Core.LoginAsync(LoginType.Password,
                                                         Email,
                                                         password?.ToStringFromSecureString(),
                                                         rememberMe: true,
                                                         shouldRegister: true,
                                                         firstName: registerVm.FirstName,
                                                         lastName: registerVm.LastName);
                error = Error.Types.ErrorCode.Ok;
            }
            catch (CoreException e)
            {
                error = e.Error.Code;
            }
            catch (Exception)
            {
                error = Error.Types.ErrorCode.Unknown;
            }

            if (ExtensionMethods.IsError(error))
            {
                // No view model is passed, so errors show only toasts and dialogs and the register
                // page's fields are left unchanged.
                await HandleLoginErrorAsync(null, error, res);
                return;
            }

            // Success only enables auto-login. The page change comes from the userspace state
            // events, to verification or to Main.
            SaveAutologin();
        }

        private async Task LoginWithSsoAsync(string ssoResponse, CancellationTokenSource cts)
        {
            // Uses the stored Email, which CheckLoginTypeAsync sets before the browser redirect
            // starts.
            await LoginInnerAsync(LoginType.Sso, Email, ssoResponse: ssoResponse, cts: cts);
        }

        /// <summary>
        /// Finds out how the email must sign in and acts on the answer. It returns null when it is
        /// not on the login page, when the probe fails, or when a restriction applies. An Sso
        /// answer with a redirect URL waits for the browser flow; a Password answer enables the
        /// password field.
        /// </summary>
        public async Task<Login.Types.LoginType?> CheckLoginTypeAsync(string email, bool ssoForceAuthentication = false, CancellationTokenSource cts = null)
        {
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
            {
                return null;
            }

            Email = email;

            Login.Types.LoginType? loginType;
            string ssoRedirectUrl;
            UserspaceState.Types.RestrictionState? restrictionState;
            // Reuses the precheck result for the same email. Otherwise it probes the core, with
            // the checking indicator shown around the call.
            if (_precheckedEmailSsoDetails != null && _precheckedEmailSsoDetails.Item1.Equals(email))
            {
                loginType = _precheckedEmailSsoDetails.Item2;
                ssoRedirectUrl = _precheckedEmailSsoDetails.Item3;
                restrictionState = _precheckedEmailSsoDetails.Item4;
            }
            else
            {
                loginVm.IsCheckingLoginType = true;
                (loginType, ssoRedirectUrl, restrictionState) = await GetLoginWithSsoRedirectUrlAsync(Email, ssoForceAuthentication);
                loginVm.IsCheckingLoginType = false;
            }

            // The stored error can come from this probe or from an earlier precheck. After showing
            // it, both the error and the cache are reset so that the next check probes again.
            if (ExtensionMethods.IsError(_precheckedEmailSsoError))
            {
                await HandleLoginErrorAsync(loginVm, _precheckedEmailSsoError, null);

                _precheckedEmailSsoError = Error.Types.ErrorCode.Ok;
                _precheckedEmailSsoDetails = null;
                return null;
            }

            if (restrictionState.HasValue &&
                restrictionState.Value != UserspaceState.Types.RestrictionState.None)
            {
                // A restriction is handled before the login type. An empty admin email is passed
                // because the probe gives none.
                await HandleNewRestrictionStateChangedAsync(restrictionState.Value, "");
                return null;
            }

            if (loginType != null)
            {
                switch (loginType.Value)
                {
                    case Login.Types.LoginType.Password:
                        loginVm.CanLoginWithPassword = true;
                        break;
                    case Login.Types.LoginType.Sso:
                        if (!string.IsNullOrEmpty(ssoRedirectUrl))
                        {
                            await RedirectToSsoAuthenticationAsync(ssoRedirectUrl, cts);
                        }

                        break;
                }
            }

            // Null means no preferred type was found or the check stopped early. Callers such as
            // HandleLoginSuccessAsync compare the result with Password.
            return loginType;
        }

        /// <summary>
        /// Probes the login type ahead of time and caches it for CheckLoginTypeAsync. Password mode
        /// is switched off and the password field cleared first, so an edited email needs a new
        /// check before password entry.
        /// </summary>
        public async Task PrecheckLoginTypeAsync(string email)
        {
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
            {
                return;
            }

            if (loginVm.CanLoginWithPassword)
            {
                loginVm.CanLoginWithPassword = false;
                loginVm.ClearPassword.Invoke();
            }

            // Stops without probing when validation fails or gives no result. The previous cache
            // stays, but it matches only its own email.
            var emailCheckResult = await CoreBase.ValidateEmailAsync(email).SafeAsync();
            if (emailCheckResult?.Result?.IsValid_ != true)
            {
                return;
            }

            // The cache is emptied before the probe, so an older entry cannot be used while the
            // probe runs.
            _precheckedEmailSsoDetails = null;
            var (loginType, ssoRedirectUrl, restrictionState) = await GetLoginWithSsoRedirectUrlAsync(email, false);
            _precheckedEmailSsoDetails = Tuple.Create(email, loginType, ssoRedirectUrl, restrictionState);
        }

        /// <summary>
        /// Probes by calling LoginAsync as a Password login with no password. The result's
        /// preferred login type, SSO redirect URL and restriction state are returned as a triple.
        /// Every call writes _precheckedEmailSsoError, which callers must check, because a failure
        /// also returns a triple of nulls.
        /// </summary>
        private async Task<Tuple<Login.Types.LoginType?, string, UserspaceState.Types.RestrictionState?>> GetLoginWithSsoRedirectUrlAsync(string email, bool ssoForceAuthentication = false)
        {
            LoginResult res;
            try
            {
                res = await _coreService.Core
                                        .LoginAsync(LoginType.Password,
                                                   email,
                                                   ssoForceAuthentication: ssoForceAuthentication,
                                                   ssoLandingPageMode: "open",
                                                   ssoLandingPageRedirectUrl: "http://localhost:8000/sso");

                _precheckedEmailSsoError = Error.Types.ErrorCode.Ok;
            }
            catch (Exception e)
            {
                await _log.LogAsync("GetLoginWithSsoRedirectUrlAsync exception", e);
                // A CoreException keeps its code; any other exception is stored as Unknown.
                _precheckedEmailSsoError = (e as CoreException)?.Error.Code ?? Error.Types.ErrorCode.Unknown;
                return Tuple.Create<Login.Types.LoginType?, string, UserspaceState.Types.RestrictionState?>(null, null, null);
            }

            var loginType = res.GetPreferredLoginType();
            var ssoRedirectUrl = res.Result?.SsoRedirectUrl;
            return Tuple.Create(loginType, ssoRedirectUrl, res.Result?.RestrictionState);
        }

        /// <summary>
        /// Waits for the browser SSO redirect through the response server service, then continues
        /// the login with the received response. The login page's flags are set through fresh type
        /// checks each time, because the current page can change during the wait.
        /// </summary>
        public async Task RedirectToSsoAuthenticationAsync(string ssoRedirectUrl, CancellationTokenSource cts)
        {
            if (_navigationService.CurrentPageViewModel is LoginViewModel loginVm)
            {
                loginVm.Let(vm => vm.IsBusy = true);
            }

            string response = null;
            Exception exception;

            try
            {
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginViewModel)
                {
                    loginViewModel.Let(vm => vm.IsWaitingForSsoAuthentication = true);
                }

                (exception, response) = await SimpleIoc.Default.GetInstance<ISsoResponseServerService>()
                                                       .GetRedirectResponseAsync(ssoRedirectUrl, cts);
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginViewModel)
                {
                    loginViewModel.Let(vm => vm.IsWaitingForSsoAuthentication = false);
                }
            }

            // The window is brought to the front whatever the outcome, since the user was in the
            // browser.
            DispatcherExtensions.RunOnGui(() => SimpleIoc.Default.GetInstance<IWindowService>().ShowAndActivate());

            if (exception == null && !string.IsNullOrEmpty(response))
            {
                // The SSO login is queued on the GUI thread at idle priority and not awaited. This
                // method returns before that login ends, and the busy flag stays on for it.
                DispatcherExtensions.RunOnGuiAsync(async () => { await LoginWithSsoAsync(response, cts); },
                                                   DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
            }
            else
            {
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginViewModel)
                {
                    loginViewModel.Let(vm => vm.IsBusy = false);
                }

                // A timeout or cancellation ends silently. Any other failure, or an empty
                // response, shows the no-response toast.
                if (exception is TimeoutException || exception is TaskCanceledException)
                {
                    return;
                }

                ToastManager.Instance.ShowToastNotification(Resources.SSO_Login_NoResponse, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Auto-login is saved from the checkbox first, even when the result is empty. The result
        /// is then checked in a fixed order: restriction, two-factor, SSO redirect, changed SSO
        /// email, domain invitation. Only the first match is acted on. When none matches, nothing
        /// more happens here and the state events drive navigation.
        /// </summary>
        private async Task HandleLoginSuccessAsync(LoginViewModel loginVm, LoginResult res, CancellationTokenSource cts)
        {
            SaveAutologin(loginVm.RememberMeOnThisComputer);
            if (res?.Result == null)
            {
                return;
            }

            if (res.Result.RestrictionState != UserspaceState.Types.RestrictionState.None)
            {
                await HandleNewRestrictionStateChangedAsync(res.Result.RestrictionState, "");
                return;
            }

            // Any two-factor option sends the user to the two-factor page with the email and
            // password just used.
            if (res.Result.TwoFactorOption?.Count > 0)
            {
                await NavigateToTwoFactorWindowAsync(loginVm.Email, _password, loginVm.RememberMeOnThisComputer, res);
                return;
            }

            if (!string.IsNullOrEmpty(res.Result.SsoRedirectUrl))
            {
                // The redirect flow is started without awaiting it, so this method ends while the
                // browser step is still open.
                RedirectToSsoAuthenticationAsync(res.Result.SsoRedirectUrl, cts).FireAndForgetQuietAsync();
                return;
            }

            if (!string.IsNullOrEmpty(res.Result.SsoNewEmail))
            {
                var found = await _dialogService.ShowMessageAsync(Resources.SSO_Login_DifferentEmailUsed_Title,
                                                                  Resources.SSO_Login_DifferentEmailUsed_Description.FormatSmart(res.Result.SsoNewEmail),
                                                                  Resources.MessageBox_Continue,
                                                                  null,
                                                                  Error.Types.ErrorCode.Ok,
                                                                  false,
                                                                  false,
                                                                  null,
                                                                  null,
                                                                  MessageBoxIconTypes.None,
                                                                  null,
                                                                  false,
                                                                  null,
                                                                  550);
                // Declining resets the session and checks the original Email again with SSO
                // authentication forced.
                if (found != true)
                {
                    await _coreService.Core.LogoutAsync(Logout.Types.Mode.Reset).SafeAsync();
                    await CheckLoginTypeAsync(Email, true, cts);
                    return;
                }

                // Accepting puts the new email into the field without starting another check, then
                // checks it directly. A Password answer clears the busy flag so the user can type
                // a password.
                loginVm.SetEmailWithoutLoginTypeCheck(res.Result.SsoNewEmail);
                if (await CheckLoginTypeAsync(res.Result.SsoNewEmail, false, cts) == LoginType.Password)
                {
                    loginVm.IsBusy = false;
                }

                return;
            }


            // A domain inviter means an SSO registration into a business domain. HasPublicKey is
            // derived from whether a recovery fingerprint was sent.
            if (!string.IsNullOrEmpty(res.Result.DomainInviter?.Email))
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Domain_AcceptAtRegistrationShown, false);
                var bivParams = new DialogParameters
                {
                    MaxWidth = 502,
                };

                var bivNav = new BusinessInvitationViewModelNavigationParameter
                {
                    DomainInviter = res.Result.DomainInviter,
                    DomainName = res.Result.DomainName,
                    UrlToSeePols = "",
                    YourEmail = res.Query.Email,
                    IsUpdate = false,
                    PublicKey = res.Result.DomainRecoveryFingerprint,
                    HasPublicKey = !string.IsNullOrEmpty(res.Result.DomainRecoveryFingerprint),
                    AdminEmail = res.Result.DomainRecoveryAdmin?.Email,
                    IsSsoRegistration = true,
                };
                var found = await _dialogService.ShowDialogAsync<BusinessInvitationViewModel>(bivParams, bivNav);

                if (found != true)
                {
                    // Declining the invitation resets the session and returns to the login page.
                    await GoToLoginWindowAsync(true, Logout.Types.Mode.Reset);
                    return;
                }

                await RegisterWithSsoAsync(res.Result.DomainRecoveryFingerprint, cts);
            }
        }

        /// <summary>
        /// loginVm is null for the register and resend paths, so each use of it goes through Let
        /// with a null check. Ok and Cancelled show nothing. The other codes each map to a toast, a
        /// dialog, a navigation or a log entry. Whether a code triggers the closing reset logout
        /// depends on IsError, so a success passed in from ResendEmailAsync leaves the session
        /// untouched.
        /// </summary>
        private async Task HandleLoginErrorAsync(LoginViewModel loginVm, Error.Types.ErrorCode error, LoginResult res)
        {
            loginVm?.Let(vm => vm.IsBusy = false);

            switch (error)
            {
                case Error.Types.ErrorCode.Ok:
                case Error.Types.ErrorCode.Cancelled:
                    break;
                case Error.Types.ErrorCode.BadCredentials:
                    await _log.LogAsync("Wrong email or password!");

                    loginVm?.Let(vm => vm.WrongEmailOrPasswordError = true);
                    ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailOrPassword, MessageBoxIconTypes.Error);

                    break;
                case Error.Types.ErrorCode.ProxyError:
                    await HandleProxyErrorAsync(ProxyErrorSource.LoginProcess);
                    break;
                case Error.Types.ErrorCode.AlreadyLoggedInOnEnoughDevices:
                    await _log.LogAsync("Device limit hit!");

                    // Only a confirmed question opens the account portal's Devices page.
                    if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.Login_DeviceLimitHit, Resources.MessageBox_VisitAccount, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning))
                    {
                        await NavigateToAccountPortalAsync(Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage.Devices);
                    }

                    break;
                case Error.Types.ErrorCode.LoginDisabled:
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Login_LoginDisabled, Resources.MessageBox_OK,
                                                           MessageBoxIconTypes.Error, Error.Types.ErrorCode.LoginDisabled, true);
                    break;
                case Error.Types.ErrorCode.PolicyError:
                    await _log.LogErrorAsync("policy error while logging in!", error);
                    break;
                case Error.Types.ErrorCode.EmailNotDelivered:
                    await HandleEmailNotDeliveredErrorAsync();
                    break;
                case Error.Types.ErrorCode.ClientUpdateAvailable:
                    ToastManager.Instance.ShowToastNotification(Resources.UnsupportedVersionWindow_MainText1, MessageBoxIconTypes.Error);
                    break;
                case Error.Types.ErrorCode.EmailBlocked:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ErrorMessage_EmailBlocked, Resources.MessageBox_OK,
                                                                      MessageBoxIconTypes.Error, Error.Types.ErrorCode.EmailBlocked);
                    break;
                default:
                    // res may be null here. The generic failure dialog is skipped only when the
                    // result asks for two-factor backup codes to be generated.
                    if (res?.Result?.RestrictionState != UserspaceState.Types.RestrictionState.MustGenerateTwoFactorBackupCodes)
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.Login_LoginFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, error, true);
                    }

                    await _log.LogErrorAsync("Unknown login error.", error);
                    break;
            }

            if (ExtensionMethods.IsError(error))
            {
                await _coreService.Core.LogoutAsync(Logout.Types.Mode.Reset).SafeAsync();
            }
        }

        /// <summary>
        /// The email is recorded, and the verification page is reached before the metric and the
        /// dialog. Navigating also sets the verification flag, so a later ready state does not jump
        /// to Main.
        /// </summary>
        private async Task HandleEmailNotDeliveredErrorAsync()
        {
            _notDeliveredToEmail = Email;
            await NavigateToVerificationAsync();
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.VerificationEmailUndeliveredErrorShown, new Dictionary<string, string>
            {
                {"platform", "windows"},
                {"probablyHasSubscription", _isRegistrationInfoPrefilled.ToMetricsBool()},
            }, true);

            await _dialogService.ShowDialogAsync<EmailNotDeliveredViewModel>(new EmailNotDeliveredViewModel.Parameters()
            {
                Email = Email,
                IsPrefilled = _isRegistrationInfoPrefilled,
            });
        }

        private async Task NavigateToTwoFactorWindowAsync(string email, SecureString password, bool isRememberMe, LoginResult res)
        {
            // Runs on the GUI thread at idle priority. The cached two-factor model and that page's
            // history are cleared so the page starts fresh with these options and credentials.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                var tfap = new TwoFactorModelInputParameters
                {
                    AvaliableTwoFactorOptions = res.Result.TwoFactorOption?.ToList(),
                    Credentials = new RegisterCredentials
                    {
                        UserEmail = email,
                        Password = password
                    },
                    RememberMe = isRememberMe
                };

                SimpleIoc.Default.ClearInstance<TwoFactorAuthModel>();
                await _navigationService.ClearAsync("TwoFactorAuth");
                await _navigationService.NavigateAsync("TwoFactorAuth", tfap);
            }, DispatcherPriority.ApplicationIdle);
        }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> user)
        {
            // The core raises this on its own message thread; the async handler runs without being
            // awaited.
            Core_UserspaceStateEventAsync(user).FireAndForgetQuietAsync();
        }

        private async Task Core_UserspaceStateEventAsync(ProtoWrapper<UserspaceState> user)
        {
            // Acts only when the state changes. previousState is updated before any navigation is
            // awaited, so an event that repeats the state meanwhile counts as unchanged.
            if (user.Proto.State == previousState)
            {
                // The SSO action can change while the state stays the same; the Main navigation of
                // UserspaceReady is queued before this.
                if (previousState == UserspaceState.Types.State.UserspaceReady)
                {
                    ShowSsoDialog(user.Proto.SsoAction);
                }

                return;
            }

            previousState = user.Proto.State;

            switch (user.Proto.State)
            {
                // Registration example: VerificationNeeded sets the verification flag. The later
                // UserspaceReady then marks the verification page verified instead of going to
                // Main.
                case UserspaceState.Types.State.VerificationNeeded:
                    await NavigateToVerificationAsync();
                    break;
                case UserspaceState.Types.State.UserspaceReady:
                    _password = null;
                    IsLoggedIn = true;
                    // Runs on the GUI thread at idle priority, because it touches the page view
                    // models and the main window.
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        if (_navigationService.CurrentPageViewModel is VerificationViewModel verificationVm)
                        {
                            verificationVm.SetVerified();
                            App.Current.MainWindow.ShowAndActivate();
                        }

                        if (!_isVerificationNeeded)
                        {
                            await NavigateToMainAsync(false, IsLogin);
                        }
                    }, DispatcherPriority.ApplicationIdle);
                    break;
                default:
                    // Any other state counts as logged out. Only NotLoggedIn clears the
                    // verification flag and the SSO action, so the next sign-in starts fresh.
                    IsLoggedIn = false;
                    if (user.Proto.State == UserspaceState.Types.State.NotLoggedIn)
                    {
                        _isVerificationNeeded = false;
                        previousSsoAction = default;
                    }

                    break;
            }
        }

        /// <summary>
        /// On the GUI thread (the state handler runs on the engine's message thread): a changed SSO
        /// action opens the SSO migration dialog (Activate) or the deactivation dialog (Deactivate).
        /// Both read the user's objects, which NavigateToMainAsync sets: until they are the signed-in
        /// user's (a sign-out leaves the previous user's) nothing opens and the action is not
        /// recorded, so a later call opens it.
        /// </summary>
        private void ShowSsoDialog(UserspaceState.Types.SsoAction ssoAction)
        {
            DispatcherExtensions.RunOnGuiAsync(() =>
            {
                // Repeating an action already handled does nothing. This also covers the ready
                // state being reported again with the same action.
                if (ssoAction == previousSsoAction || SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects?.Email != _coreService.Cache.UserspaceState?.Email)
                {
                    return;
                }

                // The action is recorded before a dialog opens, so repeated calls do not open a
                // second one. Actions other than Activate and Deactivate are recorded but open
                // nothing.
                previousSsoAction = ssoAction;
                if (ssoAction == UserspaceState.Types.SsoAction.Activate)
                    _dialogService.ShowDialogMigration().FireAndForgetQuietAsync();
                else if (ssoAction == UserspaceState.Types.SsoAction.Deactivate)
                    _dialogService.ShowDialogDeactivation().FireAndForgetQuietAsync();
            }).FireAndForgetQuietAsync();
        }

        private async Task NavigateToVerificationAsync()
        {
            // The flag is set even when the verification page is already showing, so a following
            // ready state does not jump to Main.
            _isVerificationNeeded = true;

            if (_navigationService.CurrentPageKey == "Verification")
            {
                return;
            }

            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await _navigationService.NavigateAsync("Verification",
                                                       new VerificationNavigationParameter
                                                       {
                                                           Email = Email,
                                                           FromLogin = IsLogin,
                                                       });
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Routes a restriction state to its page on the GUI thread at idle priority. None leaves
        /// restriction pages: it goes to Main when the cached userspace is ready with an email, and
        /// otherwise to the login page with a logout unless the login page is already showing. The
        /// database-corruption state restarts the client, and the backup-code state opens the
        /// MustSetupTwoFactor page. The two admin lock states and the too-old version state change
        /// nothing here; every other state opens the AdminPolicyConflict page.
        /// </summary>
        public async Task HandleNewRestrictionStateChangedAsync(UserspaceState.Types.RestrictionState restrictionState, string domainRecoveryAdminEmail)
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                switch (restrictionState)
                {
                    case UserspaceState.Types.RestrictionState.None:
                        if (_navigationService.CurrentPageKey != "Main")
                        {
                            if (_coreService.Core.HasUserspace &&
                                _coreService.Cache.UserspaceState != null &&
                                !string.IsNullOrEmpty(_coreService.Cache.UserspaceState.Email) &&
                                _coreService.Cache.UserspaceState.State == UserspaceState.Types.State.UserspaceReady)
                            {
                                await NavigateToMainAsync(false, true);
                                return;
                            }
                            else if (_navigationService.CurrentPageKey != "Login")
                            {
                                await GoToLoginWindowAsync(true);
                                return;
                            }
                        }

                        break;
                    case UserspaceState.Types.RestrictionState.JcsDbStorageIsCorrupt:
                        await App.Current.KillAndHardRestartClientNowAsync("/restart /databasecorrupt");
                        return;
                    case UserspaceState.Types.RestrictionState.MustGenerateTwoFactorBackupCodes:
                        if (_navigationService.CurrentPageKey != "MustSetupTwoFactor")
                        {
                            var inputParams2 = new MustSetupTwoFactorModelInputParameters() {SysadminEmail = domainRecoveryAdminEmail};
                            await _navigationService.NavigateAsync("MustSetupTwoFactor", inputParams2);
                        }

                        return;
                    case UserspaceState.Types.RestrictionState.AdminAccountUserspaceLockRestrictedI:
                    case UserspaceState.Types.RestrictionState.AdminAccountUserspaceLockRestrictedII:
                    case UserspaceState.Types.RestrictionState.CurrentVersionTooOld:
                        return;
                    default:
                        if (_navigationService.CurrentPageKey != "AdminPolicyConflict")
                        {
                            var inputParams = new AdminPolicyModelInputParameters()
                            {
                                ConflictType = restrictionState,
                                Email = domainRecoveryAdminEmail,
                                IsLoggedOut = _coreService.Cache.UserspaceState.State != UserspaceState.Types.State.UserspaceReady,
                            };
                            await _navigationService.NavigateAsync("AdminPolicyConflict", inputParams);
                        }

                        break;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Rebuilds the navigation history with Main and then its Edx or Tresors subpage, chosen
        /// from the cached userspace state. Exceptions are logged and not rethrown. The SSO dialog
        /// check runs last, once Main is showing.
        /// </summary>
        public async Task NavigateToMainAsync(bool isVerificationNeeded, bool isLogin)
        {
            try
            {
                if (isVerificationNeeded)
                {
                    // Waits 4 seconds first when verification was needed.
                    await Task.Delay(TimeSpan.FromSeconds(4));
                }

                var isVerification = isVerificationNeeded || _isSsoRegistrationHappening;
                var userspaceState = _coreService.Cache.UserspaceState;
                // The last argument is true only outside both a login and an auto login. For
                // example, after RegisterAsync (IsLogin false, no auto login) it is true.
                var parameters = userspaceState.CreateMainModelInputParameters(isVerification, !isLogin && !_isAutoLoginHappening);
                // The SSO registration flag is used once and cleared here.
                _isSsoRegistrationHappening = false;
                if (!userspaceState.HasEdxProduct())
                {
                    // Without the Edx product, the root tresor is created in the background if
                    // needed, without awaiting it.
                    Task.Run(async () =>
                    {
                        await SimpleIoc.Default.GetInstance<ITresorService>().CreateRootTresorIfNeededAsync();
                    }).FireAndForgetQuietAsync();
                }

                await _navigationService.ClearAsync();
                await _navigationService.NavigateAsync("Main", parameters);
                if (userspaceState.HasEdxProduct())
                {
                    await _navigationService.NavigateAsync("Edx", null);
                }
                else
                {
                    await _navigationService.NavigateAsync("Tresors", null);
                }

                ShowSsoDialog(userspaceState.SsoAction);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("NavigateToMainAsync", e);
            }
        }

        public async Task NavigateToAccountPortalAsync(Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage subpage)
        {
            // The visit metric is logged only for the portal's main page.
            if (subpage == Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types.Subpage.MainPage)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_VisitMyAccount);
            }

            try
            {
                // The URL comes from the core and opens only when it is non-empty; failures are
                // only logged.
                var res = await _coreService.Core.GetAccountPortalUrlAsync(subpage);
                if (!string.IsNullOrEmpty(res.Result?.Url_))
                {
                    CommonUtils.NavigateToWebsite(res.Result.Url_, UTMsource.App);
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get Account portal url", e);
            }
        }
        public void Initialize()
        {
            // Core setup is left to CoreInitializer.
            _coreInitializer.InitializeCore();
        }

        public async Task GoToLoginWindowAsync(bool shouldLogout, Zenlavo.AsyncApi.Messages.Logout.Types.Mode? logoutMode = null)
        {
            // Marks the method as running. A call that overlaps with another returns at once
            // without logging out or navigating.
            if (Interlocked.CompareExchange(ref goingToLogin, 1, 0) == 1)
            {
                return;
            }

            try
            {
                if (shouldLogout)
                {
                    try
                    {
                        await _coreService.Core.LogoutAsync(logoutMode ?? Logout.Types.Mode.Reset);
                    }
                    catch
                    {
                        // Pretty much we don't care if for some reason we didn't succeed with the logout call
                    }
                }
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    try
                    {
                        var parameters = new LoginInputParameters();
                        // The email is refilled only when a mode was passed and it is neither
                        // Blocked nor Disabled. GoToLoginWindowAsync(true) logs out with Reset but
                        // leaves ShouldFillEmail at its default.
                        if (logoutMode.HasValue)
                        {
                            if (logoutMode != Logout.Types.Mode.Blocked &&
                                logoutMode != Logout.Types.Mode.Disabled)
                            {
                                parameters.ShouldFillEmail = true;
                            }
                        }
                        // The history is cleared so that back navigation cannot return to the
                        // pages before the logout.
                        await _navigationService.ClearAsync();
                        await _navigationService.NavigateAsync("Login", parameters);
                    }
                    catch (Exception exception)
                    {
                        await App.Current.Logger.LogErrorAsync("GoToLoginWindowAsync", exception);
                    }
                }, DispatcherPriority.ApplicationIdle);
            }
            finally
            {
                // The gate is reopened only after the GUI work has finished or failed.
                Interlocked.Exchange(ref goingToLogin, 0);
            }
        }

        /// <summary>
        /// Maps the error source to a message and, unless justGoToSettingsPage is set, asks whether
        /// to open the proxy settings. The settings dialog starts from the saved proxy, and
        /// cancelling it changes nothing. The choice is then applied: manual settings are set with
        /// their credentials, autodetect resets and detects, and no-proxy resets and sets. When
        /// none of the three is selected, the saved settings are reset with false.
        /// </summary>
        public async Task HandleProxyErrorAsync(ProxyErrorSource pes, bool justGoToSettingsPage = false)
        {
            // 0. first ask user
            string errorMsg;
            switch (pes)
            {
                case ProxyErrorSource.LoginProcess:
                    errorMsg = Resources.SignIn_Failed_NetworkProxy;
                    break;
                case ProxyErrorSource.RegisterProcess:
                    errorMsg = Resources.Registration_Failed_NetworkProxy;
                    break;
                default:
                    errorMsg = "Proxy error";
                    break;
            }

            if (!justGoToSettingsPage)
            {
                if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(errorMsg, Resources.MessageBox_OpenProxy, Resources.MessageBox_OK, MessageBoxIconTypes.Warning))
                {
                    return;
                }
            }

            if (!justGoToSettingsPage)
            {
                // A short pause separates the question dialog from the settings dialog.
                await Task.Delay(250);
            }

            var prevProxy = _proxyDetector.GetProxyFromSavedSettings(false);
            var nav = new ProxySettingsViewModelNavigationParameter { Settings = prevProxy };

            ProxySettingsViewModel pVm = SimpleIoc.Default.GetInstance<ProxySettingsViewModel>();
            if (await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(pVm, new DialogParameters(), nav) != true)
            {
                return;
            }

            var installedProxy = new ProxySettingsData();

            if (pVm.ManualProxySelected)
            {
                installedProxy = new ProxySettingsData(pVm.ProxyHost, pVm.ProxyPort, pVm.ProxyType, ProxySettingTypes.Manual);
            }
            else if (pVm.AutodetectProxySelected)
            {
                // The ProxySettingsData built in the autodetect and no-proxy branches is not
                // passed on; those branches apply their settings themselves.
                installedProxy = new ProxySettingsData();
                _proxyDetector.ResetSettingsToZero();
                await HandleAutodetectProxySelectedAsync();
            }
            else if (pVm.NoProxySelected)
            {
                installedProxy = new ProxySettingsData();

                await _proxyDetector.ResetSavedAndSetProxyAsync(true);
            }

            if (pVm.ManualProxySelected)
            {
                await _proxyDetector.SetProxyAsync(installedProxy, pVm.AuthenticationRequired, true, pVm.ProxyUserName, pVm.ProxyPassword);
            }
            else if (!pVm.AutodetectProxySelected && !pVm.NoProxySelected)
            {
                await _proxyDetector.ResetSavedAndSetProxyAsync(false);
            }
        }

        private void SaveAutologin(bool isRememberMe = true)
        {
            try
            {
                // Failures writing the global settings are caught and dropped, so the login flow
                // goes on.
                App.Current.Global.GlobalSpecificData.AutologinEnabled = isRememberMe;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Detects a reachable proxy and applies it. When none is found, the saved settings are
        /// reset with false. A password-protected proxy first asks for credentials in the auth
        /// dialog.
        /// </summary>
        private async Task HandleAutodetectProxySelectedAsync()
        {
            var autodetectRes = await _proxyDetector.CheckProxyAccessibilityAsync();
            var detectedProxy = autodetectRes;
            if (detectedProxy == null)
            {
                await _proxyDetector.ResetSavedAndSetProxyAsync(false);
                return;
            }

            if (detectedProxy.IsCustomPasswordProtected)
            {
                // The async lambda is started on the dispatcher as an Action, so awaiting
                // BeginInvoke waits only until the lambda reaches its first await. This method
                // returns while the auth dialog may still be open.
                await App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    var navParameter = new ProxyAuthViewModelNavigationParameter {Host = detectedProxy.ProxyHost, Port = detectedProxy.ProxyPort};
                    ProxyAuthViewModel proxyAuthVm = SimpleIoc.Default.GetNewInstance<ProxyAuthViewModel>();
                    App.Current.MainWindow.ShowAndActivate();
                    if (await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(proxyAuthVm, new DialogParameters(), navParameter) == true)
                    {
                        await _proxyDetector.SetProxyAsync(detectedProxy, true, true, proxyAuthVm.Username, proxyAuthVm.Password);
                    }
                }));
            }
            else
            {
                await _proxyDetector.SetProxyAsync(detectedProxy);
            }
        }

        private async Task SuggestDeletionAsync()
        {
            // The account reset runs only after the user confirms the question.
            if (await MessageBoxShows.ShowSomeQuestionDialogAsync(
                    Resources.Register_AccountResetConfirmHeader,
                    Resources.Register_AccountResetConfirmButton,
                    Resources.MessageBox_Cancel,
                    MessageBoxIconTypes.Error,
                    Resources.Register_AccountResetConfirmDescription))
            {
                try
                {
                    await _coreService.Core.SendUserRestartEmailAsync();
                    // A 200 ms pause comes before the result dialog on both the success and the
                    // failure path.
                    await Task.Delay(200);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Resources.Register_AccountResetSuccessHeader,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Warning,
                        description: Resources.Register_AccountResetSuccessDescription);
                }
                catch
                {
                    await Task.Delay(200);
                    MessageBoxShows.ShowUnknownErrorDialog(
                        Resources.Registration_DeleteAccount_FailedToSendMail,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                }
            }
        }

        /// <summary>
        /// Works only on the verification page. It logs out with Normal mode and goes back with the
        /// email field focused. A failed logout is logged and rethrown, leaving the verification
        /// state as it was.
        /// </summary>
        public async Task EditEmailAsync()
        {
            if (_navigationService.CurrentPageKey != "Verification")
            {
                return;
            }

            try
            {
                await _coreService.Core.LogoutAsync(Logout.Types.Mode.Normal);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Logout failed", ex);
                throw;
            }

            _isVerificationNeeded = false;
            await _navigationService.GoBackAsync(new FocusFieldNavigationParameter(FocusableField.Email, true));
            // After a login there is no more to do; on the registration path the register page is
            // put into email-editing mode.
            if (IsLogin)
            {
                return;
            }

            var regVm = _navigationService.CurrentPageViewModel as RegisterViewModel;
            regVm?.EditEmail();
        }

        public async Task ResendEmailAsync()
        {
            // 1. resend email
            try
            {
                // If resending fails, the error is logged and no login is tried.
                await CoreBase.SendVerificationEmailAsync(Email);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Resending verification email failed!", ex);
                return;
            }

            // 2. try to login, if LoginService has already password
            if (_coreService.Cache.UserspaceState.State != UserspaceState.Types.State.NotLoggedIn ||
                string.IsNullOrEmpty(Email) || _password == null || _password.Length <= 0)
            {
                return;
            }

            LoginResult res = null;
            Error.Types.ErrorCode error;
            try
            {
                res = await _coreService.Core.LoginAsync(LoginType.Password, Email, _password.ToStringFromSecureString());
                error = Error.Types.ErrorCode.Ok;
            }
            catch (CoreException ex)
            {
                error = ex.Error.Code;
                await _log.LogErrorAsync("Resend + login failed", ex);
            }
            catch (Exception ex)
            {
                error = Error.Types.ErrorCode.Unknown;
                await _log.LogErrorAsync("Resend + login failed", ex);
            }

            // A success passes Ok, so nothing is shown and no logout follows; the state events
            // then drive navigation.
            await HandleLoginErrorAsync(null, error, res);
        }

        public void Dispose()
        {
            // Detaches the SSO redirect handler attached in the constructor.
            _ssoService.RedirectReceivedEvent -= OnRedirectReceivedEvent;
        }

        private async Task<SetUserVariableResult> SetDidRegisterOnCurrentDeviceAsync()
        {
            // Sets the user variable DidRegisterOnCurrentDevice to true through the core and
            // returns the core's result.
            return await _coreService.Core.SetUserVariableAsync(UserDataValues.DidRegisterOnCurrentDevice, true);
        }
    }
}
