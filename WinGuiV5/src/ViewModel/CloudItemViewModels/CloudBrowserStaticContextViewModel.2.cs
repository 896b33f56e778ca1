/*
 * Holds the display state of a cloud browser folder context: tresor name, sync state, permission,
 * sharing and DRM flags, userspace capabilities, lock and network state, and grouping mode. The
 * tresor id, relative path and trash flag are fixed at construction, which rejects a tresor id
 * that is not in the core cache. InitializeAsync fills the values once from the cached core state
 * by calling the four protected update methods, and a derived class can call the same methods
 * again when state changes. Every property setter is private and notifies only when the value
 * really differs, so repeated updates with equal data cause no notifications.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.StateAdapters;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class CloudBrowserStaticContextViewModel : ViewModelBase, ICloudBrowserContextViewModel
    {
        public TresorId TresorId { get; }
        public string RelPath { get; }
        public bool IsTrash { get; }

        /// <summary>
        /// Every property below uses the same pattern: the setter compares the value with its
        /// backing field and returns early when they are equal, so bindings hear only of real
        /// changes.
        /// </summary>
        public bool CanLock
        {
            get => CanLockInternal;
            private set
            {
                if (CanLockInternal == value)
                {
                    return;
                }

                CanLockInternal = value;
                NotifyPropertyChanged(nameof(CanLock));
            }
        }
        public bool CanMoveOrDownloadFromTrash
        {
            get => CanMoveOrDownloadFromTrashInternal;
            private set
            {
                if (CanMoveOrDownloadFromTrashInternal == value)
                {
                    return;
                }

                CanMoveOrDownloadFromTrashInternal = value;
                NotifyPropertyChanged(nameof(CanMoveOrDownloadFromTrash));
            }
        }
        public bool CanDeletePermanently
        {
            get => CanDeletePermanentlyInternal;
            private set
            {
                if (CanDeletePermanentlyInternal == value)
                {
                    return;
                }

                CanDeletePermanentlyInternal = value;
                NotifyPropertyChanged(nameof(CanDeletePermanently));
            }
        }
        public bool CanSyncTresors
        {
            get => CanSyncTresorsInternal;
            private set
            {
                if (CanSyncTresorsInternal == value)
                {
                    return;
                }

                CanSyncTresorsInternal = value;
                NotifyPropertyChanged(nameof(CanSyncTresors));
            }
        }
        /// <summary>
        /// Compared ordinally, so a name that differs only in letter case still counts as a change
        /// and is notified.
        /// </summary>
        public string TresorName
        {
            get => TresorNameInternal;
            private set
            {
                if (string.Equals(TresorNameInternal, value, StringComparison.Ordinal))
                {
                    return;
                }

                TresorNameInternal = value;
                NotifyPropertyChanged(nameof(TresorName));
            }
        }
        public bool IsRoot
        {
            get => IsRootInternal;
            private set
            {
                if (IsRootInternal == value)
                {
                    return;
                }

                IsRootInternal = value;
                NotifyPropertyChanged(nameof(IsRoot));
            }
        }
        public string SyncPath
        {
            get => SyncPathInternal;
            private set
            {
                if (string.Equals(SyncPathInternal, value, StringComparison.Ordinal))
                {
                    return;
                }

                SyncPathInternal = value;
                NotifyPropertyChanged(nameof(SyncPath));
            }
        }
        public bool IsSynced
        {
            get => IsSyncedInternal;
            private set
            {
                if (IsSyncedInternal == value)
                {
                    return;
                }

                IsSyncedInternal = value;
                NotifyPropertyChanged(nameof(IsSynced));
            }
        }
        public TresorMemberState.Types.Permission Permission
        {
            get => PermissionInternal;
            private set
            {
                if (PermissionInternal == value)
                {
                    return;
                }

                PermissionInternal = value;
                NotifyPropertyChanged(nameof(Permission));
            }
        }
        public bool CanEdit
        {
            get => CanEditInternal;
            private set
            {
                if (CanEditInternal == value)
                {
                    return;
                }

                CanEditInternal = value;
                NotifyPropertyChanged(nameof(CanEdit));
            }
        }
        public bool IsShared
        {
            get => IsSharedInternal;
            private set
            {
                if (IsSharedInternal == value)
                {
                    return;
                }

                IsSharedInternal = value;
                NotifyPropertyChanged(nameof(IsShared));
            }
        }
        public bool IsSharedStrict
        {
            get => IsSharedStrictInternal;
            private set
            {
                if (IsSharedStrictInternal == value)
                {
                    return;
                }

                IsSharedStrictInternal = value;
                NotifyPropertyChanged(nameof(IsSharedStrict));
            }
        }
        public bool IsDrm
        {
            get => IsDrmInternal;
            private set
            {
                if (IsDrmInternal == value)
                {
                    return;
                }

                IsDrmInternal = value;
                NotifyPropertyChanged(nameof(IsDrm));
            }
        }
        public bool IsSyncedLocally
        {
            get => IsSyncedLocallyInternal;
            private set
            {
                if (IsSyncedLocallyInternal == value)
                {
                    return;
                }

                IsSyncedLocallyInternal = value;
                NotifyPropertyChanged(nameof(IsSyncedLocally));
            }
        }

        /// <summary>
        /// Never assigned in this class, so here they return false, 0 and the enum default; a
        /// derived class overrides them to supply real values.
        /// </summary>
        public virtual bool HasSyncIssues { get; }
        public virtual bool IsInvalidNamesPresent { get; }
        public virtual int SyncErrorsCount { get; }
        public virtual TresorIssueType IssueType { get; }

        public bool HasLockedFile
        {
            get => HasLockedFileInternal;
            private set
            {
                if (HasLockedFileInternal == value)
                {
                    return;
                }

                HasLockedFileInternal = value;
                NotifyPropertyChanged(nameof(HasLockedFile));
            }
        }
        public bool IsNetworkError
        {
            get => IsNetworkErrorInternal;
            private set
            {
                if (IsNetworkErrorInternal == value)
                {
                    return;
                }

                IsNetworkErrorInternal = value;
                NotifyPropertyChanged(nameof(IsNetworkError));
            }
        }
        public bool IsSyncPausedGlobally
        {
            get => IsSyncPausedGloballyInternal;
            private set
            {
                if (IsSyncPausedGloballyInternal == value)
                {
                    return;
                }

                IsSyncPausedGloballyInternal = value;
                NotifyPropertyChanged(nameof(IsSyncPausedGlobally));
            }
        }
        public CloudBrowserGroupingType GroupingType
        {
            get => GroupingTypeInternal;
            private set
            {
                if (GroupingTypeInternal == value)
                {
                    return;
                }

                GroupingTypeInternal = value;
                NotifyPropertyChanged(nameof(GroupingType));
            }
        }

        /// <summary>
        /// Used only to ask whether the folder contains a locked file.
        /// </summary>
        private readonly ILockService _lockService;
        /// <summary>
        /// Protected so a derived class can reach the core, its cache and its events.
        /// </summary>
        protected readonly ICoreService CoreService;

        private bool CanLockInternal;
        private bool CanMoveOrDownloadFromTrashInternal;
        private bool CanDeletePermanentlyInternal;
        private bool CanSyncTresorsInternal;
        private string TresorNameInternal;
        private bool IsRootInternal;
        private string SyncPathInternal;
        private bool IsSyncedInternal;
        private TresorMemberState.Types.Permission PermissionInternal;
        private bool CanEditInternal;
        private bool IsSharedInternal;
        private bool IsSharedStrictInternal;
        private bool IsDrmInternal;
        private bool IsSyncedLocallyInternal;
        private bool HasLockedFileInternal;
        private bool IsNetworkErrorInternal;
        private bool IsSyncPausedGloballyInternal;
        private CloudBrowserGroupingType GroupingTypeInternal;

        /// <summary>
        /// Throws ArgumentException when the tresor is not in the core cache, because
        /// InitializeAsync later reads that cache entry by indexer.
        /// </summary>
        public CloudBrowserStaticContextViewModel(TresorId tresorId, string relPath, bool isTrash)
        {
            TresorId = tresorId;
            RelPath = relPath;
            IsTrash = isTrash;

            _lockService = SimpleIoc.Default.GetInstance<ILockService>();
            CoreService = SimpleIoc.Default.GetInstance<ICoreService>();

            if (!CoreService.Cache.Tresors.ContainsKey(TresorId))
            {
                throw new ArgumentException("Invalid tresor id used to create CloudBrowserStaticContextViewModel");
            }
        }

        /// <summary>
        /// Must be awaited after construction before the properties hold data. The synchronous
        /// updates run first, and the tresor update, which awaits a path check, runs last.
        /// </summary>
        public async Task InitializeAsync()
        {
            UpdateGlobalStateRelatedProperties(CoreBase.GlobalState, App.Current.Global.GlobalSpecificData);
            UpdateUserspaceRelatedProperties(CoreService.Cache.UserspaceState);
            UpdateHasLockedFile();
            await UpdateTresorRelatedPropertiesAsync(CoreService.Cache.Tresors[TresorId].Proto);
        }

        /// <summary>
        /// Each capability flag is true only when the userspace reports ErrorCode.Ok for it; any
        /// other code makes it false.
        /// </summary>
        protected void UpdateUserspaceRelatedProperties(UserspaceState us)
        {
            CanLock = us.CanUseFileLocking == Error.Types.ErrorCode.Ok;
            CanMoveOrDownloadFromTrash = us.CanMoveOrDownloadFromTrash == Error.Types.ErrorCode.Ok;
            CanDeletePermanently = us.CanDeletePermanently == Error.Types.ErrorCode.Ok;
            CanSyncTresors = us.CanSyncTresors == Error.Types.ErrorCode.Ok;
        }

        /// <summary>
        /// Every assignment except IsSyncedLocally happens synchronously before the first await.
        /// IsSyncedLocally is set only when the path check for this tresor and relative path
        /// completes, so until then it can still show the earlier value.
        /// </summary>
        protected async Task UpdateTresorRelatedPropertiesAsync(TresorState tresor)
        {
            TresorName = tresor.Name;
            // True only for the Root special tresor type; every other type gives false.
            IsRoot = tresor.SpecialTresorType == TresorState.Types.SpecialTresorType.Root;
            SyncPath = tresor.SyncPathNonUnc();
            IsSynced = tresor.SyncIsOn();
            Permission = tresor.Permission;
            CanEdit = tresor.CanEdit;
            IsShared = tresor.IsShared();
            IsSharedStrict = tresor.IsSharedStrict();
            IsDrm = tresor.IsDrm;
            IsSyncedLocally = await tresor.CheckIfPathIsSyncedPathAsync(TresorId, RelPath);
        }

        /// <summary>
        /// Asks the lock service whether any lock lies inside this folder of this tresor.
        /// </summary>
        protected void UpdateHasLockedFile()
        {
            HasLockedFile = _lockService.HasLockInsideFolder(TresorId, RelPath);
        }

        /// <summary>
        /// Takes the global state and the app's global data separately, so a caller can pass the
        /// values from an event together with the current app settings.
        /// </summary>
        protected void UpdateGlobalStateRelatedProperties(GlobalState gs, GlobalData gd)
        {
            // Only the Offline network state counts as an error; every other state clears the
            // flag.
            IsNetworkError = gs.NetworkState == GlobalState.Types.NetworkState.Offline;
            // Copied as given, so a global pause is reported independently of the tresor's own
            // IsSynced flag.
            IsSyncPausedGlobally = gs.PauseSync;
            // The sort mode is cast by numeric value, so each mode maps to the grouping type
            // member with the same number, for example 1 to 1.
            GroupingType = (CloudBrowserGroupingType)gd.SortMode;
        }
    }
}
