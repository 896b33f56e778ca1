/*
 * Tracks the combined status of sync tresors and ad hoc transfer items and turns it into one
 * GlobalSyncState for a status panel, along with matching text, badge and visibility flags. Items
 * are held in GlobalSyncStatusItems, and UpdateFilter copies the active ones into
 * GlobalSyncStatusItemsGui, which a ReaderWriterLock guards. UpdateCurrentGlobalSyncState then
 * derives State from that shown list. Setting State re-raises notifications for every property
 * derived from it and fires StateChanged. UpdateAsync runs the filter, reloads recent changes from
 * the core and finally recomputes which sections of the panel are visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    /// <summary>
    /// This class represents the state of a sync operation. We can track what are the current sync processes.
    /// </summary>
    public class GlobalSyncStatusViewModel : ViewModelBase, IRefreshUpdater
    {
        #region --- Public properties ---

        /// <summary>
        /// Each setter in this region returns early when the value is unchanged, so bindings are
        /// notified only on real changes.
        /// </summary>
        private bool _isVisible;
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value) return;
                _isVisible = value;
                NotifyPropertyChanged(nameof(IsVisible));
            }
        }

        private bool _isSyncStatusVisible;
        public bool IsSyncStatusVisible
        {
            get { return _isSyncStatusVisible; }
            set
            {
                if (_isSyncStatusVisible == value) return;
                _isSyncStatusVisible = value;
                NotifyPropertyChanged(nameof(IsSyncStatusVisible));
            }
        }

        private bool _isRecentChangesVisible;
        public bool IsRecentChangesVisible
        {
            get { return _isRecentChangesVisible; }
            set
            {
                if (_isRecentChangesVisible == value) return;
                _isRecentChangesVisible = value;
                NotifyPropertyChanged(nameof(IsRecentChangesVisible));
            }
        }

        private ICommand _showErrorsCommand;
        public ICommand ShowErrorsCommand
        {
            get { return _showErrorsCommand; }
            set
            {
                if (Equals(_showErrorsCommand, value)) return;
                _showErrorsCommand = value;
                NotifyPropertyChanged(nameof(ShowErrorsCommand));
            }
        }

        private ICommand _dismissCommand;
        public ICommand DismissCommand
        {
            get { return _dismissCommand; }
            set
            {
                if (Equals(_dismissCommand, value)) return;
                _dismissCommand = value;
                NotifyPropertyChanged(nameof(DismissCommand));
            }
        }

        private ICommand _closeCommand;
        public ICommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value)) return;
                _closeCommand = value;
                NotifyPropertyChanged(nameof(CloseCommand));
            }
        }

        /// <summary>
        /// The full set of status items. UpdateFilter copies only those whose IsActive is true into
        /// GlobalSyncStatusItemsGui, and TryGetAdhocSimpleTresorGlobalSyncStatusItemViewModel
        /// searches here rather than in the shown list.
        /// </summary>
        private ObservableCollection<IGlobalSyncStatusItemViewModel> _globalSyncStatusItems =
            new ObservableCollection<IGlobalSyncStatusItemViewModel>();
        public ObservableCollection<IGlobalSyncStatusItemViewModel> GlobalSyncStatusItems
        {
            get { return _globalSyncStatusItems; }
            private set
            {
                if (Equals(_globalSyncStatusItems, value)) return;
                _globalSyncStatusItems = value;
                NotifyPropertyChanged(nameof(GlobalSyncStatusItems));
            }
        }

        /// <summary>
        /// The items actually shown, from which State, Description and visibility are derived.
        /// Reads and writes go through _itemsLock, and the constructor sorts its default collection
        /// view by item Type.
        /// </summary>
        private ObservableCollection<IGlobalSyncStatusItemViewModel> _globalSyncStatusItemsGui =
            new ObservableCollection<IGlobalSyncStatusItemViewModel>();
        public ObservableCollection<IGlobalSyncStatusItemViewModel> GlobalSyncStatusItemsGui
        {
            get { return _globalSyncStatusItemsGui; }
            private set
            {
                if (Equals(_globalSyncStatusItemsGui, value)) return;
                _globalSyncStatusItemsGui = value;
                // Description counts the items of this list, so it is notified together with the
                // list when the instance is replaced.
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(GlobalSyncStatusItemsGui));
            }
        }

        /// <summary>
        /// Holds at most RecentsMaxCount entries, newest first, as built by UpdateRecentsAsync. It
        /// stays null until the first successful load.
        /// </summary>
        private IEnumerable<RecentlyChangedFile> _recentChanges;
        public IEnumerable<RecentlyChangedFile> RecentChanges
        {
            get { return _recentChanges; }
            set
            {
                if (Equals(_recentChanges, value)) return;
                _recentChanges = value;
                NotifyPropertyChanged(nameof(RecentChanges));
            }
        }

        /// <summary>
        /// Resolved from the MVVM Light container in the constructor. Its tresor cache decides
        /// between NoMountedTresors and SyncDone when nothing is shown.
        /// </summary>
        private readonly ICoreService _coreService;
        /// <summary>
        /// Source of the recent change states read by UpdateRecentsAsync.
        /// </summary>
        private readonly Core _core;
        /// <summary>
        /// Maps tresor ids to tresor states, so each recent change can be given a tresor name and a
        /// local path.
        /// </summary>
        private readonly UserSpecificObjects _userSpecificObjects;

        #region Properties derived from State
        public GlobalSyncState State
        {
            get { return _state; }
            // Unlike the other setters there is no equality check. Every assignment, even of the
            // same value, re-raises all derived notifications and fires StateChanged.
            set
            {
                _state = value;
                NotifyPropertyChanged(nameof(IsOperationInProgress));
                NotifyPropertyChanged(nameof(IsInAdHocState));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(BadgeType));
                NotifyPropertyChanged(nameof(BadgeSource));
                NotifyPropertyChanged(nameof(State));

                // Subscribers get the new value only after the bindings have been notified.
                StateChanged?.Invoke(value);
            }
        }

        public bool IsOperationInProgress
        {
            get
            {
                // Only the finished and error states count as idle. Every other value, including
                // NoMountedTresorsInThisRun and all checking or transfer states, reports an
                // operation in progress.
                switch (State)
                {
                    case GlobalSyncState.NoMountedTresors:
                    case GlobalSyncState.SyncDone:
                    case GlobalSyncState.SyncErrors:
                    case GlobalSyncState.PathLostSyncErrors:
                    case GlobalSyncState.AdhocErrors:
                    case GlobalSyncState.MixedErrors:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// True for the single-kind ad hoc states. Description uses it to switch to the
        /// mixed-transfer text once more than one item is shown.
        /// </summary>
        private bool IsInAdHocState => State == GlobalSyncState.Uploading ||
                                       State == GlobalSyncState.Downloading ||
                                       State == GlobalSyncState.Deleting ||
                                       State == GlobalSyncState.DeletingPermanently ||
                                       State == GlobalSyncState.Restoring ||
                                       State == GlobalSyncState.Moving ||
                                       State == GlobalSyncState.Copying ||
                                       State == GlobalSyncState.Renaming ||
                                       State == GlobalSyncState.EmptyingTrash;

        public string Description
        {
            get
            {
                try
                {
                    // The shown list is read under the reader lock, so its count cannot change
                    // halfway through while UpdateFilter or AddSyncStatusItemViewModel write under
                    // the writer lock.
                    _itemsLock.AcquireReaderLock(RwLockDefaultTimeout);
                    // A single-kind state such as Uploading is described as a mixed transfer once
                    // several items are shown. For example, three shown items with one in error
                    // format the text with 2, the number not in error.
                    if (IsInAdHocState && GlobalSyncStatusItemsGui.Count > 1)
                    {
                        return Resources.GlobalSyncStatus_MixedTransfers.FormatSmart(
                            GlobalSyncStatusItemsGui.Count(x => !x.IsInError));
                    }
                    switch (State)
                    {
                        case GlobalSyncState.NoMountedTresors:
                            return Resources.GlobalSyncStatus_Done;
                        case GlobalSyncState.SyncDone:
                            return Resources.GlobalSyncStatus_AllFilesSynced;
                        case GlobalSyncState.CheckingFiles:
                            return Resources.GlobalSyncStatus_CheckingFiles;
                        case GlobalSyncState.Syncing:
                            return Resources.GlobalSyncStatus_Syncing;
                        case GlobalSyncState.SyncErrors:
                            return Resources.GlobalSyncStatus_SyncError;
                        case GlobalSyncState.PathLostSyncErrors:
                            return Resources.GlobalSyncStatus_SyncTresorError_PathLost;
                        case GlobalSyncState.AdhocErrors:
                        case GlobalSyncState.MixedErrors:
                            // Both error states count all shown items, whether in error or not.
                            // One item gives the single-error text; three items give the plural
                            // text formatted with 3.
                            if (GlobalSyncStatusItemsGui.Count() == 1)
                            { 
                                return Resources.GlobalSyncStatus_OneAdhocError;
                            }
                            else
                            {
                                return Resources.GlobalSyncStatus_AdhocErrors.FormatSmart(GlobalSyncStatusItemsGui.Count());
                            }
                        case GlobalSyncState.Uploading:
                            return Resources.GlobalSyncStatus_Uploading;
                        case GlobalSyncState.Downloading:
                            return Resources.GlobalSyncStatus_Downloading;
                        case GlobalSyncState.Deleting:
                            return Resources.GlobalSyncStatus_Deleting;
                        case GlobalSyncState.DeletingPermanently:
                            return Resources.GlobalSyncStatus_DeletingPermanently;
                        case GlobalSyncState.Restoring:
                            return Resources.GlobalSyncStatus_Restoring;
                        case GlobalSyncState.Moving:
                            return Resources.GlobalSyncStatus_Moving;
                        case GlobalSyncState.Copying:
                            return Resources.GlobalSyncStatus_Copying;
                        case GlobalSyncState.Renaming:
                            return Resources.GlobalSyncStatus_Renaming;
                        case GlobalSyncState.EmptyingTrash:
                            return Resources.GlobalSyncStatus_Removing;
                        case GlobalSyncState.MultipleAdhoc:
                        case GlobalSyncState.Mixed:
                            return Resources.GlobalSyncStatus_MixedTransfers.FormatSmart(
                                GlobalSyncStatusItemsGui.Count(x => !x.IsInError));
                        // States without text of their own, such as NoMountedTresorsInThisRun, get
                        // an empty description.
                        default:
                            return "";
                    }
                }
                finally
                {
                    _itemsLock.ReleaseReaderLock();
                }
            }
        }

        public SyncTresorGlobalSyncStatusBadgeType BadgeType
        {
            get
            {
                // Only checking, syncing, uploading and downloading get an animated badge. Every
                // other state gets StillBadge.
                switch (State)
                {
                    case GlobalSyncState.CheckingFiles:
                        return SyncTresorGlobalSyncStatusBadgeType.CheckingAnimation;
                    case GlobalSyncState.Syncing:
                        return SyncTresorGlobalSyncStatusBadgeType.SyncingAnimation;
                    case GlobalSyncState.Uploading:
                        return SyncTresorGlobalSyncStatusBadgeType.UploadingAnimation;
                    case GlobalSyncState.Downloading:
                        return SyncTresorGlobalSyncStatusBadgeType.DownloadingAnimation;
                    default:
                        return SyncTresorGlobalSyncStatusBadgeType.StillBadge;
                }
            }
        }

        public ImageSource BadgeSource
        {
            get
            {
                // A new multi-DPI image is resolved on each read. NoMountedTresors shares the
                // up-to-date image with SyncDone, EmptyingTrash shares the permanent-delete image,
                // and all four error states share the warning image.
                switch (State)
                {
                    case GlobalSyncState.NoMountedTresors:
                    case GlobalSyncState.SyncDone:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/uptodate-21px.png").MyProvideValue();
                    case GlobalSyncState.Uploading:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/upload-21px.png").MyProvideValue();
                    case GlobalSyncState.Downloading:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/download-21px.png").MyProvideValue();
                    case GlobalSyncState.Deleting:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/trash-21px.png").MyProvideValue();
                    case GlobalSyncState.DeletingPermanently:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/permanent-delete-21px.png").MyProvideValue();
                    case GlobalSyncState.Restoring:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/restore-21px.png").MyProvideValue();
                    case GlobalSyncState.Moving:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/move-21px.png").MyProvideValue();
                    case GlobalSyncState.Copying:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/copy-21px.png").MyProvideValue();
                    case GlobalSyncState.Renaming:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/rename-21px.png").MyProvideValue();
                    case GlobalSyncState.EmptyingTrash:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/permanent-delete-21px.png").MyProvideValue();
                    case GlobalSyncState.MultipleAdhoc:
                        return new MultiDpiExtension(
                            "../Images/badge/globalsyncstatus/multiple-21px.png").MyProvideValue();
                    case GlobalSyncState.SyncErrors:
                    case GlobalSyncState.PathLostSyncErrors:
                    case GlobalSyncState.AdhocErrors:
                    case GlobalSyncState.MixedErrors:
                        return new MultiDpiExtension("../Images/badge/globalsyncstatus/warning-21px.png").MyProvideValue();
                    case GlobalSyncState.Mixed:
                        return new MultiDpiExtension(
                            "../Images/badge/globalsyncstatus/multiple-21px.png").MyProvideValue();
                    // CheckingFiles, Syncing and any other unlisted state return null. The first
                    // two are states for which BadgeType returns an animation.
                    default:
                        return null;
                }
            }
        }
        #endregion
        #endregion

        #region --- Constructors ---

        internal GlobalSyncStatusViewModel(Core core, UserSpecificObjects userSpecificObjects)
        {
            _core = core;
            _userSpecificObjects = userSpecificObjects;
            // The core service is looked up in the default SimpleIoc container at construction
            // time, so it has to be registered there before this view model is created.
            _coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
            // Sorts the default collection view of the shown list by Type ascending, so views
            // bound through it group items by type whatever the insertion order. The collection
            // itself keeps insertion order, which GetCurrentGlobalSyncState iterates.
            CollectionViewSource.GetDefaultView(GlobalSyncStatusItemsGui).SortDescriptions.Add(new SortDescription(nameof(IGlobalSyncStatusItemViewModel.Type), ListSortDirection.Ascending));

            // In the designer, sample items of several kinds are put straight into the shown list
            // for a layout preview. They bypass GlobalSyncStatusItems and UpdateFilter.
            if (App.IsDesignTime)
            {
                GlobalSyncStatusItemsGui.Add(new AdhocTresorGlobalSyncStatusItemViewModel(this, default(Id), "Tresor2Name", TransferGroupState.Types.Type.Upload, false, 12, "alma", "i am the only one.ppdfx", null)
                {
                    AdhocErrorFiles = new ObservableCollection<SyncFileItemViewModel>
                    {
                        new SyncFileItemViewModel(new TransferState{RelPath = "a", Type = TransferState.Types.Type.Download, Progress = 1.0}),
                        new SyncFileItemViewModel(new TransferState{RelPath = "b", Type = TransferState.Types.Type.Upload, Progress = 1.0})
                    },
                    IsInError = false
                });

                GlobalSyncStatusItemsGui.Add(new SyncTresorGlobalSyncStatusItemViewModel(default(TresorId),
                    new TresorState
                    {
                        Name = "TresorName",
                        SyncStats = new TresorState.Types.SyncStats
                        {
                            State = TresorState.Types.SyncState.Syncing,
                            RemainingFiles = 10,
                            UploadedChangedFiles = 5,
                            UploadedNewFiles = 6,
                            DownloadedChangedFiles = 10,
                            DownloadedConflictFiles = 11,
                            DownloadedNewFiles = 10,
                            MovedFilesInCloud = 12,
                            DeletedFilesFromCloud = 7,
                            DeletedFilesLocally = 8
                        },
                    }, this)
                {
                    SyncingFiles = new ObservableCollection<SyncFileItemViewModel>(new List<SyncFileItemViewModel>
                    {
                        new SyncFileItemViewModel(new TransferState { RelPath = "alma.txt", Type = TransferState.Types.Type.Download, Progress = 0.53 }),
                        new SyncFileItemViewModel(new TransferState { RelPath = "korte/szilva/barack/black_hole_explained_fullHD_4k_obersatories.bmp", Type = TransferState.Types.Type.Upload, Progress = 0.0013 })
                    }),
                    TresorLevelError = Error.Types.ErrorCode.ErrPermanentDelete,
                    IsActive = true
                });

                GlobalSyncStatusItemsGui.Add(new AdhocSimpleTresorGlobalSyncStatusItemViewModel(this, default(Id), TransferGroupState.Types.Type.Copy, 57, false, "Test3", "Folder", "asd", null));
                GlobalSyncStatusItemsGui.Add(new EmptyAllTrashesItemViewModel(5, null));

                GlobalSyncStatusItemsGui.Add(new AdhocTresorGlobalSyncStatusItemViewModel(this, default(Id), "Single folder upload", TransferGroupState.Types.Type.Upload, false, 1, "", "The folder", true)
                {
                    AdhocFiles = new ObservableCollection<SyncFileItemViewModel>((new List<SyncFileItemViewModel>
                                {
                                    new SyncFileItemViewModel(new TransferState { RelPath = "The foldert", Type = TransferState.Types.Type.Download, Progress = 0.53 })
                                }))
                });
            }
        }

        #endregion

        #region --- Event handlers ---

        /// <summary>
        /// Upper bound on the number of recent changes kept after sorting by timestamp.
        /// </summary>
        private static readonly int RecentsMaxCount = 10;
        /// <summary>
        /// Timeout in milliseconds for every acquisition of _itemsLock.
        /// </summary>
        private static readonly int RwLockDefaultTimeout = 1000;
        /// <summary>
        /// Raised from the State setter with the newly assigned state.
        /// </summary>
        public event Action<GlobalSyncState> StateChanged;

        /// <summary>
        /// Refreshes the whole panel in order. The filter brings the shown list up to date, recents
        /// are reloaded, and UpdateVisibility runs last because it reads the list, State and
        /// RecentChanges that the earlier steps set.
        /// </summary>
        public async Task UpdateAsync()
        {
            // Passing true also removes inactive items from the shown list, instead of only adding
            // newly active ones.
            UpdateFilter(true);

            await UpdateRecentsAsync();

            UpdateVisibility();
        }

        #endregion

        /// <summary>
        /// Queues the action on the application dispatcher at the given priority, ApplicationIdle
        /// by default, and awaits its completion.
        /// </summary>
        private async Task RunOnGuiAsync(Action guiTask,
            DispatcherPriority prio = DispatcherPriority.ApplicationIdle)
        {
            // With no dispatcher the null-conditional call leaves guiOp null, so the action is
            // never run and the method returns at once.
            var guiOp = App.Current.Dispatcher?.InvokeAsync(guiTask, prio);
            if (guiOp != null)
            {
                await guiOp;
            }
        }

        #region --- Private helpers ---

        /// <summary>
        /// Guards GlobalSyncStatusItemsGui. AddSyncStatusItemViewModel and UpdateFilter write under
        /// it; Description, GetCurrentGlobalSyncState and UpdateVisibility read under it.
        /// </summary>
        private readonly ReaderWriterLock _itemsLock = new ReaderWriterLock();

        /// <summary>
        /// Adds straight to the shown list, bypassing GlobalSyncStatusItems and the IsActive check.
        /// State is not recomputed here; it only changes when UpdateCurrentGlobalSyncState runs
        /// later.
        /// </summary>
        public void AddSyncStatusItemViewModel(IGlobalSyncStatusItemViewModel itemViewModel)
        {
            try
            {
                _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);

                GlobalSyncStatusItemsGui.Add(itemViewModel);
            }
            finally
            {
                _itemsLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Backing field for State; only the State setter assigns it.
        /// </summary>
        private GlobalSyncState _state;

        /// <summary>
        /// Brings the shown list in line with the active items of GlobalSyncStatusItems on the GUI
        /// thread. Without ignoreVisibility only additions happen, so items that became inactive
        /// stay shown.
        /// </summary>
        public void UpdateFilter(bool ignoreVisibility = false)
        {
            WinGuiV5.Utilities.DispatcherExtensions.RunOnGui(() =>
            {
                // Set when the shown list was actually modified, so State is recomputed only after
                // a real change.
                var changed = false;
                try
                {
                    // First add all those which should go in on the GUI but not added items
                    _itemsLock.AcquireWriterLock(RwLockDefaultTimeout);

                    for (var i = 0; i < GlobalSyncStatusItems.Count; ++i)
                    {
                        var item = GlobalSyncStatusItems[i];
                        // The Contains check keeps an item already on show from being added a
                        // second time.
                        if (item.IsActive && !GlobalSyncStatusItemsGui.Contains(item))
                        {
                            GlobalSyncStatusItemsGui.Add(item);
                            changed = true;
                        }
                    }

                    if (ignoreVisibility)
                    // Second, remove items which no longer belong to this view, but currently added in the GUI list
                    {
                        // Inactive items are collected first and removed in a second pass.
                        // Removing inside the index loop would shift later items down and skip
                        // some of them.
                        var itemsToDelete = new List<IGlobalSyncStatusItemViewModel>();
                        for (var i = 0; i < GlobalSyncStatusItemsGui.Count; ++i)
                        {
                            var guiItem = GlobalSyncStatusItemsGui[i];
                            if (!guiItem.IsActive)
                            {
                                itemsToDelete.Add(guiItem);
                            }
                        }
                        for (var i = 0; i < itemsToDelete.Count; ++i)
                        {
                            // Remove returns false if the item is already gone; in that case
                            // nothing counts as changed.
                            if (GlobalSyncStatusItemsGui.Remove(itemsToDelete[i]))
                            {
                                changed = true;
                                App.Current.Logger.LogDebug("Deleted from GlobalSyncStatusItemsGui");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any failure is logged and swallowed. The lock is still released, and State
                    // is recomputed if anything changed before the failure.
                    App.Current.Logger.LogErrorAsync("UpdateFilter exception:", e);
                }
                finally
                {
                    _itemsLock.ReleaseWriterLock();
                }
                // State is recomputed only after the writer lock is released;
                // GetCurrentGlobalSyncState takes its own reader lock.
                if (changed)
                {
                    UpdateCurrentGlobalSyncState();
                }
            });
        }

        // This method will analyse the current state of the items shown in the GUI, determine the current progress state.
        private GlobalSyncState GetCurrentGlobalSyncState()
        {
            try
            {
                // The checks below run in order and the first match wins: empty list, all sync
                // items, all ad hoc items, then the mixed fallback.
                _itemsLock.AcquireReaderLock(RwLockDefaultTimeout);

                // An empty shown list gives NoMountedTresors only if the full list is empty too
                // and no cached tresor has a sync transfer group id. An empty tresor cache
                // satisfies All and counts the same way. Otherwise nothing pending means SyncDone.
                if (GlobalSyncStatusItemsGui.IsEmpty())
                {
                    if (GlobalSyncStatusItems.IsEmpty() && 
                        _coreService.Cache.Tresors.All(x => x.Value.Proto.SyncTransferGroupIdWrapper == default(Id)))
                    {
                        return GlobalSyncState.NoMountedTresors;
                    }
                    else
                    {
                        return GlobalSyncState.SyncDone;
                    }
                }

                // Every item is sync
                if (GlobalSyncStatusItemsGui.All(x =>
                    x.Type == GlobalSyncStatusItemType.Sync ||
                    x.Type == GlobalSyncStatusItemType.SyncError))
                {
                    // A list made only of SyncError items also lands here, because it satisfies
                    // this predicate before the ad hoc one is tried.
                    var hasError = false;
                    var checking = false;
                    // Starts true and is cleared by any idle or checking tresor, or by a tresor
                    // error other than ErrPermanentDelete. Items that are not sync tresor view
                    // models are skipped and leave it set.
                    bool isJustLostPath = true;
                    for (var i = 0; i < GlobalSyncStatusItemsGui.Count; ++i)
                    {
                        var item = GlobalSyncStatusItemsGui[i] as SyncTresorGlobalSyncStatusItemViewModel;
                        if (item == null)
                            continue;
                        switch (item.State)
                        {
                            case GuiSyncState.CheckingFiles:
                            case GuiSyncState.CollectingChangedFiles:
                                checking = true;
                                isJustLostPath = false;
                                break;
                            case GuiSyncState.Idle:
                                isJustLostPath = false;
                                break;
                            case GuiSyncState.Syncing:
                                // A single syncing tresor decides the result at once, ahead of
                                // checking or errors.
                                return GlobalSyncState.Syncing;
                            case GuiSyncState.SyncError:
                                if (isJustLostPath && item.TresorLevelError != Error.Types.ErrorCode.ErrPermanentDelete)
                                {
                                    isJustLostPath = false;
                                }
                                hasError = true;
                                break;
                        }
                    }

                    // Checking outranks errors: one checking tresor and one failed tresor give
                    // CheckingFiles.
                    if (checking)
                    {
                        return GlobalSyncState.CheckingFiles;
                    }

                    // Two tresors both in SyncError with ErrPermanentDelete give
                    // PathLostSyncErrors. If one of them is Idle instead, isJustLostPath is false
                    // and hasError gives SyncErrors.
                    if (isJustLostPath)
                    {
                        return GlobalSyncState.PathLostSyncErrors;
                    }

                    if (hasError)
                    {
                        return GlobalSyncState.SyncErrors;
                    }

                    // Reached when every sync tresor is idle or in a state not handled above.
                    return GlobalSyncState.SyncDone;
                }

                // Every item is Adhoc
                if (GlobalSyncStatusItemsGui.All(x =>
                    x.Type == GlobalSyncStatusItemType.AdHoc || 
                    x.Type == GlobalSyncStatusItemType.SyncError))
                {
                    // If every task is in error state.
                    if (GlobalSyncStatusItemsGui.All(x => x.IsInError))
                    {
                        // Checked first, so a list where every item is in error never reaches the
                        // transfer-type switch.
                        return GlobalSyncState.AdhocErrors;
                    }

                    // Collects the distinct operation kinds. Simple tresor items add their
                    // TransferType, and any other item whose Type is not SyncError adds
                    // EmptyTrash. This branch is only reached with at least one AdHoc item, so the
                    // set has an element when First is called.
                    var hashsetOp = new HashSet<TransferGroupState.Types.Type>();
                    for (int i = 0; i < GlobalSyncStatusItemsGui.Count; ++i)
                    {
                        var item = GlobalSyncStatusItemsGui[i] as AdhocSimpleTresorGlobalSyncStatusItemViewModel;
                        if (item != null )
                            hashsetOp.Add(item.TransferType);
                        else if (GlobalSyncStatusItemsGui[i].Type != GlobalSyncStatusItemType.SyncError)
                            hashsetOp.Add(TransferGroupState.Types.Type.EmptyTrash);
                    }

                    // Kinds are compared as they are: Upload plus UploadAPI already gives
                    // MultipleAdhoc, even though each alone would map to Uploading.
                    if (hashsetOp.Count > 1)
                    {
                        return GlobalSyncState.MultipleAdhoc;
                    }

                    switch (hashsetOp.First())
                    {
                        case TransferGroupState.Types.Type.Upload:
                        case TransferGroupState.Types.Type.UploadAPI:
                            return GlobalSyncState.Uploading;
                        case TransferGroupState.Types.Type.Download:
                        case TransferGroupState.Types.Type.DownloadAPI:
                            return GlobalSyncState.Downloading;
                        case TransferGroupState.Types.Type.PermanentDelete:
                            return GlobalSyncState.DeletingPermanently;
                        case TransferGroupState.Types.Type.Remove:
                        case TransferGroupState.Types.Type.Delete:
                            return GlobalSyncState.Deleting;
                        case TransferGroupState.Types.Type.Restore:
                            return GlobalSyncState.Restoring;
                        case TransferGroupState.Types.Type.EmptyTrash:
                            return GlobalSyncState.EmptyingTrash;
                        case TransferGroupState.Types.Type.LocalMove:
                            // A lone LocalMove kind is Renaming only if every shown item is a
                            // simple tresor item flagged as rename, and Moving only if every one
                            // is flagged as not rename. Any other mix, including items of another
                            // class, breaks out to the fallback below.
                            if (GlobalSyncStatusItemsGui.All(x => (x as AdhocSimpleTresorGlobalSyncStatusItemViewModel)?.IsRename == true))
                            {
                                return GlobalSyncState.Renaming;
                            }
                            else if (GlobalSyncStatusItemsGui.All(x => (x as AdhocSimpleTresorGlobalSyncStatusItemViewModel)?.IsRename == false))
                            {
                                return GlobalSyncState.Moving;
                            }
                            break;
                        case TransferGroupState.Types.Type.Copy:
                            return GlobalSyncState.Copying;
                    }
                }

                // Fallback for lists mixing sync and ad hoc items, or for an ad hoc kind the
                // switch leaves open. In the ad hoc case not every item is in error at this point,
                // so the result is Mixed.
                if (GlobalSyncStatusItemsGui.All(x => x.IsInError))
                {
                    return GlobalSyncState.MixedErrors;
                }
                else
                {
                    return GlobalSyncState.Mixed;
                }
            }
            finally
            {
                _itemsLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// The ad hoc item of the transfer group with this id, or null.
        /// </summary>
        internal AdhocSimpleTresorGlobalSyncStatusItemViewModel TryGetAdhocSimpleTresorGlobalSyncStatusItemViewModel(Id transferGroupId)
        {
            // Searches the full list, not the shown one, without taking _itemsLock, and returns
            // the first match.
            return GlobalSyncStatusItems.OfType<AdhocSimpleTresorGlobalSyncStatusItemViewModel>().FirstOrDefault(x => x.TransferGroupId == transferGroupId);
        }

        public void UpdateCurrentGlobalSyncState()
        {
            // The previous state is kept only for the change log at the end.
            var prevState = State;
            try
            {
                var newState = GetCurrentGlobalSyncState();
                // NoMountedTresorsInThisRun is kept rather than replaced by NoMountedTresors. The
                // two differ on screen: only the latter has its own text and image in Description
                // and BadgeSource, and it alone counts as not in progress.
                if (State == GlobalSyncState.NoMountedTresorsInThisRun && newState == GlobalSyncState.NoMountedTresors)
                {
                    return;
                }

                State = newState;
            }
            catch (Exception e)
            {
                // On failure State keeps its old value; the exception is logged and not rethrown.
                App.Current.Logger.LogErrorAsync("Exception in GetCurrentGlobalSyncState", e);
                // Probably an exception happened in the GetCurrentGlobalSyncState method. Just leave it be.
            }
            // Logs only real transitions, such as SyncDone => Uploading.
            if (State != prevState)
            {
                App.Current.Logger.LogDebug($"UpdateCurrentGlobalSyncState: {prevState} => {State}");
            }
        }

        private async Task UpdateRecentsAsync()
        {
            // Stays null if the call fails. A failure or a null result both return early and leave
            // the previous RecentChanges untouched.
            List<ProtoWrapper<RecentChangeState>> recentsRaw = null;
            try
            {
                recentsRaw = await _core
                    .GetRecentChangeStatesAsync();
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Cannot get recent changes!", ex);

                return;
            }

            if (recentsRaw == null)
            {
                return;
            }

            // Entries whose tresor is not in the user tresor map become null and are left to
            // SelectNotNull. Each kept entry takes its file name from RelPath and a full path made
            // by joining RelPath to the path from SyncPathNonUnc.
            var recent = recentsRaw
                .SelectNotNull(x => (_userSpecificObjects.Tresors.TryGetValue(x.TresorId, out var tresorState) ? tresorState : null)
                    ?.Let(tres => new RecentlyChangedFile(MyPath.GetFileName(x.Proto.RelPath),
                        MyPath.Combine(true, tres.SyncPathNonUnc(), x.Proto.RelPath),
                        x.Proto.Type)
                    {
                        // The message timestamp is converted to a DateTime, which the ordering
                        // below sorts on.
                        ChangeTimestamp = x.Proto.Timestamp.ToDateTime(),
                        TresorId = x.TresorId,
                        TresorName = tres.Name
                    }));

            // Sorted newest first and cut to RecentsMaxCount. ToArray materializes the result, so
            // the loop below and the bindings see the same objects instead of re-running the
            // projection.
            RecentChanges = recent
                .OrderByDescending(x => x.ChangeTimestamp)
                .Take(RecentsMaxCount)
                .ToArray();

            // Icons are loaded one file at a time, after RecentChanges has already been published.
            foreach (var file in RecentChanges)
            {
                await file.GetImageAsync();
            }
        }

        private void UpdateVisibility()
        {
            try
            {
                // The shown list's count is read under the reader lock.
                _itemsLock.AcquireReaderLock(RwLockDefaultTimeout);

                // The sync list is hidden while files are being checked, even when items exist.
                IsSyncStatusVisible =
                    GlobalSyncStatusItemsGui.Count > 0 &&
                    State != GlobalSyncState.CheckingFiles;
                // Relies on IsSyncStatusVisible being set just above. Recent changes appear only
                // when no sync items are shown, the last load gave entries and the state is
                // SyncDone. For example, an empty shown list, SyncDone and three recent files give
                // false, true and IsVisible true.
                IsRecentChangesVisible =
                    !IsSyncStatusVisible &&
                    RecentChanges != null &&
                    RecentChanges.Any() &&
                    State == GlobalSyncState.SyncDone;

                IsVisible = IsSyncStatusVisible || IsRecentChangesVisible;
            }
            finally
            {
                _itemsLock.ReleaseReaderLock();
            }
        }

        #endregion
    }
}
