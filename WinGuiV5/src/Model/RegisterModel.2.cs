/*
 * Drives the registration screen. The constructor builds RegisterViewModel and wires its commands,
 * and Initialize copies the email and name hints onto it. The sign-up command reads the password,
 * stores Credentials and calls Register. Register registers and then logs in through the core,
 * reacting to user-state updates by switching to the verification screen or marking verification
 * complete. Core errors become a message plus a screen switch. On success it enables auto-login,
 * initializes the user and queues the switch to the main window on the GUI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Security.AccessControl;
using System.Text;
using System.Threading.Tasks;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using System.Windows;
using System.Windows.Threading;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;
using Error = Garrimex.Asyncapi.Messages.Error;


namespace WinGuiV5.Model
{
    /// <summary>
    /// Email and password pair kept on the model while a sign-up runs; the password stays a
    /// SecureString here.
    /// </summary>
    public class RegisterCredentials
    {
        public string UserEmail { get; set; }
        public SecureString Password { get; set; }
    }
    class RegisterModel : LoginBaseModel, ICreatableModel
    {
        public RegisterCredentials Credentials { get; set; }
        public RegisterViewModel RegisterVM { get; }
        internal override ViewModelBase ConcreteViewModel => RegisterVM;
        /// <summary>
        /// A new RegisterWindow is created on each read, always bound to the same RegisterVM
        /// instance.
        /// </summary>
        internal override System.Windows.Controls.UserControl ConcreteWindow
            => new Windows.RegisterWindow
                {
                    DataContext = RegisterVM,
                };

        public override void Dispose()
        {
        }


        /// <summary>
        /// All commands are assigned here, so they exist before any window bound to RegisterVM can
        /// invoke them.
        /// </summary>
        public RegisterModel()
        {
            this.RegisterVM = new RegisterViewModel();

            #region Delegates
            // Records the login-button metric as true and opens a fresh login window, as the
            // EmailAlreadyRegistered path does with false.
            RegisterVM.Back = new DelegateCommand(a =>
            {
                Utilities.UserSessionLogger.Instance.LogMetric(Utilities.TRGUIMetricsType.TR_GUI_METRICS_RegScreen_LoginButton, true);
                var lmw = new ModelCreator<Windows.LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters());
                Windows.WindowsSwitcher.Switch(lmw);
                // The typed email is carried over only when the login screen has none of its own,
                // so an email the login model already holds is kept.
                if (string.IsNullOrEmpty(lmw.Model.LoginVM.Email) && !string.IsNullOrEmpty(this.RegisterVM.Email))
                {
                    lmw.Model.LoginVM.Email = this.RegisterVM.Email;
                }
            });

            RegisterVM.PasswordPolicyCommand = new DelegateCommand(a =>
            {
                Utilities.CommonUtils.NavigateToWebsite("https://vault.example/faq/lost-password?3-register");
            });

            // The confirmation dialog is awaited in place. Any exception from sending or showing
            // it instead queues the failure dialog on the GUI dispatcher at ApplicationIdle.
            RegisterVM.DeleteAccountCommand = new AsyncDelegateCommand(async a =>
            {
                try
                {
                    await ZenlavoModelBase.TheCore.SendDeletionEmailAsync();

                    await Utilities.MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Resources.Registration_DeleteAccount_ConformMessage,
                        Resources.MessageBox_OK,
                        MessageBoxIconTypes.None,
                        false,
                        ""
                    );
                }
                catch
                {
                    RunOnGui(() =>
                        {
                            Utilities.MessageBoxShows.ShowUnknownErrorDialog(
                                Resources.Registration_DeleteAccount_FailedToSendMail,
                                Resources.MessageBox_OK,
                                MessageBoxIconTypes.Error,
                                false,
                                ""
                            );
                        }, DispatcherPriority.ApplicationIdle
                    );
                }
            });

            // The command parameter is the password box itself, from which the SecureString is
            // read.
            RegisterVM.SignUp = new AsyncDelegateCommand(async passwordbox =>
            {
                await App.Current.Logger.Log("SignUp command handling...");
                SecureString password;
                try
                {
                    await App.Current.Logger.Log("Getting password from box...");
                    password = Utilities.ContextEnvironment.GetPasswordFromPasswordBox(passwordbox);
                }
                catch (ArgumentNullException e)
                {
                    await App.Current.Logger.LogCritical("Unable to get password from passwordBox!", e);
                    // Without a readable password box the command logs and stops before any core
                    // call.
                    return;
                }

                // An empty password is rejected with a message before Register or the core is
                // reached.
                if (password.Length == 0)
                {
                    await Utilities.MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Registration_PasswordFieldIsEmpty,
                        Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                    return;
                }

                await App.Current.Logger.Log("Calling Register...");
                // Credentials is set before Register starts, so it is populated while registration
                // and login run.
                this.Credentials = new RegisterCredentials
                {
                    Password = password,
                    UserEmail = RegisterVM.Email,
                };
                await Register(password);
                await App.Current.Logger.Log("Signup command handled");
            });

            // Only string parameters are stored; any other parameter type is ignored.
            RegisterVM.SaveFilledData = new DelegateCommand( info =>
            {
                if (info is string)
                {
                    App.Current.Global.GlobalSpecificData.RegSavedInfos = info as string;
                }
            });

            RegisterVM.SelectedLanguageChanged = new AsyncDelegateCommand(async newLanguageCode =>
            {
                var code = newLanguageCode as string;
                // A null or empty language code is ignored.
                if (string.IsNullOrEmpty(code))
                {
                    return;
                }

                try
                {
                    await CoreBase.SetLanguageAsync(code);
                }
                catch (Zenlavo.AsyncCore.ManagedWrapper.CoreException e)
                {
                    // Only CoreException is caught and logged; any other exception from
                    // SetLanguageAsync propagates out of the command.
                    await App.Current.Logger.LogError("SetLanguageAsync error", e);
                }
            });
            #endregion
        }

        /// <summary>
        /// Expects RegisterModelInputParameters; the cast uses as, and each hint is copied to the
        /// view model as is.
        /// </summary>
        public override void Initialize(IModelInputParameters parameters)
        {
            RegisterModelInputParameters p = parameters as RegisterModelInputParameters;

            this.RegisterVM.Email = p.EmailHint;
            this.RegisterVM.FirstName = p.FirstNameHint;
            this.RegisterVM.LastName = p.LastNameHint;
        }

        /// <summary>
        /// Registers the account, then logs in with the same email and password, then initializes
        /// the user session and opens the main window. Every error path returns early, before
        /// auto-login or initialization.
        /// </summary>
        async Task Register(SecureString password)
        {
            // Captured by the state handler and read later inside the queued GUI callback. A
            // Verification update received at any point before that callback runs turns on
            // onboarding.
            bool isVerificationNeeded = false;

            // process progress updates
            CoreEventDelegate<UserspaceState> userStateUpdatedHandler = (core, user) =>
            {
                // Only Verification and Activated are acted on; other states pass through
                // unchanged. Verification calls SwitchScreen directly from the handler, while
                // Activated queues its work through RunOnGui.
                switch (user.Proto.State)
                {
                    case UserspaceState.Types.State.Verification:
                        {
                            SwitchScreen(LoginBaseScreen.VerifyScreen,
                                new LoginBaseModelInputParameters
                                {
                                    Email = user.Proto.Email,
                                    IsLogin = false,
                                });

                            isVerificationNeeded = true;
                            break;
                        }

                    case UserspaceState.Types.State.Activated:
                        {
                            RunOnGui(new Action(() =>
                            {
                                Global.UserCompletedVerification();

                                VerificationVM.Verified = true;
                                VerificationVM.VerifiedAndRegistered = true;
                            }), DispatcherPriority.ApplicationIdle);

                            break;
                        }
                }
            };

            // The plain-text password is built once and reused for RegisterAsync, LoginAsync and
            // refilling the registration screen on error.
            string sPass = this.SecureStringConverter(password);

            // Declared outside the try so the success path after the catch can use them.
            // emailForVerification stays null unless a verification cookie is found.
            LoginResult result = default(LoginResult);
            string emailForVerification = null;
            string profileName = null;
            try
            {
                await CoreBase.RegisterAsync(RegisterVM.Email, sPass,
                    userStateUpdatedHandler,
                    Utilities.ZenlavoAppInfo.DeviceId,
                    Utilities.ZenlavoAppInfo.DeviceName,
                    "",
                    RegisterVM.FirstName,
                    RegisterVM.LastName);

                string cookieJSON = TheCore.GetLastResponseCookieHeaderValue(CoreConstants.ZenlavoVerificationAccessCookie);
                if (cookieJSON != null)
                {
                    emailForVerification = LastResponseCookieHelper.GetEmailFromCookieJSON(cookieJSON);
                }

                VerificationVM.Email = RegisterVM.Email;
                // Login reuses the same state handler, so a Verification or Activated update
                // during login triggers the same reactions as during registration. Two-factor type
                // and input come from twoFactorAuthModel.
                result = await CoreBase.LoginAsync(RegisterVM.Email, sPass, userStateUpdatedHandler,
                    null, // exporters
                    Utilities.ZenlavoAppInfo.DeviceId, Utilities.ZenlavoAppInfo.DeviceName, "",
                    RegisterVM.FirstName, RegisterVM.LastName,
                    twoFactorAuthModel.GetTwoFactorType(), twoFactorAuthModel.GetTwoFactorUserInput());

                profileName = result.Login.ProfileName;
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogError("RegisterAsync error", e);

                // A weak password sends the user back to the registration screen with the password
                // kept, then shows the weak-password message; both run queued on the GUI
                // dispatcher.
                if (e.ErrorProto.ErrorCode == Error.Types.ErrorCode.WeakPassword)
                {
                    RunOnGui(new Action(() =>
                    {
                        SwitchScreen(LoginBaseScreen.RegistrationScreen,
                            new LoginBaseModelInputParameters
                            {
                                Email = "very strong password needed",
                                Password = sPass,
                            });
                        Utilities.MessageBoxShows.ShowUnknownErrorDialog(Resources.Registration_PasswordIsTooWeak,
                            Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                    }), DispatcherPriority.ApplicationIdle);
                    return;
                }

                // For these two codes the server message is checked for a RegisterAsync URI; if it
                // does not match, or has no s entry, control falls through to the checks below.
                if (e.ErrorProto.ErrorCode == Error.Types.ErrorCode.Unspecified || e.ErrorProto.ErrorCode == Error.Types.ErrorCode.LogicalError)
                {
                    // Text that is not a valid absolute URI is not parsed further here.
                    Uri serverErrorMessage;
                    if (Uri.TryCreate(e.ErrorProto.SrvMessage, UriKind.Absolute, out serverErrorMessage) && serverErrorMessage.Segments.Length > 2 && serverErrorMessage.Segments[1] == "Userspace" && serverErrorMessage.Segments[2] == "RegisterAsync")
                    {
                        // The arguments come from the URI query. Their s entry names a resource
                        // string, which is then formatted with the same arguments to build the
                        // message shown to the user.
                        var args = Smart.Parse(serverErrorMessage.Query).GetVariable<Dictionary<string, object>>("Variable");
                        object s;
                        if (args.TryGetValue("s", out s))
                        {
                            var response = Smart.Format(Resources.ResourceManager.GetString((string)s), args);
                            RunOnGui(new Action(() =>
                            {
                                SwitchScreen(LoginBaseScreen.RegistrationScreen,
                                    new LoginBaseModelInputParameters
                                    {
                                        Email = "server error",
                                        Password = sPass,
                                    });
                                Utilities.MessageBoxShows.ShowUnknownErrorDialog(response,
                                    Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                            }), DispatcherPriority.ApplicationIdle);
                            

                            return;
                        }
                    }
                }

                // An already-registered email shows a message, records the login-button metric as
                // false and moves to a fresh login window, carrying over the typed email when the
                // login screen has none.
                if (e.ErrorProto.ErrorCode == Error.Types.ErrorCode.EmailAlreadyRegistered)
                {
                    RunOnGui(new Action(() =>
                    {
                        Utilities.MessageBoxShows.ShowUnknownErrorDialog(
                            Resources.Registration_EmailAlreadyExists, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false, "");
                        Utilities.UserSessionLogger.Instance.LogMetric(Utilities.TRGUIMetricsType.TR_GUI_METRICS_RegScreen_LoginButton, false);
                        var lmw = new ModelCreator<Windows.LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters());
                        Windows.WindowsSwitcher.Switch(lmw);
                        if (string.IsNullOrEmpty(lmw.Model.LoginVM.Email) && !string.IsNullOrEmpty(this.RegisterVM.Email))
                        {
                            lmw.Model.LoginVM.Email = this.RegisterVM.Email;
                        }
                    }), DispatcherPriority.ApplicationIdle);

                    return;
                }
                else
                {
                    // For any other core error the failure is handled and the method returns
                    // without saving auto-login or initializing the user.
                    await ZenlavoModelBase.HandleCoreExceptionAsync("RegisterAsync", e);
                    return;
                }
            }

            // Reached only when both RegisterAsync and LoginAsync succeeded.
            saveAutologin();

            Global.LastAcceptedEmail = RegisterVM.Email;
            Global.SoSpecificUserInitInfo(new SpecificUserInitInfo(emailForVerification != null ? emailForVerification : this.RegisterVM.Email, profileName, minifiedEmail: ZenlavoModelBase.MinifyEmail(this.RegisterVM.Email), result: result));
            // Logger capture switches to user mode only after the user init info has been set.
            App.Current.Logger.CapturedMode = CaptureMode.User;
                
            // Model initialization and the tresor load are awaited in order, both before any GUI
            // work is queued.
            await new ZenlavoModelInitializer(RegisterVM.Email, CoreState).Initialize();
            await new TresorLoader(null, true).Load();

            await Task.Delay(333); // we should wait for initialization to complete

            // Inside this callback the systray gets the login info and subscription before the
            // main window is created. The new main window is shown before the current one is
            // closed.
            RunOnGui(new Action(() =>
            {
                mainModel.SystrayModel.SetUserDataLoginInfo(mainModel.LoginInfo);
                mainModel.SystrayModel.SetUserSubscription(myFilesModel.CoreState.UserspaceState.CurrentSubscriptionType);

                ReportScreenStarted();

                new ModelCreator<MainWindow, MainModel>().CreateModelWindow(new NewMainModelInputParameters(myFilesModel, sharedWFilesModel, mainModel)).Show();
                CloseMainWindow();
                App.Current.SetLastActivityTime();

                UpdateLatestVersion();

                // Verification mode and onboarding are used only when a Verification state update
                // was seen; LoginInfo may be null and is then skipped.
                if (isVerificationNeeded)
                {
                    if (mainModel.LoginInfo != null)
                    {
                        mainModel.LoginInfo.IsVerification = true;
                    }
                    myFilesModel.ShowOnboarding();
                }

                mainModel.AttachCollectionEvents();
            }), DispatcherPriority.ApplicationIdle);

            // Cleared once the GUI work is queued, not after it has run; the early returns above
            // do not reach this line.
            this.Credentials = null;
        }
        /// <summary>
        /// Any exception from setting the flag is swallowed, so registration continues without
        /// auto-login.
        /// </summary>
        void saveAutologin()
        {
            try
            {
                App.Current.Global.GlobalSpecificData.AutologinEnabled = true;
            }
            catch
            {
                ;
            }
        }
        public void Init()
        {
            // Password prevalidation starts on a new task that is not awaited, so Init returns at
            // once.
            new Task(App.Current.Global.Validator.PreValidatePassword).Start();
        }

        /// <summary>
        /// ResendingVerificationEmail stays true only while the send runs and is reset in finally
        /// even on failure. Errors are logged and not rethrown.
        /// </summary>
        private async Task VerifyResend()
        {
            VerificationVM.ResendingVerificationEmail = true;

            try
            {
                await ZenlavoModelBase.TheCore.SendVerificationEmailAsync();
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogError("Resending verification email failed!", e);
            }
            finally
            {
                VerificationVM.ResendingVerificationEmail = false;
            }
        }
    }
}
