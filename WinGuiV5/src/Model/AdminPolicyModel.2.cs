/*
 * Shows the admin-policy screen for one restriction state. Initialize sets the main window title,
 * builds AdminPolicyViewModel from the conflict type and logged-out flag, wires the contact, login
 * and log-back-in commands, subscribes to userspace state events and closes any open modal
 * dialogs. When a userspace state arrives whose restriction differs from the one shown,
 * HandleNewRestrictionStateChanged gets the new state and emails. Dispose unsubscribes.
 */
using System;
using System.Linq;

using System.Windows;

using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Messages;

using WinGuiV5.ZenlavoModel;
using WinGuiV5.ZenlavoModel.Failure;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Email is used as the recipient of the contact-sysadmin mail, and IsLoggedOuted is passed to
    /// the view model.
    /// </summary>
    class AdminPolicyModelInputParameters : EmptyModelInputParameters
    {
        public UserspaceState.Types.RestrictionState ConflictType { get; set; }
        public String Email { get; set; }

        public bool IsLoggedOuted { get; set; }
    }

    class AdminPolicyModel : ZenlavoModelBase, ZenlavoModel.ICreatableModel, IDisposable
    {
        //The VM...
        public AdminPolicyViewModel AdminPolicyVM { get; set; }

        public UserspaceState.Types.RestrictionState PolicyConflict { get; protected set; }

        public GlobalObjects Global { get; set; }

        /// <summary>
        /// GEts the VM
        /// </summary>
        public object GetViewModel()
        {
            return AdminPolicyVM;
        }

        bool isLoggedOut = true;

        public void Initialize(IModelInputParameters parameters)
        {
            // The title is set at idle priority before the parameter check, so it changes even
            // when the parameters are of another type.
            RunOnGui(() =>
            {
                App.Current.MainWindow.Title = "Zenlavo for Business";
            }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            if (!(parameters is AdminPolicyModelInputParameters))
                return;
            var prms = parameters as AdminPolicyModelInputParameters;

            this.PolicyConflict = prms.ConflictType;

            isLoggedOut = prms.IsLoggedOuted;
            
            AdminPolicyVM = new AdminPolicyViewModel();
            AdminPolicyVM.Initialize(prms.ConflictType, isLoggedOut);

            Global = App.Current.Global;


            AdminPolicyVM.ContactSysadminCommand = new DelegateCommand(a =>
            {
                // A null email becomes an empty recipient.
                CommonUtils.MailtoEmailAddress(prms.Email ?? "", "", "", false , "https://support.example/requests/anonymous/new");
            });

            AdminPolicyVM.GoToLoginCommand = new DelegateCommand(a =>
            {
                GoToLoginWindow();
            });

            AdminPolicyVM.LogBackInCommand = new AsyncDelegateCommand(async a =>
            {
                // The policy check is requested only while the userspace is logged in. In any
                // other state the request is just logged.
                if (TheCore.UserspaceState?.State == UserspaceState.Types.State.Loggedin)
                {
                    await TheCore.CheckPoliciesAsync();
                }
                else
                {
                    await App.Current.Logger.LogError("Didn't call CheckPoliciesAsync because userspacestate.state is not logged in");
                }
            });




            TheCore.UserspaceStateEvent += TheCore_UserspaceStateEvent;
            App.Current.ModalHost.CloseAllDialogs();
        }

        //Whatever happens, uninitialization happens outside this class. All it has to do, is unsubscribe from core events...
        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {

            // States that carry the restriction already shown are ignored; the recovery admin
            // email is null when the state has no domain recovery admin.
            if (arg.Proto.RestrictionState != PolicyConflict)
            {
                HandleNewRestrictionStateChanged(arg.Proto.RestrictionState, arg.Proto.Email, arg.Proto.DomainRecoveryAdmin?.Email);
            }
        }
        public void Dispose()
        {
            // Only the event subscription is undone here.
            TheCore.UserspaceStateEvent -= TheCore_UserspaceStateEvent;
        }
    }
}
