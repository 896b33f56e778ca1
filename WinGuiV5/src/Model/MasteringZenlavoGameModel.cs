/*
 * Keeps the gamification checklist view model in step with the first gamification campaign in the
 * core's userspace state. Initialize wires the commands and subscribes to userspace and global
 * state events. It then processes the current state at once, and every later event takes the same
 * path through HandleChangedAsync. That method compares the incoming campaign with the stored one,
 * replaces it, and rebuilds the view model's steps on the GUI thread, showing a toast when the
 * campaign has just become fully finished. Most commands forward to the GamificationHandler to
 * show a tooltip, and Dispose removes both event subscriptions.
 */
using Communication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using GamificationStep = Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;

namespace WinGuiV5.Model
{
    internal class MasteringZenlavoGameModel : ZenlavoModelBase, ICreatableModel
    {
        /// <summary>
        /// Created with the model and returned by GetViewModel, so the view can bind to it before
        /// Initialize fills in its commands.
        /// </summary>
        public MasteringZenlavoGameViewModel MasteringZenlavoVm = new MasteringZenlavoGameViewModel();

        private IAbTestService _abTestService;
        private GamificationHandler gamificationHandler;

        /// <summary>
        /// The campaign from the last handled state. It is the baseline that decides whether the
        /// next update completes the campaign.
        /// </summary>
        private GamificationCampaign CurrentState { get; set; }
        internal MainModel MainModel { get; private set; }

        public bool IsInitialized { get; set; }

        public object GetViewModel()
        {
            return this.MasteringZenlavoVm;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // Parameters of any other type end initialisation here, leaving the view model without
            // commands and the model unsubscribed from state events.
            if (!(parameters is GamificationModelInputParameters par))
            {
                return;
            }

            this._abTestService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IAbTestService>();
            this.MainModel = par.MainModel;
            this.MasteringZenlavoVm.Model = this;
            this.gamificationHandler = new GamificationHandler(App.Current.MainWindow as WindowHost, par.MainModel);

            TheCore.UserspaceStateEvent += this.TheCore_UserspaceStateEvent;
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;
            // Processes the state already held by the core, so the view is filled before any
            // change event arrives.
            this.HandleChangedAsync(TheCore.UserspaceState).FireAndForgetQuietAsync();

            this.MasteringZenlavoVm.RefreshCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                });

            this.MasteringZenlavoVm.ShowNewTresorCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowNewTresor();
                });

            this.MasteringZenlavoVm.ExecuteNewTresorCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                });

            this.MasteringZenlavoVm.UploadFileCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowUploadFiles();
                });

            this.MasteringZenlavoVm.ShowFileLinkSendCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowFileLinkSend();
                });

            this.MasteringZenlavoVm.ShowTresorShareCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowTresorShare();
                });

            this.MasteringZenlavoVm.ShowVisitMyAccountCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowVisitMyAccount();
                });

            this.MasteringZenlavoVm.ExecuteVisitMyAccountCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    // Executes the main window's existing command instead of going through the
                    // gamification handler.
                    this.MainModel.MainWindowVm.AccountPortalCommand.Execute(null);
                });

            this.MasteringZenlavoVm.ZenlavoMobileCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    CommonUtils.NavigateToWebsite("https://vendor.example/download/", UTMsource.App);
                });

            this.MasteringZenlavoVm.ZenlavoWebCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    CommonUtils.NavigateToWebsite("https://web.vendor.example/login/", UTMsource.App);
                });

            this.MasteringZenlavoVm.ShowAdminCenterCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    // Shares its handler call with ShowUserAssignCommand below; only the boolean
                    // argument differs.
                    this.gamificationHandler.ShowAdminCenter(false);
                });

            this.MasteringZenlavoVm.ExecuteAdminCenterCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.MainModel.MainWindowVm.AdminPortalCommand.Execute(null);
                });

            this.MasteringZenlavoVm.ShowUserAssignCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    this.gamificationHandler.ShowAdminCenter(true);
                });

            this.MasteringZenlavoVm.HideTooltipCommand = new WinGuiV5.Model.Commands.DelegateCommand(
                (object a) =>
                {
                    // The null-conditional keeps this command harmless if the handler was never
                    // created.
                    this.gamificationHandler?.CloseAll();
                });

        }
        private List<GamificationCampaign.Types.Step> GetChangedSteps(GamificationCampaign gc)
        {
            var result = new List<GamificationCampaign.Types.Step>();

            if (!(this.CurrentState?.Step?.Count > 0) || !(gc?.Step?.Count > 0) || CurrentState.Campaign != gc.Campaign)
            {
                return result;
            }

            foreach (var step in CurrentState.Step)
            {

                GamificationCampaign.Types.Step newStep = gc.Step.FirstOrDefault(x => x.Event == step.Event);
                if (newStep != null && !step.Done && newStep.Done)
                {
                    result.Add(newStep);
                }
            }

            return result;
        }

        private async Task ShowCompletedStepAsync(GamificationStep step)
        {

            string text = MasteringZenlavoGameViewModel.GetSuccessString(this.CurrentState.FinishedCount(), this.CurrentState.TotalCount());
            try
            {
                int steptd = this.MasteringZenlavoVm.IndexOfStep(step.ConvertToGamificationEvent());

                await this.gamificationHandler.ShowCompletedGamificaitonStepAsync(steptd, text);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to show completed gamification step", ex);
            }
        }

        private async Task HandleChangedAsync(UserspaceState uss)
        {
            // Only the first campaign in the list is tracked.
            var campaign = uss.GamificationCampaign.FirstOrDefault();
            // This must be computed before CurrentState is replaced, because it compares the
            // previous campaign with the new one. Suppose the previous state had 3 of 4 steps
            // finished and the new one has 4 of 4: the result is true. If the previous state was
            // already 4 of 4, the result is false, so the toast appears only on the transition. A
            // total of zero on either side also gives false.
            bool gotCompleted = this.CurrentState.TotalCount() > 0 && campaign.TotalCount() > 0 && this.CurrentState.TotalCount() > this.CurrentState.FinishedCount() && campaign.TotalCount() == campaign.FinishedCount();

            CurrentState = campaign;

            // View model updates run on the GUI dispatcher at ApplicationIdle priority, so they
            // wait until pending UI work is done.
            await this.RunOnGuiAsync(
                 () =>
                 {
                     // A missing campaign or step list becomes an empty array, which clears the
                     // checklist instead of passing null.
                     this.MasteringZenlavoVm.Initialize(campaign ?.Step?.ToArray() ?? new GamificationCampaign.Types.Step[0]);
                     if (gotCompleted)
                     {
                         ToastManager.Instance.ShowToastNotification(Properties.Resources.MasteringZenlavo_AllDone_Toast, MessageBoxIconTypes.Success);
                     }
                 }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }


        private void Core_GlobalStateEvent(GlobalState arg)
        {
            // The global event does not carry userspace data, so the current userspace state is
            // read back from the core.
            HandleChangedAsync(TheCore.UserspaceState).FireAndForgetQuietAsync();
        }

        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            this.HandleChangedAsync(arg.Proto).FireAndForgetQuietAsync();
        }

        public void Dispose()
        {
            // Both handlers must be removed, or the core's events, one of them static on CoreBase,
            // keep this model reachable and keep it updating.
            TheCore.UserspaceStateEvent -= this.TheCore_UserspaceStateEvent;
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
        }
    }
}
