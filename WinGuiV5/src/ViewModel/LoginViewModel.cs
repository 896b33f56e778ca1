/*
 * Backs the sign-in screen with bindable email, error and busy state, and with commands the view
 * binds to. The view hands in focus and password-clearing callbacks through Action properties, and
 * this class calls them when it is navigated to. Each change to Email starts a background precheck
 * of the login type through the login service. The login command either asks for the login type,
 * passing a fresh cancellation source for single sign-on, or signs in with the typed password.
 * That source is shared by both single sign-on paths and the cancel command, so cancelling reaches
 * only the attempt started most recently.
 */
using System;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.DebugConsole;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class LoginViewModel : ViewModelBase
    {
        private readonly ILoginService _loginService;
        private readonly IDebugService _debugService;
        /// <summary>
        /// Replaced each time a single sign-on check or redirect starts; CancelSsoSignInCommand
        /// cancels whichever source is current, and does nothing while none has been created.
        /// </summary>
        private CancellationTokenSource _ssoLoginCts;

        private bool _isBusy;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                // Each setter here returns early on an equal value, so PropertyChanged is raised
                // only on real changes.
                if (_isBusy == value)
                    return;
                _isBusy = value;
                NotifyPropertyChanged(nameof(IsBusy));
            }
        }

        private bool _rememberMeOnThisComputer = true;

        public bool RememberMeOnThisComputer
        {
            get { return _rememberMeOnThisComputer; }
            set
            {
                if (_rememberMeOnThisComputer == value)
                    return;

                _rememberMeOnThisComputer = value;
                NotifyPropertyChanged(nameof(RememberMeOnThisComputer));
            }
        }

        private string _email;

        public string Email
        {
            get => _email;
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a new value and
                // starts another precheck.
                if (string.Equals(_email, value, StringComparison.Ordinal))
                    return;

                _email = value;
                // IsEmailFilled has no setter of its own, so its change is raised here, where its
                // source changes.
                NotifyPropertyChanged(nameof(IsEmailFilled));
                NotifyPropertyChanged(nameof(Email));
                // Not awaited, so the setter returns at once; every distinct value starts its own
                // precheck call, and several may be running at the same time.
                TaskUtilities.FireAndForgetBackgroundAsync(HandleEmailChangedAsync());
            }
        }

        /// <summary>
        /// False for null or empty; an email of only spaces still counts as filled.
        /// </summary>
        public bool IsEmailFilled => !string.IsNullOrEmpty(Email);

        private bool _isCheckingLoginType;

        public bool IsCheckingLoginType
        {
            get { return _isCheckingLoginType; }
            set
            {
                if (_isCheckingLoginType == value)
                    return;

                _isCheckingLoginType = value;
                NotifyPropertyChanged(nameof(IsCheckingLoginType));
            }
        }

        private bool _isWaitingForSsoAuthentication;

        public bool IsWaitingForSsoAuthentication
        {
            get => _isWaitingForSsoAuthentication;
            set
            {
                if (_isWaitingForSsoAuthentication == value)
                    return;

                _isWaitingForSsoAuthentication = value;
                NotifyPropertyChanged(nameof(IsWaitingForSsoAuthentication));
            }
        }

        private bool _canLoginWithPassword;

        public bool CanLoginWithPassword
        {
            get { return _canLoginWithPassword; }
            set
            {
                if (_canLoginWithPassword == value)
                    return;

                _canLoginWithPassword = value;
                NotifyPropertyChanged(nameof(CanLoginWithPassword));
            }
        }

        /// <summary>
        /// Starts as an empty array so bindings never see null, including at design time when the
        /// constructor skips loading profiles.
        /// </summary>
        private string[] _availableProfiles = [];

        public string[] AvailableProfiles
        {
            get => _availableProfiles;
            set
            {
                // Equals on arrays compares references, so a new array with the same items still
                // raises a notification.
                if (Equals(_availableProfiles, value))
                    return;
                _availableProfiles = value;
                NotifyPropertyChanged(nameof(AvailableProfiles));
            }
        }

        private bool _wrongEmailFormatError;

        public bool WrongEmailFormatError
        {
            get => _wrongEmailFormatError;
            set
            {
                if (_wrongEmailFormatError == value)
                    return;

                _wrongEmailFormatError = value;
                NotifyPropertyChanged(nameof(WrongEmailFormatError));
            }
        }

        private bool _wrongEmailOrPasswordError;

        public bool WrongEmailOrPasswordError
        {
            get => _wrongEmailOrPasswordError;
            set
            {
                if (_wrongEmailOrPasswordError == value)
                    return;

                _wrongEmailOrPasswordError = value;
                NotifyPropertyChanged(nameof(WrongEmailOrPasswordError));
            }
        }

        /// <summary>
        /// Assigned by the view; every call goes through ?.Invoke, so nothing happens while it is
        /// unset.
        /// </summary>
        private Action _focusToPassword;

        public Action FocusToPassword
        {
            get => _focusToPassword;
            set
            {
                if (Equals(_focusToPassword, value))
                    return;

                _focusToPassword = value;
                NotifyPropertyChanged(nameof(FocusToPassword));
            }
        }

        private Action _focusToEmail;

        public Action FocusToEmail
        {
            get => _focusToEmail;
            set
            {
                if (Equals(_focusToEmail, value))
                    return;

                _focusToEmail = value;
                NotifyPropertyChanged(nameof(FocusToEmail));
            }
        }

        private Action _clearPassword;

        public Action ClearPassword
        {
            get => _clearPassword;
            set
            {
                if (Equals(_clearPassword, value))
                    return;

                _clearPassword = value;
                NotifyPropertyChanged(nameof(ClearPassword));
            }
        }

        public ICommand LoginCommand { get; }
        public ICommand SignUpCommand { get; }
        public ICommand ForgotPasswordCommand { get; }
        public ICommand OpenDebugConsoleCommand { get; }
        public ICommand CancelSsoSignInCommand { get; }

        public override string AccessibilityName => Resources.Login_LoginButton;

        public LoginViewModel()
        {
            // Both services come from the default SimpleIoc container, so they must be registered
            // before this view model is built.
            _loginService = SimpleIoc.Default.GetInstance<ILoginService>();
            _debugService = SimpleIoc.Default.GetInstance<IDebugService>();

            if (!App.IsDesignTime)
            {
                AvailableProfiles = ContextEnvironment.GetAvailableProfileList();
            }

            ForgotPasswordCommand = new DelegateCommand(_ =>
            {
                CommonUtils.NavigateToWebsite("https://vault.example/r/forgot-password", UTMsource.App);
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.CannotSignIn, false);
            });
            LoginCommand = new AsyncDelegateCommand(
                async arg =>
                {
                    // Trimming goes through the Email setter; if the text had spaces at either
                    // end, this starts one more precheck.
                    Email = Email?.Trim();
                    // The command parameter must be the password textbox; with any other argument
                    // the command stops after trimming the email.
                    if (arg is not BorderedRegTextbox passwordTextbox)
                        return;

                    SecureString securePassword = passwordTextbox.GetPassword();
                    // With CanLoginWithPassword true but an empty password box, control falls to
                    // the login-type check instead of LoginAsync. The same happens when password
                    // login is not allowed, whatever was typed.
                    if (!CanLoginWithPassword || securePassword == null || securePassword.Length == 0)
                    {
                        // A new source for each check, so the cancel command targets this attempt
                        // and not an earlier one.
                        _ssoLoginCts = new CancellationTokenSource();
                        await _loginService.CheckLoginTypeAsync(Email, false, _ssoLoginCts);
                        return;
                    }
                    await _loginService.LoginAsync(Email, securePassword);
                });
            // Passes the current email on to the registration screen.
            SignUpCommand = new AsyncDelegateCommand(_ => App.Current.GoToRegisterScreenAsync(Email));
            OpenDebugConsoleCommand = new DelegateCommand(_ => _debugService.ShowDebugConsole());
            CancelSsoSignInCommand = new DelegateCommand(_ =>
            {
                _ssoLoginCts?.Cancel();
            });
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            if (parameter is LoginInputParameters { ShouldFillEmail: true } loginParameters)
            {
                // The email from the parameters wins when it is non-empty; otherwise the last
                // signed-in email is used. Either way the setter starts a precheck.
                Email = loginParameters.Email.IsNotNullOrEmpty() ? loginParameters.Email : App.Current.Global.GlobalSpecificData.LastLoggedInEmail;
                // Focus goes to the password box only when an email is present, including one from
                // the last sign-in; otherwise it goes to the email box.
                if (!string.IsNullOrWhiteSpace(Email))
                {
                    FocusToPassword?.Invoke();
                }
                else
                {
                    FocusToEmail?.Invoke();
                }
            }
            else
            {
                FocusToEmail?.Invoke();
            }

            // Runs on every navigation to this screen, whatever the parameter.
            ClearPassword?.Invoke();

            // The pattern matches only a LoginInputParameters whose SsoRedirectUrl is neither null
            // nor empty.
            if (parameter is LoginInputParameters { SsoRedirectUrl: not null and not "" } ssoRedirectUrlParam)
            {
                // IsBusy stays true until navigation away resets it; this method never clears it
                // itself.
                IsBusy = true;
                _ssoLoginCts = new CancellationTokenSource();
                // The quiet fire-and-forget helper is used, so the redirect runs without being
                // awaited here.
                TaskUtilities.FireAndForgetQuietAsync(_loginService.RedirectToSsoAuthenticationAsync(ssoRedirectUrlParam.SsoRedirectUrl, _ssoLoginCts));
            }

            return CompletedTask;
        }

        public override Task OnNavigatedFromAsync(object parameter)
        {
            // Leaving the screen clears any busy state left by a single sign-on redirect.
            IsBusy = false;
            return CompletedTask;
        }

        public async Task HandleEmailChangedAsync()
        {
            // Skips null or empty; an email of only spaces is still sent for a precheck.
            if (string.IsNullOrEmpty(Email))
                return;

            await _loginService.PrecheckLoginTypeAsync(Email);
        }

        /// <summary>
        /// Sets the backing field directly, so no precheck starts and only Email's change
        /// notification is raised, not IsEmailFilled's.
        /// </summary>
        public void SetEmailWithoutLoginTypeCheck(string email)
        {
            if (string.Equals(_email, email))
                return;
            _email = email;

            NotifyPropertyChanged(nameof(Email));
        }
    }
}
