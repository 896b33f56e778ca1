/*
 * Builds the view model for a screen that blocks the user until two-factor authentication is set
 * up, with commands to email the sysadmin, open the setup page in a browser, or log out and return
 * to login. Initialize creates that view model, and GetViewModel returns null until it has.
 * Initialize also subscribes to the core's userspace state event, and Dispose removes that
 * subscription.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    class MustSetupTwoFactorModel : ZenlavoModelBase, ICreatableModel, IDisposable
    {
        public GlobalObjects Global { get; set; }

        public MustSetupTwoFactorViewModel TwoFactorVM { get; set; }

        /// <summary>
        /// Logout failures are swallowed so the switch to the login window still happens.
        /// </summary>
        private async Task goToLoginWindow()
        {
            try { await TheCore.LogoutAsync(Logout.Types.Mode.LockOut); } catch { }
            WindowsSwitcher.Switch<LoginWindow, LoginModel>(new ModelCreator<LoginWindow, LoginModel>()
                .CreateModelWindow(new EmptyModelInputParameters()));
        }

        public object GetViewModel()
        {
            return TwoFactorVM;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // Queued at idle priority on the GUI thread, so the title change runs after pending UI
            // work.
            RunOnGui(() => { App.Current.MainWindow.Title = "Zenlavo for Business"; }, DispatcherPriority.ApplicationIdle);

            // Any other parameter type leaves TwoFactorVM null and skips the event subscription.
            if (!(parameters is MustSetupTwoFactorModelInputParameters))
                return;

            MustSetupTwoFactorModelInputParameters typedParameters = parameters as MustSetupTwoFactorModelInputParameters;
            Global = App.Current.Global;
            // An explicit sysadmin email wins; otherwise the recovery admin's email from current
            // state is used, which is null if any link is missing.
            var sysadminEmailAddress = typedParameters.SysadminEmail ?? TheCore.UserspaceState?.DomainRecoveryAdmin?.Email;

            TwoFactorVM = new MustSetupTwoFactorViewModel
            {
                ContactSysadminCommand = new DelegateCommand((a) => CommonUtils.MailtoEmailAddress(sysadminEmailAddress,
                    "", "", false, "https://support.example/requests/anonymous/new")),
                SetupTwoFactorOnWebsiteCommand = new DelegateCommand(async (a) =>
                {
                    // This default is opened when the core call errors, throws or returns an empty
                    // URL.
                    string twoFactorUrl = "https://web.example/login/redirect/security";

                    try
                    {
                        var result = await TheCore.GetSetupTwoFactorUrlAsync();
                        
                        if (!result.Error.IsError() && !string.IsNullOrEmpty(result.Result.Url_))
                            twoFactorUrl = result.Result.Url_;
                    }
                    catch { }

                    CommonUtils.NavigateToWebsite(twoFactorUrl);
                }),
                GoToLoginCommand = new AsyncDelegateCommand(async (a) => await goToLoginWindow())
            };

            ((CoreBase)TheCore).UserspaceStateEvent += TheCore_UserspaceStateEvent;

        }

        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            // States reporting an unknown error are ignored rather than treated as a restriction
            // change.
            if (arg.Proto.RestrictionState != UserspaceState.Types.RestrictionState.RestrictionUnknownError)
                HandleNewRestrictionStateChanged(arg.Proto.RestrictionState, arg.Proto.Email, arg.Proto.DomainRecoveryAdmin?.Email);
        }

        /// <summary>
        /// Detaches the handler so the core stops calling into this disposed model.
        /// </summary>
        public void Dispose()
        {
            ((CoreBase)TheCore).UserspaceStateEvent -= TheCore_UserspaceStateEvent;
        }
    }

}
