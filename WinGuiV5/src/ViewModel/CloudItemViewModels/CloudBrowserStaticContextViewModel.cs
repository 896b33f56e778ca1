/*
 * Holds the state of one cloud browser location as change-notifying properties for the UI to bind
 * to. A location is a tresor, a relative path inside it, and whether it is the trash view. The
 * constructor resolves the lock and core services from the default IoC container and rejects a
 * tresor id that is absent from the core cache. InitializeAsync then fills the remaining
 * properties from four sources: global state, userspace policy state, the lock service and the
 * tresor's cached state. The protected update methods each refresh one group of properties, so
 * derived classes can call them again when that source changes. Every setter first compares
 * against the stored value and raises a notification only on a real change, so repeated refreshes
 * with unchanged data stay silent.
 */
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.GlobalState.Types;
using static Zenlavo.AsyncApi.Messages.TresorMemberState.Types;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

using static Zenlavo.AsyncApi.Messages.TresorState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using GalaSoft.MvvmLight.Ioc;

using SpecialTresorType = Zenlavo.AsyncApi.Messages.TresorState.Types.SpecialTresorType;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// TresorId, RelPath and IsTrash are fixed at construction. Every other property has a
    /// non-public setter (CanMoveToTrash excepted) and is written only by the update methods below,
    /// which may run again after construction.
    /// </summary>
    public class CloudBrowserStaticContextViewModel : ViewModelBase, ICloudBrowserContextViewModel
    {
        //Constants
        private readonly ILockService _lockService;
        /// <summary>
        /// Protected so derived classes can read the same core cache this class uses for tresor and
        /// userspace state.
        /// </summary>
        protected readonly ICoreService CoreService;

        //Static
        /// <summary>
        /// Tresor id
        /// </summary>
        public TresorId TresorId { get; }

        /// <summary>
        /// Relative path to tresor (windows relative path string)
        /// </summary>
        public string RelPath { get; }

        /// <summary>
        /// Trash View
        /// </summary>
        public bool IsTrash { get; }

        //Static - Tresor state
        /// <summary>
        /// Ability to use file locking
        /// </summary>
        public bool CanLock
        {
            get => _canLock;
            private set
            {
                // The same guard appears in every setter: assigning the value already stored
                // returns early, so no notification is raised and bound views are not refreshed
                // needlessly.
                if (_canLock == value) return;

                _canLock = value;
                // Raises the base class change notification after the field is updated, so a
                // handler reading the property sees the new value.
                NotifyPropertyChanged();
            }
        }
        private bool _canLock;

        /// <summary>
        /// True only when the userspace reports ErrorCode.Ok for this action; every other error
        /// code becomes false, and the specific reason is dropped.
        /// </summary>
        public bool CanMoveOrDownloadFromTrash
        {
            get => _canMoveOrDownloadFromTrash;
            private set
            {
                if (_canMoveOrDownloadFromTrash == value) return;

                _canMoveOrDownloadFromTrash = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canMoveOrDownloadFromTrash;

        public bool CanDeletePermanently
        {
            get => _canDeletePermanently;
            private set
            {
                if (_canDeletePermanently == value) return;

                _canDeletePermanently = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canDeletePermanently;

        /// <summary>
        /// Applying policies
        /// </summary>
        public bool CanSyncTresors
        {
            get => _canSyncTresors;
            private set
            {
                if (_canSyncTresors == value) return;

                _canSyncTresors = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canSyncTresors;

        /// <summary>
        /// Applying policies
        /// </summary>
        public bool CanShareByPolicy
        {
            get => _canShareByPolicy;
            private set
            {
                if (_canShareByPolicy == value) return;

                _canShareByPolicy = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canShareByPolicy;

        /// <summary>
        /// Applying policies
        /// </summary>
        public bool CanCreateLiveLinkByPolicy
        {
            get => _canCreateLiveLinkByPolicy;
            private set
            {
                if (_canCreateLiveLinkByPolicy == value) return;

                _canCreateLiveLinkByPolicy = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateLiveLinkByPolicy;

        /// <summary>
        /// Copied from the tresor's SyncTransferGroupIdWrapper on each tresor refresh. The change
        /// check relies on the == operator of the Id type.
        /// </summary>
        public Id SyncTransferGroupId
        {
            get => _syncTransferGroupId;
            private set
            {
                if (_syncTransferGroupId == value) return;

                _syncTransferGroupId = value;
                NotifyPropertyChanged();
            }
        }
        private Id _syncTransferGroupId;

        //Dynamic
        //Dynamic - Tresor State
        /// <summary>
        /// Current name of this view (tresor name)
        /// </summary>
        public string TresorName
        {
            get => _tresorName;
            private set
            {
                // Ordinal comparison is case-sensitive, so a rename from "Docs" to "docs" still
                // counts as a change and notifies bindings.
                if (string.Equals(_tresorName, value, StringComparison.Ordinal)) return;

                _tresorName = value;
                NotifyPropertyChanged();
            }
        }
        private string _tresorName;

        public bool IsRoot
        {
            get => _isRoot;
            private set
            {
                if (_isRoot == value) return;

                _isRoot = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isRoot;

        public string SyncPath
        {
            get => _syncPath;
            private set
            {
                // Holds the result of SyncPathNonUnc, compared ordinally. A path differing only in
                // letter case therefore also raises a notification.
                if (string.Equals(_syncPath, value, StringComparison.Ordinal)) return;

                _syncPath = value;
                NotifyPropertyChanged();
            }
        }
        private string _syncPath;

        public bool IsSynced
        {
            get => _isSynced;
            private set
            {
                if (_isSynced == value) return;

                _isSynced = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isSynced;

        /// <summary>
        /// Current users permission for the current tresor
        /// </summary>
        public Permission Permission
        {
            get => _permission;
            private set
            {
                if (_permission == value) return;

                _permission = value;
                NotifyPropertyChanged();
            }
        }
        private Permission _permission;

        /// <summary>
        /// Ability to create folders and upload files
        /// </summary>
        public bool CanEdit
        {
            get => _canEdit;
            private set
            {
                if (_canEdit == value) return;

                _canEdit = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canEdit;

        public bool CanCopy
        {
            get => _canCopy;
            private set
            {
                if (_canCopy == value) return;

                _canCopy = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCopy;

        public bool CanMove
        {
            get => _canMove;
            private set
            {
                if (_canMove == value) return;

                _canMove = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canMove;

        public bool CanSync
        {
            get => _canSync;
            private set
            {
                if (_canSync == value) return;

                _canSync = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canSync;

        /// <summary>
        /// Kept as an ErrorCode rather than a bool, so a binding or caller can tell why deleting is
        /// refused instead of only whether it is allowed. Ok means permitted.
        /// </summary>
        public ErrorCode CanDelete
        {
            get => _canDelete;
            private set
            {
                if (_canDelete == value) return;

                _canDelete = value;
                NotifyPropertyChanged();
            }
        }
        private ErrorCode _canDelete;

        public bool CanMoveToTrash
        {
            get => _canMoveToTrash;
            // Unlike the neighbouring properties this setter is public, so outside code can change
            // the value. The next UpdateTresorRelatedPropertiesAsync call overwrites it with the
            // tresor's own CanMoveToTrash.
            set
            {
                if (_canMoveToTrash == value) return;

                _canMoveToTrash = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canMoveToTrash;

        public bool CanCreateSubtresor
        {
            get => _canCreateSubtresor;
            private set
            {
                if (_canCreateSubtresor == value) return;

                _canCreateSubtresor = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateSubtresor;

        public bool CanShareByRole
        {
            get => _canShareByRole;
            private set
            {
                if (_canShareByRole == value) return;

                _canShareByRole = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canShareByRole;

        public bool CanCreateTresorLevelLiveLink
        {
            get => _canCreateTresorLevelLiveLink;
            private set
            {
                if (_canCreateTresorLevelLiveLink == value) return;

                _canCreateTresorLevelLiveLink = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateTresorLevelLiveLink;

        public bool CanCreateFileLiveLinks
        {
            get => _canCreateFileLiveLinks;
            private set
            {
                if (_canCreateFileLiveLinks == value) return;

                _canCreateFileLiveLinks = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateFileLiveLinks;

        public bool CanCreateDirectoryLiveLinks
        {
            get => _canCreateDirectoryLiveLinks;
            private set
            {
                if (_canCreateDirectoryLiveLinks == value) return;

                _canCreateDirectoryLiveLinks = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateDirectoryLiveLinks;

        public bool CanCreateFileRequestLink
        {
            get => _canCreateFileRequestLink;
            private set
            {
                if (_canCreateFileRequestLink == value) return;

                _canCreateFileRequestLink = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateFileRequestLink;

        public bool CanViewActivity
        {
            get => _canViewActivity;
            private set
            {
                if (_canViewActivity == value) return;

                _canViewActivity = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canViewActivity;

        public bool CanRestoreDeletedItemsOnTresor
        {
            get => _canRestoreDeletedItemsOnTresor;
            private set
            {
                if (_canRestoreDeletedItemsOnTresor == value) return;

                _canRestoreDeletedItemsOnTresor = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canRestoreDeletedItemsOnTresor;

        public bool CanCreateZenlavoPath
        {
            get => _canCreateZenlavoPath;
            private set
            {
                if (_canCreateZenlavoPath == value) return;

                _canCreateZenlavoPath = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canCreateZenlavoPath;

        public bool CanEmptyTrash
        {
            get => _canEmptyTrash;
            private set
            {
                if (_canEmptyTrash == value) return;

                _canEmptyTrash = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canEmptyTrash;

        public bool CanRenameTresor
        {
            get => _canRenameTresor;
            private set
            {
                if (_canRenameTresor == value) return;

                _canRenameTresor = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canRenameTresor;

        public bool CanLeave
        {
            get => _canLeave;
            private set
            {
                if (_canLeave == value) return;

                _canLeave = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canLeave;

        /// <summary>
        /// Like CanDelete this keeps the full ErrorCode from the tresor state, so the refusal
        /// reason stays available.
        /// </summary>
        public ErrorCode CanDeleteTresor
        {
            get => _canDeleteTresor;
            private set
            {
                if (_canDeleteTresor == value) return;

                _canDeleteTresor = value;
                NotifyPropertyChanged();
            }
        }
        private ErrorCode _canDeleteTresor;

        public bool CanMoveTresor
        {
            get => _canMoveTresor;
            private set
            {
                if (_canMoveTresor == value) return;

                _canMoveTresor = value;
                NotifyPropertyChanged();
            }
        }
        private bool _canMoveTresor;

        public bool IsShared
        {
            get => _isShared;
            private set
            {
                if (_isShared == value) return;

                _isShared = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isShared;

        /// <summary>
        /// Filled by IsSharedStrict while IsShared is filled by IsThisShared. Both are refreshed
        /// together from the same tresor state, so the two can legitimately differ.
        /// </summary>
        public bool IsSharedStrict
        {
            get => _isSharedStrict;
            private set
            {
                if (_isSharedStrict == value) return;

                _isSharedStrict = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isSharedStrict;

        /// <summary>
        /// Describes this view's path, not just the tresor. It is the one tresor-related value
        /// obtained asynchronously, from CheckIfPathIsSyncedPathAsync with TresorId and RelPath.
        /// </summary>
        public bool IsSyncedLocally
        {
            get => _isSyncedLocally;
            private set
            {
                if (_isSyncedLocally == value) return;

                _isSyncedLocally = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isSyncedLocally;

        /// <summary>
        /// This class never assigns HasSyncIssues, IsInvalidNamesPresent, SyncErrorsCount or
        /// IssueType. They keep their defaults (false, 0, the enum's zero value) unless a derived
        /// class sets them through the protected setters or overrides the getters.
        /// </summary>
        public virtual bool HasSyncIssues
        {
            get => _hasSyncIssues;
            protected set
            {
                if (_hasSyncIssues == value) return;

                _hasSyncIssues = value;
                NotifyPropertyChanged();
            }
        }
        private bool _hasSyncIssues;

        public virtual bool IsInvalidNamesPresent
        {
            get => _isInvalidNamesPresent;
            protected set
            {
                if (_isInvalidNamesPresent == value) return;

                _isInvalidNamesPresent = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isInvalidNamesPresent;

        public virtual int SyncErrorsCount
        {
            get => _syncErrorsCount;
            protected set
            {
                if (_syncErrorsCount == value) return;

                _syncErrorsCount = value;
                NotifyPropertyChanged();
            }
        }
        private int _syncErrorsCount;

        public virtual TresorIssueType IssueType
        {
            get => _issueType;
            protected set
            {
                if (_issueType == value) return;

                _issueType = value;
                NotifyPropertyChanged();
            }
        }
        private TresorIssueType _issueType;

        public bool IsDataRoom
        {
            get => _isDataRoom;
            private set
            {
                if (_isDataRoom == value) return;

                _isDataRoom = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isDataRoom;

        //Dynamic - Other
        public bool HasLockedFile
        {
            get => _hasLockedFile;
            private set
            {
                if (_hasLockedFile == value) return;

                _hasLockedFile = value;
                NotifyPropertyChanged();
            }
        }
        private bool _hasLockedFile;

        /// <summary>
        /// True only for the ServerUnreachableSincePaused network state; any other network state,
        /// including other failure states, yields false.
        /// </summary>
        public bool IsNetworkError
        {
            get => _isNetworkError;
            private set
            {
                if (_isNetworkError == value) return;

                _isNetworkError = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isNetworkError;

        public bool IsSyncPausedGlobally
        {
            get => _isSyncPausedGlobally;
            private set
            {
                if (_isSyncPausedGlobally == value) return;

                _isSyncPausedGlobally = value;
                NotifyPropertyChanged();
            }
        }
        private bool _isSyncPausedGlobally;

        //Dynamic - User specific
        public CloudBrowserGroupingType GroupingType
        {
            get => _groupingType;
            private set
            {
                if (_groupingType == value) return;

                _groupingType = value;
                NotifyPropertyChanged();
            }
        }
        private CloudBrowserGroupingType _groupingType;

        //Class methods
        public CloudBrowserStaticContextViewModel(TresorId tresorId, string relPath, bool isTrash)
        {
            // TresorId must be assigned before the cache check below, because that check reads the
            // property rather than the parameter.
            TresorId = tresorId;
            RelPath = relPath;
            IsTrash = isTrash;

            // Both services come from the SimpleIoc default container, so they must be registered
            // before any instance is created. The CoreService lookup must come before the cache
            // check that uses it.
            _lockService = SimpleIoc.Default.GetInstance<ILockService>();
            CoreService = SimpleIoc.Default.GetInstance<ICoreService>();

            // A tresor id absent from the core cache fails construction with an ArgumentException
            // instead of producing a view model with nothing to display.
            if (!CoreService.Cache.Tresors.ContainsKey(TresorId))
            {
                throw new ArgumentException("Invalid tresor id used to create CloudBrowserStaticContextViewModel");
            }
        }

        /// <summary>
        /// Must be awaited after construction; until then every dynamic property holds its default
        /// (false, null, 0 or the zero enum value). The three synchronous updates complete before
        /// the tresor update begins awaiting, so global, userspace and lock values are already set
        /// if that await yields.
        /// </summary>
        public async Task InitializeAsync()
        {
            // Global values come from the static CoreBase.GlobalState and the application's
            // GlobalSpecificData, not from the per-instance CoreService cache.
            UpdateGlobalStateRelatedProperties(CoreBase.GlobalState, App.Current.Global.GlobalSpecificData);
            UpdateUserspaceRelatedProperties(CoreService.Cache.UserspaceState);
            UpdateHasLockedFile();


            // Reads the tresor's cached Proto at the moment of the call, which may differ from the
            // state the constructor checked against.
            await UpdateTresorRelatedPropertiesAsync(CoreService.Cache.Tresors[TresorId].Proto);
        }

        /// <summary>
        /// Maps userspace policy to bools. Some values are compared against ErrorCode.Ok and others
        /// come from extension methods on UserspaceState; either way, any refusal becomes false.
        /// </summary>
        protected void UpdateUserspaceRelatedProperties(UserspaceState us)
        {
            CanMoveOrDownloadFromTrash = us.CanMoveOrDownloadFromTrash == ErrorCode.Ok;
            CanDeletePermanently = us.CanDeletePermanently();
            CanSyncTresors = us.CanSyncTresors == ErrorCode.Ok;
            CanShareByPolicy = us.CanShareTresors();
            CanCreateLiveLinkByPolicy = us.CanCreateLiveLinks();
        }

        /// <summary>
        /// Copies one tresor state onto the properties, so calling it again with a newer state
        /// refreshes them; only the fields whose value differs raise notifications. The single
        /// await comes last, so all other properties are already updated when the method first
        /// yields.
        /// </summary>
        protected async Task UpdateTresorRelatedPropertiesAsync(TresorState tresor)
        {
            // Tresor related properties
            TresorName = tresor.Name;
            SyncTransferGroupId = tresor.SyncTransferGroupIdWrapper;
            IsRoot = tresor.SpecialTresorType == SpecialTresorType.Root;
            IsDataRoom = tresor.IsDataRoom;
            SyncPath = tresor.SyncPathNonUnc();
            IsSynced = tresor.SyncIsOn();
            Permission = tresor.Permission;

            // Tresorproto properties
            CanLock = tresor.CanUseFileLocking == ErrorCode.Ok;
            CanEdit = tresor.CanEdit;
            CanCopy = tresor.CanCopy;
            CanMove = tresor.CanMove;
            CanSync = tresor.CanSync;
            CanDelete = tresor.CanDelete;
            CanMoveToTrash = tresor.CanMoveToTrash;
            CanCreateSubtresor = tresor.CanCreateSubtresor;
            CanShareByRole = tresor.CanShareByRole();
            CanCreateTresorLevelLiveLink = tresor.CanCreateTresorLevelLiveLink;
            CanCreateFileLiveLinks = tresor.CanCreateFileLiveLink;
            CanCreateDirectoryLiveLinks = tresor.CanCreateDirectoryLiveLink;
            // Also reduced from ErrorCode to bool, whereas CanDelete and CanDeleteTresor further
            // down keep the full ErrorCode.
            CanCreateFileRequestLink = tresor.CanCreateFileRequestLink == ErrorCode.Ok;
            CanViewActivity = tresor.CanViewActivity;
            CanRestoreDeletedItemsOnTresor = tresor.CanRestoreDeletedItemsOnTresor;
            CanCreateZenlavoPath = tresor.CanCreateZenlavoPath;
            CanEmptyTrash = tresor.CanEmptyTrash;
            CanRenameTresor = tresor.CanRenameTresor;
            CanLeave = tresor.CanLeave;
            CanDeleteTresor = tresor.CanDeleteTresor;
            CanMoveTresor = tresor.CanMoveTresor;
            IsShared = tresor.IsThisShared();
            IsSharedStrict = tresor.IsSharedStrict();
            // The await makes this the last assignment. A caller observing the properties
            // mid-update may see every other value new while this one is still the old one.
            IsSyncedLocally = await tresor.CheckIfPathIsSyncedPathAsync(TresorId, RelPath, true);
        }

        /// <summary>
        /// Asks the lock service whether any lock exists inside the folder at RelPath of this
        /// tresor. It is called once from InitializeAsync, and a derived class can call it again
        /// when locks change.
        /// </summary>
        protected void UpdateHasLockedFile()
        {
            HasLockedFile = _lockService.HasLockInsideFolder(TresorId, RelPath);
        }

        /// <summary>
        /// Refreshes the properties that follow application-wide state rather than this tresor:
        /// network reachability, the global sync pause and the user's grouping choice.
        /// </summary>
        protected void UpdateGlobalStateRelatedProperties(GlobalState gs, GlobalData gd)
        {
            IsNetworkError = gs.NetworkState == NetworkState.ServerUnreachableSincePaused;
            IsSyncPausedGlobally = gs.PauseSync;
            // A C# enum cast does not validate its input, so a SortMode with no matching
            // CloudBrowserGroupingType member is stored as an undefined enum value without error.
            GroupingType = (CloudBrowserGroupingType)gd.SortMode;
        }
    }
}
