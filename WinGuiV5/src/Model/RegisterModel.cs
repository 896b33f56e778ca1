/*
 * Builds the registration screen's view model and connects its commands to navigation, the login
 * service, global data and the core's language setting. The constructor does all the work. Back
 * returns to the Login page with any typed email. SignUp reads the password from the password box,
 * rejects an empty one, keeps it with the email in Credentials and passes it to
 * ILoginService.RegisterAsync. SaveFilledData stores typed text in global data, and
 * SelectedLanguageChanged forwards a language code to the core. Initialize and Dispose do nothing,
 * and GetViewModel returns the one view model made in the constructor.
 */
using System;

using GalaSoft.MvvmLight.Ioc;

using Zenlavo.AsyncCore.ManagedWrapper;

using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

#nullable enable

namespace WinGuiV5.Model
{
    #region data

    /// <summary>
    /// Encapsulates register credentials
    /// </summary>
    public class RegisterCredentials
    {
        public string UserEmail { get; set; } = null!;
        public System.Security.SecureString Password { get; set; } = null!;
    }

    #endregion data

    #region model

    /// <summary>
    /// Register model.
    /// </summary>
    internal class RegisterModel : ZenlavoModelBase, ICreatableModel
    {
        #region instance data

        /// <summary>Register credentials</summary>
        public RegisterCredentials Credentials
        {
            get;
            set;
        }

        /// <summary>Register view model</summary>
        public RegisterViewModel RegisterVm
        {
            get;
            private set;
        }

        public bool IsInitialized
        {
            get;
            set;
        }

        #endregion instance data

        #region instantiators

        public object GetViewModel()
        {
            // The same instance built in the constructor is returned on every call.
            return RegisterVm;
        }

        public void Dispose()
        {
        }

        public RegisterModel()
        {
            // Create view model
            RegisterVm = new RegisterViewModel();

            RegisterVm.Back = new AsyncDelegateCommand(async _ =>
            {
                UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_RegScreen_LoginButton);

#nullable disable
                // Only a non-empty email is passed on; when the field is blank the Login page gets
                // null parameters. Nullable warnings are switched off around this expression
                // because it yields either parameters or null.
                var inputParams = RegisterVm.Email.IsNotNullOrEmpty() ?
                    new LoginInputParameters
                    {
                        ShouldFillEmail = true,
                        Email = RegisterVm.Email
                    } : null;
#nullable restore

                // ConfigureAwait(true) resumes on the captured context, so navigation finishes on
                // the calling thread.
                await NavigationService
                    .NavigateAsync("Login", inputParams)
                    .ConfigureAwait(true);
            });

            RegisterVm.PasswordPolicyCommand = new DelegateCommand((a) =>
            {
                CommonUtils.NavigateToWebsite("https://vault.example/faq/lost-password?3-register", UTMsource.App);
            });

            RegisterVm.SignUp = new AsyncDelegateCommand(async passwordbox =>
            {
                await App.Current.Logger.LogAsync("SignUp command handling...");

                System.Security.SecureString password;
                try
                {
                    await App.Current.Logger.LogAsync("Getting password from box...");
                    // Only an ArgumentNullException is handled: it is logged as critical and the
                    // command ends without registering.
                    password = ContextEnvironment.GetPasswordFromPasswordBox(passwordbox);
                }
                catch (ArgumentNullException ex)
                {
                    await App.Current.Logger.LogCriticalAsync("Unable to get password from passwordBox!", ex);
                    return; //failed
                }

                // An empty password stops here with a dialog, before Credentials is replaced, so
                // an earlier value stays in place.
                if (password.Length == 0)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.Registration_PasswordFieldIsEmpty, Properties.Resources.MessageBox_OK);
                    return;
                }

                await App.Current.Logger.LogAsync("Calling Register...");

                // Credentials holds the same SecureString reference that is passed to
                // RegisterAsync, with the email as typed at this moment.
                Credentials = new RegisterCredentials()
                {
                    Password = password,
                    UserEmail = RegisterVm.Email
                };

                var loginService = SimpleIoc.Default.GetInstance<ILoginService>();
                // ConfigureAwait(false) lets the final log call run off the UI thread.
                await loginService.RegisterAsync(password).ConfigureAwait(false);

                await App.Current.Logger.LogAsync("Signup command handled");
            });

            RegisterVm.SaveFilledData = new DelegateCommand(
                info =>
                {
                    // Arguments that are not strings are ignored; each save overwrites the
                    // previously stored text.
                    if (info is string text)
                    {
                        App.Current.Global.GlobalSpecificData.RegSavedInfos = text;
                    }
                });

            RegisterVm.SelectedLanguageChanged = new AsyncDelegateCommand(
                async (newLanguageCode) =>
                    {
                        // Null, non-string or empty codes are ignored, so the core is never asked
                        // to set an empty language.
                        if (newLanguageCode is not string code
                            || string.IsNullOrEmpty(code))
                        {
                            return;
                        }

                        try
                        {
                            // Only CoreException is caught and logged; any other exception leaves
                            // the command.
                            await CoreBase.SetLanguageAsync(code);
                        }
                        catch (CoreException ex)
                        {
                            await App.Current.Logger.LogErrorAsync("SetLanguageAsync error", ex);
                        }
                    });
        }
        #endregion instantiators

        public void Initialize(IModelInputParameters parameters)
        {
        }
    }
    #endregion model
}
