/*
 * Hosts a share dialog whose visible content is one child view model at a time, switched by a
 * Stateless state machine. Public trigger methods, and OnNavigatedTo for the opening step, pass a
 * trigger and its parameter to FireWithParameter, which fires it in the background only if the
 * current state permits it. Entering a view state disposes the previous child, creates the next
 * one through the factory with this host and the parameter, and starts its OnNavigatedToAsync. The
 * Cancel state lets the child cancel and then closes the dialog. BuildStateMachine must have run
 * before any trigger is fired.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Stateless;
using WinGuiV5.Enums.Share;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Share.Refactor.LiveLink;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using WinGuiV5.ViewModel.Share.Subfolder;

namespace WinGuiV5.ViewModel.Share.Refactor
{
    public class ShareViewModel : DialogViewModel, IShareHost
    {
        private readonly ILogger _logger;
        private readonly ILiveLinkService _liveLinkService;
        private readonly ViewModelFactory _viewModelFactory;
        /// <summary>
        /// Backing field for the child view model on display. It is null until the first view state
        /// is entered.
        /// </summary>
        private ViewModelBase currentViewModel;
        /// <summary>
        /// Set only by OnEntryStateWithParameter. It raises a change notification only when the
        /// instance differs, so a bound view switches content once per transition.
        /// </summary>
        public ViewModelBase CurrentViewModel
        {
            get
            {
                return currentViewModel;
            }
            private set
            {
                if (object.Equals(currentViewModel, value))
                {
                    return;
                }

                currentViewModel = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Maps each trigger to its one-object-parameter form. Both FireAsync and OnEntryFrom need
        /// that form so the entry action receives the parameter. The map is filled only by
        /// BuildStateMachine.
        /// </summary>
        private readonly Dictionary<ShareTriggers, StateMachine<ShareStates, ShareTriggers>.TriggerWithParameters<object>> _triggersWithParameters = new Dictionary<ShareTriggers, StateMachine<ShareStates, ShareTriggers>.TriggerWithParameters<object>>();

        /// <summary>
        /// Starts in Uninitialized. From there only the share-folder and three live-link triggers
        /// lead to view states, plus the error and cancel defaults.
        /// </summary>
        public StateMachine<ShareStates, ShareTriggers> StateMachine { get; } = new StateMachine<ShareStates, ShareTriggers>(ShareStates.Uninitialized);

        /// <summary>
        /// Constructor for the ShareViewModelDesignTime so it won't call BuildStateMachine()
        /// </summary>
        internal ShareViewModel()
        {
        }

        /// <summary>
        /// Each dependency is stored before BuildStateMachine runs, because the entry and exit
        /// actions registered there use the logger and factory later.
        /// </summary>
        public ShareViewModel(ILogger logger, ILiveLinkService liveLinkService, ViewModelFactory viewModelFactory)
        {
            _logger = logger;
            _liveLinkService = liveLinkService;
            _viewModelFactory = viewModelFactory;
            IsCloseVisible = false;
            BuildStateMachine();
        }

        /// <summary>
        /// The runtime type of the parameter chooses the first step. For example, a
        /// ShareFolderParameter fires ShareFolderTrigger, which moves Uninitialized to ShareFolder
        /// and creates a ShareFolderViewModel. A null or unmatched parameter fires nothing and
        /// leaves the machine Uninitialized.
        /// </summary>
        public override void OnNavigatedTo(object parameterObject)
        {
            if (parameterObject is ShareFolderParameter shareFolderParameter)
            {
                ShareFolder(shareFolderParameter);
            }
            else if (parameterObject is PrepareLiveLinkParameter prepareLiveLinkParameter)
            {
                PrepareLiveLink(prepareLiveLinkParameter);
            }
            else if (parameterObject is CreateLiveLinkParameter createLiveLinkParameter)
            {
                CreateLiveLink(createLiveLinkParameter);
            }
            else if (parameterObject is ModifyLiveLinkParameter modifyLiveLinkParameter)
            {
                ModifyLiveLink(modifyLiveLinkParameter);
            }
        }

        #region trigger functions
        /// <summary>
        /// Each trigger method returns at once. The transition runs in the background, and a
        /// trigger the current state does not permit is logged rather than thrown.
        /// </summary>
        public void ShareFolder(ShareFolderParameter parameter)
        {
            FireWithParameter(ShareTriggers.ShareFolderTrigger, parameter);
        }

        public void InviteTresorMembers(InviteUsersViewModel.Types.ParamInviteUsersViewModel parameter)
        {
            FireWithParameter(ShareTriggers.InviteUsersTrigger, parameter);
        }

        public void ShareInvitationLink(ShareInvitationLinkViewModel.Types.ParamShareInvitationLinkViewModel parameter)
        {
            FireWithParameter(ShareTriggers.ShareInvitationLinkTrigger, parameter);
        }

        public void ModifyLiveLink(ModifyLiveLinkParameter parameter)
        {
            FireWithParameter(ShareTriggers.LiveLinkSettingsTrigger, parameter);
        }

        public void CreateLiveLink(CreateLiveLinkParameter parameter)
        {
            FireWithParameter(ShareTriggers.LiveLinkCreatedTrigger, parameter);
        }

        public void PrepareLiveLink(PrepareLiveLinkParameter parameter)
        {
            FireWithParameter(ShareTriggers.LiveLinkPrepareTrigger, parameter);
        }

        public void ShowSubfolderMembers(SubfolderMembersViewModel.Types.ParamSubfolderMembersViewModel parameter)
        {
            FireWithParameter(ShareTriggers.ShowSubfolderMembersTrigger, parameter);
        }

        public void ShowSubfolderFakeDoor(SubfolderFakeDoorParameter parameter)
        {
            FireWithParameter(ShareTriggers.FakeDoorTrigger, parameter);
        }

        /// <summary>
        /// PermitDefault allows ErrorTrigger from every state except Error and Cancel. The Error
        /// state shows a CustomErrorViewModel, and its only way out is Cancel.
        /// </summary>
        public void Error(CustomErrorParams parameter)
        {
            FireWithParameter(ShareTriggers.ErrorTrigger, parameter);
        }

        /// <summary>
        /// No parameter is passed, so null goes with the trigger. The Cancel state's entry action
        /// takes no parameter anyway.
        /// </summary>
        public void Cancel()
        {
            FireWithParameter(ShareTriggers.CancelTrigger);
        }

        private void Finish()
        {
            CloseDialog();
        }
        #endregion

        /// <summary>
        /// Fire-and-forget: the caller cannot await the transition. Exceptions raised while firing,
        /// or by entry and exit actions, go to HandleExceptionsAsync instead of reaching the
        /// caller.
        /// </summary>
        private void FireWithParameter(ShareTriggers trigger, object parameter = null)
        {
            TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                // The CanFire check comes first because Stateless throws when a trigger is fired
                // that the current state does not permit. A disallowed trigger therefore only
                // produces a log entry naming the trigger and the state.
                if (StateMachine.CanFire(trigger))
                {
                    await StateMachine.FireAsync(_triggersWithParameters[trigger], parameter);
                }
                else
                {
                    await _logger.LogErrorAsync($"Cannot fire trigger: {trigger} while current state is: {StateMachine.State}");
                }
            }));
        }

        /// <summary>
        /// configure the state machine
        /// important to configure only one thing for each state
        /// i mean one call for .configure for each state
        /// </summary>
        private void BuildStateMachine()
        {
            //initialize all trigger with parameters
            foreach (var trigger in Enum.GetValues(typeof(ShareTriggers)))
            {
                // Every enum value gets a parameterized trigger, even ones used only without a
                // parameter, so the dictionary lookups in FireWithParameter never miss. Stateless
                // refuses to set parameters twice for one trigger, so this method can run only
                // once per machine.
                _triggersWithParameters[(ShareTriggers)trigger] = StateMachine.SetTriggerParameters<object>((ShareTriggers)trigger);
            }

            //Uninitialized
            StateMachine.Configure(ShareStates.Uninitialized).
                PermitDefault().
                Permit(ShareTriggers.ShareFolderTrigger, ShareStates.ShareFolder).
                Permit(ShareTriggers.LiveLinkCreatedTrigger, ShareStates.LiveLinkCreated).
                Permit(ShareTriggers.LiveLinkPrepareTrigger, ShareStates.LiveLinkPrepare).
                Permit(ShareTriggers.LiveLinkSettingsTrigger, ShareStates.LiveLinkSettings);

            //ShareFolder
            StateMachine.Configure(ShareStates.ShareFolder).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.ShareFolderTrigger], OnEntryStateWithParameter<ShareFolderViewModel>).
                PermitDefault().
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.LiveLinkCreatedTrigger, ShareStates.LiveLinkCreated).
                Permit(ShareTriggers.LiveLinkSettingsTrigger, ShareStates.LiveLinkSettings).
                Permit(ShareTriggers.ShareInvitationLinkTrigger, ShareStates.ShareInvitationLink).
                Permit(ShareTriggers.ShowSubfolderMembersTrigger, ShareStates.SubfolderMembers).
                Permit(ShareTriggers.InviteUsersTrigger, ShareStates.InviteUsers).
                Permit(ShareTriggers.LiveLinkPrepareTrigger, ShareStates.LiveLinkPrepare).
                Permit(ShareTriggers.FakeDoorTrigger, ShareStates.FakeDoor);

            //ShareInvitationLink
            StateMachine.Configure(ShareStates.ShareInvitationLink).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.ShareInvitationLinkTrigger], OnEntryStateWithParameter<ShareInvitationLinkViewModel>).
                PermitDefault().
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.ShareFolderTrigger, ShareStates.ShareFolder);

            //SubfolderMembers
            StateMachine.Configure(ShareStates.SubfolderMembers).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.ShowSubfolderMembersTrigger], OnEntryStateWithParameter<SubfolderMembersViewModel>).
                PermitDefault().
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.ShareFolderTrigger, ShareStates.ShareFolder);

            //FakeDoor
            StateMachine.Configure(ShareStates.FakeDoor).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.FakeDoorTrigger], OnEntryStateWithParameter<SubfolderFakeDoorViewModel>).
                PermitDefault().
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.ShareFolderTrigger, ShareStates.ShareFolder);

            //InviteUsers
            StateMachine.Configure(ShareStates.InviteUsers).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.InviteUsersTrigger], OnEntryStateWithParameter<InviteUsersViewModel>).
                PermitDefault().
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.ShareInvitationLinkTrigger, ShareStates.ShareInvitationLink).
                Permit(ShareTriggers.ShareFolderTrigger, ShareStates.ShareFolder);

            //Error
            StateMachine.Configure(ShareStates.Error).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.ErrorTrigger], OnEntryStateWithParameter<CustomErrorViewModel>).
                OnExitAsync(OnExitStateAsync).
                Permit(ShareTriggers.CancelTrigger, ShareStates.Cancel);

            // Cancel permits no triggers, so it is terminal. Every later trigger fails CanFire and
            // is logged. It has no exit action, and LiveLinkCreated and LiveLinkSettings have none
            // either, so leaving those two states does not call OnNavigatedFromAsync.
            StateMachine.Configure(ShareStates.Cancel).
                OnEntry(OnEntryCancel);

            //LiveLinkPrepare
            StateMachine.Configure(ShareStates.LiveLinkPrepare).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.LiveLinkPrepareTrigger], OnEntryStateWithParameter<LinkPrepareViewModel>).
                PermitDefault().
                Permit(ShareTriggers.LiveLinkCreatedTrigger, ShareStates.LiveLinkCreated).
                Permit(ShareTriggers.LiveLinkSettingsTrigger, ShareStates.LiveLinkSettings).
                OnExitAsync(OnExitStateAsync);

            //LiveLinkCreated
            StateMachine.Configure(ShareStates.LiveLinkCreated).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.LiveLinkCreatedTrigger], OnEntryStateWithParameter<LinkCreatedViewModel>).
                PermitDefault().
                Permit(ShareTriggers.LiveLinkSettingsTrigger, ShareStates.LiveLinkSettings);

            //LiveLinkSettings
            StateMachine.Configure(ShareStates.LiveLinkSettings).
                OnEntryFrom(_triggersWithParameters[ShareTriggers.LiveLinkSettingsTrigger], OnEntryStateWithParameter<LinkSettingsViewModel>).
                PermitDefault().
                Permit(ShareTriggers.LiveLinkCreatedTrigger, ShareStates.LiveLinkCreated);
        }

        /// <summary>
        /// triggers cancel function and closes the dialog
        /// </summary>
        private void OnEntryCancel()
        {
            // Only a child implementing ICancelable gets OnCancel. The try/catch ensures an
            // exception from it cannot stop the dialog from closing.
            try
            {
                (CurrentViewModel as ICancelable)?.OnCancel();
            }
            catch (Exception ex)
            {
                // The log call is not awaited because Stateless entry actions configured with
                // OnEntry are synchronous.
                _logger.LogErrorAsync($"failed to cancel {CurrentViewModel.GetType().Name}", ex).FireAndForgetQuietAsync();
            }

            // The dialog closes in every case: on success, when the child is not ICancelable, and
            // after a logged failure.
            Finish();
        }

        /// <summary>
        /// uses the viewModelFactory to initializa a viewmodel object
        /// sets CurrentViewModel and calls NavigatedToAsync with the parameter
        /// </summary>
        /// <typeparam name="T">type of the next viewmodel</typeparam>
        /// <param name="parameter"></param>
        private void OnEntryStateWithParameter<T>(object parameter) where T : ViewModelBase
        {
            // Stateless runs the old state's exit action before this entry action, so the previous
            // child has already received OnNavigatedFromAsync, where one is configured, before it
            // is disposed here.
            DisposeCurrentViewModel();

            // Passing this as the host lets the new child fire the next trigger through the public
            // trigger methods. The same parameter object also goes to OnNavigatedToAsync below.
            CurrentViewModel = _viewModelFactory.Create<T>(this, parameter);
            // The entry action returns before the child finishes loading. Failures in
            // OnNavigatedToAsync are handled by a CommonErrorHandler and do not undo the
            // transition.
            TaskUtilities.FireAndForgetQuietAsync(ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                await CurrentViewModel.OnNavigatedToAsync(parameter);
            }, new CommonErrorHandler()));
        }

        /// <summary>
        /// calls NavigatedFromAsync for CurrentViewModel
        /// </summary>
        /// <returns>task</returns>
        private async Task OnExitStateAsync()
        {
            // No parameter is passed on leaving a view. This runs before the next state's entry
            // action replaces CurrentViewModel.
            await CurrentViewModel.OnNavigatedFromAsync(null);
        }

        public override void Dispose()
        {
            base.Dispose();
            // The base disposal runs first, then the child on display is disposed. A child that is
            // not IDisposable is skipped.
            DisposeCurrentViewModel();
        }

        /// <summary>
        /// Also called on every view-state entry, so each child is disposed either when it is
        /// replaced or when this host is disposed.
        /// </summary>
        private void DisposeCurrentViewModel()
        {
            (CurrentViewModel as IDisposable)?.Dispose();
        }
    }
}
