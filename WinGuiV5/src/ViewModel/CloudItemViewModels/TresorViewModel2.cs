/*
 * Backs one top-level tresor entry in the cloud browser list. Almost every bound property is
 * computed on demand from a TresorState snapshot or from a per-tresor dynamic context built by a
 * factory. Assigning TresorState raises change notifications for all those properties and
 * refreshes the live link fields. It also recomputes the folder icon and share text on a
 * background task and applies them on the GUI thread. New snapshots arrive through
 * HandleTresorStateChange once ListenToStateChanges has subscribed to the core's TresorStateEvent;
 * context changes arrive through InnerStateChanged. Commands pass TresorId or LinkId to services
 * resolved from SimpleIoc, and Dispose releases the context and both subscriptions.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.View.ContextMenuFactory;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// Implements IDisposable because the constructor registers a dynamic context in the factory
    /// and hooks its InnerStateChanged event, and only Dispose undoes both.
    /// </summary>
    public class TresorViewModel2 : CloudBrowserItemViewModelBase, IDisposable
    {
        private readonly ICoreService _coreService;
        private readonly ICloudBrowserService _cloudBrowserService;
        private readonly ITresorService _tresorService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IFileRequestService _fileRequestService;
        /// <summary>
        /// Replaced as a whole by the TresorState setter, never mutated in place here; it stays
        /// null until the constructor assigns the cached state.
        /// </summary>
        private TresorState _tresorState;
        private readonly IExperimentalsService _experimentalsService;
        /// <summary>
        /// True only while a pin or unpin request is in flight, so the view can show progress;
        /// IsPinned itself changes only when a newer TresorState arrives.
        /// </summary>
        private bool _isPinning;
        private bool _hasActiveLiveLink;
        private string _renamingName;
        /// <summary>
        /// The three adhoc flags are set from outside this class. Only the down and up flags feed
        /// TresorBadge, while all three feed IsAdhocHappening.
        /// </summary>
        private bool _adhocSyncDownHappening;
        private bool _adhocSyncUpHappening;
        private bool _adhocSyncHappening;
        /// <summary>
        /// Id of the tresor's active live link, or default when there is none; the edit, revoke,
        /// email and access-log commands all act on this value.
        /// </summary>
        private Id _linkId;
        private bool _canEditLiveLink;
        private string _shareText;
        private string _imageTag;

        /// <summary>
        /// Raised on the GUI thread after the folder icon and share text are recomputed, and again
        /// whenever the dynamic context reports an inner change.
        /// </summary>
        public event EventHandler? UpdateBadgeRequest;

        public TresorState TresorState
        {
            get => _tresorState;
            set
            {
                // The static Equals also handles the initial null field; an equal incoming
                // snapshot causes no notifications, no live link refresh and no background work.
                if (Equals(_tresorState, value)) return;
                _tresorState = value;

                // Every property derived from TresorState has to be listed in this block,
                // otherwise its bindings keep showing the previous snapshot's value.
                NotifyPropertyChanged(nameof(Name));
                NotifyPropertyChanged(nameof(NameSorting));
                NotifyPropertyChanged(nameof(PathSorting));

                NotifyPropertyChanged(nameof(IsPinned));
                NotifyPropertyChanged(nameof(GroupType));
                NotifyPropertyChanged(nameof(PinButtonToolTipText));
                NotifyPropertyChanged(nameof(PreviousOwnerEmail));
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
                NotifyPropertyChanged(nameof(CanLeave));
                NotifyPropertyChanged(nameof(CanDelete));
                NotifyPropertyChanged(nameof(CanDeleteTresor));
                NotifyPropertyChanged(nameof(CanEmptyTrash));
                NotifyPropertyChanged(nameof(TrashSize));
                NotifyPropertyChanged(nameof(CanRestoreDeletedItemsOnTresor));
                NotifyPropertyChanged(nameof(CanViewActivity));
                NotifyPropertyChanged(nameof(CanRenameTresor));

                NotifyPropertyChanged(nameof(AutomationId));
                NotifyPropertyChanged(nameof(IsNotAccessible));
                NotifyPropertyChanged(nameof(CanBeSelected));
                NotifyPropertyChanged(nameof(IsInvited));
                NotifyPropertyChanged(nameof(IsLoading));
                NotifyPropertyChanged(nameof(CanShareByRole));
                NotifyPropertyChanged(nameof(CanShare));
                NotifyPropertyChanged(nameof(ShareTooltip));

                NotifyPropertyChanged(nameof(CanCreateLink));
                NotifyPropertyChanged(nameof(CanCreateFileLiveLink));
                NotifyPropertyChanged(nameof(CanCreateDirectoryLiveLink));
                NotifyPropertyChanged(nameof(CanCreateTresorLevelLiveLink));
                NotifyPropertyChanged(nameof(CanCreateZenlavoPath));

                NotifyPropertyChanged(nameof(IsV3));
                NotifyPropertyChanged(nameof(IsNew));
                NotifyPropertyChanged(nameof(IsDataRoom));
                NotifyPropertyChanged(nameof(IsShared));

                NotifyPropertyChanged(nameof(HasSyncIssues));
                NotifyPropertyChanged(nameof(IsSyncIssuesVisible));
                NotifyPropertyChanged(nameof(TresorSyncErrorTooltipGui));
                NotifyPropertyChanged(nameof(CanBeSynced));

                NotifyPropertyChanged(nameof(SizeSorting));
                NotifyPropertyChanged(nameof(DataLocationToolTip));

                NotifyPropertyChanged(nameof(SizeText));
                NotifyPropertyChanged(nameof(TransferredFromText));
                NotifyPropertyChanged(nameof(NoAccessText));
                NotifyPropertyChanged(nameof(TresorState));

                // Runs synchronously on the setter's thread, so LinkId, HasActiveLiveLink and
                // CanEditLiveLink match the new state before the setter returns.
                UpdateLiveLinkState();

                // The task is not awaited, so ImageTag and ShareText update some time after the
                // setter returns and can trail TresorState briefly.
                Task.Run(() =>
                {
                    // _tresorState is read when the task runs, not when it is queued, so a rapid
                    // second assignment may be the state actually used here.
                    var tuple = SubfolderUtil.GetFolderImageTagAndShareText(TresorId, _tresorState, "");
                    string imageTag = tuple.folderIcon;
                    string shareText = tuple.shareText;

                    DispatcherExtensions.RunOnGui(() =>
                    {
                        ImageTag = imageTag;
                        // The loaded check reads the field again on the GUI thread; while the
                        // state is not loaded, ShareText is cleared instead of showing computed
                        // text.
                        ShareText = _tresorState.IsLoaded() ? shareText : "";
                        UpdateBadgeRequest?.Invoke(this, EventArgs.Empty);
                    });
                }).FireAndForgetQuietAsync();
            }
        }

        /// <summary>
        /// Per-tresor context supplying policy, network, pause and sync-issue data; it is prepared
        /// and destroyed with the key (TresorId, empty path, false).
        /// </summary>
        private CloudBrowserDynamicContextViewModel Context { get; }

        /// <summary>
        /// Read through App.Current on every access, so GroupType always follows the sort mode that
        /// is currently set globally.
        /// </summary>
        public GlobalData GlobalData => App.Current.Global.GlobalSpecificData;
        public override string Name => TresorState.Name;
        public bool IsPinned => TresorState.IsPinned;
        public string PreviousOwnerEmail => TresorState.TransferredFromEmail;
        public bool IsSyncOn => TresorState.SyncIsOn();
        public string SyncPath => TresorState.SyncPathNonUnc();
        /// <summary>
        /// The three data-centre properties tolerate a null TresorState and fall back to an empty
        /// string; the neighbouring properties do not.
        /// </summary>
        public string DataLocationAlpha2 => TresorState?.GetDataCenterAlpha2Code() ?? string.Empty;
        public string DataLocation => TresorState?.GetLocalizedDataCenterName() ?? string.Empty;
        public string DataCenterId => TresorState?.DatacenterId ?? string.Empty;
        public bool HasFileRequestLink => TresorState.FileRequestLinkId.Count > 0;
        /// <summary>
        /// A null SyncStats makes the comparison false, so the tresor then counts as not syncing.
        /// </summary>
        public bool IsSyncInProgress => TresorState.SyncStats?.State == TresorState.Types.SyncState.Syncing;
        public bool HasTresorSyncError => TresorState.SyncError.IsError();
        public bool IsOtherUploadsTresor => TresorState.SpecialTresorType == TresorState.Types.SpecialTresorType.OtherUploads;
        public bool CanLeave => TresorState.CanLeave;
        public bool CanDelete => TresorState.CanDelete == Error.Types.ErrorCode.Ok;
        public bool CanDeleteTresor => TresorState.CanDeleteTresor == Error.Types.ErrorCode.Ok;
        /// <summary>
        /// Both conditions must hold: with TrashSize 0 this is false even if
        /// TresorState.CanEmptyTrash is true.
        /// </summary>
        public bool CanEmptyTrash => TrashSize > 0 && TresorState.CanEmptyTrash;
        public ulong TrashSize => TresorState.TrashSize;
        public bool CanRestoreDeletedItemsOnTresor => TresorState.CanRestoreDeletedItemsOnTresor;
        public bool CanViewActivity => TresorState.CanViewActivity;
        public bool CanRenameTresor => TresorState.CanRenameTresor;
        public override string AutomationId => TresorState.Name;
        /// <summary>
        /// These four states describe tresors the user can no longer open; they drive
        /// CanBeSelected, HasWarning, TresorBadge and HandleDoubleClick.
        /// </summary>
        public bool IsNotAccessible => TresorState.State == TresorState.Types.State.KickedOut
            || TresorState.State == TresorState.Types.State.Deleted
            || TresorState.State == TresorState.Types.State.InvitationRevoked
            || TresorState.State == TresorState.Types.State.InvitationExpired;
        public bool IsInvited => TresorState.State == TresorState.Types.State.Invited;
        public bool IsLoading => TresorState.State == TresorState.Types.State.Loading;
        /// <summary>
        /// Invited, loading and inaccessible tresors can't be selected; any other state can.
        /// </summary>
        public override bool CanBeSelected => !IsNotAccessible && !IsInvited && !IsLoading;
        public bool CanShareByRole => TresorState.CanShareByRole();
        public bool CanShareByPolicy => Context.CanShareByPolicy;
        /// <summary>
        /// Requires both role and policy to allow sharing, and is false for a data room whatever
        /// the other two say.
        /// </summary>
        public bool CanShare => CanShareByRole && CanShareByPolicy && !IsDataRoom;
        /// <summary>
        /// Mirrors the directory live link flag, so CanCreateLink and CanCreateDirectoryLiveLink
        /// always agree.
        /// </summary>
        public bool CanCreateLink => TresorState.CanCreateDirectoryLiveLink;
        public bool CanCreateFileLiveLink => TresorState.CanCreateFileLiveLink;
        public bool CanCreateDirectoryLiveLink => TresorState.CanCreateDirectoryLiveLink;
        public bool CanCreateTresorLevelLiveLink => TresorState.CanCreateTresorLevelLiveLink;
        public bool CanCreateZenlavoPath => TresorState.CanCreateZenlavoPath;
        public bool IsV3 => TresorState.IsV3();
        public bool IsNew => TresorState.IsV3();
        public bool IsDataRoom => TresorState.IsDataRoom;

        public event EventHandler? HideFolderTypeInfoRequest;

        /// <summary>
        /// Follows CanShare, so it is raised from the TresorState setter; a change in the context's
        /// sharing policy alone does not raise it.
        /// </summary>
        public string ShareTooltip => CanShare
                ? Resources.CloudBrowser_ListItem_MoreMenu_Share_CanShare_ToolTip
                : Resources.CloudBrowser_ListItem_MoreMenu_Share_CanNotShare_ToolTip;

        public bool IsShared => TresorState.IsThisShared();

        public bool IsPinning
        {
            get => _isPinning;
            set
            {
                if (_isPinning == value) return;
                _isPinning = value;
                NotifyPropertyChanged(nameof(IsPinning));
            }
        }

        /// <summary>
        /// Besides its own name, the setter notifies every property that reads this value: both
        /// visibility flags and SharingSorting.
        /// </summary>
        public bool HasActiveLiveLink
        {
            get => _hasActiveLiveLink;
            set
            {
                if (_hasActiveLiveLink == value) return;
                _hasActiveLiveLink = value;
                NotifyPropertyChanged(nameof(IsCopyLinkVisible));
                NotifyPropertyChanged(nameof(IsActivityVisible));
                NotifyPropertyChanged(nameof(SharingSorting));
                NotifyPropertyChanged(nameof(HasActiveLiveLink));
            }
        }

        public bool IsPathLost => IssueType == TresorIssueType.PathLost;
        /// <summary>
        /// Requires a non-default sync transfer group id on the state and the context to report
        /// issues; either one missing yields false.
        /// </summary>
        public bool HasSyncIssues => TresorState.SyncTransferGroupIdWrapper != default && Context.HasSyncIssues;
        public bool IsInvalidNamesPresent => Context.IsInvalidNamesPresent;
        public TresorIssueType IssueType => Context.IssueType;

        /// <summary>
        /// Reports a block only while sync is off. For example, with CanSyncTresors false and sync
        /// already on, this is false because there is nothing to start.
        /// </summary>
        public bool SyncPolicyBlocksSync => (!Context.CanSyncTresors || !TresorState.CanSync) && !IsSyncOn;

        /// <summary>
        /// Sync-now is offered only for synced tresors whose sync path is a mount path or a network
        /// path.
        /// </summary>
        public bool CanSyncNow => IsSyncOn && IsNetworkDriveTresor;
        /// <summary>
        /// SyncPath is evaluated up to three times here; an empty path short-circuits to false
        /// before any Windows path check runs.
        /// </summary>
        public bool IsNetworkDriveTresor =>
                    !string.IsNullOrEmpty(SyncPath) && (WinApi.IsMountPath(SyncPath) || CommonUtils.IsNetworkPath(SyncPath));
        /// <summary>
        /// The cloud icon appears only when none of the local-sync indicators apply and the context
        /// reports no network error.
        /// </summary>
        public bool CanShowCloudIcon => !Context.IsNetworkError && !IsSyncOn && !HasTresorSyncError && !IsSyncInProgress;
        public bool CanCreateFileRequestLink => Context.CanCreateFileRequestLink;
        public bool IsSyncPaused => Context.IsSyncPausedGlobally;

        public string RenamingName
        {
            get => _renamingName;
            set
            {
                if (string.Equals(_renamingName, value, StringComparison.Ordinal)) return;
                _renamingName = value;
                NotifyPropertyChanged(nameof(RenamingName));
            }
        }

        /// <summary>
        /// Computed from the three flags, which is why each adhoc setter raises a notification for
        /// this name as well.
        /// </summary>
        public bool IsAdhocHappening => AdhocSyncDownHappening || AdhocSyncUpHappening || AdhocSyncHappening;

        public bool AdhocSyncDownHappening
        {
            get => _adhocSyncDownHappening;
            set
            {
                if (_adhocSyncDownHappening == value) return;
                _adhocSyncDownHappening = value;
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                // TresorBadge reads the down and up flags, so their setters notify it;
                // AdhocSyncHappening's setter does not, because the badge ignores that flag.
                NotifyPropertyChanged(nameof(TresorBadge));
                NotifyPropertyChanged(nameof(AdhocSyncDownHappening));
            }
        }

        public bool AdhocSyncUpHappening
        {
            get => _adhocSyncUpHappening;
            set
            {
                if (_adhocSyncUpHappening == value) return;
                _adhocSyncUpHappening = value;
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                NotifyPropertyChanged(nameof(TresorBadge));
                NotifyPropertyChanged(nameof(AdhocSyncUpHappening));
            }
        }
        public bool AdhocSyncHappening
        {
            get => _adhocSyncHappening;
            set
            {
                if (_adhocSyncHappening == value) return;
                _adhocSyncHappening = value;
                NotifyPropertyChanged(nameof(IsAdhocHappening));
                NotifyPropertyChanged(nameof(AdhocSyncHappening));
            }
        }

        public bool IsSyncIssuesVisible => HasSyncIssues;
        public bool IsShareVisible => !IsOtherUploadsTresor;
        public bool IsSyncVisible => !IsOtherUploadsTresor;
        public bool IsSyncNowVisible => CanSyncNow;
        /// <summary>
        /// Copy-link is shown only if fewer than all three other buttons are visible. A normal
        /// tresor without sync issues counts 2 and shows it; with sync issues it counts 3 and hides
        /// it.
        /// </summary>
        public bool IsCopyLinkVisible => HasActiveLiveLink
                                         && new[] { IsSyncIssuesVisible, IsShareVisible, IsSyncVisible }.Count(b => b) < 3;
        /// <summary>
        /// Same limit, but copy-link is counted. A normal tresor with an active link counts 3 and
        /// hides Activity; without a link it counts 2 and shows it.
        /// </summary>
        public bool IsActivityVisible => CanViewActivity
                                         && new[] { IsSyncIssuesVisible, IsCopyLinkVisible, IsShareVisible, IsSyncVisible }.Count(b => b) < 3;
        /// <summary>
        /// Needs both the tresor's own sync permission and the context's global permission.
        /// </summary>
        public bool CanBeSynced => TresorState.CanSync && Context.CanSyncTresors;

        /// <summary>
        /// Set only by UpdateLiveLinkState: true when an active link exists and that link allows
        /// modification.
        /// </summary>
        public bool CanEditLiveLink
        {
            get => _canEditLiveLink;
            private set
            {
                if (_canEditLiveLink == value) return;
                _canEditLiveLink = value;
                NotifyPropertyChanged(nameof(CanEditLiveLink));
            }
        }

        public Id LinkId
        {
            get => _linkId;
            set
            {
                if (_linkId == value) return;
                _linkId = value;
                NotifyPropertyChanged(nameof(LinkId));
            }
        }

        /// <summary>
        /// Chooses the list group. Loading and Loaded tresors go to starred, then transferred, then
        /// a group chosen by the current sort mode; other states get fixed groups.
        /// </summary>
        public override CloudBrowserGroupType GroupType
        {
            get
            {
                switch (TresorState.State)
                {
                    case TresorState.Types.State.Loading:
                    case TresorState.Types.State.Loaded:
                        {
                            // Pinning comes first, so a pinned tresor that was transferred still
                            // appears under Starred.
                            if (IsPinned)
                            {
                                return CloudBrowserGroupType.Starred;
                            }

                            if (!string.IsNullOrWhiteSpace(PreviousOwnerEmail))
                            {
                                return CloudBrowserGroupType.Transferred;
                            }

                            // An unknown sort mode throws, as does any tresor state not listed in
                            // the outer switch.
                            switch (GlobalData.SortMode)
                            {
                                // Type sort splits tresors into non-V3, V3 non-data-room, and data
                                // rooms; data rooms are split again into template and regular.
                                case SortType.type:
                                    if (!TresorState.IsV3())
                                    {
                                        return CloudBrowserGroupType.FolderOldType;
                                    }
                                    else if (!IsDataRoom)
                                    {
                                        return CloudBrowserGroupType.FolderNewType;
                                    }
                                    return TresorState.DataRoomState == TresorState.Types.DataRoomState.Template
                                        ? CloudBrowserGroupType.EngageTemplate
                                        : CloudBrowserGroupType.Engage;

                                // Only the Owner permission counts as "you"; every other
                                // permission is grouped as shared with you.
                                case SortType.owner:
                                    return TresorState.Permission ==
                                           TresorMemberState.Types.Permission.Owner
                                        ? CloudBrowserGroupType.DirectoryYou
                                        : CloudBrowserGroupType.DirectorySharedWithYou;
                                case SortType.synced:
                                    return !IsSyncOn ? CloudBrowserGroupType.DirectoryNotSynced : CloudBrowserGroupType.DirectorySynced;
                                case SortType.name:
                                    return CloudBrowserGroupType.Directory;
                                default:
                                    throw new ArgumentOutOfRangeException();
                            }
                        }
                    case TresorState.Types.State.KickedOut:
                    case TresorState.Types.State.Deleted:
                        {
                            return CloudBrowserGroupType.FiredOrDeleted;
                        }
                    case TresorState.Types.State.Invited:
                    case TresorState.Types.State.InvitationRevoked:
                    case TresorState.Types.State.InvitationExpired:
                        {
                            return CloudBrowserGroupType.Invitation;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Name and path sorting both use the display name, and the modification date is a constant
        /// 0, so all tresors tie on that column.
        /// </summary>
        public override string NameSorting => Name;
        public override string PathSorting => Name;
        public override long ModificationDateSorting => 0;

        /// <summary>
        /// Members weigh 3 each, and each link type adds 1 more, so at most 2 is added. For
        /// example, 2 members with a live link and no file request give 7, which stays below 3
        /// members with no links (9).
        /// </summary>
        public override uint SharingSorting
        {
            get
            {
                var val = (uint)(TresorState.MemberCount() * 3);
                if (HasActiveLiveLink) { val++; }
                if (HasFileRequestLink) { val++; }
                return val;
            }
        }

        /// <summary>
        /// Sorts by used size, the same value SizeText formats for display.
        /// </summary>
        public override ulong SizeSorting => TresorState.UsedSize;

        public string DataLocationToolTip => Smart.Format(Resources.DataLocationToolTip, TresorState?.GetLocalizedDataCenterName() ?? string.Empty);

        public override string DataLocationSorting => DataLocation;

        /// <summary>
        /// Private setter: assigned only from the GUI-thread callback in the TresorState setter.
        /// </summary>
        public string ShareText
        {
            get => _shareText;
            private set
            {
                if (String.Equals(_shareText, value, StringComparison.Ordinal)) return;
                _shareText = value;
                NotifyPropertyChanged(nameof(ShareText));
            }
        }

        public string ImageTag
        {
            get => _imageTag;
            private set
            {
                if (string.Equals(_imageTag, value, StringComparison.Ordinal)) return;
                _imageTag = value;
                NotifyPropertyChanged(nameof(ImageTag));
            }
        }

        public string SizeText => CommonUtils.GetTresorSizeText(TresorState.UsedSize);
        public string TransferredFromText => TresorState.TransferredFromEmail;

        /// <summary>
        /// Invited tresors show the inviter's name, falling back to the inviter's email if either
        /// name part is empty; other inaccessible states show a status text; all remaining states
        /// show nothing.
        /// </summary>
        public string NoAccessText
        {
            get
            {
                switch (TresorState.State)
                {
                    case TresorState.Types.State.Invited:
                        if (string.IsNullOrEmpty(TresorState.InviterFirstName) || string.IsNullOrEmpty(TresorState.InviterLastName))
                        {
                            return TresorState.InviterEmail;
                        }
                        else
                        {
                            return TresorState.InviterFirstName + " " + TresorState.InviterLastName;
                        }
                    case TresorState.Types.State.KickedOut:
                        return Resources.Tresor_Status_KickedOut;
                    case TresorState.Types.State.Deleted:
                        return Resources.Tresor_Status_Deleted;
                    case TresorState.Types.State.InvitationRevoked:
                        return Resources.Tresor_Status_InvitationRevoked;
                    case TresorState.Types.State.InvitationExpired:
                        return Resources.Tresor_Status_InvitationExpired;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Invalid item names take priority over general sync issues; if neither applies, the
        /// tooltip is an empty string.
        /// </summary>
        public string TresorSyncErrorTooltipGui => IsInvalidNamesPresent
            ? Resources.Tresor_SyncHasInvalidItemNameErrors
            : HasSyncIssues
                ? Resources.Tresor_SyncWithErrors
                : "";
        /// <summary>
        /// IsNotAccessible is included, but TresorBadge returns None for inaccessible tresors
        /// before it reaches its Alert check.
        /// </summary>
        public bool HasWarning => HasTresorSyncError || IsNotAccessible || IsInvalidNamesPresent;
        /// <summary>
        /// Reads the count from the context; it is not part of the TresorState setter's
        /// notification list.
        /// </summary>
        public string IssuesText => Smart.Format(Resources.Tresor_IssuesButton, Context.SyncErrorsCount);

        /// <summary>
        /// A priority ladder where the first match wins. For example, a synced tresor with a
        /// network error that is also syncing shows NoInternet, and selective sync outranks adhoc
        /// transfers and alerts.
        /// </summary>
        public TresorBadgeTypes TresorBadge
        {
            get
            {
                if (IsNotAccessible)
                {
                    return TresorBadgeTypes.None;
                }

                // The network and paused badges apply only to synced tresors; an unsynced tresor
                // falls through to the later checks.
                if (Context.IsNetworkError && IsSyncOn)
                {
                    return TresorBadgeTypes.NoInternet;
                }

                if (Context.IsSyncPausedGlobally && IsSyncOn)
                {
                    return TresorBadgeTypes.SyncPaused;
                }

                if (IsSyncInProgress)
                {
                    return TresorBadgeTypes.Syncing;
                }

                if (TresorState.SyncIsSelective)
                {
                    return TresorBadgeTypes.SelectiveSynced;
                }

                if (AdhocSyncDownHappening)
                {
                    return TresorBadgeTypes.AdhocDownloading;
                }

                if (AdhocSyncUpHappening)
                {
                    return TresorBadgeTypes.AdhocUploading;
                }

                if (HasSyncIssues || HasWarning)
                {
                    return TresorBadgeTypes.Alert;
                }

                if (IsSyncOn)
                {
                    return TresorBadgeTypes.Synced;
                }

                return TresorBadgeTypes.None;
            }
        }

        public string PinButtonToolTipText => !IsPinned ? Resources.SelectedTresor_PinTooltip : Resources.SelectedTresor_UnPinTooltip;
        public string SyncToggleText => !IsSyncOn ? Resources.CloudBrowser_DirectoryContextMenu_SelectiveSyncThisFolder : Resources.Tresor_SyncOnButtonText;
        public string SyncedSelectivelyBadge_ToolTip => Smart.Format(Resources.SelectedTresor_SyncedSelectivelyBadge_ToolTip, SyncPath);
        public string SyncedBadge_ToolTip => Smart.Format(Resources.SelectedTresor_SyncedBadge_ToolTip, SyncPath);

        /// <summary>
        /// All commands are created in the constructor and never replaced, so binding to them once
        /// is enough.
        /// </summary>
        public ICommand SwitchIsPinnedCommand { get; }
        public ICommand ShareCommand { get; }
        public ICommand CopyLiveLinkLinkCommand { get; }
        public ICommand ClickFileRequestLinkCommand { get; }
        public ICommand CreateFileRequestLinkCommand { get; }
        public ICommand SyncNowCommand { get; }
        public ICommand OpenActivityWallCommand { get; }
        public ICommand OpenContextMenuCommand { get; }
        public ICommand SwitchIsSyncOnCommand { get; }
        public ICommand ShowSyncIssuesCommand { get; }
        public ICommand RenameCommand { get; }
        public ICommand CopyZenlavoPathLinkCommand { get; }
        public ICommand FolderTypeInfoLearnMoreCommand { get; }
        public ICommand HideFolderTypeInfoCommand { get; }
        public ICommand SelectiveSyncCommand { get; }
        public ICommand EmailLiveLinkCommand { get; }
        public ICommand OpenLiveLinkAccessLogsCommand { get; }
        public ICommand EditLiveLinkCommand { get; }
        public ICommand RevokeLiveLinkCommand { get; }
        public ICommand OpenInFileManagerCommand { get; }
        public ICommand AdvancedRestoreCommand { get; }
        public ICommand EmptyTrashCommand { get; }
        public ICommand LeaveTresorCommand { get; }
        public ICommand RemoveTresorCommand { get; }
        public ICommand MoveCommand { get; }
        public ICommand CopyCommand { get; }
        public ICommand AckTransferCommand { get; }
        public ICommand OpenInEngageCommand { get; }

        /// <summary>
        /// The wrapper supplies only TresorId to the base constructor; the initial snapshot is read
        /// from the core cache by id.
        /// </summary>
        public TresorViewModel2(ProtoWrapper<TresorState> tresor) : base(tresor.TresorId, string.Empty, false)
        {
            // Services must be resolved before TresorState is assigned, because its setter calls
            // UpdateLiveLinkState, which uses _liveLinkService.
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            _tresorService = SimpleIoc.Default.GetInstance<ITresorService>();
            _liveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();
            _fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            _experimentalsService = SimpleIoc.Default.GetInstance<IExperimentalsService>();
            // Dispose destroys the context with exactly this key, so the two calls must stay in
            // sync if the key changes.
            Context = SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().PrepareDynamicContextViewModel(TresorId, string.Empty, false);
            Context.InnerStateChanged += ContextOnInnerStateChanged;
            // Because the field is still null, this assignment runs the whole setter: all
            // notifications, the live link refresh and the background icon computation.
            TresorState = _coreService.Cache.Tresors[TresorId].Proto;

            #region commands

            // AsyncDelegateCommand wraps the Task-returning handlers; the context menu and
            // learn-more actions are synchronous and use DelegateCommand instead.
            SwitchIsPinnedCommand = new AsyncDelegateCommand(SwitchIsPinnedAsync);
            ShareCommand = new AsyncDelegateCommand(ShareAsync);
            CopyLiveLinkLinkCommand = new AsyncDelegateCommand(CopyLiveLinkAsync);
            ClickFileRequestLinkCommand = new AsyncDelegateCommand(FileRequestLinkClickAsync);
            CreateFileRequestLinkCommand = new AsyncDelegateCommand(CreateFileRequestLinkAsync);
            SyncNowCommand = new AsyncDelegateCommand(SyncNowAsync);
            OpenActivityWallCommand = new AsyncDelegateCommand(OpenActivityWallAsync);
            OpenContextMenuCommand = new DelegateCommand(OpenContextMenu);
            SwitchIsSyncOnCommand = new AsyncDelegateCommand(SwitchIsSyncOnAsync);
            ShowSyncIssuesCommand = new AsyncDelegateCommand(ShowSyncIssuesAsync);
            RenameCommand = new AsyncDelegateCommand(RenameNowAsync);
            CopyZenlavoPathLinkCommand = new AsyncDelegateCommand(CopyZenlavoPathLinkAsync);
            FolderTypeInfoLearnMoreCommand = new DelegateCommand(FolderTypeInfoLearnMoreAction);
            HideFolderTypeInfoCommand = new AsyncDelegateCommand(HideFolderTypeInfoAction);
            SelectiveSyncCommand = new AsyncDelegateCommand(SelectiveSyncAsync);
            EmailLiveLinkCommand = new AsyncDelegateCommand(EmailLiveLinkAsync);
            OpenLiveLinkAccessLogsCommand = new AsyncDelegateCommand(OpenLiveLinkAccessLogsAsync);
            EditLiveLinkCommand = new AsyncDelegateCommand(EditLiveLinkAsync);
            RevokeLiveLinkCommand = new AsyncDelegateCommand(RevokeLiveLinkAsync);
            OpenInFileManagerCommand = new AsyncDelegateCommand(OpenInFileManagerAsync);
            AdvancedRestoreCommand = new AsyncDelegateCommand(AdvancedRestoreAsync);
            EmptyTrashCommand = new AsyncDelegateCommand(EmptyTrashAsync);
            LeaveTresorCommand = new AsyncDelegateCommand(LeaveTresorAsync);
            RemoveTresorCommand = new AsyncDelegateCommand(RemoveTresorAsync);
            MoveCommand = new AsyncDelegateCommand(MoveAsync);
            CopyCommand = new AsyncDelegateCommand(CopyAsync);
            AckTransferCommand = new AsyncDelegateCommand(AckTransferAsync);
            OpenInEngageCommand = new AsyncDelegateCommand(OpenInEngageAsync);

            #endregion
        }

        /// <summary>
        /// Not called by the constructor, so the owner decides when updates start. Each call adds
        /// another handler, and each added handler must be removed by a matching Stop call.
        /// </summary>
        public void ListenToStateChanges()
        {
            _coreService.Core.TresorStateEvent += HandleTresorStateChange;
        }

        public void StopListeningToStateChanges()
        {
            _coreService.Core.TresorStateEvent -= HandleTresorStateChange;
        }

        /// <summary>
        /// Also unsubscribes from core state events, so calling StopListeningToStateChanges
        /// beforehand is not required.
        /// </summary>
        public void Dispose()
        {
            Context.InnerStateChanged -= ContextOnInnerStateChanged;
            SimpleIoc.Default.GetInstance<ICloudBrowserContextDynamicFactory>().DestroyDynamicContextViewModel(TresorId, string.Empty, false);
            StopListeningToStateChanges();
        }

        #region event handling

        /// <summary>
        /// The core raises this event for every tresor, so only events carrying this instance's
        /// TresorId replace the snapshot.
        /// </summary>
        private void HandleTresorStateChange(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            if (arg.TresorId == TresorId)
            {
                TresorState = arg.Proto;
            }
        }

        /// <summary>
        /// Runs on the GUI thread; the empty property name tells WPF bindings that every property
        /// may have changed, which covers all the context-derived values.
        /// </summary>
        private void ContextOnInnerStateChanged()
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                DispatcherExtensions.RunOnGui(() =>
                {
                    UpdateBadgeRequest?.Invoke(this, EventArgs.Empty);
                    NotifyPropertyChanged(nameof(HasSyncIssues));
                    NotifyPropertyChanged(string.Empty);
                });
            });
        }

        /// <summary>
        /// Opens a fixed help page in the browser; it uses no instance state, so the method is
        /// static.
        /// </summary>
        private static void FolderTypeInfoLearnMoreAction(object a)
        {
            CommonUtils.NavigateToWebsite("https://zenlavo.com/r/subfolder-share", UTMsource.App);
        }

        /// <summary>
        /// The dialog's OK button hides the info for all tresors and Cancel hides it for this
        /// tresor only; a dismissed dialog (null result) changes nothing.
        /// </summary>
        private async Task HideFolderTypeInfoAction(object a)
        {
            var dialogResult = await SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageAsync(
                Resources.Subfolder_RemoveTooltip_Dialog_Title,
                okText: Resources.Subfolder_RemoveTooltip_Dialog_ButtonAll,
                cancelText: Resources.Subfolder_RemoveTooltip_Dialog_ButtonHereOnly,
                maxWidth: 550);

            if (!dialogResult.HasValue)
            {
                return;
            }

            // Raised before the choice is persisted, so listeners hide the info right away,
            // whichever option was picked.
            HideFolderTypeInfoRequest?.Invoke(this, EventArgs.Empty);

            if (dialogResult == true)
            {
                App.Current.Global.GlobalSpecificData.IsFolderTypeInfoForAllHidden = true;
            }
            else
            {
                // The per-tresor choice is stored under the tresor's ContainerId rather than
                // TresorId.
                App.Current.Global.GlobalSpecificData.AddNoInfoFolderTypeTresors(TresorState.ContainerId);
            }
        }

        private async Task SwitchIsPinnedAsync(object arg)
        {
            try
            {
                IsPinning = true;
                // Requests the opposite of the current IsPinned, and the messenger notification is
                // sent only if the request completes without throwing.
                await _tresorService.SetIsPinnedAsync(TresorId, !IsPinned);
                MessengerInstance.Send(new MessengerMessages.SetIsPinned(TresorId));
            }
            finally
            {
                // The finally block clears the progress flag even when the request fails.
                IsPinning = false;
            }
        }

        private async Task ShareAsync(object arg)
        {
            UserSessionLogger.Instance.LogLinkMetricAlways(ExtendedMetricsType.ExtendedMetrics_v5_ShareTresor_FromDetails_ShareButton, LinkMetricType.Tresor);
            await _tresorService.OpenFolderShareDialogAsync(TresorId);
        }

        /// <summary>
        /// Takes the first cached live link of this tresor whose RelPath is null or empty; if
        /// several match, cache enumeration order decides which one is used.
        /// </summary>
        private async Task CopyLiveLinkAsync(object metricsSource)
        {
            var liveLink = _coreService.Cache.LiveLinks.FirstOrDefault(
                x => x.Value.TresorId == TresorId
              && string.IsNullOrEmpty(x.Value.Proto.RelPath));
            await _liveLinkService.CopyLinkToClipboardAsync(liveLink.Key, MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown));
        }

        /// <summary>
        /// Copies the link only when there is exactly one request link and it is Active; otherwise
        /// it opens the most recently uploaded-to link. For example, one expired link or two active
        /// links both lead to navigation.
        /// </summary>
        private Task FileRequestLinkClickAsync(object metricsSource)
        {
            var links = GetFileRequestLinks();
            var first = GetFirstFileRequestLink();
            if (first == null) { return CompletedTask; }

            if (links.Count == 1 && first.Proto.State == FileRequestLinkState.Types.State.Active)
            {
                return _fileRequestService.CopyLinkAsync(MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown), first.Id);
            }
            else
            {
                return _fileRequestService.NavigateToFileRequestAsync(first.Id);
            }
        }

        /// <summary>
        /// Throws instead of silently returning, so the command is expected to be invoked only
        /// while the context allows file request creation.
        /// </summary>
        private async Task CreateFileRequestLinkAsync(object metricsSource)
        {
            if (!CanCreateFileRequestLink)
            {
                throw new UnexpectedException();
            }
            await _fileRequestService.CreateFileRequestAsync(MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown), TresorId);
        }

        private async Task SyncNowAsync(object arg)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_SyncNow);
            await _coreService.Core.SyncNowAsync(TresorId);
        }

        private async Task OpenActivityWallAsync(object arg)
        {
            await _tresorService.OpenActivityWallAsync(TresorId);
        }

        /// <summary>
        /// The source falls back to DetailsMoreTresor, so the metric below is logged only when the
        /// caller passes DetailsMore explicitly.
        /// </summary>
        private void OpenContextMenu(object arg)
        {
            var source = MetricsSourceUtils.FromObject(arg, MetricsSource.DetailsMoreTresor);
            var contextMenu = SimpleIoc.Default.GetInstance<TresorContextMenuFactory>().GetContextMenu(TresorId, source);
            // A null menu or a menu with no items is never opened.
            if (contextMenu == null || contextMenu.Items.Count < 1)
            {
                return;
            }

            if (source == MetricsSource.DetailsMore)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_MoreMenuOpened);
            }

            for (int i = 0; i < contextMenu.Items.Count; i++)
            {
                //Focus on first menu item which is not a separator
                if (contextMenu.Items[i] is System.Windows.Controls.MenuItem item)
                {
                    item.Focus();
                    break;
                }
            }
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Turns sync off when it is on, and otherwise starts the connect flow with its dialog.
        /// </summary>
        private async Task SwitchIsSyncOnAsync(object arg)
        {
            try
            {
                if (IsSyncOn)
                {
                    await _tresorService.DisconnectTresorAsync(TresorId);
                }
                else
                {
                    await _tresorService.ConnectTresorWithNewTresorDialogAsync(TresorId);
                }
            }
            finally
            {
                // The OS-side refresh runs in finally, so it happens even if the connect or
                // disconnect fails or the dialog is cancelled.
                await SimpleIoc.Default.GetInstance<IMainService>().MainModel.RefreshOsSpecificStuffAsync(false, false);
            }
        }

        private async Task ShowSyncIssuesAsync(object arg)
        {
            await _tresorService.ShowSyncIssuesAsync(TresorId);
        }

        /// <summary>
        /// The edited text is captured before RenamingName is reset to the current Name, so the
        /// core receives the user's input while the edit field reverts.
        /// </summary>
        private async Task RenameAsync(object arg)
        {
            var oldName = RenamingName;
            RenamingName = Name;
            await _coreService.Core.RenameTresorAsync(TresorId, oldName);
        }

        private async Task RenameNowAsync(object arg)
        {
            await _tresorService.RenameTresorAsync(TresorId);
        }

        /// <summary>
        /// The metric is logged only when the parameter is a MetricsSource; the path is copied
        /// either way.
        /// </summary>
        private async Task CopyZenlavoPathLinkAsync(object metricsSource)
        {
            if (metricsSource is MetricsSource source)
            {
                var parameters = new Dictionary<string, string>
                {
                    { "type", "tresor" },
                    { "location", MetricsHelper.SourceToString(source) }
                };
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_ZenlavoPath_CopyPathClicked, parameters);
            }
            await SimpleIoc.Default.GetInstance<IZenlavoPathService>().CopyZenlavoPathAsync(TresorId, "", false);
        }

        private async Task SelectiveSyncAsync(object a)
        {
            await _tresorService.SelectiveSyncAsync(TresorId);
        }

        /// <summary>
        /// Always reports ContextMenuTresorList as the metrics source, whatever parameter the
        /// command received.
        /// </summary>
        private async Task EmptyTrashAsync(object arg)
        {
            await _tresorService.EmptyTrashAsync(TresorId, MetricsSource.ContextMenuTresorList);
        }

        /// <summary>
        /// Only invocations from the context menu are counted in the leave metric; leaving happens
        /// for every source.
        /// </summary>
        private async Task LeaveTresorAsync(object metricsSource)
        {
            if (metricsSource is MetricsSource source && source == MetricsSource.ContextMenu)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v4_Tresor_LeaveTresorFromRightClick);
            }
            await _tresorService.LeaveTresorAsync(TresorId);
        }

        private async Task RemoveTresorAsync(object metricsSource)
        {
            // A parameter that isn't a MetricsSource becomes the enum's default value, which is
            // still forwarded to the service.
            var source = metricsSource is MetricsSource ms ? ms : default;
            if (source == MetricsSource.ContextMenu)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v4_Tresor_DeleteTresorFromRightClick);
            }
            await _tresorService.RemoveTresorAsync(TresorId, source);
        }

        /// <summary>
        /// Moves this tresor as a whole, passing an empty path and an empty item list;
        /// MetricsSource.Unknown is given as the fallback source.
        /// </summary>
        private async Task MoveAsync(object metricsSource)
        {
            await SimpleIoc.Default.GetInstance<IMoveCopyService>()
                .MoveAsync(
                    TresorId,
                    string.Empty,
                    new List<string>(),
                    MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown)
                );
        }

        private async Task CopyAsync(object metricsSource)
        {
            await SimpleIoc.Default.GetInstance<IMoveCopyService>()
                .CopyAsync(
                    TresorId,
                    string.Empty,
                    new List<string>(),
                    MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown)
                );
        }

        private async Task AckTransferAsync(object arg)
        {
            await _tresorService.AckTransferAsync(TresorId);
        }

        /// <summary>
        /// RelPath comes from the base class, set through the base constructor call, and is passed
        /// on together with the Tresor deep-link target.
        /// </summary>
        private async Task OpenInEngageAsync(object metricsSource)
        {
            await SimpleIoc.Default.GetInstance<INavigationService>().OpenInEngageAsync(metricsSource, TresorId, CreateDataRoomDeepLink.Types.DeepLinkTarget.Tresor, RelPath);
        }

        private async Task AdvancedRestoreAsync(object arg)
        {
            var val = arg is MetricsSource source ? source : default;
            await _tresorService.AdvancedRestoreDeletedItemsAsync(TresorId, val);
        }

        /// <summary>
        /// Returns without doing anything unless sync is on or a drive is mounted (the menu offers
        /// the entry in both cases, and the service opens the drive path when sync is off).
        /// </summary>
        private async Task OpenInFileManagerAsync(object metricsSource)
        {
            if (!IsSyncOn && SimpleIoc.Default.GetInstance<Services.Drive.IDriveService>().GetCurrentDriveType() == null)
            {
                return;
            }

            // The metric is recorded only for context-menu invocations, and only after the
            // sync-or-drive check above has passed.
            if (metricsSource is MetricsSource source && source == MetricsSource.ContextMenu)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v4_Tresor_RevealInExplorerFromRightClick);
            }
            await _tresorService.OpenInFileExplorerAsync(TresorId);
        }

        /// <summary>
        /// The four live link commands use LinkId as last set by UpdateLiveLinkState, which is
        /// default when no active link exists.
        /// </summary>
        private async Task RevokeLiveLinkAsync(object metricsSource)
        {
            await _liveLinkService.RevokeLiveLinkAsync(LinkId, MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown));
        }

        private async Task EditLiveLinkAsync(object metricsSource)
        {
            await _liveLinkService.ModifyLiveLinkAsync(LinkId, MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown));
        }

        private async Task OpenLiveLinkAccessLogsAsync(object metricsSource)
        {
            await _liveLinkService.OpenAccessLogsAsync(LinkId, MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown));
        }

        private async Task EmailLiveLinkAsync(object metricsSource)
        {
            await _liveLinkService.EmailLinkAsync(LinkId, MetricsSourceUtils.FromObject(metricsSource, MetricsSource.Unknown));
        }

        /// <summary>
        /// Queries the core cache on every call and returns a new list, so callers see the file
        /// request links as they are at that moment.
        /// </summary>
        public List<ProtoWrapper<FileRequestLinkState>> GetFileRequestLinks() =>
                SimpleIoc.Default.GetInstance<ICoreService>().Cache.FileRequests.Values.Where(x => x.TresorId == TresorId).ToList();

        /// <summary>
        /// Returns null when the tresor has no file request links. Otherwise it returns the latest
        /// LastUploadedDate; on a tie, the alphabetically first Title wins, then the lowest
        /// DatabaseId, so the choice is deterministic.
        /// </summary>
        public ProtoWrapper<FileRequestLinkState> GetFirstFileRequestLink()
        {
            var links = GetFileRequestLinks();
            if (links.IsEmpty())
            {
                return null;
            }

            var first = links
                .OrderByDescending(frl => frl.Proto.LastUploadedDate)
                .ThenBy(frl => frl.Proto.Title)
                .ThenBy(frl => frl.Proto.DatabaseId)
                .First();
            return first;
        }

        /// <summary>
        /// Asks the live link service for this tresor's active link and derives all three live link
        /// properties from that single lookup.
        /// </summary>
        private void UpdateLiveLinkState()
        {
            var link = _liveLinkService.GetExistingActiveLiveLink(TresorId);
            LinkId = link?.Id ?? default;
            HasActiveLiveLink = link != null;
            CanEditLiveLink = link != null && link.Proto.CanModify;
        }

        #endregion

        #region overrides

        /// <summary>
        /// Only one branch runs: invited tresors open invitation info, inaccessible tresors are
        /// left after logging a metric, browsable tresors open the browser, and any other case does
        /// nothing.
        /// </summary>
        public override void HandleDoubleClick()
        {
            if (IsInvited)
            {
                // These service calls are started but not awaited, so HandleDoubleClick returns
                // before the dialog, leave or browse action finishes.
                _tresorService.ShowMoreInvitationInfoDialogAsync(TresorId).FireAndForgetQuietAsync();
            }
            else if (IsNotAccessible)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Tresor_LeaveFiredOrDeletedTresor);
                _tresorService.LeaveTresorAsync(TresorId).FireAndForgetQuietAsync();
            }
            else if (TresorState.CanBrowse)
            {
                _cloudBrowserService.OpenCloudBrowserAsync(TresorId, string.Empty).FireAndForgetQuietAsync();
            }
        }

        public override SelectedContentType GetContentType() => SelectedContentType.Tresor2;
        /// <summary>
        /// Joins the name and size header labels with their values, plus ShareText, separated by "
        /// . "; it reads ShareText, which is empty until the background computation sets it.
        /// </summary>
        public override string ToString() => Resources.CloudBrowser_Header_Name + " . " + Name + " . " + ShareText + " . " + Resources.CloudBrowser_Header_Size + " . " + SizeText;
        /// <summary>
        /// Any special tresor type other than None blocks copying; every other tresor can be
        /// copied.
        /// </summary>
        public override CanCopyResult CanCopy()
        {
            if (TresorState.SpecialTresorType != TresorState.Types.SpecialTresorType.None)
            {
                return CanCopyResult.IsSpecialTresor;
            }

            return CanCopyResult.CanCopy;
        }
        /// <summary>
        /// The checks run in a fixed order and the first failure is returned. For example, a shared
        /// tresor the user doesn't own reports IsShared, not NotPermitted.
        /// </summary>
        public override CanMoveResult CanMove()
        {
            if (TresorState.SpecialTresorType != TresorState.Types.SpecialTresorType.None)
            {
                return CanMoveResult.IsSpecialTresor;
            }

            if (TresorState.IsThisOrAnyChildShared())
            {
                return CanMoveResult.IsShared;
            }

            if (TresorState.Permission != TresorMemberState.Types.Permission.Owner)
            {
                return CanMoveResult.NotPermitted;
            }

            // Checks the user's account-wide permanent-deletion permission from the cache, not a
            // setting of this tresor.
            if (_coreService.Cache.UserspaceState.CanDeletePermanently != Error.Types.ErrorCode.Ok)
            {
                return CanMoveResult.PermanentDeletionNotAllowed;
            }

            // Any cached file request link on this tresor blocks the move, whatever that link's
            // state is.
            if (_coreService.Cache.FileRequests.Any(fr => fr.Value.TresorId == TresorId))
            {
                return CanMoveResult.HasFileRequest;
            }

            if (!TresorState.CanMoveTresor)
            {
                return CanMoveResult.DisabledInTresor;
            }

            return CanMoveResult.CanMove;
        }
        #endregion
    }
}
