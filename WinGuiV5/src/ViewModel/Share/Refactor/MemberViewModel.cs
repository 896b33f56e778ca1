/*
 * Presents one member of a shared tresor folder for binding: the member's state and its tresor's
 * state are held in two wrappers, and almost every display property is computed from them on each
 * read. Update looks the tresor up in the core cache, swaps both wrappers (their setters raise
 * change notifications for the dependent properties), then rebuilds the avatar, the role list and
 * the permission dropdown. Remove, copy-link and role changes are handed to the IShareFolderHost;
 * copying the email is handled here. A design-time subclass sets member state directly and never
 * calls Update.
 */
namespace WinGuiV5.ViewModel.Share.Refactor
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using SmartFormat;
    using Zenlavo.AsyncApi.Messages;
    using Zenlavo.AsyncCore.ManagedWrapper;
    using WinGuiV5.Model.Commands;
    using WinGuiV5.Services;
    using WinGuiV5.Utilities;
    using WinGuiV5.Utilities.AsyncApiExtensions;
    using WinGuiV5.Utilities.CSharpExtensions;

    /// <summary>
    /// Update must have run before most getters are read, because they dereference the wrappers
    /// without null checks and would throw NullReferenceException while the wrappers are null.
    /// </summary>
    public class MemberViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Receives remove, copy-link and permission-change requests together with this instance;
        /// none of those operations happen in this class.
        /// </summary>
        private readonly IShareFolderHost _host;

        /// <summary>
        /// Supplies the cache used by Update to find the tresor and by UserspaceState to read the
        /// subscription type.
        /// </summary>
        private readonly ICoreService _coreService;

        private readonly IDialogService _dialogService;

        private ProtoWrapper<TresorMemberState>? _tresorMemberStateWrapper;

        private ProtoWrapper<TresorState>? _tresorStateWrapper;

        #endregion Fields

        /// <summary>
        /// The setter does nothing when the new wrapper equals the old one by object.Equals.
        /// Otherwise it raises notifications for every property computed from member state, because
        /// those getters have no backing fields of their own. A new derived property must have its
        /// name added to this list or bindings will show stale values.
        /// </summary>
        public ProtoWrapper<TresorMemberState>? TresorMemberStateWrapper
        {
            get { return this._tresorMemberStateWrapper; }
            private set
            {
                if (object.Equals(this._tresorMemberStateWrapper, value))
                {
                    return;
                }

                this._tresorMemberStateWrapper = value;
                this.NotifyPropertyChanged("MemberId");
                this.NotifyPropertyChanged("MemberState");
                this.NotifyPropertyChanged("User");
                this.NotifyPropertyChanged("Extra");
                this.NotifyPropertyChanged("Name");
                this.NotifyPropertyChanged("IsMe");
                this.NotifyPropertyChanged("Email");
                this.NotifyPropertyChanged("IsPending");
                this.NotifyPropertyChanged("IsExpired");
                this.NotifyPropertyChanged("CanChangePermission");
                this.NotifyPropertyChanged("InvitationLinkUrl");
                this.NotifyPropertyChanged("IsInvitationLink");
                this.NotifyPropertyChanged("IsBelongToUnknownParentFolder");
                this.NotifyPropertyChanged("IsBelongToParentFolder");
                this.NotifyPropertyChanged("CanRemove");
                this.NotifyPropertyChanged("IsBelongToKnownParentFolder");
                this.NotifyPropertyChanged("InfoBadgeText");
                this.NotifyPropertyChanged("IsOwner");
                this.NotifyPropertyChanged("CurrentRole");
                this.NotifyPropertyChanged("CurrentPermissionString");
                this.NotifyPropertyChanged("TresorMemberStateWrapper");
            }
        }

        /// <summary>
        /// CurrentPermissionString is notified here as well as in the member setter because its
        /// dataroom check reads the tresor state.
        /// </summary>
        private ProtoWrapper<TresorState>? TresorStateWrapper
        {
            get { return this._tresorStateWrapper; }
            set
            {
                if (object.Equals(this._tresorStateWrapper, value))
                {
                    return;
                }

                this._tresorStateWrapper = value;
                this.NotifyPropertyChanged("TresorState");
                this.NotifyPropertyChanged("CurrentPermissionString");
                this.NotifyPropertyChanged("TresorStateWrapper");
            }
        }

        /// <summary>
        /// Assigned once in the public constructor; virtual so the design-time subclass can supply
        /// its own value.
        /// </summary>
        protected virtual string RelPathContainer { get; }

        public Id MemberId => this.TresorMemberStateWrapper.Id;

        private TresorState? TresorState => this.TresorStateWrapper.Proto;

        public virtual TresorMemberState? MemberState => this.TresorMemberStateWrapper.Proto;

        /// <summary>
        /// Read from the cache on every access rather than stored, so it reflects the cache at the
        /// time Update runs.
        /// </summary>
        private UserspaceState? UserspaceState => this._coreService.Cache.UserspaceState;

        public User User => this.MemberState.User;

        public string Name => this.MemberState.Name();

        public bool IsMe => this.MemberState.IsMe();

        /// <summary>
        /// Appends up to three suffixes in a fixed order; a pending member who is the current user
        /// gets the "You" suffix followed by the "Pending" one.
        /// </summary>
        public string Extra =>
                (this.User.IsMe ? " (" + Properties.Resources.Misc_You + ")" : "")
                + (this.IsPending ? " (" + Properties.Resources.Members_Pending + ")" : "")
                + (this.IsExpired ? " (" + Properties.Resources.Members_Expired + ")" : "");

        public string Email => this.MemberState.Email();

        public bool IsPending => this.MemberState.IsPending();

        public bool IsExpired => this.MemberState.IsInvitationExpired();

        public string InvitationLinkUrl => this.MemberState.InvitationLinkUrl;

        public bool IsBelongToUnknownParentFolder => this.MemberState.IsParentMember;

        /// <summary>
        /// Passes false for the flag the comparator names onlyUnknownParent, and checks against the
        /// folder path this view model was created for.
        /// </summary>
        public bool IsBelongToKnownParentFolder => this.MemberState.IsBelongToParentRelPathOf(this.RelPathContainer, false);

        public bool IsBelongToParentFolder => this.IsBelongToUnknownParentFolder || this.IsBelongToKnownParentFolder;

        public bool IsOwner => this.MemberState.IsOwner();

        /// <summary>
        /// Update always adds the current role if it is missing, so a single entry means the only
        /// choice is the role the member already has.
        /// </summary>
        public bool CanChangePermissionBecauseOfAvailableRole => this.RolesAvailable.Count > 1;

        /// <summary>
        /// Members inherited from a parent folder and expired invitations are excluded even when
        /// several roles are listed.
        /// </summary>
        public bool CanChangePermission => this.CanChangePermissionBecauseOfAvailableRole && !this.IsBelongToParentFolder && !this.IsExpired;

        public bool CanRemove => this.MemberState.CanRemove && !this.IsBelongToParentFolder;

        /// <summary>
        /// The known-parent text is chosen only when the parent path is known and the role could
        /// otherwise be changed; every other case, including members of no parent folder, gets the
        /// unknown-parent text.
        /// </summary>
        public string InfoBadgeText =>
                this.IsBelongToKnownParentFolder && this.CanChangePermissionBecauseOfAvailableRole
                        ? Properties.Resources.Subfolder_MemberSheet_ParentMember_InfoBadge
                        : Properties.Resources.Subfolder_MemberSheet_ParentMember_Unknown_InfoBadge;

        public bool IsInvitationLink => this.InvitationLinkUrl.IsNotNullOrEmpty();

        public Roles CurrentRole => this.MemberState.Permission.ToRoles();

        public string CurrentPermissionString =>
                // datarooms show "Contributor" instead of "Editor"
                (this.TresorState.IsDataRoom && this.CurrentRole == Roles.Editor) ? Properties.Resources.Enum_Role_Contributor : this.CurrentRole.ToLocalizedString();

        /// <summary>
        /// Opened by OpenPermissionChangePopupCommand and closed by ChangeRoleAction as soon as it
        /// receives a role.
        /// </summary>
        private bool _isPopupOpen = false;

        public bool IsPopupOpen
        {
            get { return this._isPopupOpen; }
            set
            {
                if (this._isPopupOpen == value)
                {
                    return;
                }

                this._isPopupOpen = value;
                this.NotifyPropertyChanged("IsPopupOpen");
            }
        }

        #region Properties

        private UserAvatarViewModel _avatarViewModel;

        public UserAvatarViewModel AvatarViewModel
        {
            get { return this._avatarViewModel; }
            protected set
            {
                if (object.Equals(this._avatarViewModel, value))
                {
                    return;
                }

                this._avatarViewModel = value;
                this.NotifyPropertyChanged("AvatarViewModel");
            }
        }

        private bool _isPermissionChangeInProgress;
        /// <summary>
        /// Both in-progress setters also notify IsLoading, because that property is computed from
        /// the two flags.
        /// </summary>
        public bool IsPermissionChangeInProgress
        {
            get { return this._isPermissionChangeInProgress; }
            set
            {
                if (this._isPermissionChangeInProgress == value)
                {
                    return;
                }

                this._isPermissionChangeInProgress = value;
                this.NotifyPropertyChanged("IsLoading");
                this.NotifyPropertyChanged("IsPermissionChangeInProgress");
            }
        }

        private bool _isRemovingInProgress;

        public bool IsRemovingInProgress
        {
            get { return this._isRemovingInProgress; }
            set
            {
                if (this._isRemovingInProgress == value)
                {
                    return;
                }

                this._isRemovingInProgress = value;
                this.NotifyPropertyChanged("IsLoading");
                this.NotifyPropertyChanged("IsRemovingInProgress");
            }
        }

        /// <summary>
        /// The same collection instance is kept for the object's lifetime; Update clears and
        /// refills it so bindings to it remain valid.
        /// </summary>
        public ObservableCollection<RolesViewModel> RolesAvailable { get; } = new ObservableCollection<RolesViewModel>();

        public bool IsLoading => this.IsPermissionChangeInProgress || this.IsRemovingInProgress;

        /// <summary>
        /// Starts as an empty dropdown so bindings have a value before Update; Update replaces it
        /// with one built from a snapshot of RolesAvailable.
        /// </summary>
        private PermissionDropdownViewModel _permissionDropdownViewModel = new PermissionDropdownViewModel();

        public PermissionDropdownViewModel PermissionDropdownViewModel
        {
            get { return this._permissionDropdownViewModel; }
            private set
            {
                if (object.Equals(this._permissionDropdownViewModel, value))
                {
                    return;
                }

                this._permissionDropdownViewModel = value;
                this.NotifyPropertyChanged("PermissionDropdownViewModel");
            }
        }

        #endregion Properties

        #region Commands

        public ICommand CopyLinkCommand { get; }

        public ICommand CopyEmailCommand { get; }

        public ICommand RemoveCommand { get; }

        public ICommand OpenPermissionChangePopupCommand { get; }

        #endregion Commands

        /// <summary>
        /// Used by the design-time subclass; leaves the services, the wrappers and the commands
        /// null.
        /// </summary>
        internal MemberViewModel()
        {
        }

        /// <summary>
        /// RelPathContainer is assigned before Update because Update notifies InfoBadgeText, which
        /// reads it. If the tresor is not in the cache, Update throws and the constructor fails
        /// before any command is created.
        /// </summary>
        public MemberViewModel(IShareFolderHost host, ICoreService coreService, IDialogService dialogService, Types.ParamMemberViewModel param)
        {
            this._host = host;
            this._coreService = coreService;
            this._dialogService = dialogService;

            this.RelPathContainer = param.RelPathContainer;
            this.Update(param.TresorMemberStateWrapper);

            this.CopyLinkCommand = new DelegateCommand(this.CopyLink, null);
            this.CopyEmailCommand = new DelegateCommand(this.CopyEmail, null);
            this.RemoveCommand = new DelegateCommand(this.Remove);
            this.OpenPermissionChangePopupCommand = new DelegateCommand(this.OpenPermissionChangePopup);
        }

        #region Actions

        /// <summary>
        /// Can be called again with fresh member state; it replaces all derived state rather than
        /// merging into it.
        /// </summary>
        public void Update(ProtoWrapper<TresorMemberState> tresorMemberStateWrapper)
        {
            var tresorId = tresorMemberStateWrapper.TresorId;
            // The member's tresor must already be in the core cache; otherwise an
            // ArgumentException is thrown and nothing is changed.
            if (!this._coreService.Cache.Tresors.TryGetValue(tresorId, out var tresorStateWrapper))
            {
                throw new ArgumentException("There is no tresor with given tresor Id");
            }

            this.TresorMemberStateWrapper = tresorMemberStateWrapper;
            this.TresorStateWrapper = tresorStateWrapper;

            // A new avatar is built on every Update, passing whether the member is pending or has
            // an expired invitation.
            this.AvatarViewModel = new UserAvatarViewModel(this.User, this.IsPending || this.IsExpired);

            // On a free subscription, Viewer and Editor entries get false as their second
            // argument, while Manager and Owner always get true.
            var userspaceIsFree = this.UserspaceState.SubscriptionType == UserspaceState.Types.SubscriptionType.Free;

            // Cleared first so repeated Update calls do not duplicate entries.
            this.RolesAvailable.Clear();

            // Entries are added in the fixed order Viewer, Editor, Manager, Owner, whatever the
            // order of CanChangePermissionTo.
            if (this.MemberState.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Viewer))
            {
                this.RolesAvailable.Add(new RolesViewModel(Roles.Viewer, !userspaceIsFree));
            }

            if (this.MemberState.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Editor))
            {
                this.RolesAvailable.Add(new RolesViewModel(Roles.Editor, !userspaceIsFree));
            }

            if (this.MemberState.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Manager))
            {
                this.RolesAvailable.Add(new RolesViewModel(Roles.Manager, true));
            }

            if (this.MemberState.CanChangePermissionTo.Contains(TresorMemberState.Types.Permission.Owner))
            {
                this.RolesAvailable.Add(new RolesViewModel(Roles.Owner, true));
            }

            // add current role to end of the list if it is not available yet
            if (this.RolesAvailable.All(a => a.Role != this.MemberState.Permission.ToRoles()))
            {
                // For example, an Owner whose CanChangePermissionTo holds only Viewer gets the
                // list Viewer, Owner. An empty CanChangePermissionTo yields just the current role,
                // so CanChangePermissionBecauseOfAvailableRole becomes false.
                this.RolesAvailable.Add(new RolesViewModel(this.MemberState.Permission.ToRoles(), true));
            }

            // Raised again here because the member-wrapper setter notified these before
            // RolesAvailable had been rebuilt.
            this.NotifyPropertyChanged("CanChangePermissionBecauseOfAvailableRole");
            this.NotifyPropertyChanged("CanChangePermission");
            this.NotifyPropertyChanged("InfoBadgeText");

            // True when the member has no relative path and is also not flagged as a parent
            // member.
            var isMembershipParentOutdated = this.MemberState.RelPath.IsNullOrEmpty() && !this.MemberState.IsParentMember;

            // A new role-change command is created on each Update and bound to ChangeRoleAction.
            this.PermissionDropdownViewModel = new PermissionDropdownViewModel(
                                                                        this.RolesAvailable.ToList(),
                                                                        new DelegateCommand(this.ChangeRoleAction),
                                                                        isMembershipParentOutdated);
        }

        /// <summary>
        /// Only an explicit true result (the Upgrade button) opens the upgrade site; a null or
        /// false result does nothing.
        /// </summary>
        private async Task ShowUpgradeAsync()
        {
            var result = await this._dialogService.ShowMessageAsync(
                    Properties.Resources.Members_InviteImpossible,
                    null,
                    Properties.Resources.MessageBox_Upgrade,
                    Properties.Resources.MessageBox_Later,
                    Error.Types.ErrorCode.UserError,
                    false,
                    false,
                    null,
                    null,
                    MessageBoxIconTypes.Error,
                    null,
                    false,
                    null,
                    550);
            if (result.HasValue && result.Value)
            {
                await CommonUtils.NavigateToUpgradeSiteAsync(
                        App.Current.Global,
                        UpgradeMetricsType.UpgradeMetrics_MemberPermissionLimit,
                        null);
            }
        }

        /// <summary>
        /// Arguments that are not a Roles value are ignored. The popup is closed before the
        /// comparison, so choosing the current role only closes it; any other role is passed to the
        /// host.
        /// </summary>
        private void ChangeRoleAction(object? a)
        {
            if (!(a is Roles newRole))
            {
                return;
            }

            this.IsPopupOpen = false;

            if (newRole == this.CurrentRole)
            {
                return;
            }

            this._host.ChangePermission(this, newRole);
        }

        /// <summary>
        /// The email is formatted into the toast text with SmartFormat after being placed on the
        /// clipboard.
        /// </summary>
        private void CopyEmail(object? a)
        {
            CommonUtils.ClipboardSetText(this.Email);
            ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_CopiedToClipboard_2.FormatSmart(this.Email), MessageBoxIconTypes.Success);
        }

        /// <summary>
        /// Passes this instance so the host can read the member's invitation link.
        /// </summary>
        private void CopyLink(object? a)
        {
            this._host.CopyInvitationLink(this);
        }

        private void Remove(object? a)
        {
            this._host.Remove(this);
        }

        private void OpenPermissionChangePopup(object? a)
        {
            this.IsPopupOpen = true;
        }

        #endregion Actions

        #region NestedTypes

        public static class Types
        {
            /// <summary>
            /// Carries the constructor inputs: the member state wrapper that goes to Update and the
            /// folder path used for the parent-folder checks.
            /// </summary>
            public class ParamMemberViewModel
            {
                public string RelPathContainer { get; }

                public ProtoWrapper<TresorMemberState>? TresorMemberStateWrapper { get; }

                public ParamMemberViewModel(ProtoWrapper<TresorMemberState>? tresorMemberStateWrapper, string relPathContainer)
                {
                    this.TresorMemberStateWrapper = tresorMemberStateWrapper;
                    this.RelPathContainer = relPathContainer;
                }
            }
        }

        #endregion NestedTypes
    }

    /// <summary>
    /// Supplies fixed member state for design views through the overridden MemberState. Because
    /// Update is never called, the wrappers stay null, so members that read them directly, such as
    /// MemberId and CurrentPermissionString, have no value here.
    /// </summary>
    public class MemberViewModelDesignTime : MemberViewModel
    {
        public override TresorMemberState? MemberState { get; }

        protected override string RelPathContainer { get; }

        public MemberViewModelDesignTime(
                User user,
                string relPathMember = "",
                string relPathContainer = "",
                TresorMemberState.Types.State state = TresorMemberState.Types.State.Accepted,
                string invitationLinkUrl = "")
        {
            // For example, a user who is not the current user with relPathMember "a" becomes a
            // removable Manager with three roles, while the current user becomes an Owner with no
            // roles and cannot be removed.
            var modifyable = !user.IsMe && relPathMember.IsNotNullOrEmpty();
            this.MemberState = new TresorMemberState
            {
                User = user,
                Permission = user.IsMe ? TresorMemberState.Types.Permission.Owner : TresorMemberState.Types.Permission.Manager,
                State = state,
                InvitationLinkUrl = invitationLinkUrl,
                CanRemove = modifyable,
                RelPath = relPathMember
            };
            this.RelPathContainer = relPathContainer;
            if (modifyable)
            {
                this.RolesAvailable.Add(new RolesViewModel(Roles.Editor, true));
                this.RolesAvailable.Add(new RolesViewModel(Roles.Manager, true));
                this.RolesAvailable.Add(new RolesViewModel(Roles.Viewer, true));
            }
            this.AvatarViewModel = new UserAvatarViewModel(user, false);
        }
    }
}
