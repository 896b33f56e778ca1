/*
 * Presents one tresor as an item in a cloud-browser list, turning a TresorState snapshot plus a
 * per-tresor context view model into display flags, texts, badges, grouping and sort keys.
 * Replacing TresorState is the single entry point for updates: the setter raises change
 * notifications for every derived property and then re-queries the live-link service. The
 * constructor resolves services from SimpleIoc, prepares the context through a dynamic factory and
 * loads the first state from the core cache. Dispose must later destroy that same context. The
 * commands forward user actions to the tresor, live-link, file-request and core services.
 */
using GalaSoft.MvvmLight.Ioc;
using Hardcodet.Wpf.TaskbarNotification;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.ContextMenuFactory;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// Owners must call Dispose so that the context prepared in the constructor is destroyed
    /// through the factory.
    /// </summary>
    public class TresorViewModel2 : CloudBrowserItemViewModelBase, IDisposable
    {
        private readonly ICoreService _coreService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ITresorService _tresorService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IFileRequestService _fileRequestService;
        /// <summary>
        /// Backing field for nearly every derived property below; it is replaced as a whole, never
        /// edited in place.
        /// </summary>
        private TresorState _tresorState;

        public TresorState TresorState
        {
            get { return _tresorState; }
            set
            {
                // Uses static object.Equals, so an equal state (or null replacing null) returns
                // early with no notifications and no live-link refresh.
                if (Equals(_tresorState, value))
                    return;
                _tresorState = value;

                // Bindings only refresh properties named here, so any new getter that reads
                // TresorState must be added to this list or the UI keeps showing its old value.
                NotifyPropertyChanged(nameof(Name));
                NotifyPropertyChanged(nameof(IsPinned));
                NotifyPropertyChanged(nameof(GroupType));
                NotifyPropertyChanged(nameof(PinButtonToolTipText));
                NotifyPropertyChanged(nameof(IsSyncOn));
                NotifyPropertyChanged(nameof(SyncPolicyBlocksSync));
                NotifyPropertyChanged(nameof(CanSyncNow));
                NotifyPropertyChanged(nameof(IsSyncNowVisible));
                NotifyPropertyChanged(nameof(CanShowCloudIcon));
                NotifyPropertyChanged(nameof(TresorBadge));
                NotifyPropertyChanged(nameof(SyncToggleText));
                NotifyPropertyChanged(nameof(SyncPath));
                NotifyPropertyChanged(nameof(IsNetworkDriveTresor));
                NotifyPropertyChanged(nameof(SyncedSelectivelyBadge_ToolTip));
                NotifyPropertyChanged(nameof(SyncedBadge_ToolTip));
                NotifyPropertyChanged(nameof(DataLocationAlpha2));
                NotifyPropertyChanged(nameof(DataLocation));
                NotifyPropertyChanged(nameof(DataLocationSorting));
                NotifyPropertyChanged(nameof(DataCenterId));
                NotifyPropertyChanged(nameof(HasFileRequestLink));
                NotifyPropertyChanged(nameof(SharingSorting));
                NotifyPropertyChanged(nameof(IsSyncInProgress));
                NotifyPropertyChanged(nameof(HasTresorSyncError));
                NotifyPropertyChanged(nameof(HasWarning));
                NotifyPropertyChanged(nameof(IsOtherUploadsTresor));
                NotifyPropertyChanged(nameof(IsShareVisible));
                NotifyPropertyChanged(nameof(IsCopyLinkVisible));
                NotifyPropertyChanged(nameof(IsActivityVisible));
                NotifyPropertyChanged(nameof(IsSyncVisible));
                NotifyPropertyChanged(nameof(IsDrm));
                NotifyPropertyChanged(nameof(IsDrmEnabledButSettingPermission));
                NotifyPropertyChanged(nameof(IsNotAccessible));
                NotifyPropertyChanged(nameof(CanBeSelected));
                NotifyPropertyChanged(nameof(IsInvited));
                NotifyPropertyChanged(nameof(IsLoading));
                NotifyPropertyChanged(nameof(CanShare));
                NotifyPropertyChanged(nameof(IsShared));
                NotifyPropertyChanged(nameof(HasSyncIssues));
                NotifyPropertyChanged(nameof(IssueType));
                NotifyPropertyChanged(nameof(IsPathLost));
                NotifyPropertyChanged(nameof(IsSyncIssuesVisible));
                NotifyPropertyChanged(nameof(TresorSyncErrorTooltipGui));
                NotifyPropertyChanged(nameof(SizeSorting));
                NotifyPropertyChanged(nameof(DataLocationToolTip));
                NotifyPropertyChanged(nameof(ShareText));
                NotifyPropertyChanged(nameof(SizeText));
                NotifyPropertyChanged(nameof(NoAccessText));
                // TresorState itself is announced after all the properties derived from it.
                NotifyPropertyChanged(nameof(TresorState));
                
                // The live-link flag does not come from TresorState, so it is re-queried from the
                // service on every state change.
                UpdateLiveLinkState();
            }
        }

        #region CloudBrowserItemViewModelBase

        /// <summary>
        /// Supplies the values that TresorState does not hold: grouping mode, network error, global
        /// pause, sync issues and error counts. Changes to it are not announced by the TresorState
        /// setter.
        /// </summary>
        private ICloudBrowserContextViewModel Context { get; }
        /// <summary>
        /// These getters dereference TresorState directly and rely on the constructor having set
        /// it.
        /// </summary>
        public override string Name => TresorState.Name;
        public bool IsPinned => TresorState.IsPinned;
        public bool IsSyncOn => TresorState.SyncIsOn();
        public string SyncPath => TresorState.SyncPathNonUnc();
        /// <summary>
        /// The null-conditional reads here return an empty string when TresorState is null, unlike
        /// the neighbouring getters.
        /// </summary>
        public string DataLocationAlpha2 => TresorState?.GetDataCenterAlpha2Code() ?? string.Empty;

        public string DataLocation => TresorState?.GetLocalizedDataCenterName() ?? string.Empty;

        public string DataCenterId => TresorState?.DatacenterId ?? string.Empty;
        /// <summary>
        /// True as soon as at least one file-request link id is listed for the tresor.
        /// </summary>
        public bool HasFileRequestLink => TresorState.FileRequestLinkId.Count > 0;
        /// <summary>
        /// SyncStats may be null; the null-conditional then makes the comparison false, so a state
        /// without stats counts as not in progress.
        /// </summary>
        public bool IsSyncInProgress => TresorState.SyncStats?.State == TresorState.Types.SyncState.Progress;
        public bool HasTresorSyncError => TresorState.SyncError.IsError();
        public bool IsOtherUploadsTresor => TresorState.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads;
        public bool IsDrm => TresorState.IsDrm;
        /// <summary>
        /// DRM that is switched on but not yet ready counts as a warning through HasWarning.
        /// </summary>
        public bool IsDrmEnabledButSettingPermission => IsDrm && !TresorState.IsDrmReady;

        /// <summary>
        /// Six terminal member states make a tresor inaccessible. UnknownState and
        /// UnsupportedFormat are not among them, although GroupType files them under
        /// FiredOrDeleted.
        /// </summary>
        public bool IsNotAccessible =>
            TresorState.State == TresorState.Types.State.FiredFromOrganisation ||
            TresorState.State == TresorState.Types.State.MemberStateKickedOutError ||
            TresorState.State == TresorState.Types.State.MemberStateInvitationCanceled ||
            TresorState.State == TresorState.Types.State.MemberStateDeleted ||
            TresorState.State == TresorState.Types.State.MemberStateInvitationExpired ||
            TresorState.State == TresorState.Types.State.MemberStateInvitationDeclined;

        public bool IsInvited => TresorState.State == TresorState.Types.State.MemberStateInvitationSent;
        public bool IsLoading => TresorState.State == TresorState.Types.State.Loading;
        /// <summary>
        /// MemberStateInvitationRead is neither invited nor inaccessible here, so such a tresor
        /// remains selectable.
        /// </summary>
        public override bool CanBeSelected => !IsNotAccessible && !IsInvited && !IsLoading;
        /// <summary>
        /// Only Manage or Admin permission allows sharing; every other permission yields false.
        /// </summary>
        public bool CanShare => TresorState.Permission == TresorMemberState.Types.Permission.Manage || TresorState.Permission == TresorMemberState.Types.Permission.Admin;
        public bool IsShared => TresorState.IsShared();

        /// <summary>
        /// True only while the pin request started by SwitchIsPinnedAsync is running.
        /// </summary>
        private bool _IsPinning;

        public bool IsPinning
        {
            get { return _IsPinning; }
            set
            {
                if (_IsPinning == value)
                    return;
                _IsPinning = value;
                NotifyPropertyChanged(nameof(IsPinning));
            }
        }

        private bool _HasActiveLiveLink;

        /// <summary>
        /// The setter also announces the three getters that read this flag, because the TresorState
        /// setter only refreshes it indirectly through UpdateLiveLinkState.
        /// </summary>
        public bool HasActiveLiveLink
        {
            get { return _HasActiveLiveLink; }
            set
            {
                if (_HasActiveLiveLink == value)
                    return;
                _HasActiveLiveLink = value;
                NotifyPropertyChanged(nameof(IsCopyLinkVisible));
                NotifyPropertyChanged(nameof(IsActivityVisible));
                NotifyPropertyChanged(nameof(SharingSorting));
                NotifyPropertyChanged(nameof(HasActiveLiveLink));
            }
        }
        public bool IsPathLost => IssueType == TresorIssueType.PathLost;
        /// <summary>
        /// Requires a non-default sync transfer group id as well as the context flag, so a tresor
        /// without a transfer group never reports issues.
        /// </summary>
        public bool HasSyncIssues => TresorState.SyncTransferGroupIdWrapper != default(Id) && Context.HasSyncIssues;
        public bool IsInvalidNamesPresent => Context.IsInvalidNamesPresent;

        /// <summary>
        /// Returns NoError whenever HasSyncIssues is false; otherwise the context's issue type is
        /// passed through.
        /// </summary>
        public TresorIssueType IssueType
        {
            get
            {
                if(!HasSyncIssues)
                    return TresorIssueType.NoError;
                return Context.IssueType;
            }
        }

        /// <summary>
        /// Reported only while sync is off: an already synced tresor is never flagged even if
        /// policy or TresorState.CanSync forbids syncing.
        /// </summary>
        public bool SyncPolicyBlocksSync => (!Context.CanSyncTresors || !TresorState.CanSync) && !IsSyncOn;
        /// <summary>
        /// Manual sync is offered only for synced tresors whose path is a mount or network path.
        /// </summary>
        public bool CanSyncNow => IsSyncOn && IsNetworkDriveTresor;
        /// <summary>
        /// An empty or null path short-circuits to false before either path check runs.
        /// </summary>
        public bool IsNetworkDriveTresor => !string.IsNullOrEmpty(SyncPath) && (WinApi.IsMountPath(SyncPath) || CommonUtils.IsNetworkPath(SyncPath));
        /// <summary>
        /// The cloud icon shows only for unsynced tresors with no network error, no sync error and
        /// no sync in progress.
        /// </summary>
        public bool CanShowCloudIcon => !Context.IsNetworkError && !IsSyncOn && !HasTresorSyncError && !IsSyncInProgress;
        /// <summary>
        /// Reads the context alone and is not announced by the TresorState setter.
        /// </summary>
        public bool IsSyncPaused => Context.IsSyncPausedGlobally;

        private bool _IsRenamingOnUi;

        public bool IsRenamingOnUi
        {
            get { return _IsRenamingOnUi; }
            set
            {
                if (_IsRenamingOnUi == value)
                    return;
                _IsRenamingOnUi = value;
                NotifyPropertyChanged(nameof(IsRenamingOnUi));
            }
        }

        /// <summary>
        /// Holds the text typed in the rename box; RenameAsync reads it and then resets it.
        /// </summary>
        private string _RenamingName;

        public string RenamingName
        {
            get { return _RenamingName; }
            set
            {
                // The ordinal comparison makes a change that only alters letter case still notify.
                if (string.Equals(_RenamingName, value, StringComparison.Ordinal))
                    return;
                _RenamingName = value;
                NotifyPropertyChanged(nameof(RenamingName));
            }
        }

        /// <summary>
        /// Each of the three flag setters announces this combined property.
        /// </summary>
        public bool IsAdhocHappening => AdhocSyncDownHappening || AdhocSyncUpHappening || AdhocSyncHappening;

        private bool _AdhocSyncDownHappening;

        public bool AdhocSyncDownHappening
        {
            get { return _AdhocSyncDownHappening; }
            set
            {
                if(_AdhocSyncDownHappening == value)
                    return;
                _AdhocSyncDownHappening = value;
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                // TresorBadge reads the down and up flags, so both of those setters announce it.
                NotifyPropertyChanged(nameof(TresorBadge));
                NotifyPropertyChanged(nameof(AdhocSyncDownHappening));
            }
        }

        private bool _AdhocSyncUpHappening;

        public bool AdhocSyncUpHappening
        {
            get { return _AdhocSyncUpHappening; }
            set
            {
                if (_AdhocSyncUpHappening == value)
                    return;
                _AdhocSyncUpHappening = value;
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                NotifyPropertyChanged(nameof(TresorBadge));
                NotifyPropertyChanged(nameof(AdhocSyncUpHappening));
            }
        }

        private bool _AdhocSyncHappening;

        public bool AdhocSyncHappening
        {
            get { return _AdhocSyncHappening; }
            set
            {
                if (_AdhocSyncHappening == value)
                    return;
                _AdhocSyncHappening = value;
                // TresorBadge does not read this flag, so only the combined property and the flag
                // itself are announced here.
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                NotifyPropertyChanged(nameof(AdhocSyncHappening));
            }
        }
        public bool IsSyncIssuesVisible => HasSyncIssues;
        public bool IsShareVisible => !IsOtherUploadsTresor;
        public bool IsSyncVisible => !IsOtherUploadsTresor;
        public bool IsSyncNowVisible => CanSyncNow;
        /// <summary>
        /// Needs an active live link and fewer than three of the other three buttons visible.
        /// Example: a normal tresor shows share and sync (count 2), so copy-link appears; if sync
        /// issues are added the count becomes 3 and it hides.
        /// </summary>
        public bool IsCopyLinkVisible => HasActiveLiveLink && new[] { IsSyncIssuesVisible, IsShareVisible, IsSyncVisible }.Count(b => b) < 3;
        /// <summary>
        /// Counts four buttons. Example: for a normal tresor with a live link and no issues,
        /// copy-link, share and sync make 3, so activity hides. Without the live link the count is
        /// 2 and activity shows.
        /// </summary>
        public bool IsActivityVisible => new[] { IsSyncIssuesVisible, IsCopyLinkVisible, IsShareVisible, IsSyncVisible }.Count(b => b) < 3;

        /// <summary>
        /// Usable states are grouped by pin and the context grouping mode; all other states go to
        /// the FiredOrDeleted or Invitation groups.
        /// </summary>
        public override CloudBrowserGroupType GroupType
        {
            get
            {
                switch (TresorState.State)
                {
                    case TresorState.Types.State.Loading:
                    case TresorState.Types.State.Normal:
                        {
                            // Pinning takes precedence over every grouping mode.
                            if (IsPinned)
                                return CloudBrowserGroupType.Starred;
                            switch (Context.GroupingType)
                            {
                                case CloudBrowserGroupingType.Off:
                                    return CloudBrowserGroupType.Directory;
                                case CloudBrowserGroupingType.Owner:
                                    // Only Admin permission counts as owned by the user; Manage
                                    // and lower permissions go to the shared-with-you group.
                                    return TresorState.Permission == TresorMemberState.Types.Permission.Admin
                                        ? CloudBrowserGroupType.DirectoryYou
                                        : CloudBrowserGroupType.DirectorySharedWithYou;
                                case CloudBrowserGroupingType.Synced:
                                    return !IsSyncOn ? CloudBrowserGroupType.DirectoryNotSynced : CloudBrowserGroupType.DirectorySynced;
                                // A grouping mode without a case here makes the getter throw, so
                                // new modes need a case.
                                default: throw new ArgumentOutOfRangeException();
                            }
                        }
                    case TresorState.Types.State.FiredFromOrganisation:
                    case TresorState.Types.State.MemberStateKickedOutError:
                    case TresorState.Types.State.MemberStateDeleted:
                    case TresorState.Types.State.MemberStateInvitationCanceled:
                    // These two states are grouped with fired or deleted tresors even though
                    // IsNotAccessible does not cover them.
                    case TresorState.Types.State.UnknownState:
                    case TresorState.Types.State.UnsupportedFormat:
                        return CloudBrowserGroupType.FiredOrDeleted;
                    case TresorState.Types.State.MemberStateInvitationSent:
                    case TresorState.Types.State.MemberStateInvitationDeclined:
                    case TresorState.Types.State.MemberStateInvitationExpired:
                    case TresorState.Types.State.MemberStateInvitationRead:
                        return CloudBrowserGroupType.Invitation;
                    default:
                        // Any state not listed, including ones added later, makes the getter
                        // throw.
                        throw new ArgumentOutOfRangeException();
                }
            }
        }
        public override string NameSorting => Name;
        public override string PathSorting => Name;
        /// <summary>
        /// The value is constant, so all tresors tie when sorted by modification date.
        /// </summary>
        public override long ModificationDateSorting => 0;

        /// <summary>
        /// Weights members by 3 and adds 1 for each link kind, so the member count dominates.
        /// Example: 2 members with a live link gives 6+1=7, while 1 member with both links gives
        /// 3+2=5.
        /// </summary>
        public override uint SharingSorting
        {
            get
            {
                var users = (uint)(TresorState.MemberCount()) * 3;
                if (HasActiveLiveLink) users = users + 1;
                if (HasFileRequestLink) users = users + 1;

                return users;
            }
        }
        public override ulong SizeSorting => TresorState.UsedSize;

        public string DataLocationToolTip => Smart.Format(Resources.DataLocationToolTip, TresorState?.GetLocalizedDataCenterName() ?? string.Empty);
        public override string DataLocationSorting => DataLocation;
        /// <summary>
        /// Not shared gives an empty string. Otherwise the text is an inline English string built
        /// from MemberCount, for example "4 members", not a resource.
        /// </summary>
        public string ShareText => !TresorState.IsShared() ? string.Empty : $"{TresorState.MemberCount()} members";

        public string SizeText
        {
            get
            {
                // Thresholds in bytes: below 268 shows the empty-size resource text, 268 to 1023
                // shows "<1 KB", and larger sizes are formatted by FormatBytes in KB. Example: 500
                // gives "<1 KB".
                if (TresorState.UsedSize < 268)
                    return Resources.Tresor_Size_Empty;
                if (TresorState.UsedSize < 1024)
                    return "<1 KB";
                return TresorState.UsedSize.FormatBytes("KB", false, true, false);
            }
        }

        public string NoAccessText
        {
            get
            {
                switch (TresorState.State)
                {
                    case TresorState.Types.State.MemberStateInvitationSent:
                        // Shows the inviter's full name only when both first and last name are
                        // non-empty; otherwise the inviter's email is shown.
                        return string.IsNullOrEmpty(TresorState.InviterFirstName) || string.IsNullOrEmpty(TresorState.InviterLastName) ?
                            TresorState.InviterEmail :
                            TresorState.InviterFirstName + " " + TresorState.InviterLastName;
                    case TresorState.Types.State.FiredFromOrganisation:
                        return Resources.Tresor_Status_KickedOut;
                    case TresorState.Types.State.MemberStateDeleted:
                        return Resources.Tresor_Status_Deleted;
                    case TresorState.Types.State.MemberStateInvitationDeclined:
                        return Resources.Tresor_Status_InvitationRevoked;
                    case TresorState.Types.State.MemberStateInvitationExpired:
                        return Resources.Tresor_Status_InvitationExpired;
                    // Every other state returns an empty string, including
                    // MemberStateInvitationCanceled and MemberStateKickedOutError, even though
                    // both count as inaccessible.
                    default:
                        return string.Empty;
                }
            }
        }

        public string TresorSyncErrorTooltipGui
        {
            get
            {
                // Invalid item names take precedence and are reported even when HasSyncIssues is
                // false.
                if (IsInvalidNamesPresent)
                {
                    return Resources.Tresor_SyncHasInvalidItemNameErrors;
                }
                if (!HasSyncIssues)
                    return "";
                return Resources.Tresor_SyncWithErrors;
            }
        }

        /// <summary>
        /// Any one of the four conditions raises the warning; TresorBadge combines it with
        /// HasSyncIssues.
        /// </summary>
        public bool HasWarning => IsDrmEnabledButSettingPermission || HasTresorSyncError || IsNotAccessible || IsInvalidNamesPresent;

        /// <summary>
        /// The error count comes from the context, so this text is not refreshed by the TresorState
        /// setter.
        /// </summary>
        public string IssuesText => Smart.Format(Resources.Tresor_IssuesButton, Context.SyncErrorsCount);

        /// <summary>
        /// The checks run in priority order and the first match wins. Example: a selectively synced
        /// tresor during a network error shows NoInternet, not SelectiveSynced, and an inaccessible
        /// tresor always shows None.
        /// </summary>
        public TresorBadgeTypes TresorBadge
        {
            get
            {
                if (IsNotAccessible)
                    return TresorBadgeTypes.None;
                if (Context.IsNetworkError && IsSyncOn)
                    return TresorBadgeTypes.NoInternet;
                if (Context.IsSyncPausedGlobally)
                    return TresorBadgeTypes.SyncPaused;
                if (IsSyncInProgress)
                    return TresorBadgeTypes.Syncing;
                if (TresorState.SyncIsSelective)
                    return TresorBadgeTypes.SelectiveSynced;
                if (AdhocSyncDownHappening)
                    return TresorBadgeTypes.AdhocDownloading;
                if (AdhocSyncUpHappening)
                    return TresorBadgeTypes.AdhocUploading;
                // Alert needs both sync issues and a warning; sync issues without a warning fall
                // through to Synced or None.
                if (HasSyncIssues && HasWarning)
                    return TresorBadgeTypes.Alert;
                if (IsSyncOn)
                    return TresorBadgeTypes.Synced;
                return TresorBadgeTypes.None;
            }
        }

        public string PinButtonToolTipText => !IsPinned ? Resources.SelectedTresor_PinTooltip : Resources.SelectedTresor_UnPinTooltip;
        public string SyncToggleText => !IsSyncOn ? Resources.CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder : Resources.Tresor_SyncOnButtonText;

        /// <summary>
        /// Both tooltips pass SyncPath to SmartFormat as the first argument of their resource
        /// templates.
        /// </summary>
        public string SyncedSelectivelyBadge_ToolTip => Smart.Format(Resources.SelectedTresor_SyncedSelectivelyBadge_ToolTip, SyncPath);
        public string SyncedBadge_ToolTip => Smart.Format(Resources.SelectedTresor_SyncedBadge_ToolTip, SyncPath);
        #endregion

        #region Commands

        public ICommand SwitchIsPinnedCommand { get; }
        public ICommand ShareCommand { get; }
        public ICommand CopyLiveLinkLinkCommand { get; }
        public ICommand ClickFileRequestLinkCommand { get; }
        public ICommand SyncNowCommand { get; }
        public ICommand OpenActivityWallCommand { get; }
        public ICommand OpenContextMenuCommand { get; }
        public ICommand SwitchIsSyncOnCommand { get; }
        public ICommand ShowSyncIssuesCommand { get; }
        public ICommand RenameCommand { get; }

        #endregion

        /// <summary>
        /// Only tresor.TresorId is used; the state itself is reloaded from the core cache by that
        /// id.
        /// </summary>
        public TresorViewModel2(ProtoWrapper<TresorState> tresor) : base(tresor.TresorId, string.Empty, false)
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            // The live-link service must be assigned before TresorState is set, because the setter
            // calls UpdateLiveLinkState.
            _liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            _fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            // The arguments passed here must match those given to DestroyDynamicContextViewModel
            // in Dispose.
            Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().PrepareDynamicContextViewModel(TresorId, string.Empty, false);
            TresorState = _coreService.Cache.Tresors[TresorId].Proto;

            // Every command except the context-menu one wraps an async method; OpenContextMenu
            // runs synchronously.
            SwitchIsPinnedCommand = new AsyncDelegateCommand(SwitchIsPinnedAsync);
            ShareCommand = new AsyncDelegateCommand(ShareAsync);
            CopyLiveLinkLinkCommand = new AsyncDelegateCommand(CopyLiveLinkAsync);
            ClickFileRequestLinkCommand = new AsyncDelegateCommand(FileRequestLinkClickAsync);
            SyncNowCommand = new AsyncDelegateCommand(SyncNowAsync);
            OpenActivityWallCommand = new AsyncDelegateCommand(OpenActivityWallAsync);
            OpenContextMenuCommand = new DelegateCommand(OpenContextMenu);
            SwitchIsSyncOnCommand = new AsyncDelegateCommand(SwitchIsSyncOnAsync);
            ShowSyncIssuesCommand = new AsyncDelegateCommand(ShowSyncIssuesAsync);
            RenameCommand = new AsyncDelegateCommand(RenameAsync);
        }

        /// <summary>
        /// Requests the opposite of the current pin state. IsPinned itself changes only when a new
        /// TresorState arrives, and IsPinning is reset in finally even if the request throws.
        /// </summary>
        private async Task SwitchIsPinnedAsync(object arg)
        {
            try
            {
                IsPinning = true;
                await _tresorService.SetIsPinnedAsync(TresorId, !IsPinned);
            }
            finally
            {
                IsPinning = false;
            }
        }

        /// <summary>
        /// The share metric is logged before the dialog is opened.
        /// </summary>
        private async Task ShareAsync(object arg)
        {
            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromDetails_ShareButton, LinkMetricType.Tresor);
            await _tresorService.OpenTresorShareDialogAsync(TresorId, false);
        }

        /// <summary>
        /// Picks the first cached live link of this tresor whose RelPath is empty, that is, a link
        /// on the tresor itself rather than on a path inside it.
        /// </summary>
        private async Task CopyLiveLinkAsync(object metricsSource)
        {
            var kvp = _coreService.Cache.LiveLinks.FirstOrDefault(x => x.Value.TresorId == TresorId && string.IsNullOrEmpty(x.Value.Proto.RelPath));
            await _liveLinkService.CopyLinkToClipboardAsync(kvp.Key, metricsSource.FromObject(MetricsSource.Unknown));
        }

        /// <summary>
        /// Returns the service task directly instead of awaiting it; with no links it returns an
        /// already completed task.
        /// </summary>
        private Task FileRequestLinkClickAsync(object metricsSource)
        {
            List<ProtoWrapper<FileRequestLinkState>> links = GetFileRequestLinks();
            ProtoWrapper<FileRequestLinkState> firstlink = GetFirstFileRequestLink();

            if (firstlink == null)
                return CompletedTask;

            // Copies the link only when there is exactly one link and it is Active. Several links,
            // or a single inactive one, open the first link as ordered by GetFirstFileRequestLink.
            return (links.Count == 1 && firstlink.Proto.State == FileRequestLinkState.Types.State.Active) ?
                    _fileRequestService.CopyLinkAsync(metricsSource.FromObject(MetricsSource.Unknown), firstlink.Id) :
                    _fileRequestService.NavigateToFileRequestAsync(firstlink.Id);
        }

        /// <summary>
        /// The metric is logged before the sync request starts, so it is recorded even if the sync
        /// call fails.
        /// </summary>
        private async Task SyncNowAsync(object arg)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncNow);
            await _coreService.Core.SyncNowAsync(TresorId);
        }

        private async Task OpenActivityWallAsync(object arg)
        {
            await _tresorService.OpenActivityWallAsync(TresorId);
        }

        private void OpenContextMenu(object arg)
        {
            // DetailsMore is both the fallback source and the only source for which the metric is
            // logged.
            var metricSource = arg.FromObject(MetricsSource.DetailsMore);
            SimpleIoc.Default.GetInstance<TresorContextMenuFactory>().GetContextMenu(TresorId, metricSource).IsOpen = true;
            if (metricSource == MetricsSource.DetailsMore)
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_MoreMenuOpened);
        }

        /// <summary>
        /// Disconnects a synced tresor; otherwise connects it through the new-tresor dialog,
        /// passing false.
        /// </summary>
        private async Task SwitchIsSyncOnAsync(object arg)
        {
            if (IsSyncOn)
            {
                await _tresorService.DisconnectTresorAsync(TresorId);
                return;
            }
            await _tresorService.ConnectTresorWithNewTresorDialogAsync(TresorId, default(bool));
        }

        private async Task ShowSyncIssuesAsync(object arg)
        {
            await _tresorService.ShowSyncIssuesAsync(TresorId);
        }

        /// <summary>
        /// Closes the editor, captures the typed name and resets RenamingName to the current Name
        /// before awaiting. The displayed Name changes only when a new TresorState arrives.
        /// </summary>
        private async Task RenameAsync(object arg)
        {
            IsRenamingOnUi = false;
            var newName = RenamingName;
            RenamingName = Name;
            await _coreService.Core.RenameTresorAsync(TresorId, newName);
        }

        /// <summary>
        /// Resolves ICoreService again from SimpleIoc and builds a new filtered list on every call.
        /// </summary>
        public List<ProtoWrapper<FileRequestLinkState>> GetFileRequestLinks() => SimpleIoc.Default.GetInstance<ICoreService>().Cache.FileRequests.Values.Where(x => x.TresorId == TresorId).ToList();

        /// <summary>
        /// Returns null when the tresor has no file-request links.
        /// </summary>
        public ProtoWrapper<FileRequestLinkState> GetFirstFileRequestLink()
        {
            var links = GetFileRequestLinks();
            if (links.IsEmpty())
                return null;
            // Orders by most recent upload first, then by Title and DatabaseId ascending, so ties
            // still resolve to the same link each time.
            return links.OrderByDescending(frl => frl.Proto.LastUploadedDate).ThenBy(frl => frl.Proto.Title).ThenBy(frl => frl.Proto.DatabaseId).First();
        }

        /// <summary>
        /// The HasActiveLiveLink setter ignores an unchanged result, so repeated state updates
        /// raise no extra notifications.
        /// </summary>
        private void UpdateLiveLinkState()
        {
            HasActiveLiveLink = _liveLinkService.HasActiveLiveLink(TresorId, string.Empty);
        }

        #region Required overrides

        /// <summary>
        /// Checks run in order: invited opens the invitation info, inaccessible logs a metric and
        /// leaves the tresor, non-browsable does nothing, and anything else opens the cloud
        /// browser. Every call is fire-and-forget, so the method returns before the action
        /// finishes.
        /// </summary>
        public override void HandleDoubleClick()
        {
            if (IsInvited)
            {
                _tresorService.ShowMoreInvitationInfoDialogAsync(TresorId, true).FireAndForgetQuietAsync();
                return;
            }
            if (IsNotAccessible)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveFiredOrDeletedTresor);
                _tresorService.LeaveTresorAsync(TresorId).FireAndForgetQuietAsync();
                return;
            }
            if (!TresorState.CanBrowse)
                return;
            _cloudBrowserService.OpenCloudBrowserAsync(TresorId).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// Always returns Tresor2, whatever state the tresor is in.
        /// </summary>
        public override SelectedContentType GetContentType()
        {
            return SelectedContentType.Tresor2;
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Releases the context prepared in the constructor, using the same three arguments as that
        /// Prepare call.
        /// </summary>
        public void Dispose()
        {
            SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().DestroyDynamicContextViewModel(TresorId, string.Empty, false);
        }

        #endregion
    }
}
