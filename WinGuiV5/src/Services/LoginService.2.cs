/*
 * Runs sign-in and sign-up for the WPF client. It checks the email with the core, calls the core's
 * LoginAsync with password, SSO or Windows Hello parameters, and passes the outcome to
 * HandleLoginSuccessAsync or HandleLoginErrorAsync, which choose the next page, dialog or toast.
 * SSO takes two rounds: a probe call returns a redirect URL, RedirectToSsoAuthenticationAsync
 * waits for the browser response, and that response goes back into LoginInnerAsync. Redirects also
 * arrive through an event subscribed in the constructor and removed in Dispose. Core userspace
 * state events, attached in AutoLoginAsync, move the UI to verification or the main page. The
 * fields Email, _password, IsLogin and several flags carry state between these steps, and
 * connection errors lead into the proxy settings dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types;
using static Zenlavo.AsyncApi.Messages.Login.Types;
using static Zenlavo.AsyncApi.Messages.Logout.Types;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Services.Communication;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using System.Windows.Threading;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using SmartFormat;  // Important! Used by SmartFormat.SmartExtensions.FormatSmart extension method

namespace WinGuiV5.Services
{
    /// <summary>
    /// Keeps the state of the login flow for the app. Several public entry points act only when the
    /// current page view model has the type they expect, and otherwise return without doing
    /// anything.
    /// </summary>
    public class LoginService : ILoginService, IDisposable
    {
        private readonly INavigationService _navigationService;
        private readonly ICoreService _coreService;
        private readonly CoreInitializer _coreInitializer;
        private readonly IDialogService _dialogService;

        private readonly ILogger _log;

        /// <summary>
        /// Set by NavigateToVerificationAsync and cleared on the Waiting state or by
        /// EditEmailAsync. While it is true, an Idle state event marks the verification page but
        /// does not navigate to the main page.
        /// </summary>
        private bool _isVerificationNeeded;
        /// <summary>
        /// True only while AutoLoginAsync runs the core auto-login and the first state query.
        /// NavigateToMainAsync reads it so that an automatic login is not reported as a new
        /// registration.
        /// </summary>
        private bool _isAutoLoginHappening;
        /// <summary>
        /// True when the register page supplied an email or a password. It is reported in the
        /// metric and the dialog for an undelivered verification email.
        /// </summary>
        private bool _isRegistrationInfoPrefilled;
        /// <summary>
        /// Set by RegisterWithSsoAsync. NavigateToMainAsync reads it to mark a first login and then
        /// resets it.
        /// </summary>
        private bool _isSsoRegistrationHappening;
        /// <summary>
        /// Cache written by PrecheckLoginTypeAsync. CheckLoginTypeAsync reuses it only when Item1
        /// equals the email being checked, and string Equals compares case-sensitively.
        /// </summary>
        private Tuple<string, LoginType?, string, RestrictionState?> _precheckedEmailSsoDetails; // Email - LoginType - RedirectUrl - RestrictionState 
        /// <summary>
        /// Error code from the last SSO probe. CheckLoginTypeAsync reports it once and then resets
        /// both it and the cached details, so a failed precheck shows its error on the next
        /// explicit check.
        /// </summary>
        private ErrorCode _precheckedEmailSsoError;
        /// <summary>
        /// Used to drop repeated userspace state events. It starts at the enum's default value, so
        /// a first event carrying that value is ignored.
        /// </summary>
        private UserspaceState.Types.State previousState;
        private readonly ISsoService _ssoService;
        private string _notDeliveredToEmail;

        /// <summary>
        /// Indicates if the current login type is login or registration.
        /// </summary>
        public bool IsLogin { get; private set; }

        /// <summary>
        /// Becomes true on the Idle state and false on any other state change except
        /// VerificationNeeded, which leaves it as it is.
        /// </summary>
        public bool IsLoggedIn { get; private set; }
        public string Email { get; set; }
        /// <summary>
        /// Kept between steps so the two-factor page and ResendEmailAsync's login retry can use it.
        /// It is dropped once the Idle state arrives.
        /// </summary>
        private SecureString _password;

        /// <summary>
        /// Takes the logger from the IoC container rather than from a parameter. The subscription
        /// made here to the SSO redirect event is removed in Dispose.
        /// </summary>
        public LoginService(INavigationService navigationService, ICoreService coreService, IDialogService dialogService, ISsoService ssoService)
        {
            _navigationService = navigationService;
            _coreService = coreService;
            _dialogService = dialogService;
            _ssoService = ssoService;
            _log = SimpleIoc.Default.GetInstance<ILogger>();
            _coreInitializer = new CoreInitializer();
            _ssoService.RedirectReceivedEvent += OnRedirectReceivedEvent;
        }

        /// <summary>
        /// The event handler returns at once, and the SSO login with the received response
        /// continues without being awaited.
        /// </summary>
        private void OnRedirectReceivedEvent(string url, CancellationTokenSource cts)
        {
            LoginWithSsoAsync(url, cts).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Completes an SSO sign-up after the user accepts a business invitation. It reuses the
        /// Email field set by the earlier login attempt and passes the domain recovery fingerprint
        /// to the core.
        /// </summary>
        private async Task RegisterWithSsoAsync(string domainRecoveryFingerprint, CancellationTokenSource cts = null)
        {
            var navPageVm = _navigationService.CurrentPageViewModel;
            if (!(navPageVm is LoginViewModel loginVm)) return;

            // Marks the flow as registration and SSO registration, so NavigateToMainAsync later
            // treats this session as a first login.
            IsLogin = false;
            _isSsoRegistrationHappening = true;

            LoginResult res;
            try
            {
                loginVm.IsBusy = true;
                res = await _coreService.Core.LoginAsync(
                    LoginType.Sso,
                    Email,
                    null,
                    false,
                    null,
                    TwoFactorOption.Types.Type.ConfirmLink,
                    null,
                    true,
                    true,
                    domainRecoveryFingerprint: domainRecoveryFingerprint);
            }
            catch (CoreException e)
            {
                await _log.LogAsync("RegisterWithSsoAsync exception", e, Severity.Exception);
                // Core errors keep their own code. Any other exception becomes ConnectionError,
                // which HandleLoginErrorAsync answers with the proxy dialog.
                res = new LoginResult { Error = e.Error };
            }
            catch (Exception ex)
            {
                await _log.LogAsync("RegisterWithSsoAsync exception", ex, Severity.Exception);
                res = new LoginResult { Error = new Error { Code = ErrorCode.ConnectionError } };
            }
            finally
            {
                // Clearing busy in finally means the page is released even on failure, before the
                // error or success handling shows any dialog.
                loginVm.IsBusy = false;
            }

            if (res.Error.IsError())
            {
                await HandleLoginErrorAsync(loginVm, res.Error.Code, res);
                return;
            }

            await HandleLoginSuccessAsync(loginVm, res, cts);
        }

        /// <summary>
        /// LoginAsync attempt for registration/signup
        /// </summary>
        /// <returns></returns>
        public async Task RegisterAsync(SecureString password)
        {
            // Returns unless the register page is current. That page's email, chosen account
            // details, news opt-in and referrer all feed the signup call.
            var navPageVm = _navigationService.CurrentPageViewModel;
            if (!(navPageVm is RegisterViewModel registerVm))
                return;

            Email = registerVm.Email;
            _password = password;

            // An email or a password alone is enough. For example, an empty email with a non-null
            // password still counts as prefilled and is stored globally.
            _isRegistrationInfoPrefilled = !string.IsNullOrEmpty(registerVm.Email) || password != null;
            if (_isRegistrationInfoPrefilled)
            {
                SetPrefilledEmailAndPassword(invalidateSubscriptions: false);
            }

            // Stores the email and password in the global data and sets the prefilled flag again,
            // so a call from any point marks the data as stored.
            void SetPrefilledEmailAndPassword(bool invalidateSubscriptions = false)
            {
                App.Current?.Global.GlobalSpecificData.SetPrefilledEmailAndPassword(Email, _password, invalidateSubscriptions);
                _isRegistrationInfoPrefilled = true;
            }

            // Local copy used for the core call below. The validation steps in between read the
            // Email property.
            var email = Email;

            IsLogin = false;
            App.Current?.Global?.Systray?.SetStatus(WindowTaskbarStates.LoggingIn);

            // Validate email
            if (string.IsNullOrEmpty(Email))
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                registerVm.WrongEmailFormatError = true;
                return;
            }
            // Busy is set only after the empty-email check, so that early return leaves the page
            // idle.
            registerVm.IsBusy = true;
            try
            {
                // A CoreException during validation is treated like a bad format and shows the
                // same toast. This includes connection failures, as LoginInnerAsync's comment
                // notes.
                var check = await CoreBase.ValidateEmailAsync(Email);
                registerVm.WrongEmailFormatError = !check.Result.IsValid_;

                if (registerVm.WrongEmailFormatError != false)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                }
            }
            catch (CoreException)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                registerVm.WrongEmailFormatError = true;
            }
            // This try has no finally, so busy has to be cleared here by hand before returning on
            // a validation failure.
            if (registerVm.WrongEmailFormatError == true)
            {
                registerVm.IsBusy = false;
                return;
            }

            string ssoForceDomain = null;
            string ssoForceAuthentication = null;

            // For an SSO account the chosen domain is forced and authentication is forced to
            // "open". Other account types leave both values null.
            if (registerVm.ChosenAccountDetails?.Type == ZenlavoModel.LoginTypeEnum.Sso)
            {
                ssoForceDomain = registerVm.ChosenAccountDetails.SsoForceDomain;
                ssoForceAuthentication = "open";
            }

            LoginResult res = null;
            ErrorCode error;

            // Signup + optional login if success
            try
            {
                // canUseWindowsHello is true only for the Windows Hello account type. For every
                // other type it is null, which leaves that choice to the core.
                res = await _coreService.Core.LoginAsync(
                    type: registerVm.ChosenAccountDetails.AsLoginType(),
                    email: email,
                    password: password.ToStringFromSecureString(),
                    twoFactorOption: TwoFactorOption.Types.Type.ConfirmLink,
                    deviceUpdateAvailable: null,
                    canUseWindowsHello: registerVm.ChosenAccountDetails?.Type == ZenlavoModel.LoginTypeEnum.WindowsHello ? true : (bool?)null,
                    ssoForceDomain: ssoForceDomain,
                    ssoForceAuthentication: ssoForceAuthentication,
                    forceDevice: false
                );
                var res_ = res;

                // For SSO queries the account type in the result is overwritten before the result
                // is cached in LastLogin.
                if (res.Query.Type == LoginType.Sso)
                    res.Result.AccountType = Zenlavo.AsyncApi.Messages.GlobalState.Types.AccountType.LoginSso;

                // Caches the login result together with signup metadata from the register page:
                // account type, news opt-in, referrer, and whether UTM parameters were present.
                _coreService.LastLogin.Result = res_.Result;
                _coreService.LastLogin.Query = new LoginQueryMetadata
                {
                    AccountType = registerVm.ChosenAccountDetails.AsAccountType(),
                    SubscribeForNews = registerVm.SubscribeForNews,
                    Referrer = registerVm.Referrer,
                    HadSubscriptionDuringRegistration = registerVm.HasNonEmptyUtmParam(),
                };

                // NoError here only means the call did not throw. Restriction states, two-factor
                // options and SSO redirects in the result are handled on the success path.
                error = ErrorCode.NoError;
            }
            catch (CoreException e) { error = e.Error.Code; await _log.LogErrorAsync(e.Message, e); }
            catch (Exception e) { error = ErrorCode.ConnectionError; await _log.LogErrorAsync(e.Message, e); }

            if (error.IsError())
            {
                await HandleLoginErrorAsync(registerVm, error, res);
                return;
            }

            // No cancellation source is passed, so an SSO redirect started from signup cannot be
            // cancelled through it.
            await HandleLoginSuccessAsync(registerVm, res, null);
        }

        /// <summary>
        /// Attaches the userspace state handler. Navigation driven by state events therefore
        /// depends on this method having run.
        /// </summary>
        public async Task AutoLoginAsync()
        {
            _isAutoLoginHappening = true;

            await _coreInitializer.AutoLoginAsync();

            // Subscribes before the state query, so a state event raised in answer to that query
            // reaches the handler.
            _coreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
            await _coreService.Core.GetUserspaceStateAsync();
            _isAutoLoginHappening = false;

            if (_coreInitializer.Config.UseMemoryServer)
            {
                // The memory-server link is set up on a thread-pool thread, and this method waits
                // for it to finish.
                await Task.Run(async () => { await _coreInitializer.MemoryServerDPLinkInitAsync(); });
            }

            // The last logged-in email is recorded only when the cached state is Idle, that is,
            // when the automatic login succeeded.
            if (_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Idle)
            {
                App.Current.Global.GlobalSpecificData.LastLoggedInEmail = _coreService.Cache.UserspaceState.Email;
            }
        }

        /// <summary>
        /// Common path for password and SSO login. Email, _password and IsLogin are assigned before
        /// any check, so even a call that returns early overwrites them.
        /// </summary>
        private async Task LoginInnerAsync(LoginType loginType, string email, SecureString password = null, string ssoResponse = null, CancellationTokenSource cts = null)
        {
            IsLogin = true;
            Email = email;
            _password = password;

            // && binds tighter than ||. For example, Password with a null password returns, and
            // Sso with a null response returns, but Sso with a null password goes on.
            if (loginType == LoginType.Password && password == null
                || loginType == LoginType.Sso && ssoResponse == null)
            {
                return;
            }

            // The view model is read after the fields are set, so on another page the call still
            // leaves Email and _password changed.
            var navPageVm = _navigationService.CurrentPageViewModel;
            if (!(navPageVm is LoginViewModel loginVm))
                return;

            App.Current?.Global?.Systray?.SetStatus(WindowTaskbarStates.LoggingIn);

            // Validate email
            if (String.IsNullOrEmpty(Email))
            {
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                loginVm.WrongEmailFormatError = true;
                return;
            }
            // Busy stays set through the core call and is cleared by HandleLoginErrorAsync, or on
            // the early return below.
            loginVm.IsBusy = true;

            try
            {
                var check = await CoreBase.ValidateEmailAsync(Email);

                loginVm.WrongEmailFormatError = !check.Result.IsValid_;
                if (loginVm.WrongEmailFormatError != false)
                {
                    ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                }
            }
            catch (CoreException)
            {
                // This catch is covering also the ConnectionError thrown by ValidateEmailAsync
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                loginVm.WrongEmailFormatError = true;
            }
            if (loginVm.WrongEmailFormatError == true)
            {
                loginVm.IsBusy = false;
                return;
            }

            string redirUrl = null;
            string ssoForceAuthentication = null;

            // SSO logins send a local redirect URL and forced "open" authentication, the same
            // values the probe in GetLoginWithSsoRedirectUrlAsync uses.
            if (loginType == LoginType.Sso)
            {
                redirUrl = "http://localhost:8000/sso";
                ssoForceAuthentication = "open";
            }

            LoginResult res = null;
            ErrorCode error;

            try
            {
                // The remember-me checkbox is passed as the Windows Hello permission. For SSO,
                // ssoResponse carries the browser's answer.
                res = await _coreService.Core.LoginAsync(
                    type: loginType,
                    email: Email,
                    password: password?.ToStringFromSecureString(),
                    twoFactorOption: TwoFactorOption.Types.Type.ConfirmLink,
                    deviceUpdateAvailable: null,
                    canUseWindowsHello: loginVm.RememberMeOnThisComputer,
                    ssoForceAuthentication: ssoForceAuthentication,
                    redirUrl: redirUrl,
                    ssoResponse: ssoResponse
                );
                error = ErrorCode.NoError;
            }
            catch (CoreException e)
            {
                // Unlike RegisterAsync, these failures are not logged here. HandleLoginErrorAsync
                // logs only some codes.
                error = e.Error.Code;
            }
            catch (Exception)
            {
                error = ErrorCode.ConnectionError;
            }

            if (error.IsError())
            {
                await HandleLoginErrorAsync(loginVm, error, res);
            }
            else
            {
                await HandleLoginSuccessAsync(loginVm, res, cts);
            }
        }

        /// <summary>
        /// LoginAsync attempt for login.
        /// </summary>
        public async Task LoginAsync(string email, SecureString password)
        {
            // Returns unless the login page is current, before anything else is checked.
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
                return;

            // An empty password is rejected locally with the same flag and toast as invalid
            // credentials, and the core is not called.
            if (password.Length == 0)
            {
                loginVm.WrongEmailOrPasswordError = true;
                ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailOrPassword, MessageBoxIconTypes.Error);
                return;
            }

            await LoginInnerAsync(loginType: LoginType.Password, email, password: password);
        }

        /// <summary>
        /// LoginAsync attempt for login.
        /// </summary>
        private async Task LoginWithSsoAsync(string ssoResponse, CancellationTokenSource cts)
        {
            // Uses the Email field, set by an earlier CheckLoginTypeAsync or login attempt,
            // because the redirect response does not carry the email.
            await LoginInnerAsync(loginType: LoginType.Sso, Email, ssoResponse: ssoResponse, cts: cts);
        }

        /// <summary>
        /// Finds out how an email should sign in and acts on it. For SSO with a URL it starts the
        /// redirect, and for Password it enables the password field. It returns the type, or null
        /// after an error or a restriction.
        /// </summary>
        public async Task<LoginType?> CheckLoginTypeAsync(string email, bool ssoForceAuthentication = false, CancellationTokenSource cts = null)
        {
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
                return null;

            // Note:
            // Aim of this method is to check for the loginType
            // Storing of a possible redirect URL would be enough, 
            // but this method also handles some other non-related
            // things, since the aim to store for instance the redirect URL
            // in this method is later to avoid immediate succeeding login 
            // process start and successful connectivity check, however any unsuccessful
            // check of network error handling should be handled asap while it should be safe
            // to handle others later on.

            Email = email;

            Tuple<LoginType?, string, RestrictionState?> res;
            // A cached precheck is reused only for the same email. Otherwise the probe runs while
            // the page shows its checking state.
            if (_precheckedEmailSsoDetails != null
                && _precheckedEmailSsoDetails.Item1.Equals(email))
            {
                res = Tuple.Create(_precheckedEmailSsoDetails.Item2, _precheckedEmailSsoDetails.Item3, _precheckedEmailSsoDetails.Item4);
            }
            else
            {
                loginVm.IsCheckingLoginType = true;
                res = await GetLoginWithSsoRedirectUrlAsync(Email, ssoForceAuthentication);
                // The probe catches all exceptions itself, so this reset is always reached.
                loginVm.IsCheckingLoginType = false;
            }
            // GetLoginWithSsoRedirectUrlAsync returns null when it fails. An empty tuple is used
            // then, so the stored error below is still checked.
            var (loginType, ssoRedirectUrl, restrictionState) = res ?? Tuple.Create<LoginType?, string, RestrictionState?>(null, null, null);

            // Login error, e.g. connection error
            if (_precheckedEmailSsoError.IsError())
            {
                // A stored probe error wins over any details. Both are cleared so that the next
                // check probes again.
                await HandleLoginErrorAsync(loginVm, _precheckedEmailSsoError, null);
                _precheckedEmailSsoError = ErrorCode.NoError;
                _precheckedEmailSsoDetails = null;
                return null;
            }

            // Email-SSO force don't allow password login
            if (restrictionState != null && restrictionState.Value != RestrictionState.NoRestriction)
            {
                // Any restriction other than NoRestriction is handed to the restriction handler
                // with an empty admin email, and no login type is returned.
                await HandleNewRestrictionStateChangedAsync(restrictionState.Value, string.Empty);
                return null;
            }

            // SSO without a redirect URL, and any other type, falls through with no UI change but
            // is still returned to the caller.
            switch (loginType)
            {
                case LoginType.Sso when !string.IsNullOrEmpty(ssoRedirectUrl):
                    await RedirectToSsoAuthenticationAsync(ssoRedirectUrl, cts);
                    break;
                case LoginType.Password:
                    loginVm.CanLoginWithPassword = true;
                    break;
            }

            return loginType;
        }

        /// <summary>
        /// Runs the login-type probe ahead of time and caches the result under the email it was
        /// made for.
        /// </summary>
        public async Task PrecheckLoginTypeAsync(string email)
        {
            if (!(_navigationService.CurrentPageViewModel is LoginViewModel loginVm))
                return;

            // If a password field had been enabled, it is hidden and cleared again. A fresh
            // CheckLoginTypeAsync has to enable it.
            if (loginVm.CanLoginWithPassword)
            {
                loginVm.CanLoginWithPassword = false;
                loginVm.ClearPassword();
            }

            // A validation failure or exception gives null here and returns before the cache is
            // cleared, so an earlier cached result stays.
            if ((await CoreBase.ValidateEmailAsync(email).SafeAsync())?.Result?.IsValid_ != true)
                return;

            _precheckedEmailSsoDetails = null;

            // On failure the cache stays null, while _precheckedEmailSsoError keeps the code for
            // CheckLoginTypeAsync to report.
            var precheckResult = await GetLoginWithSsoRedirectUrlAsync(email);
            if (precheckResult == null)
                return;
            var (loginType, ssoRedirectUrl, restrictionState) = precheckResult;
            _precheckedEmailSsoDetails = Tuple.Create(email, loginType, ssoRedirectUrl, restrictionState);
        }

        /// <summary>
        /// Probes the login type through a Password-type call with no password. It returns the
        /// preferred type, the SSO redirect URL and the restriction state, or null after any
        /// exception, with the error code stored.
        /// </summary>
        private async Task<Tuple<LoginType?, string, RestrictionState?>> GetLoginWithSsoRedirectUrlAsync(string email, bool ssoForceAuthentication = false)
        {
            LoginResult res;
            try
            {
                res = await _coreService.Core.LoginAsync(LoginType.Password, email, null, false, null, TwoFactorOption.Types.Type.ConfirmLink, null, null, null, null, null, null, null, null, default(DomainManagementLevel), true,
                    ssoForceAuthentication: "open", redirUrl: "http://localhost:8000/sso", ssoResponse: null);
                // A successful probe clears any error left by an earlier probe.
                _precheckedEmailSsoError = ErrorCode.NoError;
            }
            catch (Exception e)
            {
                await _log.LogAsync("GetLoginWithSsoRedirectUrlAsync exception", e, Severity.Exception);
                // Keeps a CoreException's code and maps every other exception, or a missing code,
                // to ConnectionError.
                _precheckedEmailSsoError = (e as CoreException)?.Error?.Code ?? ErrorCode.ConnectionError;
                return null;
            }

            return Tuple.Create(res.GetPreferredLoginType(), res.Result?.SsoRedirectUrl, res.Result?.RestrictionState);
        }

        /// <summary>
        /// Waits for the SSO response from the local response server and then brings the window to
        /// the front. With a response it starts the SSO login on the GUI thread; without one it
        /// clears busy.
        /// </summary>
        public async Task RedirectToSsoAuthenticationAsync(string ssoRedirectUrl, CancellationTokenSource cts)
        {
            if (_navigationService.CurrentPageViewModel is LoginViewModel loginVm)
                loginVm.IsBusy = true;

            string response = null;
            Exception ex;
            try
            {
                // The current view model is read again each time, because the page may change
                // during the wait.
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginVm2)
                    loginVm2.IsWaitingForSsoAuthentication = true;
                var (error, resp) = await SimpleIoc.Default.GetInstance<ISsoResponseServerService>().GetRedirectResponseAsync(ssoRedirectUrl, cts);
                ex = error;
                response = resp;
            }
            catch (Exception e)
            {
                ex = e;
            }
            finally
            {
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginVm2)
                    loginVm2.IsWaitingForSsoAuthentication = false;
            }

            // The window is shown and activated whatever the outcome, so the user comes back from
            // the browser to the app.
            DispatcherExtensions.RunOnGui(() => SimpleIoc.Default.GetInstance<IWindowService>().ShowAndActivate());

            if (ex == null && !string.IsNullOrEmpty(response))
            {
                // The login runs at ApplicationIdle priority and is not awaited, so this method
                // returns before the login finishes.
                DispatcherExtensions.RunOnGuiAsync(async () => await LoginWithSsoAsync(response, cts), DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
            }
            else
            {
                if (_navigationService.CurrentPageViewModel is LoginViewModel loginVm2)
                    loginVm2.IsBusy = false;

                // A timeout or a cancellation ends quietly. Every other failure, including an
                // empty response, shows the no-response toast.
                if (ex is TimeoutException || ex is TaskCanceledException)
                    return;

                ToastManager.Instance.ShowToastNotification(Resources.SSO_Login_NoResponse, MessageBoxIconTypes.Error);
            }            
        }

        /// <summary>
        /// Checks the result in a fixed order, and the first case that matches ends the method:
        /// restriction, two-factor, SSO redirect, SSO email mismatch, business invitation. When
        /// none applies, nothing happens here. The shown move to the main page happens in the Idle
        /// branch of the state event handler.
        /// </summary>
        private async Task HandleLoginSuccessAsync(LoginViewModel loginVm, LoginResult res, CancellationTokenSource cts)
        {
            // The autologin choice is saved before any check, even when the result is null.
            SaveAutologin(loginVm.RememberMeOnThisComputer);

            if (res?.Result == null)
            {
                return;
            }

            // 2FA
            if (res.Result?.RestrictionState != RestrictionState.NoRestriction)
            {
                // The admin email is passed empty here, so the restriction pages get no sysadmin
                // address from this path.
                await HandleNewRestrictionStateChangedAsync(res.Result.RestrictionState, string.Empty);
                return;
            }
            if (res.Result?.TwoFactorOption?.Count > 0)
            {
                // Passes the stored password so the two-factor page has the full credentials.
                // Remember-me is taken from the login page.
                await NavigateToTwoFactorWindowAsync(loginVm.Email, _password, loginVm.RememberMeOnThisComputer, res);
                return;
            }

            // SSO Login
            if (!string.IsNullOrEmpty(res.Result.SsoRedirectUrl))
            {
                // The redirect is started without awaiting, so this handler returns while the
                // browser step is still running.
                RedirectToSsoAuthenticationAsync(res.Result.SsoRedirectUrl, cts).FireAndForgetQuietAsync();
                return;
            }

            // SSO Email mismatch
            if (!string.IsNullOrEmpty(res.Result.SsoNewEmail))
            {
                // Only a Continue button is given. Closing the dialog yields something other than
                // true and is treated as declining.
                var choice = await _dialogService.ShowMessageAsync(
                        Resources.SSO_Login_DifferentEmailUsed_Title,
                        Resources.SSO_Login_DifferentEmailUsed_Description.FormatSmart(res.Result.SsoNewEmail),
                        Resources.MessageBox_Continue,
                        null,
                        ErrorCode.NoError,
                        false,
                        false,
                        null,
                        null,
                        MessageBoxIconTypes.None);

                if (choice != true)
                {
                    // On decline the session is logged out, and the type check runs again for the
                    // original email, which may start an SSO redirect again.
                    await _coreService.Core.LogoutAsync(Logout.Types.Mode.Logout).SafeAsync();
                    // We don't login here actually
                    await CheckLoginTypeAsync(Email, true, cts);
                    return;
                }

                // Sets the new email without triggering another type check, then checks it
                // directly. For a password account, busy is cleared because no login starts.
                loginVm.SetEmailWithoutLoginTypeCheck(res.Result.SsoNewEmail);
                var res2 = await CheckLoginTypeAsync(res.Result.SsoNewEmail, false, cts);
                if (res2 == LoginType.Password)
                    loginVm.IsBusy = false;
                return;
            }

            // SSO Business Invitation
            if (!string.IsNullOrEmpty(res.Result.DomainInviter?.Email))
            {
                // This metric is logged before the invitation dialog is shown, whatever the user's
                // answer.
                UserSessionLogger
                    .Instance
                    .LogMetricAlways(
                    ExtendedMetricsType.ExtendedMetrics_Domain_AcceptAtRegistrationShown,
                    false);

                // Show Business SSO invitiation popup
                var diParams = new DialogParameters { MaxWidth = 502 };
                // Parameters for the invitation dialog. A public key is reported as present only
                // when the result has a non-empty domain recovery fingerprint.
                var vmParams = new BusinessInvitationViewModelNavigationParameter
                {
                    DomainInviter = res.Result.DomainInviter,
                    DomainName = res.Result.DomainName,
                    UrlToSeePols = "",   // Not used in setup flow, set an empty string
                    YourEmail = res.Query.Email,
                    IsUpdate = false, // Not used in setup flow, should be false,
                    PublicKey = res.Result.DomainRecoveryFingerprint,
                    HasPublicKey = !string.IsNullOrEmpty(res.Result.DomainRecoveryFingerprint),
                    AdminEmail = res.Result.DomainRecoveryAdmin?.Email,
                    IsSsoRegistration = true
                };
                var choice = await _dialogService.ShowDialogAsync<BusinessInvitationViewModel>(diParams, vmParams);

                // If user don't want to join the SSO domain, log out from the account before show login window
                if (choice != true)
                {
                    // Declining logs out and returns to the login page.
                    await GoToLoginWindowAsync(true, Logout.Types.Mode.Logout);
                    return;
                }

                // Accepting runs the SSO registration with the domain's fingerprint, which repeats
                // the login as a signup.
                await RegisterWithSsoAsync(res.Result.DomainRecoveryFingerprint, cts);
            }
        }

        /// <summary>
        /// loginVm may be null, since ResendEmailAsync passes null, which is why every view model
        /// access goes through Let. After any real error the systray shows logged out and the core
        /// session is logged out.
        /// </summary>
        private async Task HandleLoginErrorAsync(LoginViewModel loginVm, ErrorCode error, LoginResult res)
        {
            loginVm?.Let(x => x.IsBusy = false);

            switch (error)
            {
                // NoError can arrive from ResendEmailAsync. It does nothing here, and the logout
                // block below is skipped.
                case ErrorCode.NoError:
                    break;
                case ErrorCode.InvalidCredentials:
                    await _log.LogAsync("Wrong email or password!");
                    loginVm?.Let(x => x.WrongEmailOrPasswordError = true);
                    ToastManager.Instance.ShowToastNotification(Resources.Login_WrongEmailOrPassword, MessageBoxIconTypes.Error);
                    break;
                case ErrorCode.ConnectionError:
                    await HandleProxyErrorAsync(ProxyErrorSource.LoginProcess);
                    break;
                case ErrorCode.MaxDevice:
                    await _log.LogAsync("Device limit hit!");
                    // The account portal's Devices page opens only if the user confirms the
                    // device-limit question.
                    if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.Login_DeviceLimitHit, Resources.MessageBox_VisitAccount))
                        await NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage.Devices);
                    break;
                case ErrorCode.BlockedByPermission:
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Login_LoginDisabled, chosenError: error, allowCopyToClipboard: true);
                    break;
                case ErrorCode.PolicyError:
                    await _log.LogErrorAsync("policy error while logging in!", error);
                    break;
                case ErrorCode.EmailNotDeliveredOrVerified:
                    await HandleEmailNotDeliveredErrorAsync();
                    break;
                case ErrorCode.ClientHasDeprecatedFeatures:
                    ToastManager.Instance.ShowToastNotification(Resources.UnsupportedVersionWindow_MainText1, MessageBoxIconTypes.Error);
                    break;
                case ErrorCode.EmailBlocked:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ErrorMessage_EmailBlocked, chosenError: error);
                    break;
                default:
                    // The generic failure dialog is not shown when the result says two-factor
                    // setup is required. The error is still logged.
                    if (res?.Result?.RestrictionState != RestrictionState.MustSetupTwoFactor)
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.Login_LoginFailed, chosenError: error, allowCopyToClipboard: true);
                    await _log.LogErrorAsync("Unknown login error.", error);
                    break;
            }

            // Logging out after every error leaves the core without a half-finished session before
            // the next attempt.
            if (error.IsError())
            {
                App.Current?.Global?.Systray?.SetStatus(WindowTaskbarStates.LoggedOut);
                await _coreService.Core.LogoutAsync(Logout.Types.Mode.Logout).SafeAsync();
            }
        }

        // aka: UserspaceState.Types.State.VerificationNeeded
        private async Task HandleEmailNotDeliveredErrorAsync()
        {
            _notDeliveredToEmail = Email;
            await NavigateToVerificationAsync();
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.VerificationEmailUndeliveredErrorShown, new Dictionary<string, string> { {"platform", "windows" }, { "probablyHasSubscription", _isRegistrationInfoPrefilled.ToMetricsBool() }, { "email", Email } }, true);
            await this._dialogService.ShowDialogAsync<EmailNotDeliveredViewModel>(new EmailNotDeliveredViewModel.Parameters { Email = Email, IsPrefilled =_isRegistrationInfoPrefilled });
        }

        /// <summary>
        /// Builds the two-factor page parameters from the available options and the credentials,
        /// and navigates on the GUI thread at idle priority.
        /// </summary>
        private async Task NavigateToTwoFactorWindowAsync(string email, SecureString password, bool isRememberMe, LoginResult res)
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                var params_ = new TwoFactorModelInputParameters()
                {
                    AvaliableTwoFactorOptions = res.Result.TwoFactorOption?.ToList(),
                    Credentials = new RegisterCredentials { UserEmail = email, Password = password },
                    RememberMe = isRememberMe
                };
                IocExtensions.ClearInstance<TwoFactorAuthModel>(SimpleIoc.Default); // In the current UI design we never want to persist this VM...
                await _navigationService.ClearAsync(Pages.TwoFactorAuth); // Make 2FA step the first page
                await _navigationService.NavigateAsync(Pages.TwoFactorAuth, params_);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// When the state of the core changes this core is invoked. 
        /// We use it to figure out what to do when the state changes.
        /// </summary>
        /// <param name="core">is the usersopace's core object that triggers this event. This core is always Zenlavo.Core.Instance</param>
        /// <param name="user">contains the userspace which contains the information about the user.</param>
        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> user)
        {
            // Forwards the core event to the async handler without awaiting it.
            Core_UserspaceStateEventAsync(user).FireAndForgetQuietAsync();
        }

        private async Task Core_UserspaceStateEventAsync(ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> user)
        {
            // Repeated events with the same state are ignored, so each state's navigation runs
            // once per change.
            if (user.Proto.State == previousState)
                return;
            
            previousState = user.Proto.State;

            switch (user.Proto.State)
            {
                case UserspaceState.Types.State.VerificationNeeded:
                    await NavigateToVerificationAsync();
                    break;
                case UserspaceState.Types.State.Idle:
                    // Idle means logged in. The stored password is dropped, and on the GUI thread
                    // a verification page is marked verified and the window is activated.
                    _password = null;
                    IsLoggedIn = true;
                    await DispatcherExtensions.RunOnGuiAsync(async () =>
                    {
                        if (_navigationService.CurrentPageViewModel is VerificationViewModel navPage)
                        {
                            navPage.SetVerified();
                            App.Current.MainWindow.ShowAndActivate();
                        }

                        // With verification flagged, the Idle event does not navigate to the main
                        // page.
                        if (!_isVerificationNeeded)
                            await NavigateToMainAsync(false, IsLogin);
                    }, DispatcherPriority.ApplicationIdle);
                    break;
                default:
                    IsLoggedIn = false;
                    // Any state other than Idle or VerificationNeeded marks the user logged out,
                    // and only Waiting also clears the verification flag.
                    if (user.Proto.State == UserspaceState.Types.State.Waiting)
                        _isVerificationNeeded = false;
                    break;
            }
        }

        private async Task NavigateToVerificationAsync()
        {
            // The flag is set before the page check, so it holds even when the verification page
            // is already open.
            _isVerificationNeeded = true;
            if (_navigationService.CurrentPageKey == Pages.Verification)
                return;

            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // FromLogin tells the verification page whether this flow began as login or
                // registration.
                var navParams_ = new VerificationNavigationParameter { Email = Email, FromLogin = IsLogin };
                await _navigationService.NavigateAsync(Pages.Verification, navParams_);
            }
            , System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Maps a restriction state to a page, on the GUI thread at idle priority. Each branch
        /// skips navigation when its target page is already current.
        /// </summary>
        public async Task HandleNewRestrictionStateChangedAsync(RestrictionState restrictionState, string domainRecoveryAdminEmail)
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                switch (restrictionState)
                {
                    // For NoRestriction: if the core has an Idle userspace with an email, the app
                    // goes to the main page even without a state event. Otherwise it returns to
                    // login, unless already there.
                    case RestrictionState.NoRestriction:
                        // It shouldn't come here if we are already navigating to the main window.
                        if (_navigationService.CurrentPageKey != Pages.Main)
                        {
                            // This is a special case when no core events fire,
                            // but the user was able to login.
                            if (_coreService.Core.HasUserspace
                                && _coreService.Cache.UserspaceState != null
                                && !string.IsNullOrEmpty(_coreService.Cache.UserspaceState.Email)
                                && _coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Idle)
                            {
                                await NavigateToMainAsync(false, true);
                            }
                            else
                            {
                                if (_navigationService.CurrentPageKey != Pages.Login)
                                {
                                    await GoToLoginWindowAsync(true);
                                }
                            }
                        }
                        break;
                    case RestrictionState.BrokenDatabase:
                        // The restart arguments are passed to the client restart as they are.
                        App.Current.KillAndHardRestartClientNow("/restart /databasecorrupt");
                        break;
                    case RestrictionState.AdminMustSetupTwoFactor:
                        if (_navigationService.CurrentPageKey != Pages.MustSetupTwoFactor)
                        {
                            var param = new MustSetupTwoFactorModelInputParameters { SysadminEmail = domainRecoveryAdminEmail };
                            await _navigationService.NavigateAsync(Pages.MustSetupTwoFactor, param);
                        }
                        break;
                    // These three policy conflict states cause no navigation here.
                    case RestrictionState.PolicyConflictDeviceLimit:
                    case RestrictionState.PolicyConflictDeviceVersion:
                    case RestrictionState.PolicyConflictNewDevice:
                        break;
                    // PolicyConflictRemoved and any unlisted state open the admin policy conflict
                    // page. IsLoggedOut is true whenever the cached state is not Idle.
                    case RestrictionState.PolicyConflictRemoved:
                    default:
                        if (_navigationService.CurrentPageKey != Pages.AdminPolicyConflict)
                        {
                            var param = new AdminPolicyModelInputParameters
                            {
                                ConflictType = restrictionState,
                                Email = domainRecoveryAdminEmail,
                                IsLoggedOut = !(_coreService.Cache.UserspaceState.State == UserspaceState.Types.State.Idle)
                            };
                            await _navigationService.NavigateAsync(Pages.AdminPolicyConflict, param);
                        }
                        break;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Builds the main page parameters from the cached userspace state. It then clears
        /// navigation and opens Main followed by Tresors, so Tresors ends up on top. Any exception
        /// is logged and not rethrown.
        /// </summary>
        public async Task NavigateToMainAsync(bool isVerificationNeeded, bool isLogin)
        {
            try
            {
                if (isVerificationNeeded)
                {
                    // Wait 3-4 seconds
                    await Task.Delay(TimeSpan.FromSeconds(4));
                }

                // A first login is either a finished verification or an SSO registration, and the
                // SSO flag is reset right after it is read.
                var isFirstLogin = isVerificationNeeded || _isSsoRegistrationHappening;

                Zenlavo.AsyncApi.Messages.UserspaceState userspaceState = _coreService.Cache.UserspaceState;

                // The second argument is true only for a registration that is not an automatic
                // login. For example, RegisterAsync leaves IsLogin false and the autologin flag
                // false, so it is true.
                var parameters = userspaceState.CreateMainModelInputParameters(isFirstLogin, !isLogin && !_isAutoLoginHappening);

                _isSsoRegistrationHappening = false;

                // Root tresor creation runs in the background and is not awaited, so navigation
                // does not wait for it.
                Task.Run(async () =>
                {
                    await SimpleIoc.Default.GetInstance<ITresorService>().CreateRootTresorIfNeededAsync();

                }).FireAndForgetQuietAsync();

                await _navigationService.ClearAsync();


                await _navigationService.NavigateAsync(Pages.Main, parameters);
                await _navigationService.NavigateAsync(Pages.Tresors);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("NavigateToMainAsync", ex);
            }
        }

        public async Task NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage subpage)
        {
            // Only the Plans subpage logs the visit metric.
            if (subpage == GetAccountPortalUrl.Types.Subpage.Plans)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_VisitMyAccount, false);
            };

            try
            {
                var webUrlRes = await _coreService.Core.GetAccountPortalUrlAsync(subpage);
                // The portal URL opens in the browser with an app UTM source, and an empty URL is
                // ignored. Failures are only logged.
                if (!string.IsNullOrEmpty(webUrlRes.Result?.Url_))
                    webUrlRes.Result.Url_.NavigateToWebsite(UTMsource.App);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to get Account portal url", ex);
            }
        }

        public void Initialize()
        {
            _coreInitializer.InitializeCore();
        }

        /// <summary>
        /// 0/1 guard for GoToLoginWindowAsync. A call made while another is running returns at once
        /// instead of waiting, and the guard is reset in finally.
        /// </summary>
        private int goingToLogin;
        public async Task GoToLoginWindowAsync(bool shouldLogout, Logout.Types.Mode? logoutMode = null)
        {
            if (Interlocked.CompareExchange(ref goingToLogin, 1, 0) == 1)
                return;

            try
            {
                // Logout failures are swallowed so the navigation to login still happens.
                if (shouldLogout)
                {
                    try
                    {
                        await _coreService.Core.LogoutAsync(logoutMode ?? Logout.Types.Mode.Logout);
                    }
                    catch
                    {
                    }
                }
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    try
                    {
                        var loginParams = new LoginInputParameters();

                        // The email is prefilled only when a mode was given and it is not an SSO
                        // mode. For example, shouldLogout true with no mode logs out with Logout,
                        // but leaves the email empty.
                        if (logoutMode.HasValue)
                        {
                            if (logoutMode != Logout.Types.Mode.Sso && logoutMode != Logout.Types.Mode.SsoRegistration)
                            {
                                loginParams.ShouldFillEmail = true;
                            }
                        }
                        // The navigation history is cleared, so login becomes the only page.
                        await _navigationService.ClearAsync();
                        await _navigationService.NavigateAsync(Pages.Login, loginParams);
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("GoToLoginWindowAsync", ex);
                    }
                }, DispatcherPriority.ApplicationIdle);
            }
            finally
            {
                Interlocked.Exchange(ref goingToLogin, 0);
            }
        }

        /// <summary>
        /// Shows the network failure message for the source. Unless justGoToSettingsPage is set, it
        /// asks whether to open the proxy settings, and then applies the user's choice: manual,
        /// autodetect or none.
        /// </summary>
        public async Task HandleProxyErrorAsync(ProxyErrorSource pes, bool justGoToSettingsPage = false)
        {
            var dialogMessage = string.Empty;
            switch (pes)
            {
                case ProxyErrorSource.LoginProcess:
                    dialogMessage = Resources.SignIn_Failed_NetworkProxy;
                    break;
                case ProxyErrorSource.RegisterProcess:
                    dialogMessage = Resources.Registration_Failed_NetworkProxy;
                    break;
                default:
                    dialogMessage = "Proxy error";
                    break;
            }

            if (!justGoToSettingsPage)
            {
                var eventChoice = await MessageBoxShows.ShowSomeQuestionDialogAsync(dialogMessage, Resources.MessageBox_OpenProxy, Resources.MessageBox_OK, MessageBoxIconTypes.Warning);
                // Only an explicit false ends the flow. Any other result from the question
                // continues to the settings dialog.
                if (eventChoice == false)
                {
                    return;
                }
            }
            // Waits 250 ms so the question dialog can close before the settings dialog opens.
            if (!justGoToSettingsPage)
            {
                // Too average time delay to let dialog box be closed.
                await Task.Delay(250);
            }

            // The dialog starts from the saved proxy settings. Anything other than a confirmed
            // dialog leaves the settings unchanged.
            var previouslySetProxy = App.Current.Global.ProxyDetector.GetProxyFromSavedSettings();
            var proxySettingsParams = new ProxySettingsViewModelNavigationParameter { Settings = previouslySetProxy };
            var proxySettingsVm = SimpleIoc.Default.GetInstance<ProxySettingsViewModel>();
            var showDialogAsync = await _dialogService.ShowDialogAsync(proxySettingsVm, new DialogParameters(), proxySettingsParams);
            if (showDialogAsync != true)
            {
                return;
            }

            var installedProxy = new Timed.ProxySettingsData();
            if (proxySettingsVm.ManualProxySelected)
            {
                // A manual proxy is built from the dialog's host, port and type, and applied below
                // together with the dialog's credentials.
                installedProxy = new Timed.ProxySettingsData(proxySettingsVm.ProxyHost, proxySettingsVm.ProxyPort, proxySettingsVm.ProxyType, Timed.ProxySettingTypes.Manual, false, isAuthRequired: false, false);
            }
            else if (proxySettingsVm.AutodetectProxySelected)
            {
                installedProxy = new Timed.ProxySettingsData();
                // Autodetect clears the detector's settings before it looks for a proxy again.
                App.Current.Global.ProxyDetector.ResetSettingsToZero();
                await HandleAutodetectProxySelectedAsync();
            }
            else if (proxySettingsVm.NoProxySelected)
            {
               installedProxy = new Timed.ProxySettingsData();
               // "No proxy" resets the saved settings with register-issue handling switched on.
               await App.Current.Global.ResetSavedAndSetProxyAsync(shouldHandleRegisterIssue: true);
            }

            if (proxySettingsVm.ManualProxySelected)
            {
                await App.Current.Global.SetProxyAsync(installedProxy, proxySettingsVm.AuthenticationRequired, true, proxySettingsVm.ProxyUserName, proxySettingsVm.ProxyPassword);
            }
            else if (!proxySettingsVm.AutodetectProxySelected && !proxySettingsVm.NoProxySelected)
            {
                await App.Current.Global.ResetSavedAndSetProxyAsync();
            }
        }

        /// <summary>
        /// Exceptions are ignored, so failing to store the preference never blocks the login
        /// handling.
        /// </summary>
        private void SaveAutologin(bool isRememberMe = true)
        {
            try
            {
                App.Current.Global.GlobalSpecificData.AutologinEnabled = isRememberMe;
            }
            catch
            {
                // ignored
            }
        }

        private async Task HandleAutodetectProxySelectedAsync()
        {
            // No reachable proxy means the saved settings are reset. A password-protected proxy
            // asks for credentials, and any other proxy is applied without authentication.
            var detectedProxy = App.Current.Global.ProxyDetector.CheckProxyAccessibility();
            if (detectedProxy == null)
            {
                await App.Current.Global.ResetSavedAndSetProxyAsync();
                return;
            }
            if (detectedProxy.IsCustomPasswordProtected)
            {
                // The action is async, so awaiting the dispatcher operation waits only until the
                // action reaches its first await. The proxy is set later, once the auth dialog is
                // confirmed.
                await App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    var proxyAuthParams = new ProxyAuthViewModelNavigationParameter { Host = detectedProxy.ProxyHost, Port = detectedProxy.ProxyPort };
                    var proxyAuthVm = IocExtensions.GetNewInstance<ProxyAuthViewModel>(SimpleIoc.Default);
                    App.Current.MainWindow.ShowAndActivate();
                    
                    var showDialogAsync = await SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync(proxyAuthVm, new DialogParameters(), proxyAuthParams);
                    if (showDialogAsync == true)
                    {
                        await App.Current.Global.SetProxyAsync(detectedProxy,
                            isProxyAuthNeeded: true,
                            shouldHandleRegisterIssue: true,
                            customProxyAuthUserName: proxyAuthVm.Username,
                            customProxyAuthPassword: proxyAuthVm.Password);
                    }
                }));
            }
            else
            {
                await App.Current.Global.SetProxyAsync(detectedProxy, false, false, null, null);
            }
        }

        private async Task SuggestDeletionAsync()
        {
            if (await MessageBoxShows.ShowSomeQuestionDialogAsync(
                #region Parameters
                Resources.Register_AccountResetConfirmHeader,
                Resources.Register_AccountResetConfirmButton,
                Resources.MessageBox_Cancel,
                MessageBoxIconTypes.Error,
                Resources.Register_AccountResetConfirmDescription
                #endregion
            ))
            {
                try
                {
                    await _coreService.Core.SendUserRestartEmailAsync();
                    await Task.Delay(200);
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        #region Parameters
                        Resources.Register_AccountResetSuccessHeader,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.Warning,
                        ErrorCode.NoError,
                        false,
                        Resources.Register_AccountResetSuccessDescription
                        #endregion
                    );
                }
                catch
                {
                    await Task.Delay(200);
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Registration_DeleteAccount_FailedToSendMail);
                }
            }
        }

        /// <summary>
        /// Works only on the verification page. It logs out, clears the verification flag, goes
        /// back with the email field focused, and for registration lets the register page edit the
        /// email.
        /// </summary>
        public async Task EditEmailAsync()
        {
            if (_navigationService.CurrentPageKey != Pages.Verification)
                return;

            // Verification cancel button sends you back to the prefield email field
            try
            {
                // A failed logout is logged and rethrown, so the flag and the navigation stay
                // unchanged.
                await _coreService.Core.LogoutAsync(0);
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Logout failed", e);
                throw;
            }

            _isVerificationNeeded = false;
            await _navigationService.GoBackAsync(new FocusFieldNavigationParameter(FocusableField.Email, true));
            if (!IsLogin) (_navigationService.CurrentPageViewModel as RegisterViewModel)?.EditEmail();
        }

        private async Task<SetUserVariableResult> SetDidRegisterOnCurrentDeviceAsync()
        {
            var rr = await _coreService.Core.SetUserVariableAsync(UserDataValues.DidRegisterOnCurrentDevice, true);
            return rr;
        }

        /// <summary>
        /// Resends the verification email, and a send failure is only logged. If the core is still
        /// Waiting and the email and stored password are present, it logs in again, and every
        /// outcome goes through HandleLoginErrorAsync with no view model.
        /// </summary>
        public async Task ResendEmailAsync()
        {
            try
            {
                await CoreBase.SendVerificationEmailAsync(Email);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Resending verification email failed!", ex);
                return;
            }

            // All of these conditions must hold for the login retry. Otherwise the method ends
            // after the resend.
            if (_coreService.Cache.UserspaceState.State != UserspaceState.Types.State.Waiting || string.IsNullOrEmpty(Email) || _password == null || _password.Length <= 0)
                return;

            App.Current?.Global?.Systray?.SetStatus(WindowTaskbarStates.LoggingIn);

            LoginResult loginResult = null;
            ErrorCode error;
            try
            {
                loginResult = await _coreService.Core.LoginAsync(email: Email, password: _password.ToStringFromSecureString(), ssoRedirectUrl: null);

                error = ErrorCode.NoError;
            }
            catch (CoreException e) { error = e.Error.Code; await _log.LogErrorAsync("Resend + login failed", e); }
            catch (Exception e) { error = ErrorCode.ConnectionError; await _log.LogErrorAsync("Resend + login failed", e); }

            // On success the error code is NoError, so the error handler shows nothing and does
            // not log out.
            await HandleLoginErrorAsync(null, error, loginResult);
        }

        /// <summary>
        /// Removing the subscription keeps the SSO service from calling into this instance after it
        /// is disposed.
        /// </summary>
        public void Dispose()
        {
            _ssoService.RedirectReceivedEvent -= OnRedirectReceivedEvent;
        }
    }
}
