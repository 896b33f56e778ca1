/*
 * Drives the email verification screen. OnNavigatedTo reads the email and the from-login flag from
 * the navigation parameter, resets the status flags and builds a one-second timer with a countdown
 * of five. SetVerified marks the state as verified and starts that timer. Each tick updates the
 * Next button label, and when the countdown runs out the view model navigates to the main view
 * itself, unless NextCommand has already done so. The remaining commands log usage metrics and
 * pass editing, resending and support requests to the login service or to helper utilities.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using SmartFormat;
using WinGuiV5.Controls;
using WinGuiV5.Model.Commands;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// State is exposed through notifying properties for binding. Both paths to the main view,
    /// NextCommand and the timer, share one guard flag.
    /// </summary>
    public class VerificationViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly ICoreService _coreService;
        private readonly ILoginService _loginService;

        /// <summary>
        /// The timer is null until OnNavigatedTo runs, so SetVerified must not be called before the
        /// first navigation to this view model.
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// Shared by NextCommand and the tick handler, so that whichever runs first is the only one
        /// that navigates to the main view.
        /// </summary>
        private bool didNavigateToMain;
        /// <summary>
        /// Seconds left on the countdown shown in the Next button label.
        /// </summary>
        private int _counter;

        private string _title;
        private string _registeredEmail;
        private string _verificationCode;
        private ICommand _back;
        private ICommand _resendVerificationEmail;
        private ICommand _openConfirmationEmailAssistant;
        private ICommand _enterVerificationManually;
        private ICommand _verifyCommand;
        private ICommand _contactSupportCommand;
        private string _nextButtonContent;
        private ICommand _nextCommand;
        private bool _manualVerification;
        private bool _wrongWerificationCode;
        private bool _manualVerificationInProgress;
        private bool _resendingVerificationEmail;
        private bool _verified;
        /// <summary>
        /// In every assignment shown, VerifiedAndRegistered and VerifiedAndNotRegistered are set to
        /// opposite values.
        /// </summary>
        private bool _verifiedAndRegistered;
        private bool _verifiedAndNotRegistered;
        private bool _isLogin;

        public string Title
        {
            get => _title;

            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                {
                    return;
                }

                _title = value;
                NotifyPropertyChanged(() => Title);
            }
        }

        public string RegisteredEmail
        {
            get => _registeredEmail;

            set
            {
                if (string.Equals(_registeredEmail, value, StringComparison.Ordinal))
                {
                    return;
                }

                _registeredEmail = value;
                // EmailDescriptionText embeds the email, so its binding must be refreshed too.
                NotifyPropertyChanged(() => EmailDescriptionText);
                NotifyPropertyChanged(() => RegisteredEmail);
            }
        }

        public string VerificationCode
        {
            get => _verificationCode;

            set
            {
                if (string.Equals(_verificationCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                _verificationCode = value;
                NotifyPropertyChanged(() => VerificationCode);
            }
        }

        public ICommand Back
        {
            get => _back;

            set
            {
                if (Equals(_back, value))
                {
                    return;
                }

                _back = value;
                NotifyPropertyChanged(() => Back);
            }
        }

        public ICommand ResendVerificationEmail
        {
            get => _resendVerificationEmail;

            set
            {
                if (Equals(_resendVerificationEmail, value))
                {
                    return;
                }

                _resendVerificationEmail = value;
                NotifyPropertyChanged(() => ResendVerificationEmail);
            }
        }

        public ICommand OpenConfirmationEmailAssistant
        {
            get => _openConfirmationEmailAssistant;

            set
            {
                if (Equals(_openConfirmationEmailAssistant, value))
                {
                    return;
                }

                _openConfirmationEmailAssistant = value;
                NotifyPropertyChanged(() => OpenConfirmationEmailAssistant);
            }
        }

        public ICommand EnterVerificationManually
        {
            get => _enterVerificationManually;

            set
            {
                if (Equals(_enterVerificationManually, value))
                {
                    return;
                }

                _enterVerificationManually = value;
                NotifyPropertyChanged(() => EnterVerificationManually);
            }
        }

        public ICommand VerifyCommand
        {
            get => _verifyCommand;

            set
            {
                if (Equals(_verifyCommand, value))
                {
                    return;
                }

                _verifyCommand = value;
                NotifyPropertyChanged(() => VerifyCommand);
            }
        }

        public ICommand ContactSupportCommand
        {
            get => _contactSupportCommand;

            set
            {
                if (Equals(_contactSupportCommand, value))
                {
                    return;
                }

                _contactSupportCommand = value;
                NotifyPropertyChanged(() => ContactSupportCommand);
            }
        }

        public string NextButtonContent
        {
            get => _nextButtonContent;

            set
            {
                if (string.Equals(_nextButtonContent, value, StringComparison.Ordinal))
                {
                    return;
                }

                _nextButtonContent = value;
                NotifyPropertyChanged(() => NextButtonContent);
            }
        }

        public ICommand NextCommand
        {
            get => _nextCommand;

            set
            {
                if (Equals(_nextCommand, value))
                {
                    return;
                }

                _nextCommand = value;
                NotifyPropertyChanged(() => NextCommand);
            }
        }

        public bool ManualVerification
        {
            get => _manualVerification;

            set
            {
                if (_manualVerification == value)
                {
                    return;
                }

                _manualVerification = value;
                // Verify button visibility depends on both ManualVerification and
                // ManualVerificationInProgress, so each of their setters refreshes it.
                NotifyPropertyChanged(() => ManualVerificationVerifyButtonVisibility);
                NotifyPropertyChanged(() => ManualVerification);
            }
        }

        public bool WrongWerificationCode
        {
            get => _wrongWerificationCode;

            set
            {
                if (_wrongWerificationCode == value)
                {
                    return;
                }

                _wrongWerificationCode = value;
                NotifyPropertyChanged(() => WrongWerificationCode);
            }
        }

        public bool ManualVerificationInProgress
        {
            get => _manualVerificationInProgress;

            set
            {
                if (_manualVerificationInProgress == value)
                {
                    return;
                }

                _manualVerificationInProgress = value;
                NotifyPropertyChanged(() => ManualVerificationVerifyButtonVisibility);
                NotifyPropertyChanged(() => ManualVerificationInProgress);
            }
        }

        public bool ResendingVerificationEmail
        {
            get => _resendingVerificationEmail;

            set
            {
                if (_resendingVerificationEmail == value)
                {
                    return;
                }

                _resendingVerificationEmail = value;
                NotifyPropertyChanged(() => ResendingVerificationEmail);
            }
        }

        public bool Verified
        {
            get => _verified;

            set
            {
                if (_verified == value)
                {
                    return;
                }

                _verified = value;
                NotifyPropertyChanged(() => Verified);
            }
        }
        public bool VerifiedAndRegistered
        {
            get => _verifiedAndRegistered;

            set
            {
                if (_verifiedAndRegistered == value)
                {
                    return;
                }

                _verifiedAndRegistered = value;
                NotifyPropertyChanged(() => VerifiedAndRegistered);
            }
        }

        public bool VerifiedAndNotRegistered
        {
            get => _verifiedAndNotRegistered;

            set
            {
                if (_verifiedAndNotRegistered == value)
                {
                    return;
                }

                _verifiedAndNotRegistered = value;
                NotifyPropertyChanged(() => VerifiedAndNotRegistered);
            }
        }

        public bool IsLogin
        {
            get => _isLogin;

            set
            {
                if (_isLogin == value)
                {
                    return;
                }

                _isLogin = value;
                NotifyPropertyChanged(() => IsLogin);
            }
        }

        /// <summary>
        /// For example, manual mode on with no request running gives true; as soon as a request is
        /// in progress it becomes false.
        /// </summary>
        public bool ManualVerificationVerifyButtonVisibility => ManualVerification && !ManualVerificationInProgress;

        /// <summary>
        /// The placeholder in the localized template is first wrapped in bold, then SmartFormat
        /// substitutes RegisteredEmail into it.
        /// </summary>
        public string EmailDescriptionText => ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.Verification_EmailDescription).FormatSmart(RegisteredEmail);

        public VerificationViewModel(INavigationService navigationService, ICoreService coreService, ILoginService loginService)
        {
            _navigationService = navigationService;
            _coreService = coreService;
            _loginService = loginService;

            // The commands are created once per instance and reused on every later navigation.
            InitCommands();
        }

        public override void OnNavigatedTo(object parameter)
        {
            // Any other parameter type leaves RegisteredEmail and IsLogin as they were set on an
            // earlier visit.
            if (parameter is VerificationNavigationParameter navigationParameter)
            {
                RegisteredEmail = navigationParameter.Email;
                IsLogin = navigationParameter.FromLogin;

                if (!string.IsNullOrEmpty(navigationParameter.Email))
                {
                    // This runs only for a non-empty email; the profile check and any deletion
                    // happen inside CommonUtils.
                    CommonUtils.CheckProfileAndDeleteIfNeeded(navigationParameter.Email);
                }
            }

            // The visible status flags are reset on each visit, so a verification from an earlier
            // visit does not show. The screen starts in the not-registered state.
            Title = "Zenlavo";
            VerificationCode = "";
            ManualVerification = false;
            WrongWerificationCode = false;
            ManualVerificationInProgress = false;
            ResendingVerificationEmail = false;
            Verified = false;
            VerifiedAndRegistered = false;
            VerifiedAndNotRegistered = true;

            // Each visit builds a fresh timer but does not start it; SetVerified starts it. The
            // label starts as the Next text followed by 5 in parentheses.
            _counter = 5;
            _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
            _timer.Tick += _timer_Tick;
            NextButtonContent = $"{Resources.MessageBox_Next} ({_counter})";
        }

        public void SetVerified()
        {
            UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerificationSuccessfull, true);

            Verified = true;
            VerifiedAndRegistered = true;
            VerifiedAndNotRegistered = false;
            // Starts the automatic countdown to the main view; _timer_Tick describes its timing.
            _timer.Start();
        }

        private void InitCommands()
        {
            Back = new AsyncDelegateCommand(async a =>
                {
                    // Outside login, the user must confirm a warning dialog before the email is
                    // edited, and declining leaves the screen as it is. During login, the dialog
                    // and its metric are skipped and the edit proceeds directly.
                    if (!_loginService.IsLogin)
                    {
                        if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(
                            string.Format(Properties.Resources.MessageBox_EditEmailTitle, RegisteredEmail),
                            Properties.Resources.MessageBox_EditEmail,
                            Properties.Resources.MessageBox_Cancel,
                            MessageBoxIconTypes.Warning,
                            Properties.Resources.MessageBox_EditEmailDescription))
                        {
                            return;
                        }

                        UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenEditEmailButton, true);
                    }

                    await _loginService.EditEmailAsync();
                }
                );


            ContactSupportCommand = new DelegateCommand(a =>
            {
                UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenSupportButton, true);
                // Passes the support address, a localized subject, an empty body, a flag and a
                // contact web page to the mail helper.
                CommonUtils.MailtoEmailAddress("support@vault.example", Resources.Verification_ContactSupportEmailSubject, "", true, "https://vault.example/contact");
            }
            );


            // This command only writes an error entry to the application logger.
            EnterVerificationManually = new AsyncDelegateCommand(async a => await App.Current.Logger.LogErrorAsync("EnterVerificationManually should not happen!"));


            // Verifying from this screen only shows an operation-not-supported error dialog with
            // an unspecified error code.
            VerifyCommand = new AsyncDelegateCommand(async a => await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Error_OperationNotSupported, Resources.MessageBox_OK, MessageBoxIconTypes.Error, Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unspecified));


            ResendVerificationEmail = new AsyncDelegateCommand(async a =>
                {
                    UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_VerifScreenResendEmailButton, true);
                    // The resend is awaited inside the command, so ResendingVerificationEmail
                    // stays true until the login service call finishes.
                    await ResendVerificationAsync();
                }
                );


            // The registered email is Base64-encoded and appended as the id query value of the
            // assistant page.
            OpenConfirmationEmailAssistant = new DelegateCommand(a => CommonUtils.ProcessStart("https://vault.example/account/confirmation-assistant?id=" + CommonUtils.Base64Encode(RegisteredEmail)));


            NextCommand = new AsyncDelegateCommand(async _ =>
            {
                // Nothing happens until SetVerified has set the verified flags.
                if (!Verified && !VerifiedAndRegistered)
                {
                    return;
                }

                // Stopping the timer first keeps the countdown from starting a second navigation.
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                }

                // The flag is set before the await, so a tick that arrives while navigation is
                // still running returns early.
                didNavigateToMain = true;
                await _loginService.NavigateToMainAsync(isVerificationNeeded: true, isLogin: IsLogin);
            }
            );
        }

        /// <summary>
        /// Trace with _counter at 5: ticks one to five show 5, 4, 3, 2 and 1 and count down to 0.
        /// The sixth tick, about six seconds after SetVerified, stops the timer and navigates.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            // NextCommand has already navigated, so the countdown has nothing left to do.
            if (didNavigateToMain)
            {
                return;
            }

            if (_counter < 1)
            {
                _timer.Stop();
                didNavigateToMain = true;
                // The flags are switched back to the not-registered state before leaving the
                // screen.
                VerifiedAndRegistered = false;
                VerifiedAndNotRegistered = true;
                // Tick handlers are synchronous, so the navigation task is started without being
                // awaited.
                TaskUtilities.FireAndForgetQuietAsync(_loginService.NavigateToMainAsync(isVerificationNeeded: true, isLogin: IsLogin));
            }
            else
            {
                // The label shows the current value before it is decremented, so the first tick
                // repeats the 5 already set by OnNavigatedTo.
                NextButtonContent = $"{Resources.MessageBox_Next} ({_counter})";
                _counter--;
            }
        }

        private async Task ResendVerificationAsync()
        {
            // The flag is true for the duration of the resend request, so the view can show that a
            // resend is under way.
            ResendingVerificationEmail = true;
            await _loginService.ResendEmailAsync();
            ResendingVerificationEmail = false;
        }
    }
}
