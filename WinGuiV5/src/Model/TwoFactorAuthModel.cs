/*
 * Runs the two-factor verification screen for three flows: logging in, elevating a session, and
 * changing the password once elevated. Initialize must run before any command. It copies the
 * result handlers, offered options, credentials and new password from
 * TwoFactorModelInputParameters, marks each offered method on the view model and opens the first
 * one as the default. The verify command chooses the flow by which handler was supplied: elevation
 * first, then password change, otherwise login. Each flow sends the stored password and the typed
 * code to the core. Choosing email, SMS or voice asks the core to send a code. Most failures that
 * end the attempt go through GoToLoginWindowAsync, which closes dialogs, logs out and reopens
 * Login with the email filled in.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Threading.Tasks;

using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

using GalaSoft.MvvmLight.Ioc;

using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities;

using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.TwoFactorOption.Types;

using Type = Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type;

#nullable enable

namespace WinGuiV5.Model
{
    /// <summary>
    /// Two factor login model
    /// </summary>
    using ZenlavoModel;
    /// <summary>
    /// Credentials, options and handlers are assigned in Initialize, not in the constructor, so the
    /// commands wired below depend on Initialize having run first.
    /// </summary>
    internal class TwoFactorAuthModel : ZenlavoModelBase, ICreatableModel
    {
        #region fields

        /// <summary>
        /// Core service, which handles the Core and its events asynchronously.
        /// </summary>
        private readonly ICoreService _coreService;

        #endregion fields

        #region instance data

        /// <summary>
        /// Whether the model is initialized
        /// </summary>
        public bool IsInitialized
        {
            get;
            set;
        }

        /// <summary>
        /// Login credentials
        /// </summary>
        public RegisterCredentials Credentials
        {
            get; set;
        }

        /// <summary>
        /// Two factor login view model
        /// </summary>
        public TwoFactorAuthViewModel TwoFactorAuthVm
        {
            get; set;
        }

        /// <summary>
        /// Callback for when an elevate session task completes.
        /// </summary>
        public Action<StartElevatedSessionResultInner, Error?>? ElevateSessionResultHandler
        {
            // Set only by Initialize. When non-null it selects the elevation flow in the verify
            // command and receives the core's elevation result and error unchanged.
            get; protected set;
        }

        /// <summary>
        /// Callback for when a change password with two factor task completes.
        /// </summary>
        public Action<StartElevatedSessionResultInner, Error?>? ChangePasswordResultHandler
        {
            // Set only by Initialize. When non-null and no elevation handler is set, it selects
            // the password-change flow and is invoked once per verification attempt that passes
            // the empty-code check, on success or failure.
            get; protected set;
        }

        /// <summary>
        /// Gets or sets a list of options available to the user for two factor authentication.
        /// </summary>
        public List<TwoFactorOption> AvaliableTwoFactorOptions
        {
            // Order matters: Initialize makes the type of the first entry the view model's default
            // method.
            get; set;
        }

        /// <summary>
        /// New password entered by the user on the login form. Used when changing password.
        /// </summary>
        public SecureString? NewPassword
        {
            // Read only by the password-change flow, which converts it to a plain string for the
            // core.
            get; set;
        }

        #endregion instance data

        #region instantiators

        /// <summary>
        /// Initializes a new instance of the <see cref="TwoFactorAuthModel"/> class.
        /// </summary>
        public TwoFactorAuthModel()
        {
            // Get the core service from the IoC container
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();

            // Create two factor login view model
            TwoFactorAuthVm = new TwoFactorAuthViewModel();

            // Flow priority: an elevation handler wins over a password-change handler, and login
            // is the fallback when neither is set.
            TwoFactorAuthVm.VerifyTheCodeCommand = new AsyncDelegateCommand(async _ =>
            {
                if (ElevateSessionResultHandler is not null)
                {
                    // The typed code is converted to a SecureString on every attempt; each flow
                    // rejects an empty code itself before contacting the core.
                    await ElevateSessionWithTwoFactorAsync(TwoFactorAuthVm.VerificationMode, TwoFactorAuthVm.TwoFactorVerificationCode.ToSecureString())
                        .ConfigureAwait(false);
                }
                else if (ChangePasswordResultHandler is not null)
                {
                    await ChangePasswordWithTwoFactorAsync(TwoFactorAuthVm.VerificationMode, TwoFactorAuthVm.TwoFactorVerificationCode.ToSecureString())
                        .ConfigureAwait(false);
                }
                else
                {
                    await LoginWithTwoFactorAsync(TwoFactorAuthVm.VerificationMode, TwoFactorAuthVm.TwoFactorVerificationCode.ToSecureString())
                        .ConfigureAwait(false);
                }
            });

            // The email, SMS and voice commands take the destination identifier as the command
            // parameter and ignore non-string values. The mode is switched before the code
            // request, so the view shows the chosen method even if sending fails.
            TwoFactorAuthVm.VerifyViaEmailCommand = new AsyncDelegateCommand(async mail =>
            {
                if (mail is not string mailStr)
                {
                    return;
                }

                TwoFactorAuthVm.SetMode(Type.Email);
                await SelectVerificationModeAsync(Type.Email, mailStr.ToSecureString())
                    .ConfigureAwait(true);
            });

            TwoFactorAuthVm.VerifyViaAuthenticatorCommand = new AsyncDelegateCommand(async _ =>
            {
                TwoFactorAuthVm.SetMode(Type.Authenticator);
                // No code needs to be sent for an authenticator, so an empty identifier is passed
                // and SelectVerificationModeAsync returns true at once for this type.
                await SelectVerificationModeAsync(Type.Authenticator, new SecureString())
                    .ConfigureAwait(true);
            });

            TwoFactorAuthVm.VerifyViaSmsCommand = new AsyncDelegateCommand(async phone =>
            {
                if (phone is not string phoneStr)
                {
                    return;
                }

                TwoFactorAuthVm.SetMode(Type.Sms);
                await SelectVerificationModeAsync(Type.Sms, phoneStr.ToSecureString())
                    .ConfigureAwait(true);
            });

            TwoFactorAuthVm.VerifyViaVoiceCommand = new AsyncDelegateCommand(async phone =>
            {
                if (phone is not string phoneStr)
                {
                    return;
                }

                TwoFactorAuthVm.SetMode(Type.Voice);
                await SelectVerificationModeAsync(Type.Voice, phoneStr.ToSecureString())
                    .ConfigureAwait(true);
            });


            TwoFactorAuthVm.BackToLoginCommand = new AsyncDelegateCommand(async (_) =>
            {
                // Going back abandons the unfinished attempt: GoToLoginWindowAsync logs out of the
                // core and refills the email on the Login page.
                await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
            });

            TwoFactorAuthVm.BackToVerificationCommand = new DelegateCommand((a) =>
            {
                // Re-applies the mode already chosen, without contacting the core.
                TwoFactorAuthVm.SetMode(TwoFactorAuthVm.VerificationMode);
            });

            TwoFactorAuthVm.ResendCodeCommand = new AsyncDelegateCommand(async _ =>
            {
                try
                {
                    // Resending uses the view model's current mode and selected identifier, not
                    // the option list passed to Initialize.
                    var selectedTwoFactorOption = new TwoFactorOption
                    {
                        Type = TwoFactorAuthVm.VerificationMode,
                        Id = TwoFactorAuthVm.SelectedIdentifier
                    };

                    // The in-progress flag is cleared in finally, so it resets after both success
                    // and failure.
                    TwoFactorAuthVm.IsCodeSendingInProgress = true;

                    // Unlike SelectVerificationModeAsync, this goes through the core service, and
                    // any exception type is caught below, not only CoreException.
                    await _coreService.Core.RequestTwoFactorCodeAsync(selectedTwoFactorOption).ConfigureAwait(false);

                    ToastManager.Instance.ShowToastNotification(TwoFactorAuthVm.MessageSentToastText, MessageBoxIconTypes.Success);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync(
                        "failed to resend verification code", ex);

                    ToastManager.Instance.ShowToastNotification(Properties.Resources.Login_FatalError, MessageBoxIconTypes.Error);
                    // A failed resend ends the whole attempt: after the error toast the user is
                    // sent back to Login.
                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                }
                finally
                {
                    TwoFactorAuthVm.IsCodeSendingInProgress = false;
                }
            });
        }
        #endregion instantiators

        #region instance methods

        /// <summary>
        /// <see cref="ICreatableModel.Initialize(IModelInputParameters)"/>
        /// </summary>
        /// <param name="parameters"><see cref="TwoFactorModelInputParameters"/></param>
        public void Initialize(IModelInputParameters parameters)
        {
            // A null argument or any other parameter type fails the cast and throws
            // ArgumentException, leaving the model uninitialized.
            var param = parameters as TwoFactorModelInputParameters
                ?? throw new ArgumentException("Two factor model needs TwoFactorModelInputParameters", nameof(parameters));

            // Either handler may be null; which ones are set decides the flow the verify command
            // takes later.
            ChangePasswordResultHandler = param.ChangePasswordResultHandler;
            ElevateSessionResultHandler = param.ElevateSessionResultHandler;

            AvaliableTwoFactorOptions = param.AvaliableTwoFactorOptions;
            Credentials = param.Credentials;
            NewPassword = param.NewPassword;
            
            TwoFactorAuthVm.Initialize();

            TwoFactorAuthVm.RememberMeOnThisComputer = param.RememberMe;

            // first is true only for the first option, so only that option sets Default. For
            // example, options [Email, Sms] make email and SMS available, set Default to Email,
            // and add the mail address and the phone identifier.
            var first = true;
            foreach (var option in AvaliableTwoFactorOptions)
            {
                switch (option.Type)
                {
                case Type.Sms:
                    TwoFactorAuthVm.AvailableSms = true;
                    if (first)
                    {
                        TwoFactorAuthVm.Default = Type.Sms;
                    }

                    // SMS and voice identifiers go into the same identifier list, email addresses
                    // into a separate mail list, and authenticator options add none.
                    TwoFactorAuthVm.MaybeAddIdentifier(option.Id.ToSecureString());
                    break;
                case Type.Voice:
                    TwoFactorAuthVm.AvailableVoice = true;
                    if (first)
                    {
                        TwoFactorAuthVm.Default = Type.Voice;
                    }

                    TwoFactorAuthVm.MaybeAddIdentifier(option.Id.ToSecureString());
                    break;
                case Type.Email:
                    TwoFactorAuthVm.AvailableEmail = true;
                    if (first)
                    {
                        TwoFactorAuthVm.Default = Type.Email;
                    }

                    TwoFactorAuthVm.MaybeAddMail(option.Id.ToSecureString());
                    break;
                case Type.Authenticator:
                    TwoFactorAuthVm.AvailableAuthenticator = true;
                    if (first)
                    {
                        TwoFactorAuthVm.Default = Type.Authenticator;
                    }
                    break;
                default:
                    // An unknown type throws from inside the loop, so options handled earlier stay
                    // applied and OpenDefault is never reached.
                    throw new ArgumentOutOfRangeException(nameof(option.Type), "This two factor option type is unknown!");
                }

                // Cleared after the switch so that later options only mark availability and add
                // identifiers.
                first = false;
            }

            // Prepare login window for two factor login
            TwoFactorAuthVm.OpenDefault();
        }

        /// <summary>
        /// Gets the view model constructed into this set of model calss
        /// </summary>
        public object GetViewModel()
        {
            return TwoFactorAuthVm;
        }

        /// <summary>
        /// <see cref="IDisposable.Dispose"/>
        /// </summary>
        public void Dispose()
        {
            // Clears the SecureString contents and drops the email and password references. The
            // password object is the one passed in through the input parameters, so the caller's
            // instance is cleared as well. The null-conditional covers a model that was never
            // initialized.
            Credentials?.Let(a =>
            {
                a.Password.Clear();
                a.Password = null!;
                a.UserEmail = null!;
            });
            Credentials = null!;
        }

        private int goingBack = 0;

        /// <summary>
        /// Trys change password as if 2-factor elevation, using the provided <see cref="code"/>.
        /// </summary>
        /// <param name="type"><see cref="TwoFactorOption.Types.Type"/></param>
        /// <param name="code"><see cref="SecureString"/></param>
        /// <returns>task</returns>
        private async Task ChangePasswordWithTwoFactorAsync(Type type, SecureString code)
        {
            // An empty code shows a general failure dialog and returns without calling the core or
            // the handler.
            if (code.Length == 0)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                    Properties.Resources.TwoFactor_FailedGeneral,
                    Properties.Resources.MessageBox_OK
                ).ConfigureAwait(false);
                return;
            }

            TwoFactorAuthVm.Verifying = true;
            // Elevation uses the stored current password, not NewPassword, together with the
            // chosen method and code. Verifying brackets only this call.
            var (res, error) = await TheCore.StartElevatedSessionAsync(Credentials.Password.ToStringFromSecureString(), null, type, code.ToStringFromSecureString()).CallAsync().ConfigureAwait(false);
            TwoFactorAuthVm.Verifying = false;

            // On successful elevation the password change runs in the same flow. The handler then
            // gets the elevation result paired with the change's error, and the top dialog is
            // closed whatever the change returned.
            if (error.IsNotError())
            {
                TwoFactorAuthVm.ChangingPassword = true;
                error = await _coreService.Core.ChangePasswordAsync(NewPassword.ToStringFromSecureString()).CallAsync().ConfigureAwait(false);
                TwoFactorAuthVm.ChangingPassword = false;
                TwoFactorAuthVm.Verifying = false;
                ChangePasswordResultHandler?.Invoke(res, error);
                DialogService.CloseLastDialog(null);
            }
            else
            {
                // Only a wrong code keeps the user on this screen to retry; the other listed
                // errors return to Login. Unlisted codes show nothing here and go straight to the
                // handler.
                switch (error?.Code)
                {
                    case ErrorCode.AuthenticationFailed:
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            Properties.Resources.TwoFactor_FailedGeneral,
                            Properties.Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            error.Code,
                            true
                        ).ConfigureAwait(false);
                        break;
                    case ErrorCode.AccessDenied:
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            Properties.Resources.TwoFactor_TooManyFailedAttempts,
                            Properties.Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            error.Code,
                            true
                        ).ConfigureAwait(false);
                        await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                        break;
                    case ErrorCode.ElevatedSessionExpired:
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            Properties.Resources.TwoFactor_FailedBecauseOfSessionTimeout,
                            Properties.Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            error.Code,
                            true
                        ).ConfigureAwait(false);
                        await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                        break;
                    case ErrorCode.AccountTemporarilyBlockedToPreventSpam:
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            Properties.Resources.ErrorMessage_EmailBlocked,
                            Properties.Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error,
                            error.Code,
                            true
                        ).ConfigureAwait(false);
                        await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                        break;
                }

                // Runs after any dialog and navigation above, so the handler sees every failed
                // elevation last.
                ChangePasswordResultHandler?.Invoke(res, error);
            }
        }

        /// <summary>
        /// Trys to elevate the session, using the provided code.
        /// </summary>
        /// <param name="type"><see cref="TwoFactorOption.Types.Type"/></param>
        /// <param name="code"><see cref="SecureString"/></param>
        /// <returns>task</returns>
        private async Task ElevateSessionWithTwoFactorAsync(Type type, SecureString code)
        {
            if (code.Length == 0)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                    Properties.Resources.TwoFactor_FailedGeneral,
                    Properties.Resources.MessageBox_OK
                ).ConfigureAwait(false);
                return;
            }

            TwoFactorAuthVm.Verifying = true;
            // The elevation flow shows no dialogs of its own; the handler alone decides what the
            // result and error mean.
            var (res, error) = await TheCore.StartElevatedSessionAsync(Credentials.Password.ToStringFromSecureString(), null, type, code.ToStringFromSecureString()).CallAsync().ConfigureAwait(false);
            TwoFactorAuthVm.Verifying = false;

            ElevateSessionResultHandler?.Invoke(res, error);
        }

        /// <summary>
        /// Trys login, using all provided fields.
        /// </summary>
        /// <param name="type"><see cref="TwoFactorOption.Types.Type"/></param>
        /// <param name="code"><see cref="SecureString"/></param>
        /// <returns>task</returns>
        private async Task LoginWithTwoFactorAsync(Type type, SecureString code)
        {
            if (code.Length == 0)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                    Properties.Resources.TwoFactor_FailedGeneral,
                    Properties.Resources.MessageBox_OK
                ).ConfigureAwait(false);
                return;
            }

            // error comes from the result or from a thrown CoreException. A result without an
            // error becomes NoError, and an exception without one becomes Unknown.
            ErrorCode error;
            LoginResult r;
            try
            {
                TwoFactorAuthVm.LoggingIn = true;
                r = await TheCore.LoginAsync(
                    Login.Types.LoginType.Default, // Log in on a real account.
                    Credentials.UserEmail,
                    Credentials.Password.ToStringFromSecureString(),
                    twoFactorType: type,
                    twoFactorResponse: code.ToStringFromSecureString(),
                    rememberMe: TwoFactorAuthVm.RememberMeOnThisComputer
                ); // Resumes on the GUI thread: the result is shown there.
                error = r.Error?.Code ?? ErrorCode.NoError;
            }
            catch (CoreException ex)
            {
                error = ex.Error?.Code ?? ErrorCode.Unknown;
            }

            // Both flags are reset before any dialog is shown, so the busy state ends as soon as
            // the core answers.
            TwoFactorAuthVm.LoggingIn = false;
            TwoFactorAuthVm.ForceRefresh();

            switch (error)
            {
                case ErrorCode.NoError:
                    //login was successful
                    TwoFactorAuthVm.LoggedIn = true;
                    TwoFactorAuthVm.ForceRefresh();
                    break;
                case ErrorCode.AccountTemporarilyBlockedToPreventSpam:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Properties.Resources.ErrorMessage_EmailBlocked,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        error,
                        true
                    ).ConfigureAwait(false);
                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                    break;
                case ErrorCode.AccessDenied:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Properties.Resources.TwoFactor_TooManyFailedAttempts,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        error,
                        true
                    ).ConfigureAwait(false);
                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                    break;
                case ErrorCode.AuthenticationFailed:
                    // A wrong code only shows a toast and keeps the screen open, so the user can
                    // try another code.
                    ToastManager.Instance.ShowToastNotification(
                        Properties.Resources.TwoFactor_FailedGeneral,
                        MessageBoxIconTypes.Error
                    );
                    break;
                case ErrorCode.DeviceLimitReached:
                    // Notify user that limit of logged in devices was reached
                    // and ask for device removal or cancel
                    if (await MessageBoxShows.ShowSomeQuestionDialogAsync(
                            Properties.Resources.TwoFactor_LoginFailedAfterTwoFactorBecauseOfDeviceLimit,
                            Properties.Resources.MessageBox_VisitAccount,
                            Properties.Resources.MessageBox_Cancel,
                            icon: MessageBoxIconTypes.Warning
                        ).ConfigureAwait(false)
                    )
                    {
                        // Confirming opens the account portal on its mobile devices page; either
                        // answer then returns to Login.
                        await SimpleIoc.Default.GetInstance<ILoginService>().NavigateToAccountPortalAsync(
                            GetAccountPortalUrl.Types.Subpage.MobileDevices
                        ).ConfigureAwait(false);
                    }

                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);

                    // The error is logged after navigation, so logging does not delay the return
                    // to Login.
                    await App.Current.Logger.LogErrorAsync(
                        "Device limit hit!", error
                    ).ConfigureAwait(false);
                    break;
                case ErrorCode.ElevatedSessionExpired:
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Properties.Resources.TwoFactor_FailedBecauseOfSessionTimeout,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        error,
                        true
                    ).ConfigureAwait(false);
                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                    break;
                default:
                    //some other error occured
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Properties.Resources.TwoFactor,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error,
                        error,
                        true
                    ).ConfigureAwait(false);

                    await App.Current.Logger.LogErrorAsync(
                        "Login failed after 2-factor!", error
                    ).ConfigureAwait(false);

                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                    break;
            }
        }

        /// <summary>
        /// Selects the verification mode.
        /// Tells the CORE our verification preferences.
        /// </summary>
        private async Task<bool> SelectVerificationModeAsync(Type type, SecureString id)
        {
            // Authenticator codes are generated locally, so nothing is requested and the call
            // counts as successful.
            if (type == Type.Authenticator)
            {
                return true;
            }

            ErrorCode error;
            try
            {
                var response = await TheCore.RequestTwoFactorCodeAsync(
                    new RequestTwoFactorCode
                    {
                        // Use the selected verification method in the future.
                        Option = new TwoFactorOption
                        {
                            Type = type,
                            Id = id.ToStringFromSecureString()
                        }
                    }
                ).ConfigureAwait(false);
                // A response without an error yields ErrorCode's default value, which the checks
                // below treat as success.
                error = response.Error?.Code ?? default;
            }
            catch (CoreException ex)
            {
                error = ex.Error?.Code ?? ErrorCode.Unknown;
            }

            // An expired session sends the user back to Login through the GUI thread, then falls
            // through and returns true.
            if (error == ErrorCode.ElevatedSessionExpired)
            {
                await RunTaskOnGuiAsync(async () =>
                {
                    // Return to login window
                    await GoToLoginWindowAsync(Credentials.UserEmail).ConfigureAwait(false);
                }).ConfigureAwait(false);
            }
            else if (error != default)
            {
                // Every caller ignores the result, so a failed code request is shown here.
                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                    Properties.Resources.TwoFactor_FailedToSelectOption,
                    Properties.Resources.MessageBox_OK,
                    MessageBoxIconTypes.Error,
                    error,
                    true
                ).ConfigureAwait(false);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Goes back to log in window
        /// </summary>
        private async Task GoToLoginWindowAsync(string fillEmail)
        {
            // Close window using DialogService
            DialogService.CloseAllDialogs();

            // Do logout to avoid an unfinished two factor login process
            try
            {
                // Logging out drops the half-finished two-factor login in the core; a failed
                // logout is swallowed so navigation still happens.
                await TheCore.LogoutAsync(
                    Logout.Types.Mode.Immediately
                ).ConfigureAwait(false);
            }
            catch
            {
                // Do nothing if logout fails
            }

            // Navigation is passed to RunTaskOnGuiAsync because the awaits above use
            // ConfigureAwait(false) and may resume off the calling thread.
            await RunTaskOnGuiAsync(() => NavigationService.NavigateAsync("Login",
                new LoginInputParameters
                {
                    ShouldFillEmail = true,
                    Email = fillEmail
                }
            )).ConfigureAwait(false);
        }
#endregion instance methods

    }
}
