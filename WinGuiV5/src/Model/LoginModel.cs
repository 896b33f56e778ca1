/*
 * Wraps a LoginViewModel as a creatable model. The constructor builds the view model and marks the
 * app as before its first login when there are no saved profiles and no last logged-in email.
 * Initialize then passes the navigation parameters to the view model and turns off remember-me
 * unless autologin is enabled.
 */
using WinGuiV5.ViewModel;
using WinGuiV5.Assets;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    class LoginModel : ZenlavoModelBase, ICreatableModel
    {
        #region [ properties ]

        internal LoginViewModel LoginVm { get; }

        public bool IsInitialized { get; set; }

        #endregion

        #region [ public methods ]

        public object GetViewModel()
        {
            return LoginVm;
        }

        public void Dispose()
        {

        }

        public LoginModel()
        {
            LoginVm = new LoginViewModel();

            // A null AvailableProfiles makes this comparison false, so only an empty array sets
            // the flag.
            if (LoginVm.AvailableProfiles?.Length == 0 &&
                string.IsNullOrEmpty(App.Current.Global.GlobalSpecificData.LastLoggedInEmail))
            {
                App.Current.Global.IsPreFirstLogin = true;
            }
        }

        public void Initialize(IModelInputParameters parameters)
        {
            LoginVm.OnNavigatedToAsync(parameters);

            try
            {
                if (!App.Current.Global.GlobalSpecificData.AutologinEnabled)
                {
                    LoginVm.RememberMeOnThisComputer = false;
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
