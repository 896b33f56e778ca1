/*
 * Drives the share panel for one tresor, or for one of its subfolders when RelPath is set. The
 * constructor reads the tresor, userspace and live-link state from the core cache and replays the
 * cached members through an overridable hook. It then subscribes to core events that keep that
 * state current. Permission and link flags are computed properties with no storage of their own,
 * so the three state setters raise change notifications for each of them. Commands either hand
 * navigation to the IShareHost or call the live-link service, and member removal and permission
 * changes run as unawaited tasks that show dialogs and toasts. Dispose removes every event handler
 * the constructor added.
 */
#region Using

using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;
using WinGuiV5.Exceptions;
using WinGuiV5.Metrics;
using static WinGuiV5.Metrics.LiveLink.LiveLinkMetrics.Types;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CSharpExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using WinGuiV5.ViewModel.Share.Subfolder;
using static WinGuiV5.ExtensionMethods;

#endregion

namespace WinGuiV5.ViewModel.Share.Refactor
{
    /// <summary>
    /// Base view model for the share panel, and the IShareFolderHost that member rows call back
    /// into for copying invitation links, removing members and changing permissions.
    /// </summary>
    public class BaseShareViewModel : ClosableViewModel, IShareFolderHost, IDisposable
    {
        protected readonly IShareHost _host;
        protected readonly ICoreService _coreService;
        protected readonly IFileRequestService _fileRequestService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IDialogService _dialogService;
        private readonly ViewModelFactory _viewModelFactory;

        /// <summary>
        /// Shortcut to the engine object behind the core service, used for the awaited calls such
        /// as RemoveTresorMemberAsync and GetTresorStateAsync.
        /// </summary>
        private CoreBase Core => _coreService.Core;

        /// <summary>
        /// Null or empty means the tresor root. FolderName and the live-link matching treat null
        /// and empty the same way.
        /// </summary>
        protected virtual string RelPath { get; }
        /// <summary>
        /// Flags such as CanInviteMembers and CanCreateLinks are computed from this wrapper, so the
        /// setter notifies each of them by name. A new property derived from TresorState must be
        /// added to this list, or bound views will keep showing its old value.
        /// </summary>
        protected ProtoWrapper<TresorState> TresorStateWrapper
        {
            get => _tresorStateWrapper;
            set
            {
                // Assigning the same wrapper again returns early, so no change notifications are
                // raised.
                if (Equals(_tresorStateWrapper, value))
                    return;
                _tresorStateWrapper = value;

                NotifyPropertyChanged(nameof(TresorState));
                NotifyPropertyChanged(nameof(TresorName));
                NotifyPropertyChanged(nameof(FolderName));
                NotifyPropertyChanged(nameof(CurrentPermissionString));
                NotifyPropertyChanged(nameof(CanInviteByPermission));
                NotifyPropertyChanged(nameof(CanInviteMembers));
                NotifyPropertyChanged(nameof(CanCreateLinks));
                NotifyPropertyChanged(nameof(CanInviteByTresorType));
                NotifyPropertyChanged(nameof(CanInviteBySubscription));
                NotifyPropertyChanged(nameof(CanCreateSubtresor));
                NotifyPropertyChanged(nameof(IsDataRoom));
                NotifyPropertyChanged(nameof(CanCreateFolderLinks));
                NotifyPropertyChanged(nameof(TresorStateWrapper));
            }
        }

        private ProtoWrapper<TresorState> _tresorStateWrapper;

        /// <summary>
        /// Null means the panel shows no link. The setter notifies every link-derived property,
        /// including CanCreateLinks, which also depends on whether a link is active.
        /// </summary>
        private ProtoWrapper<LiveLinkState> LiveLinkStateWrapper
        {
            get => _liveLinkStateWrapper;
            set
            {
                if (Equals(_liveLinkStateWrapper, value))
                    return;
                _liveLinkStateWrapper = value;
                NotifyPropertyChanged(nameof(LiveLinkState));
                NotifyPropertyChanged(nameof(HasLiveLink));
                NotifyPropertyChanged(nameof(LiveLinkUrl));
                NotifyPropertyChanged(nameof(HasExpiredLiveLink));
                NotifyPropertyChanged(nameof(HasActiveLiveLink));
                NotifyPropertyChanged(nameof(CanCreateLinks));
                NotifyPropertyChanged(nameof(LiveLinkCreatorEmail));
                NotifyPropertyChanged(nameof(LiveLinkCreatorName));
                NotifyPropertyChanged(nameof(CanModifyLiveLink));
                NotifyPropertyChanged(nameof(LiveLinkStateWrapper));
            }
        }

        private ProtoWrapper<LiveLinkState> _liveLinkStateWrapper;

        /// <summary>
        /// Dereferences the wrapper directly, so it throws a NullReferenceException while
        /// TresorStateWrapper is null. Only the parameterless constructor leaves it unset, because
        /// the main constructor either sets it or throws.
        /// </summary>
        protected virtual TresorState TresorState => TresorStateWrapper.Proto;
        /// <summary>
        /// Null-conditional, so this yields null when no link is shown, and the Has... and
        /// LiveLink... properties fall back to false or an empty string.
        /// </summary>
        protected virtual LiveLinkState LiveLinkState => LiveLinkStateWrapper?.Proto;

        /// <summary>
        /// Holds the sharing policies and subscription type. The setter notifies the policy- and
        /// subscription-based flags along with the combined CanInviteMembers and CanCreateLinks.
        /// </summary>
        protected virtual UserspaceState UserspaceState
        {
            get => _userspaceState;
            set
            {
                if (Equals(_userspaceState, value))
                    return;
                _userspaceState = value;
                NotifyPropertyChanged(nameof(CanInviteByPolicy));
                NotifyPropertyChanged(nameof(CanInviteMembers));
                NotifyPropertyChanged(nameof(CanCreateLinksByPolicy));
                NotifyPropertyChanged(nameof(CanCreateLinks));
                NotifyPropertyChanged(nameof(CanInviteBySubscription));
                NotifyPropertyChanged(nameof(TresorSharingPolicy));
                NotifyPropertyChanged(nameof(UserspaceState));
            }
        }

        private UserspaceState _userspaceState;
        public string TresorName => TresorState.Name;
        /// <summary>
        /// At the root this shows the tresor name. Otherwise it shows the name that
        /// RelPathUtils.GetFileName takes from RelPath.
        /// </summary>
        public string FolderName => RelPath.IsNullOrEmpty() ? TresorName : RelPathUtils.GetFileName(RelPath);

        /// <summary>
        /// Inviting needs all five conditions true and the tresor must not be a data room. For
        /// example, an Owner in a FileRequestOnly tresor gets false from CanInviteByTresorType and
        /// therefore false here.
        /// </summary>
        public bool CanInviteMembers =>
            CanInviteByPermission && CanInviteByPolicy && CanInviteByTresorType && CanInviteBySubscription && !IsDataRoom;

        /// <summary>
        /// Maps the member permission to Roles and runs it through the localizing converter
        /// directly, outside any binding. The "as" cast gives null if the converter returns
        /// something other than a string.
        /// </summary>
        public string CurrentPermissionString => new LocalizedEnumConverter().Convert(TresorState.Permission.ToRoles(), 
            typeof(string), TresorState.Permission.ToRoles(), 
            System.Globalization.CultureInfo.CurrentUICulture) as string;

        /// <summary>
        /// Only the Owner and Manager permissions may invite. Every other permission value gives
        /// false.
        /// </summary>
        public bool CanInviteByPermission => TresorState.Permission == TresorMemberState.Types.Permission.Owner ||
                                             TresorState.Permission == TresorMemberState.Types.Permission.Manager;

        /// <summary>
        /// Only the TeamOnly policy blocks invitations. Any other policy value allows them.
        /// </summary>
        public bool CanInviteByPolicy => UserspaceState.TresorSharingPolicy != UserspaceState.Types.SharingPolicy.TeamOnly;
        public bool CanCreateLinksByPolicy => UserspaceState.LiveLinkSharingPolicy != UserspaceState.Types.SharingPolicy.TeamOnly;
        public bool CanInviteByTresorType => TresorState.SpecialTresorType != TresorState.Types.SpecialTresorType.FileRequestOnly;

        /// <summary>
        /// A Personal subscription allows inviting only as Owner. For example, Personal with
        /// Manager gives false, while any other subscription type with Manager gives true.
        /// </summary>
        public bool CanInviteBySubscription => UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Personal ||
                                                TresorState.Permission == TresorMemberState.Types.Permission.Owner;

        public bool CanCreateSubtresor => TresorState.CanCreateSubtresor;
        public bool IsDataRoom => TresorState.IsDataRoom;
        /// <summary>
        /// A new link needs no active link on this item, a tresor that is not "other uploads",
        /// folder links allowed, a non-TeamOnly link policy, Owner or Manager permission, and no
        /// data room.
        /// </summary>
        public bool CanCreateLinks => !HasActiveLiveLink && !TresorState.IsOtherUploads() && CanCreateFolderLinks &&
                                      CanCreateLinksByPolicy && CanInviteByPermission && !IsDataRoom;

        public bool CanCreateFolderLinks => TresorState.CanCreateDirectoryLiveLink;
        public UserspaceState.Types.SharingPolicy TresorSharingPolicy => UserspaceState.TresorSharingPolicy;

        /// <summary>
        /// A link that exists but has expired still counts as present here. HasActiveLiveLink and
        /// HasExpiredLiveLink tell the two states apart.
        /// </summary>
        public bool HasLiveLink => LiveLinkState != null;
        public string LiveLinkUrl => LiveLinkState?.Url ?? "";
        public bool HasExpiredLiveLink => LiveLinkState?.IsExpired() ?? false;
        public bool HasActiveLiveLink => LiveLinkState?.IsActive() ?? false;
        public string LiveLinkCreatorEmail => LiveLinkState?.Creator?.Email ?? "";
        public string LiveLinkCreatorName => LiveLinkState?.Creator?.GetDisplayName() ?? "";
        public bool CanModifyLiveLink => LiveLinkState?.CanModify ?? false;

        public ICommand InviteMembersCommand { get; }

        public ICommand CreateLiveLinkCommand { get; }

        public ICommand ModifyLiveLinkCommand { get; }

        public ICommand RevokeLiveLinkCommand { get; }

        public ICommand CopyLiveLinkCommand { get; }

        public ICommand ShowSubfolderMembersCommand { get; }

        /// <summary>
        /// Leaves every service and state field null. Any property that reads TresorState or
        /// UserspaceState would throw on an instance made this way.
        /// </summary>
        internal BaseShareViewModel()
        {
        }

        /// <summary>
        /// Sets the fields first, then loads the state, then creates the commands, and subscribes
        /// to core events last.
        /// </summary>
        public BaseShareViewModel(
            IShareHost host,
            ICoreService coreService,
            IFileRequestService fileRequestService,
            ILiveLinkService liveLinkService,
            IDialogService dialogService,
            ViewModelFactory viewModelFactory,
            TresorId tresorId,
            string relPath)
        {
            _host = host;
            _coreService = coreService;
            _liveLinkService = liveLinkService;
            _fileRequestService = fileRequestService;
            _viewModelFactory = viewModelFactory;
            _dialogService = dialogService;
            RelPath = relPath;

            // An unknown tresor id throws before any event is subscribed, so a failed construction
            // leaves no handlers attached to the core.
            if (_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorStateWrapper))
            {
                UpdateTresorState(tresorStateWrapper);
            }
            else
            {
                throw new ArgumentException("There is no tresor with given tresor Id");
            }

            // A root panel finds its link through the id stored in the tresor state. A subfolder
            // panel asks the live-link service for an active link on that path.
            if (string.IsNullOrEmpty(relPath))
            {
                if (_coreService.Cache.LiveLinks.TryGetValue(tresorStateWrapper.Proto.LiveLinkIdWrapper, out var llw))
                {
                    // UpdateLiveLinkState is not awaited. The link becomes visible only after the
                    // tresor state has been refetched, and only if the link matches this tresor
                    // and path.
                    UpdateLiveLinkState(llw.Id, llw);
                }
            }
            else if (!string.IsNullOrEmpty(relPath) && _liveLinkService.HasActiveLiveLink(tresorId, relPath))
            {
                var liveLinkStateWrapper = _liveLinkService.GetExistingActiveLiveLink(tresorId, relPath);
                UpdateLiveLinkState(liveLinkStateWrapper.Id, _liveLinkService.GetExistingActiveLiveLink(tresorId, relPath));
            }

            // Replays the cached members through the overridable hook. In C#, an override called
            // from a base constructor runs before the derived constructor body, so derived fields
            // set there are not yet assigned.
            _coreService.Cache.TresorMembers.GetOrAddNew(TresorStateWrapper).ForEach(CoreOnTresorMemberStateEvent);

            // Plain DelegateCommand for the synchronous actions, and AsyncDelegateCommand for
            // revoke and copy, which await the live-link service.
            InviteMembersCommand = new DelegateCommand(InviteTresorMembersAction);
            CreateLiveLinkCommand = new DelegateCommand(CreateLiveLink);
            ModifyLiveLinkCommand = new DelegateCommand(ModifyLiveLink);
            CloseCommand = new DelegateCommand(CloseAction);
            RevokeLiveLinkCommand = new AsyncDelegateCommand(RevokeLiveLinkAsync);
            CopyLiveLinkCommand = new AsyncDelegateCommand(CopyLiveLinkAsync);
            ShowSubfolderMembersCommand = new DelegateCommand(ShowSubfolderMembersAction);

            // The core holds these delegates, which keeps this object reachable. Dispose must
            // remove each one.
            _coreService.Core.TresorStateEvent += CoreOnTresorStateEvent;
            _coreService.Core.TresorRemovedEvent += CoreOnTresorRemovedEvent;

            _coreService.Core.TresorMemberAddedEvent += CoreOnTresorMemberStateEvent;
            _coreService.Core.TresorMemberStateEvent += CoreOnTresorMemberStateEvent;
            _coreService.Core.TresorMemberRemovedEvent += CoreOnTresorMemberRemovedEvent;

            _coreService.Core.LiveLinkAddedEvent += CoreOnLiveLinkStateEvent;
            _coreService.Core.LiveLinkStateEvent += CoreOnLiveLinkStateEvent;
            _coreService.Core.LiveLinkRemovedEvent += CoreOnLiveLinkRemovedEvent;
        }

        private void ShowSubfolderMembersAction(object a)
        {
            _host.ShowSubfolderMembers(new SubfolderMembersViewModel.Types.ParamSubfolderMembersViewModel(TresorStateWrapper, RelPath));
        }

        private void CloseAction(object a)
        {
            _host.Cancel();
        }

        /// <summary>
        /// A non-V3 tresor with a subfolder path is routed to the subfolder fake-door screen. Root
        /// panels and V3 tresors go to the normal invite flow.
        /// </summary>
        private void InviteTresorMembersAction(object a = null)
        {
            if (!TresorState.IsV3() && RelPath.IsNotNullOrEmpty())
            {
                _host.ShowSubfolderFakeDoor(new SubfolderFakeDoorParameter(TresorStateWrapper, RelPath, MetricsSource.Unknown));
            }
            else
            {
                _host.InviteTresorMembers(new InviteUsersViewModel.Types.ParamInviteUsersViewModel(TresorStateWrapper, RelPath));
            }
        }

        private void CreateLiveLink(object a)
        {
            // Throws a GuiException carrying the policy messages when folder links are not
            // allowed.
            if (!CanCreateFolderLinks)
            {
                throw new GuiException(Resources.EncryptedLinkErrorMessage_Policy, Resources.EncryptedLinkErrorMessage_PolicyDesc);
            }

            // Closes the panel before starting link creation. The returned task is not awaited, so
            // the creation result never reaches this view model.
            _host.Cancel();
            _liveLinkService.CreateLiveLinkAsync(TresorStateWrapper.TresorId, RelPath, MetricsSource.Share);
        }


        /// <summary>
        /// Create tresor member model
        /// </summary>
        protected MemberViewModel CreateTresorMemberViewModel(ProtoWrapper<TresorMemberState> tresorMemberStateWrapper)
        {
            // The factory builds the row with this object as its host, so the row's copy, remove
            // and permission actions come back to the public methods below.
            return _viewModelFactory.CreateTresorMemberViewModel(this,
                new MemberViewModel.Types.ParamMemberViewModel(tresorMemberStateWrapper, RelPath));
        }

        /// <summary>
        /// The member filters delegate to extension methods on the member state, always relative to
        /// this panel's RelPath.
        /// </summary>
        private bool IsBelongToThisRelPath(ProtoWrapper<TresorMemberState> a)
        {
            return a.Proto.IsBelongToThisRelPath(RelPath);
        }

        protected bool IsBelongToChildRelPath(ProtoWrapper<TresorMemberState> a)
        {
            return a.Proto.IsBelongToChildRelPathOf(RelPath);
        }

        protected bool IsBelongToThisRelPathOrParentRelPath(ProtoWrapper<TresorMemberState> a) =>
            a.Proto.IsBelongToThisRelPathOrParentRelPath(RelPath);

        private void ModifyLiveLink(object a)
        {
            // Needs a shown link, because it reads LiveLinkStateWrapper.Id. The modify metric is
            // tagged with the Share source.
            _host.ModifyLiveLink(new ModifyLiveLinkParameter(TresorStateWrapper, LiveLinkStateWrapper.Id, new Modified_Live_Link() { Source = MetricsSource.Share.ConvertMetricsSource() }, FlowType.Modify));
        }

        private async Task RevokeLiveLinkAsync(object a)
        {
            // Revokes the shown link, so it also needs LiveLinkStateWrapper to be set. The panel
            // clears its link later, when the core raises the removal event.
            await _liveLinkService.RevokeLiveLinkAsync(LiveLinkStateWrapper.Id, MetricsSource.Share, false, false);
        }

        private async Task CopyLiveLinkAsync(object a)
        {
            await _liveLinkService.CopyLinkToClipboardAsync(LiveLinkStateWrapper.Id, MetricsSource.Share, true);
        }

        /// <summary>
        /// Looks up the toast manager through SimpleIoc. The boolean returned by ClipboardSetText
        /// decides between the success toast and the failure toast.
        /// </summary>
        public void CopyInvitationLink(MemberViewModel memberViewModel)
        {
            var toastManager = SimpleIoc.Default.GetInstance<IToastManager>();
            if (CommonUtils.ClipboardSetText(memberViewModel.InvitationLinkUrl))
            {
                toastManager.ShowToastNotification(Resources.InvitationLink_Copied, MessageBoxIconTypes.Success);
            }
            else
            {
                toastManager.ShowToastNotification(Resources.Toast_FailedToCopyLinkMessage, MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// Starts the removal without awaiting it, so the row's callback returns at once and the
        /// dialogs appear afterwards.
        /// </summary>
        public void Remove(MemberViewModel memberViewModel)
        {
            TaskUtilities.FireAndForgetQuietAsync(RemoveAsync(memberViewModel), null);
        }

        private async Task RemoveAsync(MemberViewModel memberViewModel)
        {
            // Marks the row as busy before the first dialog, so it shows progress throughout the
            // confirmation.
            memberViewModel.IsRemovingInProgress = true;
            bool success = false;
            try
            {
                // The kick-out metric is logged at the start, even when removal is later refused
                // or cancelled.
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_Share_UserKickout, false);
                if (!memberViewModel.MemberState.CanRemove)
                {
                    await _dialogService.ShowMessageErrorAsync(Resources.Members_RemoveNoPermission,
                        Resources.MessageBox_Close);
                    return;
                }

                // Confirmation dialog to remove user.
                var dialogResult = await _dialogService.ShowMessageWarningAsync(
                    Resources.Members_ConfirmRemoval.FormatSmart(memberViewModel.Name),
                    Resources.MessageBox_Remove, null, Resources.MessageBox_Cancel);
                // A null result, such as a dialog closed without choosing a button, counts as
                // cancel.
                if (dialogResult == null || dialogResult == false)
                {
                    return;
                }

                // CallAsync yields an error object, so any non-null result means the core rejected
                // the removal.
                var result = await Core.RemoveTresorMemberAsync(memberViewModel.MemberId, TresorStateWrapper).CallAsync();
                if (result != null)
                {
                    await _dialogService.ShowMessageErrorAsync(Resources.Users_FailedToRemove,
                        Resources.MessageBox_OK);
                    return;
                }

                success = true;
            }
            finally
            {
                // The busy flag stays on only after a successful removal. It is cleared when
                // removal is refused, cancelled or failed, or when an exception is thrown.
                memberViewModel.IsRemovingInProgress = success;
            }
        }

        public void ChangePermission(MemberViewModel memberViewModel, Roles targetPermission)
        {
            TaskUtilities.FireAndForgetQuietAsync(ChangePermissionAsync(memberViewModel, targetPermission), null);
        }

        /// <summary>
        /// Transferring ownership needs an extra confirmation and reports its own errors. Other
        /// role changes share the error handling at the end.
        /// </summary>
        private async Task ChangePermissionAsync(MemberViewModel memberViewModel, Roles targetPermission)
        {
            Error.Types.ErrorCode errorCode;

            if (targetPermission == Roles.Owner) // transfer global ownership
            {
                var dialogResult = await _dialogService.ShowDialogAsync(new TransferOwnershipDialogViewModel()
                {
                    Tresorname = TresorName,
                    NewOwnerName = memberViewModel.Name,
                    NewOwnerEmail = memberViewModel.Email
                }, new DialogParameters()
                {
                    DialogTitle = Resources.OwnershipTransfer_Question,
                    OkText = Resources.OwnershipTransfer_Ok,
                    CancelText = Resources.MessageBox_Cancel,
                    IconType = MessageBoxIconTypes.Warning,
                    AreButtonsSwapped = true,
                    IsOkVisible = true,
                    IsCancelVisible = true,
                    MaxWidth = 520
                });
                // Anything other than an explicit true, including null, cancels without touching
                // the member.
                if (dialogResult != true)
                    return;

                memberViewModel.IsPermissionChangeInProgress = true;

                // SafeCoreAsync returns an error code instead of throwing. The busy flag is
                // cleared before the result is checked, so every outcome resets it.
                errorCode = await TaskUtilities.SafeCoreAsync(_coreService.Core.ChangeTresorMemberPermissionAsync(
                    memberViewModel.MemberId, TresorStateWrapper, TresorMemberState.Types.Permission.Owner), "Failed to change member to owner!");
                memberViewModel.IsPermissionChangeInProgress = false;

                // The owner path shows its own message and returns, so the shared error block
                // below only handles failures from the other branch.
                if (errorCode.IsError())
                {
                    await _dialogService.ShowMessageErrorAsync(Resources.Members_FailedToChangeToOwner,
                        Resources.MessageBox_OK, null, null, errorCode, true);
                    return;
                }

                ToastManager.Instance.ShowToastNotification(
                    Resources.Toast_OwnershipTransfer.FormatSmart(TresorName,
                        memberViewModel.Name), MessageBoxIconTypes.Success);
            }
            else
            {
                memberViewModel.IsPermissionChangeInProgress = true;

                errorCode = await TaskUtilities.SafeCoreAsync(_coreService.Core.ChangeTresorMemberPermissionAsync(
                    memberViewModel.MemberId, TresorStateWrapper, targetPermission.ToPermission()), "Failed to change member permission!");
                memberViewModel.IsPermissionChangeInProgress = false;

                // Success shows a toast naming the member and the localized target role. Failure
                // falls through to the block below.
                if (errorCode.IsNoError())
                    ToastManager.Instance.ShowToastNotification(
                        Resources.Toast_PermissionChange.FormatSmart(memberViewModel.Name,
                            targetPermission.ToLocalizedString()), MessageBoxIconTypes.Success);
            }

            // An error here is logged with its code and then reported through the generic
            // permission-change dialog.
            if (errorCode.IsError())
            {
                await App.Current.Logger.LogErrorAsync("Unable to change tresorMemberViewModel permission! " + errorCode, errorCode);

                await _dialogService.ShowMessageErrorAsync(Resources.Members_PermissionChangeFailed,
                    Resources.MessageBox_OK, null, null, errorCode, true);
            }
        }

        /// <summary>
        /// Hooks for derived classes that keep member lists. The base versions do nothing, and the
        /// constructor's replay calls the state hook.
        /// </summary>
        protected virtual void CoreOnTresorMemberStateEvent(ProtoWrapper<TresorMemberState> memberNew) { }

        /// <summary>
        /// Adapters that drop the core argument, so one overridable method serves both the added
        /// and the changed member events.
        /// </summary>
        private void CoreOnTresorMemberStateEvent(CoreBase core, ProtoWrapper<TresorMemberState> memberNew) => CoreOnTresorMemberStateEvent(memberNew);

        protected virtual void CoreOnTresorMemberRemovedEvent(ProtoWrapper<Empty> memberRemoved) { }

        private void CoreOnTresorMemberRemovedEvent(CoreBase core, ProtoWrapper<Empty> memberRemoved) => CoreOnTresorMemberRemovedEvent(memberRemoved);

        /// <summary>
        /// Ignores state events for other tresors. A match replaces the wrapper and also reloads
        /// the userspace state from the cache.
        /// </summary>
        private void CoreOnTresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    if (arg.TresorId == TresorStateWrapper)
                        UpdateTresorState(arg);
                }, handler: null);
        }

        private void CoreOnTresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    // The panel closes when its tresor is removed.
                    // The event comes from the engine's reader; the dialog window closes on the GUI thread.
                    if (arg.TresorId == TresorStateWrapper)
                        DispatcherExtensions.RunOnGuiSafe(_host.Cancel);
                }, handler: null);
        }

        /// <summary>
        /// Added and changed link events share this handler. UpdateLiveLinkStateAsync decides
        /// whether the link belongs to this panel.
        /// </summary>
        private void CoreOnLiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(
                () => { UpdateLiveLinkState(arg.Id, arg); }, handler: null);
        }

        /// <summary>
        /// A removal carries only the link id, so the wrapper argument stays null and the update
        /// treats it as a remove.
        /// </summary>
        private void CoreOnLiveLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(
                () => { UpdateLiveLinkState(arg.Id); }, handler: null);
        }

        /// <summary>
        /// Every tresor update also pulls the cached userspace state, keeping policy flags in step
        /// with tresor flags.
        /// </summary>
        private void UpdateTresorState(ProtoWrapper<TresorState> tresorStateWrapper)
        {
            TresorStateWrapper = tresorStateWrapper;
            UserspaceState = _coreService.Cache.UserspaceState;
        }

        /// <summary>
        /// Starts the update without awaiting it, so event handlers and the constructor return
        /// before the refetch completes.
        /// </summary>
        private void UpdateLiveLinkState(Id linkId, ProtoWrapper<LiveLinkState> liveLinkStateWrapper = null)
        {
            TaskUtilities.FireAndForgetQuietAsync(UpdateLiveLinkStateAsync(linkId, liveLinkStateWrapper), null);
        }

        private async Task UpdateLiveLinkStateAsync(Id linkId, ProtoWrapper<LiveLinkState> liveLinkStateWrapper = null)
        {
            // A removal counts only when it matches the current link's id. It then refetches the
            // tresor state and clears the shown link.
            bool isRemoveEvent = liveLinkStateWrapper == null && Equals(LiveLinkStateWrapper?.Id, linkId);
            // Null and empty paths count as equal, and other paths are compared ignoring case. For
            // example, a link on "Docs" matches a panel on "docs", and a link with an empty path
            // matches a root panel whose RelPath is null.
            bool isSameTresorAndRelPath = liveLinkStateWrapper?.TresorId == TresorStateWrapper &&
                (string.IsNullOrEmpty(liveLinkStateWrapper?.Proto?.RelPath) && string.IsNullOrEmpty(RelPath) ||
                 string.Equals(liveLinkStateWrapper?.Proto?.RelPath, RelPath, StringComparison.OrdinalIgnoreCase));
            if (isRemoveEvent || isSameTresorAndRelPath)
            {
                // The tresor state is refetched before the link is shown or cleared. If that call
                // returns an error, neither the tresor state nor the link changes.
                var (state, error) = await Core.GetTresorStateAsync(TresorStateWrapper).CallAsync();
                if (error != null)
                    return;

                UpdateTresorState(state);

                // A remove event clears the shown link. Otherwise the incoming wrapper replaces
                // the current one and raises the link notifications.
                LiveLinkStateWrapper = isRemoveEvent ? null : liveLinkStateWrapper;
            }
        }

        /// <summary>
        /// Removes exactly the eight handlers that the constructor added, in the same order.
        /// </summary>
        public void Dispose()
        {
            _coreService.Core.TresorStateEvent -= CoreOnTresorStateEvent;
            _coreService.Core.TresorRemovedEvent -= CoreOnTresorRemovedEvent;

            _coreService.Core.TresorMemberAddedEvent -= CoreOnTresorMemberStateEvent;
            _coreService.Core.TresorMemberStateEvent -= CoreOnTresorMemberStateEvent;
            _coreService.Core.TresorMemberRemovedEvent -= CoreOnTresorMemberRemovedEvent;

            _coreService.Core.LiveLinkAddedEvent -= CoreOnLiveLinkStateEvent;
            _coreService.Core.LiveLinkStateEvent -= CoreOnLiveLinkStateEvent;
            _coreService.Core.LiveLinkRemovedEvent -= CoreOnLiveLinkRemovedEvent;
        }
    }
}
