/*
 * Drives the email-and-password sign-in screen. The constructor builds the view model and wires
 * its login, sign-up and debug-console commands, and Initialize clears the remember-me choice when
 * autologin is off. The login command trims the email and passes it, with the password box
 * contents, to Login. Login checks for empty input, validates the email through the core, then
 * calls the core login while briefly subscribed to userspace state events, so a verification
 * screen or the main window can appear mid-login. The resulting error code then picks the
 * follow-up: two-factor window, main window, toast, proxy handling or a dialog.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Supplies the base model with the login view model and a LoginWindow bound to it; screen
    /// switching and the verification view model come from the base class.
    /// </summary>
    class LoginModel : LoginBaseModel
    {
        internal LoginViewModel LoginVM { get; }
        internal override ViewModelBase ConcreteViewModel => this.LoginVM;
        /// <summary>
        /// Each read of this property creates a new window, and every such window shares the same
        /// LoginVM as its DataContext.
        /// </summary>
        internal override UserControl ConcreteWindow => new LoginWindow() { DataContext = this.LoginVM };

        public override void Dispose()
        {
        }

        public LoginModel()
        {
            this.LoginVM = new LoginViewModel();
            // A null profile array compares unequal to zero through the null-conditional, so
            // pre-first-login mode is set only when the array exists but is empty and no last
            // logged-in email is stored.
            if (this.LoginVM.AvailableProfiles?.Length == 0 && string.IsNullOrEmpty(App.Current.Global.GlobalSpecificData.LastLoggedInEmail))
            {
                // No previous login, let's create a "first login registration"
                App.Current.Global.IsPreFirstLogin = true;
            }

            // The command argument is the password textbox control rather than a string, so the
            // password is read from its PasswordBox at execution time instead of being held in the
            // view model.
            this.LoginVM.LoginCommand = new AsyncDelegateCommand(async arg =>
            {
                var passwordControl = arg as BorderedRegTextbox;
                if (passwordControl == null)
                {
                    App.Current.Logger.LogError("Couldn't get password...");
                    return;
                }

                // The trimmed value is written back to the view model, so surrounding spaces
                // disappear from the visible field as well as from the value sent to Login.
                this.LoginVM.Email = this.LoginVM.Email?.Trim();

                this.LoginVM.IsBusy = true;
                await this.Login(this.LoginVM.Email, passwordControl.PasswordBox.Password);
                this.LoginVM.IsBusy = false;
            });

            this.LoginVM.SignUpCommand = new DelegateCommand(a =>
            {
                App.Current.ShowRegistrationWindow(this.LoginVM.Email);
            });

            this.LoginVM.OpenDebugConsoleCommand = new DelegateCommand(arg =>
            {
                App.Current.OpenDebugConsole();
            });
        }

        /// <summary>
        /// Errors while reading the stored settings are swallowed, leaving RememberMeOnThisComputer
        /// at whatever value the view model already had.
        /// </summary>
        public override void Initialize(IModelInputParameters parameters)
        {
            try
            {
                if (!App.Current.Global.GlobalSpecificData.AutologinEnabled)
                {
                    this.LoginVM.RememberMeOnThisComputer = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Checks run in order: empty email, empty password, then core email validation. Each
        /// failure sets the matching error flag, shows a toast and returns before any login call is
        /// made.
        /// </summary>
        private async Task Login(string email, string password)
        {

            if (string.IsNullOrEmpty(email))
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                this.LoginVM.WrongEmailFormatError = true;
                return;
            }

            if (string.IsNullOrEmpty(password))
            {
                this.LoginVM.WrongEmailOrPasswordError = true;
                ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_WrongEmailOrPassword, MessageBoxIconTypes.Error);
                return;
            }

            this.LoginVM.IsBusy = true;
            try
            {
                var valRes = await CoreBase.ValidateEmailAsync(email);
                // The email counts as malformed both when the core reports it invalid and when the
                // call throws a CoreException, so either path ends in the same early return below.
                this.LoginVM.WrongEmailFormatError = !valRes.Result.IsValid_;
                if (this.LoginVM.WrongEmailFormatError)
                {
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                }
            }
            catch (CoreException)
            {
                ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_WrongEmailFormat, MessageBoxIconTypes.Error);
                this.LoginVM.WrongEmailFormatError = true;
            }
            if (this.LoginVM.WrongEmailFormatError)
            {
                this.LoginVM.IsBusy = false;
                return;
            }

            bool isVerificationNeeded = false;


            // Note: this is a workaround. It shouldn't be used this way.
            //       It is introduced because of a very unique behavior in the AC implementation.
            //       In login, AC doesn't wait until the phase2 is finished, so there are no way to know about
            //       what user state login() finished...
            var core = ((CoreBase)(ZenlavoModelBase.TheCore));
            // The handler captures the local isVerificationNeeded, so an unverified-email event
            // raised during LoginAsync sets it before the awaited result is examined. A
            // verified-email event instead shows and activates the main window on the GUI
            // dispatcher at idle priority.
            CoreEventDelegate<UserspaceState> d = (c, user) =>
            {
                switch (user.Proto.State)
                {
                    case UserspaceState.Types.State.StateEmailUnverified:

                        this.SwitchScreen(LoginBaseModel.LoginBaseScreen.VerifyScreen, new LoginBaseModelInputParameters { Email = user.Proto.Email, IsLogin = true });
                        isVerificationNeeded = true;
                        break;

                    case UserspaceState.Types.State.StateEmailVerified:
                        this.RunOnGui(() =>
                        {
                            App.Current.MainWindow.ShowWindow();
                            App.Current.MainWindow.Activate();

                            this.VerificationVM.Verified = true;
                            this.VerificationVM.VerifiedAndRegistered = true;
                        }, DispatcherPriority.ApplicationIdle);

                        break;

                    default:
                        break;
                }
            };
            // Subscribed just before LoginAsync and removed in the finally block, so state events
            // are handled only while this login call is in flight.
            core.UserspaceStateEvent += d;

            LoginResult res = null;
            Error.Types.ErrorCode ec;
            try
            {

                res = await core.LoginAsync(email, password, false, null,
                    TwoFactorOption.Types.Type.Unknown,
                    null, this.LoginVM.RememberMeOnThisComputer);
                // Any restriction state other than unknown ends the method here after handing off
                // to HandleNewRestrictionStateChanged, and the error-code switch is skipped. The
                // finally block still unsubscribes and clears IsBusy.
                if (res.Result.RestrictionState != UserspaceState.Types.RestrictionState.RestrictionStateUnknown)
                {
                    // Restrictions can block logins, so handle this state change.
                    HandleNewRestrictionStateChanged(res.Result.RestrictionState, email, "");
                    return;
                }
                // A result without an error object counts as success.
                ec = res.Error?.Code ?? Error.Types.ErrorCode.Ok;
            }
            catch (CoreException cex)
            {
                ec = cex.Error.Code;
            }
            catch (Exception)
            {
                // Any other exception maps to Fatal, which falls into the default branch of the
                // switch below.
                ec = Error.Types.ErrorCode.Fatal;
            }
            finally
            {
                core.UserspaceStateEvent -= d;
                this.LoginVM.IsBusy = false;
            }
            switch (ec)
            {
                case Error.Types.ErrorCode.Ok:
                    // The remember-me choice is saved only after a successful login.
                    this.saveAutologin(this.LoginVM.RememberMeOnThisComputer);

                    // When the server offers two-factor options, the password goes on as a
                    // SecureString to the two-factor window, and the method returns without
                    // opening the main window.
                    if (res?.Result?.TwoFactorOption?.Count > 0)
                    {
                        WindowsSwitcher.Switch<TwoFactorAuthWindow, TwoFactorAuthModel>(
                            new ModelCreator<TwoFactorAuthWindow, TwoFactorAuthModel>().CreateModelWindow(new TwoFactorModelInputParameters
                            {
                                AvaliableTwoFactorOptions = res.Result.TwoFactorOption?.ToList(),
                                Credentials = new RegisterCredentials
                                {
                                    UserEmail = this.LoginVM.Email,
                                    Password = password.ToSecureString()
                                },
                                ChangePasswordMode = false,
                                RememberMe = this.LoginVM.RememberMeOnThisComputer
                            }));
                        return;
                    }

                    if (isVerificationNeeded)
                    {
                        await this.FinishAsync();
                    }

                    // If verification happened during login, FinishAsync is awaited first and 4000
                    // is passed as the second argument; otherwise 0 is passed.
                    this.GoToMainWindow(isVerificationNeeded, isVerificationNeeded ? 4000 : 0);
                    break;
                case Error.Types.ErrorCode.InvalidUserOrPassword:
                    this.LoginVM.WrongEmailOrPasswordError = true;
                    App.Current.Logger.LogError("Wrong email or password!");
                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_WrongEmailOrPassword,
                        MessageBoxIconTypes.Error);
                    break;
                case Error.Types.ErrorCode.ProxyAuthRequired:
                    await ZenlavoModelBase.HandleProxyError(ZenlavoModelBase.ProxyErrorSource.LoginProcess);
                    break;
                case Error.Types.ErrorCode.DeviceLimitReached:
                    App.Current.Logger.LogError("Device limit hit!");
                    var linkToAccount = await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.Login_DeviceLimitHit,
                            Properties.Resources.MessageBox_VisitAccount,
                            Properties.Resources.MessageBox_Cancel,
                            MessageBoxIconTypes.Warning);
                    if (linkToAccount)
                    {
                        await this.NavigateToAccountPortal(GetAccountPortalUrl.Types.Subpage.Profile);
                    }
                    break;

                case Error.Types.ErrorCode.UserDisabled:
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Login_LoginDisabled);
                    break;
                case Error.Types.ErrorCode.PolicyError:
                    await App.Current.Logger.LogError("policy error while logging in!", ec);
                    break;
                case Error.Types.ErrorCode.PasswordChangeRequired:
                    break;
                default:
                    // After a caught exception res is null, so the null-conditional yields null,
                    // which is unequal to RestrictionStateOk and the dialog is shown. For example,
                    // an unexpected exception mapped to Fatal always shows it.
                    if (res?.Result?.RestrictionState != UserspaceState.Types.RestrictionState.RestrictionStateOk)
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Login_LoginFailed,
                            Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                    App.Current.Logger.LogError("Unknown login error.", ec);
                    break;
            }

        }

        #region Functions


        /// <summary>
        /// Exceptions from the settings store are swallowed, so a failed save leaves the previous
        /// autologin value in place.
        /// </summary>
        private void saveAutologin(bool isRememberMe)
        {
            try
            {
                App.Current.Global.GlobalSpecificData.AutologinEnabled = isRememberMe;
            }
            catch
            {
            }
        }


        #endregion


    }
}
