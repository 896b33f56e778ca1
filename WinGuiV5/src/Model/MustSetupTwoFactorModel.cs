/*
 * Backs the screen shown when the user must set up two-factor authentication before continuing.
 * Initialize sets the window title and builds the view model's commands: mail the admin, open the
 * two-factor setup page, or force a logout and return to Login. It also subscribes to userspace
 * state changes. Once the restriction state is no longer "must set up two-factor", control passes
 * to the login service so it can act on the new restriction. Dispose removes that subscription.
 */
namespace WinGuiV5.Model
{
    using GalaSoft.MvvmLight.Ioc;
    using System;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using WinGuiV5.Model.Commands;
    using WinGuiV5.Services;
    using WinGuiV5.ZenlavoModel;
    using WinGuiV5.Utilities;
    using WinGuiV5.ViewModel;
    using WinGuiV5.Windows;

    class MustSetupTwoFactorModel : ZenlavoModelBase, ICreatableModel
    {
        public GlobalObjects Global { get; set; }
        public MustSetupTwoFactorViewModel TwoFactorVm { get; set; }
        public bool IsInitialized { get; set; }

        private async Task GoToLoginWindowPrivateAsync()
        {
            try
            {
                // Any exception from the forced logout is discarded, so navigation to Login and
                // the warning toast still happen.
                await ZenlavoModelBase.TheCore.LogoutAsync(Zenlavo.AsyncApi.Messages.Logout.Types.Mode.FORCE);
            }
            catch { }

            await NavigationService.NavigateAsync("Login");
            ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_PolicyConflict_MustSetupTwoFactor_SignInAgain, MessageBoxIconTypes.Warning);
        }

        public object GetViewModel()
        {
            return this.TwoFactorVm;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // The title is queued before the parameter check, so it is set even when the
            // parameters are of the wrong type.
            this.RunOnGuiAsync(
            () =>
            {
                if (App.Current.MainWindow != null)
                {
                    App.Current.MainWindow.Title = "Zenlavo";
                }

            }, DispatcherPriority.ApplicationIdle)
            .FireAndForgetQuietAsync();

            if (!(parameters is MustSetupTwoFactorModelInputParameters))
            {
                return;
            }

            var par = parameters as MustSetupTwoFactorModelInputParameters;
            this.Global = App.Current.Global;

            // Taken once at initialisation: the address passed in wins, else the domain recovery
            // admin's email from the current userspace state. It may be null if both are absent.
            string sysadminEmailAddress = par.SysadminEmail ?? ZenlavoModelBase.TheCore.UserspaceState?.DomainRecoveryAdmin?.Email;
            this.TwoFactorVm = new MustSetupTwoFactorViewModel
            {
                ContactSysadminCommand = new DelegateCommand((a) =>
                {
                    string to = sysadminEmailAddress;
                    string subject = "";
                    string body = "";
                    bool includeDebugLogs = false;

                    CommonUtils.MailtoEmailAddress(
                        to,
                        subject,
                        body,
                        includeDebugLogs,
                        "https://vendor.example/contact");
                }),


                SetupTwoFactorOnWebsiteCommand = new AsyncDelegateCommand(async (a) =>
                {
                    string twoFactorUrl = "https://web.vendor.example/login/redirect/security";
                    try
                    {
                        var result = await ZenlavoModelBase.TheCore.GetSetupTwoFactorUrlAsync();
                        // The fixed URL above is kept unless the core answers without error and
                        // with a non-empty URL. A thrown exception also falls back to it.
                        if (!result.Error.IsError() && !string.IsNullOrEmpty(result.Result.Url_))
                        {
                            twoFactorUrl = result.Result.Url_;
                        }
                    }
                    catch { }

                    CommonUtils.NavigateToWebsite(twoFactorUrl, UTMsource.App);
                }),

                GoToLoginCommand = new AsyncDelegateCommand(async (a) => { await GoToLoginWindowPrivateAsync(); })
            };

            TheCore.UserspaceStateEvent += this.TheCore_UserspaceStateEvent;
        }

        private async Task HandleUserspaceStateEventAsync(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> arg)
        {
            // While the state stays MustsetupTwofactor nothing happens. Any other state goes to
            // the login service together with the recovery admin email, which may be null.
            if (arg.Proto.RestrictionState != Zenlavo.AsyncApi.Messages.UserspaceState.Types.RestrictionState.MustsetupTwofactor)
            {
                await SimpleIoc.Default.GetInstance<ILoginService>().HandleNewRestrictionStateChangedAsync(arg.Proto.RestrictionState, arg.Proto.DomainRecoveryAdmin?.Email);
            }
        }

        private void TheCore_UserspaceStateEvent(Zenlavo.AsyncCore.ManagedWrapper.CoreBase core, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> arg)
        {
            HandleUserspaceStateEventAsync(arg).FireAndForgetQuietAsync();
        }

        public void Dispose()
        {
            TheCore.UserspaceStateEvent -= this.TheCore_UserspaceStateEvent;
        }
    }
}
