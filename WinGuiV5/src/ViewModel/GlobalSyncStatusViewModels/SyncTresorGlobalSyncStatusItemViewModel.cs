/*
 * Presents the sync status of one Tresor as an item in a global status list. It derives a
 * GuiSyncState, description text, badge, progress and error state from a TresorState snapshot, the
 * files currently transferring and the collected error codes. The host supplies new snapshots
 * through the Tresor setter, which raises notifications for every derived property; errors arrive
 * through TresorLevelError or the Errors collection. Each of these paths runs UpdateIsActive, and
 * a change of IsActive asks the host to refilter. Progress is kept from moving backwards by a
 * cache, which handlers reset when TotalCount or IsActive change.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Integration.Badges;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    internal sealed class SyncTresorGlobalSyncStatusItemViewModel : ViewModelBase, ITresorGlobalSyncStatusItemViewModel
    {
        /// <summary>
        /// With no SyncStats both counts are 0, so an error-free item without stats counts as
        /// finished.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return !IsInError && FinishedCount == TotalCount;
            }
        }

        public GlobalSyncStatusItemType Type
        {
            get
            {
                if (IsInError)
                {
                    return GlobalSyncStatusItemType.SyncError;
                }
                return GlobalSyncStatusItemType.Sync;
            }
        }

        public TresorId TresorId
        {
            get => tresorId;
            set {
                if (tresorId == value)
                {
                    return;
                }

                tresorId = value;
                NotifyPropertyChanged(nameof(TresorId));
            }
        }
        public string TresorName => Tresor.Name;

        /// <summary>
        /// Only replacing the collection raises Progress notifications; items added to the existing
        /// collection raise none here, since no handler is attached to it.
        /// </summary>
        public ObservableCollection<SyncFileItemViewModel> SyncingFiles
        {
            get => syncingFiles;
            set {
                if (Equals(syncingFiles, value))
                {
                    return;
                }
                syncingFiles = value;
                NotifyPropertyChanged(nameof(Progress));
                NotifyPropertyChanged(nameof(ProgressGui));
                NotifyPropertyChanged(nameof(SyncingFiles));
            }
        }

        public ObservableCollection<Error.Types.ErrorCode> Errors
        {
            get => errors;
            set {
                if (Equals(errors, value))
                {
                    return;
                }
                errors = value;
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(IsInError));
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(Type));
                NotifyPropertyChanged(nameof(State));
                NotifyPropertyChanged(nameof(BadgeType));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(Errors));
            }
        }

        public ICommand ShowErrorsCommand { get; }

        /// <summary>
        /// The default code means no tresor-level error; IsInError and GetErrorText treat any other
        /// value as one.
        /// </summary>
        public Error.Types.ErrorCode TresorLevelError
        {
            get => tresorLevelError;
            set {
                if (tresorLevelError == value)
                {
                    return;
                }

                tresorLevelError = value;
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(IsInError));
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(Type));
                NotifyPropertyChanged(nameof(State));
                NotifyPropertyChanged(nameof(BadgeType));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(TresorLevelError));
                UpdateIsActive();
            }
        }

        public SyncTresorGlobalSyncStatusBadgeType BadgeType
        {
            get
            {
                return State switch
                {
                    GuiSyncState.Syncing
                        => SyncTresorGlobalSyncStatusBadgeType.SyncingAnimation,
                    GuiSyncState.CheckingFiles or GuiSyncState.CollectingChangedFiles
                        => SyncTresorGlobalSyncStatusBadgeType.CheckingAnimation,
                    _
                        => SyncTresorGlobalSyncStatusBadgeType.StillBadge
                };
            }
        }

        /// <summary>
        /// An idle item shows the selective badge when sync is selective and the done badge
        /// otherwise; an error shows the warning badge; all other states show no image.
        /// </summary>
        public ImageSource BadgeSource
        {
            get
            {
                return State switch
                {
                    GuiSyncState.Idle => Tresor.SyncIsSelective
                        ? new MultiDpiExtension("../Images/newtresoricons/badges/badge-tresor-selective.png").MyProvideValue()
                        : new MultiDpiExtension("../Images/donebadge.png").MyProvideValue(),
                    GuiSyncState.SyncError => new MultiDpiExtension("../Images/newtresoricons/badges/badge-tresor-warning.png").MyProvideValue(),
                    _ => null
                };
            }
        }

        public GuiSyncState State
        {
            get
            {
                // Missing SyncStats counts as Idle. Errors only show through the last arm, so
                // while collecting or syncing the state never becomes SyncError.
                var tresorSyncState = Tresor.SyncStats?.State ?? TresorState.Types.SyncState.Idle;
                return tresorSyncState switch
                {
                    TresorState.Types.SyncState.Collectingfiles => GuiSyncState.CheckingFiles,
                    TresorState.Types.SyncState.Syncing when RemainingCount == 0 && FinishedCount == 0 => GuiSyncState.CheckingFiles,
                    TresorState.Types.SyncState.Syncing when RemainingCount > 0 && FinishedCount == 0 && !IsTresorMounted => GuiSyncState.CollectingChangedFiles,
                    TresorState.Types.SyncState.Syncing => GuiSyncState.Syncing,
                    _ => IsInError ? GuiSyncState.SyncError : GuiSyncState.Idle
                };
            }
        }

        uint RemainingCount => Tresor.SyncStats?.RemainingFiles ?? 0;

        /// <summary>
        /// Sums eight per-snapshot counters; for example, 3 new uploads, 2 new downloads and 1
        /// local delete give 6.
        /// </summary>
        uint FinishedCount => Tresor.SyncStats != null
            ? Tresor.SyncStats.UploadedChangedFiles + Tresor.SyncStats.UploadedNewFiles + Tresor.SyncStats.DownloadedChangedFiles +
              Tresor.SyncStats.DownloadedConflictFiles + Tresor.SyncStats.DownloadedNewFiles + Tresor.SyncStats.MovedFilesInCloud + Tresor.SyncStats.DeletedFilesFromCloud + Tresor.SyncStats.DeletedFilesLocally
            : 0;

        uint TotalCount => RemainingCount + FinishedCount;

        /// <summary>
        /// Mounted means the snapshot carries a transfer group id; State uses this to tell
        /// collecting changes apart from syncing.
        /// </summary>
        bool IsTresorMounted => Tresor.SyncTransferGroupIdWrapper.HasValue;

        public string Description
        {
            get
            {
                return State switch
                {
                    GuiSyncState.SyncError => GetErrorText(),
                    GuiSyncState.CheckingFiles => Resources.GlobalSyncStatus_SyncZenlaVoem_CheckingFiles,
                    GuiSyncState.CollectingChangedFiles => Smart.Format(Resources.GlobalSyncStatus_SyncZenlaVoem_ChangesFound),
                    GuiSyncState.Syncing => Smart.Format(Resources.GlobalSyncStatus_SyncZenlaVoem_Progress, FinishedCount, CommonUtils.TransferProgressTotalCount(FinishedCount, TotalCount)),
                    GuiSyncState.Idle => Resources.GlobalSyncStatus_AllFilesSynced,
                    _ => string.Empty
                };
            }
        }

        public TresorState Tresor
        {
            get => tresor;

            // No equality check, so every assignment, even of the same snapshot, raises the full
            // set of notifications, and the handler registered in the constructor runs
            // UpdateIsActive.
            set
            {
                tresor = value;
                NotifyPropertyChanged(nameof(RemainingCount));
                NotifyPropertyChanged(nameof(TotalCount));
                NotifyPropertyChanged(nameof(IsFinished));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(Progress));
                NotifyPropertyChanged(nameof(ProgressGui));
                NotifyPropertyChanged(nameof(State));
                NotifyPropertyChanged(nameof(BadgeType));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(FinishedCount));
                NotifyPropertyChanged(nameof(IsTresorMounted));
                NotifyPropertyChanged(nameof(TresorName));
                NotifyPropertyChanged(nameof(Tresor));
            }
        }

        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive == value)
                {
                    return;
                }

                isActive = value;
                NotifyPropertyChanged(nameof(IsActive));
            }
        }

        public double Progress
        {
            get
            {
                // Each finished file is worth one unit and each transferring file adds its
                // fraction of a unit. Example: TotalCount 10, FinishedCount 6, files at 0.5 and
                // 0.25 give 0.6 + 0.05 + 0.025 = 0.675.
                var unit = 1d / TotalCount;
                var progress = FinishedCount * unit;
                for (var i = 0; i < SyncingFiles.Count; i++)
                {
                    progress += SyncingFiles[i].Progress * unit;
                }

                // Only a larger value replaces the cache, so a lower result returns the earlier
                // peak. With TotalCount 0 the unit is infinity and 0 × infinity is NaN, which
                // never compares greater, so the cache is returned.
                if (progress > progressCache)
                {
                    progressCache = progress;
                }
                return progressCache;
            }
        }

        /// <summary>
        /// Percent scale, so 0.675 becomes 67.5.
        /// </summary>
        public double ProgressGui => Progress * 100;

        IRefreshUpdater Host { get; }

        /// <summary>
        /// True for any file-level error code or for a non-default tresor-level code.
        /// </summary>
        public bool IsInError => Errors.Count > 0 || TresorLevelError != default;

        /// <remarks>
        /// Using <see cref="IsActive"/> in an overridden Equals (or GetHashCode) method would require us to mark these classes
        /// as immutable <seealso cref="ExtensionMethods.OverrideEquals{TSource}(TSource,TSource,bool)"/>.
        /// However, the immutability (and in this case the IsActive property) is a property we would like to display
        /// in the views and that would've been lost if we were to return false in the PropertyChanged event
        /// on the IsActive property setter.
        /// Implementing Equals manually without overriding generates a warning because it is pointless:
        /// "Base class ... doesn't implement IEqualityComparer`1. You can implement base class or implement IEqualityComparer`1 manually"
        /// </remarks>

        ObservableCollection<SyncFileItemViewModel> syncingFiles = new ObservableCollection<SyncFileItemViewModel>();
        ObservableCollection<Error.Types.ErrorCode> errors = new ObservableCollection<Error.Types.ErrorCode>();
        TresorId tresorId;
        Error.Types.ErrorCode tresorLevelError;
        TresorState tresor;

        /// <summary>
        /// Initial values are assigned before any handler is registered, so these first assignments
        /// run none of the constructor's handlers. The TresorLevelError setter runs UpdateIsActive
        /// while Tresor is still null, which is why that method reads Tresor through ?.
        /// </summary>
        public SyncTresorGlobalSyncStatusItemViewModel(TresorId tresorId, TresorState tresor, IRefreshUpdater host)
        {
            Host = host;
            TresorLevelError = tresor.SyncError.IsError() ? tresor.SyncError.Code : default;
            TresorId = tresorId;
            Tresor = tresor;

            Errors.CollectionChanged += Errors_CollectionChanged;

            // Passes this item to the host's command so the host knows whose errors to show.
            ShowErrorsCommand = new DelegateCommand(a => Host.ShowErrorsCommand.Execute(this), null);

            // The progress peak is reset when the file count or the active flag changes, so a new
            // round of syncing can start again from a lower value.
            this.OnDangerousPropertyChanged(x => x.TotalCount, () => {
                progressCache = 0;
            });
            this.OnDangerousPropertyChanged(x => x.IsActive, () => {
                progressCache = 0;
            });
            this.OnDangerousPropertyChanged(x => x.Tresor, UpdateIsActive);
            // A change of IsActive can move the item between filtered views, so the host refilters
            // without the flag it is given.
            this.OnDangerousPropertyChanged(x => x.IsActive, () =>  Host.UpdateFilter(false));
        }

        private string GetErrorText()
        {
            // A tresor-level error takes precedence over file errors. The same code can map to
            // different text: FsTooSmall and PathLost read differently here than at file level.
            if(TresorLevelError != default)
            {
                return TresorLevelError switch
                {
                    Error.Types.ErrorCode.Internal
                    or Error.Types.ErrorCode.NoKeychainAccess
                    or Error.Types.ErrorCode.ItemOutOfDateCheckAgain
                    or Error.Types.ErrorCode.EncryptedItemNotFound
                    or Error.Types.ErrorCode.ItemOutOfDateDownloadNotPossible
                    or Error.Types.ErrorCode.AlreadyInitialized
                    or Error.Types.ErrorCode.TresorDeletedClearFolder
                    or Error.Types.ErrorCode.TresorDeletedByFileRequest => Resources.CloudBrowser_ErrorPanel_Unknown,
                    Error.Types.ErrorCode.PathLost => Resources.GlobalSyncStatus_SyncTresorError_PathLost,
                    Error.Types.ErrorCode.FsTooSmall => Resources.GlobalSyncStatus_SyncTresorError_DiskSpaceTooLowToSync,
                    Error.Types.ErrorCode.FormatError => Resources.GlobalSyncStatus_SyncTresorError_SyncFilterFormatError,
                    Error.Types.ErrorCode.FeatureNotAvailable => Resources.GlobalSyncStatus_SyncTresorError_SyncIsForbiddenByAdminPolicy,
                    _ => Resources.CloudBrowser_ErrorPanel_Unknown
                };
            }
            else
            {
                if (Errors == null || Errors.Count == 0)
                    return string.Empty;
                // Two or more file errors collapse into one combined message instead of naming
                // each code.
                if(Errors.Count > 1)
                    return Resources.GlobalSyncStatus_SyncTresorError_MultipleErrors;

                return Errors[0] switch
                {
                    Error.Types.ErrorCode.Permission => Resources.FilesInError_Permission,
                    Error.Types.ErrorCode.Storage => Resources.FilesInError_Storage,
                    Error.Types.ErrorCode.FsTooSmall => Resources.FilesInError_FileSize, 
                    Error.Types.ErrorCode.PathLost => Resources.FilesInError_FilesystemError,
                    Error.Types.ErrorCode.Colliding => Resources.FilesInError_Colliding, 
                    Error.Types.ErrorCode.InvalidFilePath => Resources.FilesInError_InvalidFilePath, 
                    Error.Types.ErrorCode.SubfolderDelete => Resources.FilesInError_SubfolderDelete, 
                    Error.Types.ErrorCode.FileSignable => Resources.FileHasSignableLink_ErrorHeader, 
                    _ => Resources.CloudBrowser_ErrorPanel_Unknown
                };
            }
        }

        /// <summary>
        /// Highest Progress value seen since the last reset, starting at 0.
        /// </summary>
        double progressCache;
        bool isActive;
        void UpdateIsActive()
        {
            // Active while SyncStats reports any non-Idle state, or whenever an error exists, even
            // when no stats are present.
            IsActive = (Tresor?.SyncStats != null && Tresor.SyncStats.State != TresorState.Types.SyncState.Idle) || IsInError;
            NotifyPropertyChanged(nameof(ProgressGui));
        }

        /// <summary>
        /// Attached only to the collection created with the field, so it covers adds and removes on
        /// that instance and refreshes every error-derived property.
        /// </summary>
        void Errors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateIsActive();
            NotifyPropertyChanged(() => IsActive);
            NotifyPropertyChanged(() => State);
            NotifyPropertyChanged(() => IsInError);
            NotifyPropertyChanged(() => Description);
            NotifyPropertyChanged(() => IsFinished);
            NotifyPropertyChanged(() => Type);
            NotifyPropertyChanged(() => BadgeType);
            NotifyPropertyChanged(() => BadgeSource);
        }
    }
}
