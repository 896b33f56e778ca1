/*
 * Runs the two-factor verification screen for one of two flows: finishing a login, or opening an
 * elevated session so a new password can be set. The constructor wires the view-model commands to
 * private handlers. Initialize must run before any command fires, because it copies the mode,
 * credentials, offered options and new password that every handler reads. Picking a channel asks
 * the core to send a code, except for the authenticator. Submitting the code either logs in or
 * starts an elevated session and changes the password, and core error codes are mapped to dialogs,
 * some of which end with a logout and a return to the login window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Error = Garrimex.Asyncapi.Messages.Error;
using WinGuiV5.Properties;
using System.Diagnostics;
using System.Security;

namespace WinGuiV5.Model
{
    class TwoFactorAuthModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        public RegisterCredentials Credentials { get; set; }

        public TwoFactorAuthViewModel TwoFactorAuthVM { get; set; }

        /// <summary>
        /// Chooses which handler VerifyTheCodeCommand calls; only Initialize sets it, so it stays
        /// false until then.
        /// </summary>
        public bool ChangePasswordMode { get; protected set; }

        public List<TwoFactorOption> AvaliableTwoFactorOptions { get; set; }

        public TwoFactorAuthModel()
        {
            TwoFactorAuthVM = new TwoFactorAuthViewModel();

            ChangePasswordMode = false;

            // The typed code is turned into a SecureString and sent with the channel the view
            // model currently holds in VerificationMode, so the mode set by a VerifyVia command
            // decides how the core checks it.
            TwoFactorAuthVM.VerifyTheCodeCommand = new AsyncDelegateCommand(async a =>
            {
                if (ChangePasswordMode)
                {
                    await changePasswordWithTwoFactor(TwoFactorAuthVM.VerificationMode, TwoFactorAuthVM.TwoFactorVerificationCode.ToSecureString());
                }
                else
                {
                    await loginWithTwoFactor(TwoFactorAuthVM.VerificationMode, TwoFactorAuthVM.TwoFactorVerificationCode.ToSecureString());
                }
            });

            // The command parameter becomes the option Id sent to the core; a parameter that is
            // not a string does nothing, not even a mode switch.
            TwoFactorAuthVM.VerifyViaEmailCommand = new AsyncDelegateCommand(async mail =>
            {
                if (mail is string)
                {
                    TwoFactorAuthVM.SetMode(TwoFactorOption.Types.Type.Email);
                    await selectVerificationMode(TwoFactorOption.Types.Type.Email, (mail as string).ToSecureString());
                }
            });

            // Only the view mode changes here, because selectVerificationMode returns early for
            // Authenticator without contacting the core.
            TwoFactorAuthVM.VerifyViaAuthenticatorCommand = new DelegateCommand(async a =>
            {
                TwoFactorAuthVM.SetMode(TwoFactorOption.Types.Type.Authenticator);
                await selectVerificationMode(TwoFactorOption.Types.Type.Authenticator, new SecureString());
            });


            TwoFactorAuthVM.VerifyViaSmsCommand = new AsyncDelegateCommand(async phone =>
            {
                if (phone is string)
                {
                    TwoFactorAuthVM.SetMode(TwoFactorOption.Types.Type.Sms);
                    await selectVerificationMode(TwoFactorOption.Types.Type.Sms, (phone as string).ToSecureString());
                }
            });

            TwoFactorAuthVM.VerifyViaVoiceCommand = new AsyncDelegateCommand(async phone =>
            {
                if (phone is string)
                {
                    TwoFactorAuthVM.SetMode(TwoFactorOption.Types.Type.Voice);
                    await selectVerificationMode(TwoFactorOption.Types.Type.Voice, (phone as string).ToSecureString());
                }
            });

            // No identifier is supplied for this type, so the code request carries only the option
            // type.
            TwoFactorAuthVM.VerifyViaOneTimePasswordCommand = new AsyncDelegateCommand(async code =>
            {
                    TwoFactorAuthVM.SetMode(TwoFactorOption.Types.Type.OneTimePassword);
                    await selectVerificationMode(TwoFactorOption.Types.Type.OneTimePassword, new SecureString());
            });

            // Going back also logs the core session out and prefills the login form with the
            // stored email.
            TwoFactorAuthVM.BackToLoginCommand = new DelegateCommand(a =>
            {
                goToLoginWindow(Credentials.UserEmail);
            });

            // Reapplies the channel chosen earlier, returning the view to its code entry state.
            TwoFactorAuthVM.BackToVerificationCommand = new DelegateCommand(a =>
            {
                TwoFactorAuthVM.SetMode(TwoFactorAuthVM.VerificationMode);
            });
        }

        /// <summary>
        /// Expects a TwoFactorModelInputParameters; the values copied here are the state that every
        /// command handler reads afterwards.
        /// </summary>
        public void Initialize(IModelInputParameters parameters)
        {
            var p = parameters as TwoFactorModelInputParameters;

            ChangePasswordMode = p.ChangePasswordMode;
            AvaliableTwoFactorOptions = p.AvaliableTwoFactorOptions;
            Credentials = p.Credentials;
            NewPassword = p.NewPassword;

            TwoFactorAuthVM.Initialize();

            // Assigned after the view model's own Initialize; loginWithTwoFactor later passes this
            // flag to the core login call.
            TwoFactorAuthVM.RememberMeOnThisComputer = p.RememberMe;

            // The first option in the list becomes the default; for example [Email, Sms] sets both
            // AvailableEmail and AvailableSms but Default = Email, so the order of the list
            // decides which channel opens first.
            var first = true;
            foreach (var option in AvaliableTwoFactorOptions)
            {
                switch (option.Type)
                {
                    case TwoFactorOption.Types.Type.Sms:
                        TwoFactorAuthVM.AvailableSms = true;
                        if (first)
                            TwoFactorAuthVM.Default = TwoFactorOption.Types.Type.Sms;
                        // Sms and Voice ids are added through MaybeAddIdentifier and Email ids
                        // through MaybeAddMail; Authenticator and OneTimePassword add no
                        // identifier.
                        TwoFactorAuthVM.MaybeAddIdentifier(option.Id.ToSecureString());
                        break;
                    case TwoFactorOption.Types.Type.Voice:
                        TwoFactorAuthVM.AvailableVoice = true;
                        if (first)
                            TwoFactorAuthVM.Default = TwoFactorOption.Types.Type.Voice;
                        TwoFactorAuthVM.MaybeAddIdentifier(option.Id.ToSecureString());
                        break;
                    case TwoFactorOption.Types.Type.Email:
                        TwoFactorAuthVM.AvailableEmail = true;
                        if (first)
                            TwoFactorAuthVM.Default = TwoFactorOption.Types.Type.Email;
                        TwoFactorAuthVM.MaybeAddMail(option.Id.ToSecureString());
                        break;
                    case TwoFactorOption.Types.Type.Authenticator:
                        TwoFactorAuthVM.AvailableAuthenticator = true;
                        if (first)
                            TwoFactorAuthVM.Default = TwoFactorOption.Types.Type.Authenticator;
                        break;
                    case TwoFactorOption.Types.Type.OneTimePassword:
                        TwoFactorAuthVM.AvailableOneTimePassword = true;
                        if (first)
                            TwoFactorAuthVM.Default = TwoFactorOption.Types.Type.OneTimePassword;
                        break;
                    default:
                        // An unknown type aborts Initialize before OpenDefault runs.
                        throw new ArgumentOutOfRangeException("Type", "This two factor option type is unknown!");
                }
                first = false;
            }
            // With an empty option list no Default is assigned in this loop, so OpenDefault uses
            // whatever value the view model already holds.
            TwoFactorAuthVM.OpenDefault();
        }

        /// <summary>
        /// Read only by changePasswordWithElevatedSession once the elevated session has been
        /// granted.
        /// </summary>
        public SecureString NewPassword {get; set;}

        public void Dispose()
        {
        }

        /// <summary>
        /// An empty code is rejected with the general failure dialog before the core is contacted.
        /// Otherwise the stored email and password plus the code open an elevated session, and only
        /// on success is the password changed.
        /// </summary>
        private async Task changePasswordWithTwoFactor(TwoFactorOption.Types.Type type, SecureString code)
        {
            if (code.Length == 0)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedGeneral, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                return;
            }

            StartElevatedSessionResult resultElevatedSession = null;
            Error.Types.ErrorCode result;
            try
            {
                TwoFactorAuthVM.Verifying = true;
                resultElevatedSession =
                    await
                        TheCore.StartElevatedSessionAsync(Credentials.UserEmail, Credentials.Password.ToStringFromSecureString(),
                            null, type, code.ToStringFromSecureString());
                // A result with no Error counts as success.
                result = resultElevatedSession.Error?.Code ?? Error.Types.ErrorCode.None;
                if (result == Error.Types.ErrorCode.None)
                {
                    // Verifying is cleared before the password change starts, which shows its own
                    // ChangingPassword flag instead.
                    TwoFactorAuthVM.Verifying = false;
                    await changePasswordWithElevatedSession();
                }
                else
                {
                    TwoFactorAuthVM.Verifying = false;
                }
            }
            catch (CoreException coreEx)
            {
                TwoFactorAuthVM.Verifying = false;
                // A CoreException without an Error maps to None_core_exception_occured, which no
                // case below handles.
                result = coreEx.Error?.Code ?? Error.Types.ErrorCode.None_core_exception_occured;
            }

            // Only these three codes show a dialog; success and any other code end silently.
            // FailedGeneral keeps the user on the screen to retry, while the other two log out and
            // return to login.
            switch (result)
            {
                case Error.Types.ErrorCode.TooManyFailedAuthenticationAttempts:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_TooManyFailedAttempts, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    await goToLoginWindow(Credentials.UserEmail);
                    break;
                case Error.Types.ErrorCode.FailedGeneral:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedGeneral, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    break;
                case Error.Types.ErrorCode.SessionTimeout:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedBecauseOfSessionTimeout, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    await goToLoginWindow(Credentials.UserEmail);
                    break;
            }
        }


        /// <summary>
        /// Logs in with the stored credentials, the chosen channel, the code and the remember-me
        /// flag. An empty code is rejected before any call to the core.
        /// </summary>
        private async Task loginWithTwoFactor(TwoFactorOption.Types.Type type, SecureString code)
        {
            if (code.Length == 0)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedGeneral, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                return;
            }
            Error.Types.ErrorCode result;
            try
            {
                TwoFactorAuthVM.LoggingIn = true;
                var res = await
                    TheCore.LoginAsync(Credentials.UserEmail, Credentials.Password.ToStringFromSecureString(), false,
                        null, type, code.ToStringFromSecureString(), TwoFactorAuthVM.RememberMeOnThisComputer);
                result = res.Error?.Code ?? Error.Types.ErrorCode.None;
            }
            catch (CoreException coreEx)
            {
                result = coreEx.Error?.Code ?? Error.Types.ErrorCode.None_core_exception_occured;
            }
            finally
            {
                // Clearing LoggingIn in finally resets the busy flag even when the call throws
                // something other than CoreException.
                TwoFactorAuthVM.LoggingIn = false;
            }
            switch (result)
            {
                case Error.Types.ErrorCode.None:
                    // Success is the only path from here to the main window.
                    GoToMainWindow(false, 0);
                    break;
                case Error.Types.ErrorCode.ProfileDeviceLimitReached:
                    // Whatever the answer to the question, the user is sent back to login; a yes
                    // first opens the management page of the account portal.
                    if (await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.TwoFactor_LoginFailedAfterTwoFactorBecauseOfDeviceLimit, Resources.MessageBox_VisitAccount, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning, "", false, false))
                    {
                        await NavigateToAccountPortal(GetAccountPortalUrl.Types.Subpage.Management);
                    }
                    await goToLoginWindow(Credentials.UserEmail);
                    await App.Current.Logger.LogError("Device limit hit!", result);
                    break;
                case Error.Types.ErrorCode.FailedGeneral:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedGeneral, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    break;
                case Error.Types.ErrorCode.TooManyFailedAuthenticationAttempts:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_TooManyFailedAttempts, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    await goToLoginWindow(Credentials.UserEmail);
                    break;
                case Error.Types.ErrorCode.SessionTimeout:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedBecauseOfSessionTimeout, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
                    await goToLoginWindow(Credentials.UserEmail);
                    break;
                // Any unlisted code, including None_core_exception_occured from a CoreException
                // without an error, shows the generic dialog, is logged and returns to login.
                default:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                    await App.Current.Logger.LogError("Login failed after 2-factor!", result);
                    await goToLoginWindow(Credentials.UserEmail);
                    break;
            }
        }

        /// <summary>
        /// Sends NewPassword through the elevated session. The callback clears ChangingPassword and
        /// Verifying and opens the main window. The returned code then picks a success or failure
        /// dialog, and both are queued with RunOnGui.
        /// </summary>
        private async Task changePasswordWithElevatedSession()
        {
            TwoFactorAuthVM.ChangingPassword = true;
            Error.Types.ErrorCode result = await ChangePasswordWithElevatedSession(NewPassword,
            success =>
            {
                TwoFactorAuthVM.ChangingPassword = false;
                GoToMainWindow(false, 0);
                TwoFactorAuthVM.Verifying = false;
            });

            if (result != Error.Types.ErrorCode.None)
            {
                await
                    App.Current.Logger.LogError("Failed to change password! Core error: " + result);
                RunOnGui(async () =>
                {
                    await
                        MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor_FailedToChangePasswordAfter2FA,
                            Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                });
            }
            else
            {
                RunOnGui(async () =>
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.ChangePassword_Successful, Resources.MessageBox_OK, MessageBoxIconTypes.Success, false);
                });
            }

        }

        /// <summary>
        /// Asks the core to send a code over the chosen channel to the given id. A session timeout
        /// queues a return to login and still reports true; any other error shows a dialog and
        /// reports false.
        /// </summary>
        private async Task<bool> selectVerificationMode(TwoFactorOption.Types.Type type, SecureString id)
        {
            if (type == TwoFactorOption.Types.Type.Authenticator) // We don't want to send an authentication code request in this case.
            {
                return true;
            }
            Error.Types.ErrorCode result;

            try
            {
                result =
                    (await
                        TheCore.RequestTwoFactorCodeAsync(new RequestTwoFactorCode()
                        {
                            Option = new TwoFactorOption()
                            {
                                Type = type,
                                Id = id.ToStringFromSecureString()
                            }
                        })).Error?.Code ?? Error.Types.ErrorCode.None;
            }
            catch (CoreException coreEx)
            {
                // Same mapping as in the other handlers: a missing Error becomes
                // None_core_exception_occured, which takes the failure branch below.
                result = coreEx.Error != null
                    ? coreEx.Error.Code
                    : Error.Types.ErrorCode.None_core_exception_occured;
            }

            if (result == Error.Types.ErrorCode.SessionTimeout)
            {
                RunOnGui(() => goToLoginWindow(Credentials.UserEmail));
                return true;
            }

            // A failed request shows an error dialog and returns false.
            if (result != Error.Types.ErrorCode.None)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.TwoFactor, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Errors from the logout are swallowed so that the window switch still happens, for
        /// example when no session is active.
        /// </summary>
        private async Task goToLoginWindow(string fillEmail)
        {
            // Just in case the user goes back to login from verification screen we log out the user.
            try
            {
                await TheCore.LogoutAsync();
            }
            catch { }

            // window switch
            var m = new ModelCreator<LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters());
            // A fresh LoginModel is built each time; the email is filled in only when one is
            // known.
            if (!string.IsNullOrEmpty(fillEmail))
                m.Model.LoginVM.Email = fillEmail;
            WindowsSwitcher.Switch<LoginWindow, LoginModel>(m);
        }


        /// <summary>
        /// Always returns the single view model created in the constructor.
        /// </summary>
        public object GetViewModel()
        {
            return TwoFactorAuthVM;
        }
    }
}
