/*
 * Shows the admin policy screen while the user space is restricted and reacts when that
 * restriction changes. Initialize takes the conflict type, an email address and a logged-out flag.
 * It builds the view model with its contact, go-to-login and log-back-in commands, subscribes to
 * the core's user space events, closes all dialogs and resets the main window title. Each later
 * user space event whose restriction state differs from the one shown is handed to the login
 * service. Dispose removes the event subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Logout = Zenlavo.AsyncApi.Messages.Logout;

namespace WinGuiV5.Model
{
    class AdminPolicyModelInputParameters : EmptyModelInputParameters
    {
        public UserspaceState.Types.RestrictionState ConflictType { get; set; }
        public String Email { get; set; }

        /// <summary>
        /// Passed to the view model, and negated when opening the login window.
        /// </summary>
        public bool IsLoggedOut { get; set; }
    }

    class AdminPolicyModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        #region fields

        private ILoginService _loginService;
        /// <summary>
        /// Starts true but is replaced from the parameters in Initialize.
        /// </summary>
        private bool isLoggedOut = true;

        #endregion fields

        #region properties
        public AdminPolicyViewModel AdminPolicyVm { get; set; }

        public UserspaceState.Types.RestrictionState PolicyConflict { get; protected set; }
        #endregion
        public GlobalObjects Global { get; set; }

        public bool IsInitialized { get; set; }

        #region public methods

        public object GetViewModel()
        {
            return AdminPolicyVm;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // Other parameter types leave the model untouched: no view model, login service or
            // event subscription.
            if (!(parameters is AdminPolicyModelInputParameters))
            {
                return;
            }

            _loginService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ILoginService>();

            AdminPolicyModelInputParameters prms = parameters as AdminPolicyModelInputParameters;
            PolicyConflict = prms.ConflictType;
            isLoggedOut = prms.IsLoggedOut;
            AdminPolicyVm = new AdminPolicyViewModel();
            AdminPolicyVm.Initialize(prms.ConflictType, isLoggedOut);
            Global = App.Current.Global;
            AdminPolicyVm.ContactSysadminCommand = new Commands.DelegateCommand(cmd =>
            {
                // A missing email becomes an empty recipient.
                CommonUtils.MailtoEmailAddress(prms.Email ?? "", "", "", false, "https://www.vendor.example/contact");
            });
            AdminPolicyVm.GoToLoginCommand = new Commands.AsyncDelegateCommand(async cmd =>
            {
                await _loginService.GoToLoginWindowAsync(!isLoggedOut);
            });
            AdminPolicyVm.LogBackInCommand = new Commands.AsyncDelegateCommand(async cmd =>
                {
                    try
                    {
                        // The state is re-read when the command runs, because a logout may have
                        // happened since the screen opened; exceptions from the check are ignored.
                        if (TheCore.UserspaceState?.State == UserspaceState.Types.State.Loggedin)
                        {
                            await TheCore.CheckPoliciesAsync();
                        }
                        else
                        {
                            // log out happened in the meantime
                            await App.Current.Logger.LogErrorAsync("Didn't call CheckPoliciesAsync because userspacestate.state is not logged in");
                        }
                    }
                    catch
                    {
                    }
                });

            // The subscription lasts until Dispose is called.
            TheCore.UserspaceStateEvent += TheCore_UserspaceStateEvent;
            DialogService.CloseAllDialogs(true);
            // The title change is queued at idle priority and not awaited.
            RunOnGuiAsync(() =>
            {
                if (App.Current.MainWindow != null)
                {
                    App.Current.MainWindow.Title = "Zenlavo";
                }
            }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        private async Task HandleUserspaceStateEventAsync(ProtoWrapper<UserspaceState> arg)
        {
            // Events with the same restriction state are ignored, so only a change moves the user
            // on; a missing recovery admin passes a null email.
            if (arg.Proto.RestrictionState != PolicyConflict) // new userspace is free from specific conflict
            {
                await _loginService.HandleNewRestrictionStateChangedAsync(arg.Proto.RestrictionState, arg.Proto.DomainRecoveryAdmin?.Email);
            }
        }

        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            HandleUserspaceStateEventAsync(arg).FireAndForgetQuietAsync();
        }

        #endregion
        #region disposing
        public void Dispose()
        {
            TheCore.UserspaceStateEvent -= TheCore_UserspaceStateEvent;
        }
        #endregion
    }
}
