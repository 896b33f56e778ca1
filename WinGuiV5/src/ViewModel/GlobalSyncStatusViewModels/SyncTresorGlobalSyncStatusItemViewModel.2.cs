/*
 * Represents one synchronized tresor in the global sync status list. Counts, state, description,
 * badges and error flags are all derived on each read from the current TresorState snapshot and
 * two error sources: per-file error codes in Errors and one tresor-level error. Assigning Tresor
 * or TresorLevelError, or changing Errors, raises changes for the derived properties and
 * recomputes IsActive. Changes to IsActive reset the cached progress and ask the host to update
 * its filter. Progress combines finished files with the partial progress of SyncingFiles, and the
 * cached value never moves backwards until it is reset.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Windows.Media;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    internal sealed class SyncTresorGlobalSyncStatusItemViewModel : ViewModelBase, 
        ITresorGlobalSyncStatusItemViewModel
    {
        private TresorId tresorId;

        public TresorId TresorId
        {
            get { return tresorId; }
            set
            {
                if (tresorId == value)
                {
                    return;
                }

                tresorId = value;
                NotifyPropertyChanged(() => TresorId);
            }
        }

        public string TresorName
        {
            get { return Tresor.Name; }
        }

        private uint RemainingCount
        {
            // Zero when the snapshot carries no sync statistics.
            get { return Tresor.SyncStats?.RemainingFiles ?? 0; }
        }

        private uint FinishedCount
        {
            get
            {
                // Sums every kind of completed file operation. The lifted additions become null as
                // soon as SyncStats is null, and ?? then turns the whole sum into 0.
                return Tresor.SyncStats?.UploadedChangedFiles +
                       Tresor.SyncStats?.UploadedNewFiles +
                       Tresor.SyncStats?.DownloadedChangedFiles +
                       Tresor.SyncStats?.DownloadedConflictFiles +
                       Tresor.SyncStats?.DownloadedNewFiles +
                       Tresor.SyncStats?.MovedFilesInCloud +
                       Tresor.SyncStats?.DeletedFilesFromCloud +
                       Tresor.SyncStats?.DeletedFilesLocally ?? 0;
            }
        }

        private uint TotalCount
        {
            // For example, 3 remaining and 5 finished give 8, which Progress uses as its
            // denominator.
            get { return RemainingCount + FinishedCount; }
        }

        public ObservableCollection<SyncFileItemViewModel> SyncingFiles
        {
            get { return syncingFiles; }

            set
            {
                if (Equals(syncingFiles, value))
                {
                    return;
                }

                // Progress is computed from this collection, so the two progress properties are
                // raised together with it.
                syncingFiles = value;
                NotifyPropertyChanged(() => Progress);
                NotifyPropertyChanged(() => ProgressGui);
                NotifyPropertyChanged(() => SyncingFiles);
            }
        }

        public ObservableCollection<Error.Types.ErrorCode> Errors
        {
            get { return errors; }

            set
            {
                if (Equals(errors, value))
                {
                    return;
                }

                errors = value;
                NotifyPropertyChanged(() => Description);
                NotifyPropertyChanged(() => IsInError);
                NotifyPropertyChanged(() => IsFinished);
                NotifyPropertyChanged(() => Type);
                NotifyPropertyChanged(() => State);
                NotifyPropertyChanged(() => BadgeType);
                NotifyPropertyChanged(() => BadgeSource);
                NotifyPropertyChanged(() => Errors);
            }
        }

        public bool IsFinished
        {
            // Because TotalCount is RemainingCount plus FinishedCount, this is true exactly when
            // nothing remains and no error of either kind is present.
            get { return !IsInError && this.FinishedCount == TotalCount; }
        }

        public ICommand ShowErrorsCommand { get; }

        public Error.Types.ErrorCode TresorLevelError
        {
            get { return tresorLevelError; }

            set
            {
                if (tresorLevelError == value)
                {
                    return;
                }

                tresorLevelError = value;
                NotifyPropertyChanged(() => Description);
                NotifyPropertyChanged(() => IsInError);
                NotifyPropertyChanged(() => IsFinished);
                NotifyPropertyChanged(() => Type);
                NotifyPropertyChanged(() => State);
                NotifyPropertyChanged(() => BadgeType);
                NotifyPropertyChanged(() => BadgeSource);
                NotifyPropertyChanged(() => TresorLevelError);
                // A tresor-level error alone can make the item active, so IsActive is recomputed.
                this.UpdateIsActive();
            }
        }

        public GlobalSyncStatusItemType Type
        {
            get { return IsInError ? GlobalSyncStatusItemType.SyncError : GlobalSyncStatusItemType.Sync; }
        }

        public SyncTresorGlobalSyncStatusBadgeType BadgeType
        {
            get
            {
                // Both checking states share one animation and syncing has its own; Idle and
                // SyncError show a still badge whose image comes from BadgeSource.
                switch (State)
                {
                    case GuiSyncState.CollectingChangedFiles:
                    case GuiSyncState.CheckingFiles:
                        return SyncTresorGlobalSyncStatusBadgeType.CheckingAnimation;
                    case GuiSyncState.Syncing:
                        return SyncTresorGlobalSyncStatusBadgeType.SyncingAnimation;
                    default:
                        return SyncTresorGlobalSyncStatusBadgeType.StillBadge;
                }
            }
        }

        private bool IsTresorMounted
        {
            // State uses this to tell collecting changes apart from syncing.
            get { return Tresor.SyncTransferGroupIdWrapper != null; }
        }

        public ImageSource BadgeSource
        {
            get
            {
                // Returns null for every state that BadgeType animates.
                switch (State)
                {
                    case GuiSyncState.Idle:
                        if (Tresor.SyncIsSelective)
                        {
                            return new MultiDpiExtension("../Images/newtresoricons/badges/badge-tresor-selective.png").MyProvideValue();
                        }

                        return new MultiDpiExtension("../Images/donebadge.png").MyProvideValue();
                    case GuiSyncState.SyncError:
                        return new MultiDpiExtension("../Images/newtresoricons/badges/badge-tresor-warning.png").MyProvideValue();
                    default:
                        return null;
                }
            }
        }

        public GuiSyncState State
        {
            get
            {
                // Missing statistics count as Idle.
                var syncStatus = Tresor.SyncStats?.State ?? TresorState.Types.SyncState.Idle;

                switch (syncStatus)
                {
                    case TresorState.Types.SyncState.Indexing:
                        return GuiSyncState.CheckingFiles;
                    case TresorState.Types.SyncState.ChangeNotification:
                        // A change notification with no files counted yet is still shown as
                        // checking.
                        if (RemainingCount == 0 && FinishedCount == 0)
                        {
                            return GuiSyncState.CheckingFiles;
                        }

                        // For example, 5 remaining, 0 finished and no sync transfer group id give
                        // CollectingChangedFiles, while the same counts with a group id give
                        // Syncing.
                        if (RemainingCount > 0 && FinishedCount == 0 && !IsTresorMounted)
                        {
                            return GuiSyncState.CollectingChangedFiles;
                        }

                        return GuiSyncState.Syncing;
                    default:
                        // Every sync state other than Indexing and ChangeNotification maps to
                        // Idle, or to SyncError when either error source is set.
                        return !IsInError ? GuiSyncState.Idle : GuiSyncState.SyncError;
                }
            }
        }

        public string Description
        {
            get
            {
                // The text follows State, so error text appears only when State reports SyncError,
                // which needs the underlying sync state to be neither Indexing nor
                // ChangeNotification.
                switch (State)
                {
                    case GuiSyncState.SyncError:
                        return GetErrorText();
                    case GuiSyncState.CheckingFiles:
                        return Resources.GlobalSyncStatus_SyncZenlaVoem_CheckingFiles;
                    case GuiSyncState.CollectingChangedFiles:
                        return SmartFormat.Smart.Format(Resources.GlobalSyncStatus_SyncZenlaVoem_ChangesFound);
                    case GuiSyncState.Syncing:
                        // FinishedCount and the value from CommonUtils.TransferProgressTotalCount
                        // fill the progress template.
                        return SmartFormat.Smart.Format(Resources.GlobalSyncStatus_SyncZenlaVoem_Progress,
                            FinishedCount,
                            CommonUtils.TransferProgressTotalCount(FinishedCount, TotalCount));
                    case GuiSyncState.Idle:
                        return Resources.GlobalSyncStatus_AllFilesSynced;
                    default:
                        return string.Empty;
                }
            }
        }

        public TresorState Tresor
        {
            get { return tresor; }

            set
            {
                // There is no equality check, so every assignment raises all derived properties,
                // even for the same snapshot. Once the constructor has registered its handler, it
                // also recomputes IsActive.
                tresor = value;
                NotifyPropertyChanged(() => RemainingCount);
                NotifyPropertyChanged(() => TotalCount);
                NotifyPropertyChanged(() => IsFinished);
                NotifyPropertyChanged(() => Description);
                NotifyPropertyChanged(() => Progress);
                NotifyPropertyChanged(() => ProgressGui);
                NotifyPropertyChanged(() => State);
                NotifyPropertyChanged(() => BadgeType);
                NotifyPropertyChanged(() => BadgeSource);
                NotifyPropertyChanged(() => FinishedCount);
                NotifyPropertyChanged(() => IsTresorMounted);
                NotifyPropertyChanged(() => TresorName);
                NotifyPropertyChanged(() => Tresor);
            }
        }

        public bool IsActive
        {
            get { return isActive; }

            set
            {
                if (isActive == value)
                {
                    return;
                }

                isActive = value;
                NotifyPropertyChanged(() => IsActive);
            }
        }

        public double Progress
        {
            get
            {
                // Each file is worth 1/TotalCount: finished files count fully and syncing files by
                // their own fraction. With 3 finished, 1 remaining and one file at 0.5, each file
                // is worth 0.25 and the sum is 0.75 + 0.125 = 0.875, which ProgressGui shows as
                // 87.5.
                var percentPerFile = 1.0 / TotalCount;
                var sum = FinishedCount * percentPerFile;
                for (var i = 0; i < SyncingFiles.Count; ++i)
                {
                    sum += SyncingFiles[i].Progress * percentPerFile;
                }

                // The stored value only rises, so a file leaving SyncingFiles cannot pull the bar
                // back. The handlers registered in the constructor reset it to 0 when TotalCount
                // or IsActive changes.
                if (sum > progress)
                {
                    progress = sum;
                }

                return progress;
            }
        }

        public double ProgressGui
        {
            get { return Progress * 100; }
        }

        private IRefreshUpdater Host { get; }

        public bool IsInError
        {
            // Either a file error or a tresor-level error is enough.
            get { return Errors.Count > 0 || TresorLevelError != Error.Types.ErrorCode.NoError; }
        }

        public SyncTresorGlobalSyncStatusItemViewModel(TresorId tresorId,
            TresorState tresor,
            IRefreshUpdater host)
        {
            Host = host;
            // Assigned while tresor is still null, so any UpdateIsActive call triggered here sees
            // no statistics and relies on IsInError alone.
            TresorLevelError = tresor.SyncError.IsError() ? tresor.SyncError.Code : 0;
            TresorId = tresorId;
            Tresor = tresor;
            // Adding or removing error codes recomputes IsActive and refreshes the error-dependent
            // properties.
            Errors.CollectionChanged += this.Errors_CollectionChanged;
            // Forwards this item to the host's own ShowErrorsCommand.
            ShowErrorsCommand = new DelegateCommand(a => Host.ShowErrorsCommand.Execute(this));

            // These handlers are registered only after the initial assignments above. From then
            // on, a change of the total or of activity discards the cached progress so the next
            // read rebuilds it.
            this.OnDangerousPropertyChanged(x => x.TotalCount, () => progress = 0);
            this.OnDangerousPropertyChanged(x => x.IsActive, () => progress = 0);
            this.OnDangerousPropertyChanged(x => x.Tresor, UpdateIsActive);

            // When activity changes, the host updates its filter, called with false.
            this.OnDangerousPropertyChanged(x => x.IsActive, () => Host.UpdateFilter(false));
        }

        private ObservableCollection<SyncFileItemViewModel>
            syncingFiles = new ObservableCollection<SyncFileItemViewModel>();

        private ObservableCollection<Error.Types.ErrorCode> errors
            = new ObservableCollection<Error.Types.ErrorCode>();

        private bool isActive;

        private double progress;

        private TresorState tresor;

        private Error.Types.ErrorCode tresorLevelError;

        private string GetErrorText()
        {
            // A tresor-level error takes precedence over file errors and maps to its own text,
            // with unknown codes falling back to a generic message.
            if (TresorLevelError != Error.Types.ErrorCode.NoError)
            {
                switch (TresorLevelError)
                {
                    case Error.Types.ErrorCode.LocalPathLost:
                        return Resources.GlobalSyncStatus_SyncTresorError_PathLost;
                    case Error.Types.ErrorCode.DiskSpaceTooLow:
                        return Resources.GlobalSyncStatus_SyncTresorError_DiskSpaceTooLowToSync;
                    case Error.Types.ErrorCode.InvalidSelectiveSyncFilter:
                        return Resources.GlobalSyncStatus_SyncTresorError_SyncFilterFormatError;
                    case Error.Types.ErrorCode.SyncForbiddenByAdminPolicy:
                        return Resources.GlobalSyncStatus_SyncTresorError_SyncIsForbiddenByAdminPolicy;
                    default:
                        return Resources.CloudBrowser_ErrorPanel_Unknown;
                }
            }

            if (Errors == null || Errors.Count == 0)
            {
                return string.Empty;
            }

            // Several file errors share one summary text; a single error picks a specific message,
            // or the generic text for unlisted codes.
            if (Errors.Count > 1)
            {
                return Resources.GlobalSyncStatus_SyncTresorError_MultipleErrors;
            }

            switch (Errors[0])
            {
                case Error.Types.ErrorCode.AccessDenied:
                    return Resources.FilesInError_Permission;
                case Error.Types.ErrorCode.OutOfQuota:
                    return Resources.FilesInError_Storage;
                case Error.Types.ErrorCode.DiskSpaceTooLow:
                    return Resources.FilesInError_FileSize;
                case Error.Types.ErrorCode.LocalPathLost:
                    return Resources.FilesInError_FilesystemError;
                case Error.Types.ErrorCode.CollidingNames:
                    return Resources.FilesInError_Colliding;
                case Error.Types.ErrorCode.InvalidPath:
                    return Resources.FilesInError_InvalidFilePath;
                default:
                    return Resources.CloudBrowser_ErrorPanel_Unknown;
            }
        }

        private void UpdateIsActive()
        {
            // Active when statistics exist and report a non-Idle state, or whenever any error is
            // present. && binds tighter than ||, so an error alone is enough.
            IsActive = Tresor?.SyncStats != null
                       && Tresor.SyncStats.State != TresorState.Types.SyncState.Idle || IsInError;
            
            // ProgressGui reads the cached progress, which an IsActive change resets, so it is
            // raised here.
            NotifyPropertyChanged(() => ProgressGui);
        }

        private void Errors_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.UpdateIsActive();
            // IsActive is raised again even when UpdateIsActive left its value unchanged.
            this.NotifyPropertyChanged(() => IsActive);
            this.NotifyPropertyChanged(() => State);
            this.NotifyPropertyChanged(() => IsInError);
            this.NotifyPropertyChanged(() => Description);
            this.NotifyPropertyChanged(() => IsFinished);
            this.NotifyPropertyChanged(() => Type);
            this.NotifyPropertyChanged(() => BadgeType);
            this.NotifyPropertyChanged(() => BadgeSource);
        }
    }
}
