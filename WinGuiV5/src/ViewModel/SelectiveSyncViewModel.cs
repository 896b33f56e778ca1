/*
 * Drives a dialog that chooses how a Tresor is synced: all of it, only folders ticked in a tree,
 * or none, plus the local folder to sync into. OnNavigatedToAsync reads the input parameters,
 * suggests a folder path under the default Tresor path, loads the tree's root level off the GUI
 * thread and, when a previous configuration exists, expands and ticks the tree to match its rules.
 * Tree nodes are filled lazily by LoadItemAsync from the core service's directory listing, and
 * every item view model is created on the GUI dispatcher. On confirm, SetSelectiveSyncAsync
 * validates the path, turns the tree into a rule list through GetConfig and RecurseInto, sends it
 * to the core, starts syncing when needed and closes the dialog. The three mode flags and several
 * computed visibility properties are kept in step by raising change notifications for every
 * property that depends on them.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.SelectiveSyncRules.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.Timed;
using static WinGuiV5.Utilities.DispatcherExtensions;

namespace WinGuiV5.ViewModel
{
    public class SelectiveSyncViewModel : ViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Identifies the Tresor for every core call; it stays default until OnNavigatedToAsync
        /// assigns it from the parameters.
        /// </summary>
        private TresorId tresorId;
        /// <summary>
        /// Deepest level RecurseInto reached during the last GetConfig call; GetConfig resets it to
        /// 1 and can log it as a metric.
        /// </summary>
        private int maxDepth = 1;
        /// <summary>
        /// Private guard, separate from the Initializing property: while LoadConfigAsync rebuilds
        /// the tree it is true and ExpandItemAsync ignores requests; it is cleared about 1.5
        /// seconds after loading ends.
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// Holds a single root item; it starts as a loading placeholder and LoadTreeAsync replaces
        /// the whole collection, so code that reads RootItem.First() must run after that
        /// replacement.
        /// </summary>
        private ObservableCollection<SelectiveSyncItemViewModel> rootItem;
        public ObservableCollection<SelectiveSyncItemViewModel> RootItem
        {
            get { return rootItem; }
            set
            {
                if (Equals(rootItem, value)) return;
                rootItem = value;
                NotifyPropertyChanged(nameof(RootItem));
            }
        }

        private ICommand resetSettingsCommand;
        public ICommand ResetSettingsCommand
        {
            get { return resetSettingsCommand; }
            set
            {
                if (Equals(resetSettingsCommand, value)) return;
                resetSettingsCommand = value;
                NotifyPropertyChanged(nameof(ResetSettingsCommand));
            }
        }

        private ICommand setSelectiveSyncCommand;
        public ICommand SetSelectiveSyncCommand
        {
            get { return setSelectiveSyncCommand; }
            set
            {
                if (Equals(setSelectiveSyncCommand, value)) return;
                setSelectiveSyncCommand = value;
                NotifyPropertyChanged(nameof(SetSelectiveSyncCommand));
            }
        }

        private ICommand expandItemCommand;
        public ICommand ExpandItemCommand
        {
            get { return expandItemCommand; }
            set
            {
                if (Equals(expandItemCommand, value)) return;
                expandItemCommand = value;
                NotifyPropertyChanged(nameof(ExpandItemCommand));
            }
        }

        private ICommand browseCommand;
        public ICommand BrowseCommand
        {
            get { return browseCommand; }
            set
            {
                if (Equals(browseCommand, value)) return;
                browseCommand = value;
                NotifyPropertyChanged(nameof(BrowseCommand));
            }
        }

        private ICommand ssLearnMoreCommand;
        public ICommand SsLearnMoreCommand
        {
            get { return ssLearnMoreCommand; }
            set
            {
                if (Equals(ssLearnMoreCommand, value)) return;
                ssLearnMoreCommand = value;
                NotifyPropertyChanged(nameof(SsLearnMoreCommand));
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set
            {
                if (Equals(cancelCommand, value)) return;
                cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        private string tresorName;
        public string TresorName
        {
            get { return tresorName; }
            set
            {
                if (string.Equals(tresorName, value, StringComparison.Ordinal)) return;
                tresorName = value;
                NotifyPropertyChanged(nameof(TresorName));
            }
        }

        private bool hasConfig;
        public bool HasConfig
        {
            get { return hasConfig; }
            set
            {
                if (hasConfig == value) return;
                hasConfig = value;
                // SyncAllVisible and SelectiveSyncVisible are computed from this value and have no
                // setters, so their names are raised here as well.
                NotifyPropertyChanged(nameof(SyncAllVisible));
                NotifyPropertyChanged(nameof(SelectiveSyncVisible));
                NotifyPropertyChanged(nameof(HasConfig));
            }
        }

        private bool previouslySyncWasOn;
        public bool PreviouslySyncWasOn
        {
            get { return previouslySyncWasOn; }
            set
            {
                if (previouslySyncWasOn == value) return;
                previouslySyncWasOn = value;
                // IsSyncEnabledGui reads this flag, so the button state is refreshed along with
                // it.
                NotifyPropertyChanged(nameof(IsSyncEnabledGui));
                NotifyPropertyChanged(nameof(PreviouslySyncWasOn));
            }
        }

        private bool isBrowseEnabled;
        public bool IsBrowseEnabled
        {
            get { return isBrowseEnabled; }
            set
            {
                if (isBrowseEnabled == value) return;
                isBrowseEnabled = value;
                // The visibility properties read IsBrowseEnabled, so they are raised alongside its
                // own name.
                NotifyPropertyChanged(nameof(SyncAllVisible));
                NotifyPropertyChanged(nameof(SelectiveSyncVisible));
                NotifyPropertyChanged(nameof(TreeVisible));
                NotifyPropertyChanged(nameof(IsBrowseEnabled));
            }
        }

        private bool isSyncEnabled;
        public bool IsSyncEnabled
        {
            get { return isSyncEnabled; }
            set
            {
                if (isSyncEnabled == value) return;
                isSyncEnabled = value;
                NotifyPropertyChanged(nameof(IsSyncEnabledGui));
                NotifyPropertyChanged(nameof(IsSyncEnabled));
            }
        }

        /// <summary>
        /// The confirm button is enabled whenever SyncNone is chosen; otherwise loading must be
        /// finished and the path must be valid or sync must already have been on. Example:
        /// Initializing true, IsSyncEnabled true, SyncNoneSelected false gives false.
        /// </summary>
        public bool IsSyncEnabledGui
        {
            get { return (!Initializing && (IsSyncEnabled || PreviouslySyncWasOn)) || SyncNoneSelected; }
        }

        private string hintText;
        public string HintText
        {
            get { return hintText; }
            set
            {
                if (string.Equals(hintText, value, StringComparison.Ordinal)) return;
                hintText = value;
                NotifyPropertyChanged(nameof(HintText));
            }
        }

        private string folderPath;
        public string FolderPath
        {
            get { return folderPath; }
            set
            {
                if (string.Equals(folderPath, value, StringComparison.Ordinal)) return;
                // The stored path has forward slashes turned into backslashes; the equality check
                // above compares the value before that conversion.
                folderPath = value.Replace('/', '\\');
                NotifyPropertyChanged(nameof(FolderPath));
                // Not awaited: the setter returns at once and IsSyncEnabled and HintText are
                // updated when the path check completes.
                UpdateBasedOnFolderPathAsync();
            }
        }

        private bool syncAllSelected;
        public bool SyncAllSelected
        {
            get { return syncAllSelected; }
            set
            {
                if (syncAllSelected == value) return;
                syncAllSelected = value;
                // OkayButtonText is computed from the mode flags, so each mode setter raises it.
                NotifyPropertyChanged(nameof(OkayButtonText));
                NotifyPropertyChanged(nameof(SyncAllSelected));
            }
        }

        private bool selectiveSyncSelected;
        public bool SelectiveSyncSelected
        {
            get { return selectiveSyncSelected; }
            set
            {
                if (selectiveSyncSelected == value) return;
                selectiveSyncSelected = value;
                // TreeVisible and LoadingConfigPlaceholderVisible both depend on the selective
                // mode, so they are refreshed here.
                NotifyPropertyChanged(nameof(TreeVisible));
                NotifyPropertyChanged(nameof(LoadingConfigPlaceholderVisible));
                NotifyPropertyChanged(nameof(OkayButtonText));
                NotifyPropertyChanged(nameof(SelectiveSyncSelected));
            }
        }

        private bool syncNoneSelected;
        public bool SyncNoneSelected
        {
            get { return syncNoneSelected; }
            set
            {
                if (syncNoneSelected == value) return;
                syncNoneSelected = value;
                NotifyPropertyChanged(nameof(IsSyncEnabledGui));
                NotifyPropertyChanged(nameof(OkayButtonText));
                NotifyPropertyChanged(nameof(SyncNoneSelected));
            }
        }

        private bool folderBrowseDone;
        public bool FolderBrowseDone
        {
            get { return folderBrowseDone; }
            set
            {
                if (folderBrowseDone == value) return;
                folderBrowseDone = value;
                NotifyPropertyChanged(nameof(TreeVisible));
                NotifyPropertyChanged(nameof(FolderBrowseDone));
            }
        }

        private ICommand folderBrowseNextCommand;

        public ICommand FolderBrowseNextCommand
        {
            get { return folderBrowseNextCommand; }
            set
            {
                if (Equals(folderBrowseNextCommand, value)) return;
                folderBrowseNextCommand = value;
                NotifyPropertyChanged(nameof(FolderBrowseNextCommand));
            }
        }

        public string Description => Resources.StopSync_WarningDescription;
        public string DescriptionContinue => Resources.StopSync_WarningDescriptionContinue;

        /// <summary>
        /// Backing field of the public Initializing property, which drives the loading placeholder
        /// and the tree; the private initializing field is a separate guard.
        /// </summary>
        private bool initializingShown;
        public bool Initializing
        {
            get { return initializingShown; }
            set
            {
                if (initializingShown == value) return;
                initializingShown = value;
                // IsSyncEnabledGui, TreeVisible and LoadingConfigPlaceholderVisible all read
                // Initializing, so each is raised when it changes.
                NotifyPropertyChanged(nameof(IsSyncEnabledGui));
                NotifyPropertyChanged(nameof(TreeVisible));
                NotifyPropertyChanged(nameof(LoadingConfigPlaceholderVisible));
                NotifyPropertyChanged(nameof(Initializing));
            }
        }

        private bool syncToggleTurningOff;
        public bool SyncToggleTurningOff
        {
            get { return syncToggleTurningOff; }
            set
            {
                if (syncToggleTurningOff == value) return;
                syncToggleTurningOff = value;
                NotifyPropertyChanged(nameof(SyncToggleTurningOff));
            }
        }

        /// <summary>
        /// Both mode choices are shown only after the browse step is switched off and a previous
        /// configuration exists.
        /// </summary>
        public bool SyncAllVisible => !IsBrowseEnabled && HasConfig;
        public bool SelectiveSyncVisible => !IsBrowseEnabled && HasConfig;
        /// <summary>
        /// The tree appears only in selective mode, once loading has ended, and either after the
        /// user pressed Next in the browse step or when no browse step is needed.
        /// </summary>
        public bool TreeVisible => SelectiveSyncSelected && !Initializing && (FolderBrowseDone || !IsBrowseEnabled);

        /// <summary>
        /// The placeholder takes the tree's place while a previous configuration is being applied
        /// in selective mode.
        /// </summary>
        public bool LoadingConfigPlaceholderVisible => SelectiveSyncSelected && Initializing;

        /// <summary>
        /// Picks the confirm label from the mode flags: selective wins over sync-all, then
        /// sync-none gets its own text, and a plain OK is used when no flag is set.
        /// </summary>
        public string OkayButtonText => (SyncAllSelected || SelectiveSyncSelected) ? (SelectiveSyncSelected ? WinGuiV5.Properties.Resources.SelectiveSync_ConfirmSelectiveSync : WinGuiV5.Properties.Resources.SelectiveSync_StartSyncing) : (SyncNoneSelected ? WinGuiV5.Properties.Resources.Tresor_SyncOffOkay : WinGuiV5.Properties.Resources.MessageBox_OK);

        /// <summary>
        /// Sets only display defaults, sync-none mode and a loading root; it assigns no services or
        /// commands.
        /// </summary>
        public SelectiveSyncViewModel()
        {
            TresorName = Resources.Tresor_Default_Fallback;
            RootItem = new ObservableCollection<SelectiveSyncItemViewModel>() { new SelectiveSyncItemViewModel(Resources.Tresor_State_Loading, default(TresorId), null, false) };
            HasConfig = true;
            SyncAllSelected = false;
            SelectiveSyncSelected = false;
            SyncNoneSelected = true;
            IsBrowseEnabled = false;
        }

        /// <summary>
        /// The PreferredConstructor attribute makes the MvvmLight SimpleIoc container build the
        /// view model through this constructor and inject the three services.
        /// </summary>
        [PreferredConstructor]
        public SelectiveSyncViewModel(ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService)
        {
            _coreService = coreService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _dialogService = dialogService;

            HintText = "";
            // Sync-all is the default until OnNavigatedToAsync switches to selective mode.
            SyncAllSelected = true;

            RootItem = new ObservableCollection<SelectiveSyncItemViewModel>() { new SelectiveSyncItemViewModel(Resources.Tresor_State_Loading, default(TresorId), null, false) };

            CancelCommand = new DelegateCommand(arg =>
            {
                // Closing with false reports a cancel; CloseDialogSucceeded closes with true.
                _dialogService.CloseLastDialog(false);
            });

            SsLearnMoreCommand = new DelegateCommand(arg =>
            {
                // Opens the help page and records a metric each time the link is used.
                CommonUtils.NavigateToWebsite("https://zenlavo.com/faq/selective_sync", UTMsource.App);
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_LearnMoreClicked);
            });

            FolderBrowseNextCommand = new DelegateCommand(arg =>
            {
                // Ends the browse step, which lets TreeVisible become true.
                FolderBrowseDone = true;
            });

            BrowseCommand = new DelegateCommand(arg =>
            {
                string path;

                try
                {
                    // The picker starts at the current FolderPath when that folder exists,
                    // otherwise at the default Tresor path; the second argument is true only when
                    // starting somewhere other than the default.
                    string toSelect = Directory.Exists(FolderPath) ? FolderPath : ContextEnvironment.DefaultTresorPath;
                    path = CommonUtils.ChooseFolderPath(toSelect, toSelect != ContextEnvironment.DefaultTresorPath);
                }
                catch (Exception)
                {
                    // If the first attempt throws, for example on a malformed FolderPath, the
                    // picker is reopened at the default path.
                    path = CommonUtils.ChooseFolderPath(ContextEnvironment.DefaultTresorPath, false);
                }

                // An empty or null result leaves FolderPath unchanged.
                if (string.IsNullOrEmpty(path))
                    return;

                // The chosen folder must end with the Tresor name, compared case-insensitively, or
                // the name is appended. Example: Tresor Docs and choice D:\Work gives
                // D:\Work\Docs; D:\Work\docs is kept as chosen. Only the suffix is compared, so
                // D:\MyDocs is kept too.
                if (!MyPath.BackFixPath(path, true).ToLower().EndsWith(TresorName.ToLower()))
                    path = MyPath.Combine(true, path, TresorName);
                // Assigning FolderPath starts the asynchronous path check.
                FolderPath = path;
            });

            // Both handlers are asynchronous and go through AsyncDelegateCommand so they can await
            // core calls.
            ExpandItemCommand = new AsyncDelegateCommand(ExpandItemAsync);

            SetSelectiveSyncCommand = new AsyncDelegateCommand(SetSelectiveSyncAsync);
        }

        /// <summary>
        /// Prepares the dialog for the Tresor given in the parameters; the order matters because
        /// the tree must be loaded before a previous configuration can be applied to it.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            SelectiveSyncModelInputParameters ssParams = parameter as SelectiveSyncModelInputParameters;
            // A missing or wrongly typed parameter leaves the constructor defaults in place.
            if (ssParams is null)
                return;
            PreviouslySyncWasOn = ssParams.PreviouslySyncWasOn;
            HasConfig = ssParams.HasPreviousConfig;

            // When a configuration exists or sync was on, the browse-for-folder step is skipped.
            if (HasConfig || PreviouslySyncWasOn)
                FolderBrowseDone = true;

            tresorId = ssParams.TresorId;
            // Reads the Tresor's state from the shared user objects by its id; its name and parent
            // path feed the suggested folder.
            TresorState tre = _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId];
            TresorName = tre.Name;

            // A null or empty parent path is used as is; any other value is replaced by a relative
            // path suggestion valid on the Windows file system.
            string parentPath = string.IsNullOrEmpty(tre.ParentPath) ? tre.ParentPath : await MyPath.GetValidWindowsFSRelPathSuggestionAsync(tre.ParentPath);
            // The Tresor name is turned into a valid Windows folder name by the core before it is
            // used as the last path segment.
            string folderName = (await CoreBase.SuggestValidWindowsFSPathElementAsync(TresorName)).Result.Path;

            // Setting FolderPath starts validation of the suggested folder.
            FolderPath = MyPath.Combine(true, ContextEnvironment.DefaultTresorPath, parentPath, folderName);

            SelectiveSyncSelected = true;
            // Folder browsing is offered only when the Tresor was not syncing before, since a
            // syncing Tresor already has a folder.
            IsBrowseEnabled = !ssParams.PreviouslySyncWasOn;
            SyncAllSelected = false;
            // Loading runs on a worker thread; LoadTreeAsync moves each step that touches item
            // view models onto the GUI dispatcher.
            await Task.Run(() => LoadTheRootAsync());

            if (HasConfig)
            {
                // The previous rules are applied only after the root level exists; true keeps the
                // current mode flags, which already select selective mode.
                await Task.Run(() => LoadConfigAsync(ssParams.PreviousConfig, true));
            }
        }

        /// <summary>
        /// Confirm handler for the dialog. Outcomes: sync none (clear rules and stop), sync all
        /// (empty rules and start syncing), or selective (send the rules built from the tree and
        /// start syncing). The dialog closes in all three, except when path validation fails.
        /// </summary>
        private async Task SetSelectiveSyncAsync(object arg)
        {
            // The local folder is checked only when sync was not on and something will be synced;
            // a rejected path returns without closing the dialog.
            if (!PreviouslySyncWasOn && !NothingSelected())
            {
                if (!await ValidatePathAsync())
                    return;
            }

            List<Rule> ssc = null;

            try
            {
                // Metrics only: any exception is swallowed so logging cannot stop the change
                // itself.
                if (PreviouslySyncWasOn && HasConfig)
                {
                    if (SyncNoneSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_SyncOff_SyncOff, new Dictionary<string, string>() { { "deleteLocalFiles", "n" } });
                    else if (SyncAllSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_SyncOff_SyncOn);
                    else if (SelectiveSyncSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_SyncOff_EditConfig);
                }
                else if (HasConfig)
                {
                    if (SyncNoneSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_EditConfig_SyncOff, new Dictionary<string, string>() { { "deleteLocalFiles", "n" } });
                    else if (SyncAllSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_EditConfig_SyncOn);
                    else if (SelectiveSyncSelected)
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_EditConfig_EditConfig);
                }
            }
            catch
            {
            }

            // An unchecked root with no checked folder below it is treated like sync-none.
            if (SyncNoneSelected || NothingSelected())
            {
                try
                {
                    // Rules are cleared before syncing is stopped; a failure in either step is
                    // logged and the dialog still closes as succeeded.
                    await _coreService.Core.SetSelectiveSyncRulesAsync(tresorId, new List<Rule>());
                    await _coreService.Core.StopSyncingAsync(tresorId);
                    _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChanged(tresorId);
                }
                catch (Exception ex)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to turn off sync when selective syncing.", ex);
                }

                CloseDialogSucceeded();
                return;
            }

            // Taken before any change, so it reflects whether the Tresor was syncing when the
            // dialog was confirmed.
            bool syncedTresor = _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId].SyncIsOn();

            if (SyncAllSelected)
            {
                // Sync-all sends an empty rule list, meaning no selective rules.
                await _coreService.Core.SetSelectiveSyncRulesAsync(tresorId, new List<Rule>());
                if (!syncedTresor)
                {
                    // When the sync policy forbids creating synced Tresors, a warning replaces the
                    // start-sync call.
                    if (_userSpecificObjectsService.UserSpecificObjects.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.SyncPoliciesDenyCreate)
                    {
                        await ShowSyncPolicyWarnAsync();
                    }
                    else
                    {
                        StartSyncingResult syRes;

                        try
                        {
                            syRes = await _coreService.Core.StartSyncingAsync(tresorId, FolderPath);
                            await _userSpecificObjectsService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(FolderPath, false, true);
                        }
                        catch (CoreException ex)
                        {
                            // A CoreException becomes a result carrying the same error, so one
                            // error path below handles both failure kinds.
                            syRes = new StartSyncingResult { Query = new FSPath { Path = FolderPath }, Error = ex.Error, Result = null };
                        }

                        if (syRes.Error.IsError())
                        {
                            await App.Current.Logger.LogErrorAsync("StartSyncingResult error", syRes.Error);
                            // An invalid selected path gets the file-system toast; every other
                            // error code gets the general one.
                            switch (syRes.Error.Code)
                            {
                                case Error.Types.ErrorCode.NoError:
                                    break;
                                case Error.Types.ErrorCode.SelectedPathIsInvalid:
                                    ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
                                    break;
                                default:
                                    ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
                                    break;
                            }
                        }
                    }
                }

                // The dialog is closed first, then other parts are told that the rules changed.
                CloseDialogSucceeded();

                _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChanged(tresorId);
                return;
            }

            await Task.Run(() =>
            {
                // Builds the rules from the tree and logs the maximum depth reached.
                ssc = GetConfig(true);
            });

            // The rest runs on a worker thread, so each message box is shown through RunOnGuiAsync
            // at ApplicationIdle priority.
            await Task.Run(async () =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_TurnedOn);
                UserSessionLogger.Instance.LogMetricAlways(syncedTresor ? ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_TurnedOnFromSyncOn : ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_TurnedOnFromSyncOff);
                if (HasConfig)
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_ConfigEdited);

                SetSelectiveSyncRulesResult retSs;

                try
                {
                    retSs = await _coreService.Core.SetSelectiveSyncRulesAsync(tresorId, ssc);

                    // A core error result shows a message box with its error code; nothing is
                    // started, but the dialog is still closed further down.
                    if (retSs.Error.IsError())
                    {
                        await RunOnGuiAsync(async () =>
                        {
                            await _dialogService.ShowMessageAsync(
                            Resources.SelectiveSync_FailedToSetConfig,
                            okText: Resources.MessageBox_OK,
                            errorCode: retSs.Error.Code,
                            iconType: MessageBoxIconTypes.Error,
                            maxWidth: 550);
                        }, DispatcherPriority.ApplicationIdle);
                    }
                    else
                    {
                        // On success, a toast names the Tresor, listeners are notified, and
                        // syncing starts with the same policy check and error handling as the
                        // sync-all branch.
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_SelectiveSyncSet, TresorName), MessageBoxIconTypes.Success);
                        _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChanged(tresorId);

                        if (!syncedTresor)
                        {
                            if (_userSpecificObjectsService.UserSpecificObjects.UserspaceState.CanSyncTresors == Error.Types.ErrorCode.SyncPoliciesDenyCreate)
                            {
                                await RunOnGuiAsync(async () =>
                                {
                                    await ShowSyncPolicyWarnAsync();
                                }, DispatcherPriority.ApplicationIdle);
                            }
                            else
                            {
                                StartSyncingResult syRes;

                                try
                                {
                                    syRes = await _coreService.Core.StartSyncingAsync(tresorId, FolderPath);
                                    await _userSpecificObjectsService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(FolderPath, false, true);
                                }
                                catch (CoreException startEx)
                                {
                                    syRes = new StartSyncingResult { Query = new FSPath { Path = FolderPath }, Error = startEx.Error, Result = null };
                                }

                                if (syRes.Error.IsError())
                                {
                                    await App.Current.Logger.LogErrorAsync("StartSyncingResult error", syRes.Error);
                                    switch (syRes.Error.Code)
                                    {
                                        case Error.Types.ErrorCode.NoError:
                                            break;
                                        case Error.Types.ErrorCode.SelectedPathIsInvalid:
                                            ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
                                            break;
                                        default:
                                            ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Reached after both the error and the success result, so the dialog closes
                    // either way.
                    CloseDialogSucceeded();
                }
                catch (CoreException ex)
                {
                    await RunOnGuiAsync(async () =>
                    {
                        // The error code comes from the exception, or NoError when it carries
                        // none.
                        await _dialogService.ShowMessageAsync(
                            Resources.SelectiveSync_FailedToSetConfig,
                            okText: Resources.MessageBox_OK,
                            errorCode: ex.GetErrorCodeOrNoError(),
                            iconType: MessageBoxIconTypes.Error,
                            maxWidth: 550);
                    }, DispatcherPriority.ApplicationIdle);
                    await App.Current.Logger.LogErrorAsync("Failed to set selective sync on config select.", ex);
                    CloseDialogSucceeded();
                }
                catch (Exception ex)
                {
                    await RunOnGuiAsync(async () =>
                    {
                        // Unexpected exceptions show the same message without an error code; both
                        // catch blocks log and close the dialog.
                        await _dialogService.ShowMessageAsync(Resources.SelectiveSync_FailedToSetConfig, okText: Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
                    }, DispatcherPriority.ApplicationIdle);
                    await App.Current.Logger.LogErrorAsync("Failed to set selective sync on config select.", ex);
                    CloseDialogSucceeded();
                }
            });

        }

        /// <summary>
        /// Declared async void, so callers cannot await it; the dialog closes later, at
        /// ApplicationIdle priority on the GUI thread, with a true result.
        /// </summary>
        private async void CloseDialogSucceeded()
        {
            await RunOnGuiAsync(() =>
            {
                _dialogService.CloseLastDialog(true);
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Loads a folder's children when the user expands it and gives them the folder's own check
        /// state. Requests are ignored while a configuration is applied, for arguments that are not
        /// items, and for the root, which LoadTreeAsync loads.
        /// </summary>
        private async Task ExpandItemAsync(object arg)
        {
            if (initializing)
                return;

            if (!(arg is SelectiveSyncItemViewModel))
                return;

            var ssivm = arg as SelectiveSyncItemViewModel;

            if (ssivm.IsRootItem())
                return;

            await Task.Run(async () =>
            {
                // false keeps new children from changing check state on creation; the loop below
                // sets their state instead.
                var ret = await LoadItemAsync(ssivm, false);

                // LoadItemAsync returns true only when the node was still loading, so expanding an
                // already filled folder never overwrites its children's check states.
                if (ret)
                    await RunOnGuiAsync(() =>
                    {
                        foreach (var item in ssivm.Children)
                            if (item is SelectiveSyncItemViewModel)
                                (item as SelectiveSyncItemViewModel).IsChecked = ssivm.IsChecked;
                    }, DispatcherPriority.ApplicationIdle);
            });
        }

        /// <summary>
        /// Asks the core whether FolderPath may hold a new Tresor and explains any rejection in a
        /// message box. If the core call throws, the error is logged and the result stays Correct,
        /// so the path is accepted.
        /// </summary>
        public async Task<bool> ValidatePathAsync()
        {
            FolderTresorStates validationResult = FolderTresorStates.Correct;

            try
            {
                validationResult = await ValidatePathInnerAsync(FolderPath);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Failed to validate path!", ex);
            }

            bool accepted = false;

            switch (validationResult)
            {
                case FolderTresorStates.ExistingTresor:
                    await _dialogService.ShowMessageAsync(Resources.NewTresor_AlreadyTresor, okText: Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
                    break;
                case FolderTresorStates.ChildIsTresor:
                    await _dialogService.ShowMessageAsync(Resources.NewTresor_ParentOfTresor, okText: Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
                    break;
                case FolderTresorStates.ParentIsTresor:
                    await _dialogService.ShowMessageAsync(Resources.NewTresor_ChildOfTresor, okText: Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
                    break;
                case FolderTresorStates.InaccessiblePath:
                    await _dialogService.ShowMessageAsync(Resources.NewTresor_PathIsInvalid, okText: Resources.MessageBox_OK, iconType: MessageBoxIconTypes.Error, maxWidth: 550);
                    break;
                case FolderTresorStates.NetworkPath:
                    // A network path is only a warning: it is accepted when the user presses the
                    // confirm button, and a null or false result rejects it.
                    var dialogResult = await _dialogService.ShowMessageAsync(Resources.Tresor_SyncOn_NetworkWarning, Resources.Tresor_SyncOn_NetworkWarningButton, Resources.MessageBox_Cancel, iconType: MessageBoxIconTypes.Warning, maxWidth: 550);
                    if (dialogResult != null && dialogResult.Value == true)
                    {
                        accepted = true;
                    }
                    break;
                case FolderTresorStates.Correct:
                default:
                    break;
            }

            // True for a correct path or a network path the user accepted.
            return validationResult == FolderTresorStates.Correct || accepted;
        }

        private async Task<FolderTresorStates> ValidatePathInnerAsync(string folderPath)
        {
            // Converts the core's validation result into the view's FolderTresorStates values.
            return (await _coreService.Core.ValidateSyncPathForNewTresorAsync(folderPath)).ToFolderTresorStates();
        }

        /// <summary>
        /// Turns the tree into core rules. The first rule covers the whole Tresor (empty RelPath)
        /// with the root's check state, and RecurseInto adds one rule for each loaded folder whose
        /// state differs from its parent's. Example: root checked, A unchecked, A/B checked gives
        /// "" included, A excluded, A/B included. In sync-all mode a single include-all rule is
        /// returned.
        /// </summary>
        public List<Rule> GetConfig(bool logDepth = false)
        {
            List<Rule> ret = new List<Rule>()
            {
                new Rule
                {
                    IsDirectory = true,
                    RelPath = "",
                    IsIncluded = RootItem.First().IsChecked
                }
            };
            List<Rule> all = new List<Rule>()
            {
                new Rule
                {
                    IsDirectory = true,
                    RelPath = "",
                    IsIncluded = true
                }
            };
            // Reset on every call so the logged depth belongs to this walk only.
            maxDepth = 1;
            List<Rule> result = SyncAllSelected ? all : RecurseInto(ret, RootItem.First().Children, 1);
            if (logDepth)
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_MaxDepthReached, maxDepth);
            return result;
        }

        /// <summary>
        /// The placeholder is shown only when a configuration will follow, because LoadConfigAsync
        /// is what clears Initializing.
        /// </summary>
        public async Task LoadTheRootAsync(bool local = false)
        {
            if (HasConfig)
                Initializing = true;
            await LoadTreeAsync();
        }

        /// <summary>
        /// Applies saved rules to the tree. The first rule is taken as the root's state; rules for
        /// paths the core no longer knows are dropped; the tree is expanded along each remaining
        /// path; then check states are set on the GUI thread, root first, and each rule in list
        /// order.
        /// </summary>
        public async Task LoadConfigAsync(SelectiveSyncRules configUpper, bool shouldNotSelectSelectiveSync = false)
        {
            initializing = true;
            Initializing = true;

            try
            {
                var ruleList = configUpper.Rule;

                // Assumes the first rule is the whole-Tresor rule; on an empty list this throws,
                // and the finally block still clears the loading state.
                var baseRule = ruleList[0];
                ruleList.RemoveAt(0);

                // After RemoveAt, the next rule slides into index i, so i is stepped back to avoid
                // skipping it.
                for (int i = 0; i < ruleList.Count; i++)
                {
                    var elem = ruleList[i];
                    if (await FilterIsInvalidAsync(elem))
                    {
                        ruleList.RemoveAt(i);
                        i--;
                    }
                }

                foreach (var rule in ruleList)
                {
                    // Backslashes are normalized before splitting, so a\b and a/b both give
                    // segments a and b.
                    string[] pathitems = rule.RelPath.Replace('\\', '/').Split('/');
                    await LoadRelPathsAsync(pathitems);
                }

                await RunOnGuiAsync(() =>
                {
                    // The root is set first so that the deeper rules applied next override its
                    // state on their subtrees.
                    RootItem.First().IsChecked = baseRule.IsIncluded;

                    foreach (var rule in ruleList)
                    {
                        string[] pathitems = rule.RelPath.Replace('\\', '/').Split('/');
                        Apply(pathitems, rule.IsIncluded);
                    }

                }, DispatcherPriority.ApplicationIdle);
            }
            finally
            {
                // The flags are cleared in the background 1.5 seconds later, so ExpandItemAsync
                // keeps ignoring expansions until then.
                TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
                {
                    await Task.Delay(1500);
                    initializing = false;
                    Initializing = false;
                }));

                // With the default false, loading a configuration also switches the dialog into
                // selective mode.
                if (!shouldNotSelectSelectiveSync)
                {
                    SelectiveSyncSelected = true;
                    SyncAllSelected = false;
                    SyncNoneSelected = false;
                }
            }
        }

        private async Task UpdateBasedOnFolderPathAsync()
        {
            // Item1 of the result says whether the folder can be used for this Tresor, and Item2
            // is the hint text shown to the user.
            var mountPathVal = await CommonUtils.IsMountPathValidAsync(folderPath, true, this.tresorId);

            IsSyncEnabled = mountPathVal.Item1;
            // Raised again even when the value did not change.
            NotifyPropertyChanged(() => IsSyncEnabled);

            HintText = mountPathVal.Item2;
        }

        /// <summary>
        /// Depth-first walk that adds a rule wherever an item's check state differs from its
        /// parent's. Folders still loading are not entered, so their unloaded subtree adds no rules
        /// and follows the nearest rule above it. Depth counts levels below the root and is
        /// recorded in maxDepth, including calls that get no children.
        /// </summary>
        private List<Rule> RecurseInto(List<Rule> ret, ObservableCollection<TreeViewItemViewModelBase> items, int depth)
        {
            if (maxDepth < depth)
                maxDepth = depth;
            if (items == null || !items.Any())
                return ret;
            foreach (var elem in items)
            {
                // Both the item and its parent must be SelectiveSyncItemViewModel; the root's
                // children are compared with the root.
                if (elem is SelectiveSyncItemViewModel && elem.Parent is SelectiveSyncItemViewModel)
                    if ((elem.Parent as SelectiveSyncItemViewModel).IsChecked != (elem as SelectiveSyncItemViewModel).IsChecked)
                        ret.Add(new Rule() { RelPath = elem.RelPath, IsDirectory = true, IsIncluded = (elem as SelectiveSyncItemViewModel).IsChecked });
                if (!elem.IsLoading)
                    RecurseInto(ret, elem.Children, depth + 1);
            }
            return ret;
        }

        /// <summary>
        /// Selects exactly one of the three modes; any other mode value leaves all flags unchanged.
        /// </summary>
        public void UpdateSelectiveSyncMode(SelectiveSyncMode mode)
        {
            if (mode == SelectiveSyncMode.SelectiveSync)
            {
                SelectiveSyncSelected = true;
                SyncAllSelected = false;
                SyncNoneSelected = false;
            }
            else if (mode == SelectiveSyncMode.SyncAll)
            {
                SyncAllSelected = true;
                SelectiveSyncSelected = false;
                SyncNoneSelected = false;
            }
            else if (mode == SelectiveSyncMode.SyncNone)
            {
                SyncNoneSelected = true;
                SyncAllSelected = false;
                SelectiveSyncSelected = false;
            }
        }

        /// <summary>
        /// True when GetConfig yields only the root rule and it is excluded, meaning the root is
        /// unchecked and no loaded folder differs. In sync-all mode GetConfig returns include-all,
        /// so this is false.
        /// </summary>
        public bool NothingSelected()
        {
            var conf = GetConfig();
            if (conf.Count == 1 && !conf.First().IsIncluded)
                return true;
            return false;
        }

        private async Task ShowSyncPolicyWarnAsync()
        {
            // Basic subscriptions are offered an upgrade, and only a true answer opens the upgrade
            // site; other subscriptions get a plain error message.
            if (_userSpecificObjectsService.UserSpecificObjects.UserspaceState.SubscriptionType == SubscriptionType.Basic)
            {
                var dialogResult = await _dialogService.ShowMessageAsync(
                    Resources.SyncPolicy_CannotSyncBasicHeader,
                    Resources.SyncPolicy_CannotSyncBasicBody,
                    Resources.MessageBox_Upgrade,
                    Resources.MessageBox_Later,
                    maxWidth: 550);

                if (dialogResult != null && dialogResult == true)
                {
                    await CommonUtils.NavigateToUpgradeSiteAsync(_userSpecificObjectsService.UserSpecificObjects.Global);
                }
            }
            else
            {
                await _dialogService.ShowMessageAsync(
                    Resources.SyncPolicy_CannotSyncHeader,
                    Resources.SyncPolicy_CannotSyncBody,
                    Resources.MessageBox_OK,
                    maxWidth: 550,
                    iconType: MessageBoxIconTypes.Error);
            }
        }

        /// <summary>
        /// The root item is created on the GUI thread and its children start loading before it is
        /// published; then it is published checked and expanded; only then is loading awaited.
        /// </summary>
        private async Task LoadTreeAsync()
        {
            SelectiveSyncItemViewModel root = null;

            await RunOnGuiAsync(() =>
            {
                root = new SelectiveSyncItemViewModel(TresorName, this.tresorId, null, false);
            }, DispatcherPriority.ApplicationIdle);

            var tsk = LoadItemAsync(root);

            await RunOnGuiAsync(() =>
            {
                RootItem = new ObservableCollection<SelectiveSyncItemViewModel>() { root };
                RootItem.First().IsChecked = true;
                RootItem.First().IsExpanded = true;
            }, DispatcherPriority.ApplicationIdle);

            await tsk;
        }

        /// <summary>
        /// Fills a node's children from the core once. It returns false without any call when the
        /// node has already loaded (IsLoading false), and true otherwise, even if loading failed
        /// and the node was marked as having no children.
        /// </summary>
        private async Task<bool> LoadItemAsync(SelectiveSyncItemViewModel node, bool allowCheckStateChange = true)
        {
            List<SelectiveSyncItemViewModel> newItems;

            if (!node.IsLoading)
                return false;

            try
            {
                var dirs = new List<DirectoryChild>();
                int doesntHaveSubdirs = 0;
                string toRelpath;

                try
                {
                    toRelpath = node.RelPath;
                    // The core expects an empty relative path for the Tresor root.
                    if (node.IsRootItem())
                        toRelpath = "";
                    var dirChildResult = (await _coreService.Core.GetDirectoryChildrenAsync(tresorId, toRelpath)).Result.Child;

                    dirs = dirChildResult.Where(x => x.IsDirectory).ToList();
                }
                catch (Exception)
                {
                    // A failed listing marks the node as having no subfolders; dirs stays empty,
                    // so the else branch below runs too.
                    doesntHaveSubdirs = 1;
                }

                switch (doesntHaveSubdirs)
                {
                    case 1:
                        await RunOnGuiAsync(node.InitEmptyChildren, DispatcherPriority.ApplicationIdle);
                        break;
                }

                if (dirs.Any())
                {
                    newItems = new List<SelectiveSyncItemViewModel>();

                    // Each child is checked one level deeper so folders with no subfolders can be
                    // marked empty. Checking stops once more than 3000 units of Time.GetTime have
                    // passed since start; the child that crosses the limit is still checked, and
                    // later ones keep their default children.
                    var start = Time.GetTime();
                    bool wrong = false;

                    foreach (var data in dirs)
                    {
                        SelectiveSyncItemViewModel ret = null;

                        await RunOnGuiAsync(() =>
                        {
                            ret = new SelectiveSyncItemViewModel(data.Name, tresorId, node, allowCheckStateChange);
                        }, DispatcherPriority.ApplicationIdle);

                        if (!wrong)
                        {
                            wrong = Time.GetTime() - start > 3000;
                            try
                            {
                                var dirChildResult = (await _coreService.Core.GetDirectoryChildrenAsync(tresorId, ret.RelPath)).Result.Child;

                                if (!dirChildResult.Any(inChi => inChi.IsDirectory))
                                {
                                    await RunOnGuiAsync(() =>
                                    {
                                        ret.InitEmptyChildren();
                                    }, DispatcherPriority.ApplicationIdle);
                                }
                            }
                            catch
                            {
                            }
                        }

                        newItems.Add(ret);
                    }

                    await RunOnGuiAsync(() =>
                    {
                        // Existing children are reset before the sorted new items are added; the
                        // sort uses the items' own ordering.
                        node.InitEmptyChildren();
                        newItems.Sort();
                        node.Children.AddRange(newItems);
                    }, DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    await RunOnGuiAsync(node.InitEmptyChildren, DispatcherPriority.ApplicationIdle);
                }
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Something went really wrong when loading selective sync tree item!", ex);
                await RunOnGuiAsync(node.InitEmptyChildren, DispatcherPriority.ApplicationIdle);
            }

            return true;
        }

        /// <summary>
        /// Returns true if filter is invalid
        /// </summary>
        private async Task<bool> FilterIsInvalidAsync(Rule filter)
        {
            try
            {
                // An error result, a null result or an exception all count as invalid, and
                // LoadConfigAsync then drops that rule.
                var retInfo = await _coreService.Core.GetRelPathInfoAsync(tresorId, filter.RelPath);

                if (retInfo.Error.IsError() || retInfo.Result == null)
                    return true;
            }
            catch
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks from the root by folder name (OnlyName) and loads and expands the folders along
        /// one rule's path, so Apply can later find its node. It does nothing unless the root is
        /// expanded, stops at the first name it cannot find, and only looks up a one-segment path
        /// without loading it.
        /// </summary>
        private async Task LoadRelPathsAsync(string[] pathitems)
        {
            if (pathitems.Length == 0 || (pathitems.Length == 1 && string.IsNullOrEmpty(pathitems[0])))
                return;
            int j = 0;
            string src = pathitems[j];
            var tsivm = RootItem.First();
            if (!tsivm.IsExpanded) return;
            tsivm = tsivm.Children.FirstOrDefault(x => x.OnlyName == src) as SelectiveSyncItemViewModel;
            if (tsivm == null)
                return;
            if (!tsivm.IsExpanded && pathitems.Length > 1)
            {
                await LoadItemAsync(tsivm);
                // Marked expanded after loading so a second rule through the same folder does not
                // load it again.
                tsivm.IsExpanded = true;
            }
            if (pathitems.Length == 1)
                return;
            for (++j; j < pathitems.Length; ++j)
            {
                src = pathitems[j];
                if ((src == pathitems.Last() && pathitems.Length == (j - 1)) || pathitems.Length == (j - 1))
                    break;
                var tsivm2 = tsivm.Children.FirstOrDefault(x => x.OnlyName == src) as SelectiveSyncItemViewModel;
                if (tsivm2 == null)
                    break;
                if (!tsivm2.IsExpanded && pathitems.Length != j)
                {
                    await LoadItemAsync(tsivm2, true);
                    tsivm2.IsExpanded = true;
                }
                tsivm = tsivm2;
            }
        }

        /// <summary>
        /// Finds the node for a rule's path by folder name from the root and sets its check state.
        /// Example: segments A and B set B under A. If any segment is missing, nothing changes.
        /// LoadRelPathsAsync must have loaded the path first, and this must run on the GUI thread.
        /// </summary>
        private void Apply(string[] pathitems, bool isCheck)
        {
            if (pathitems.Length == 0 || (pathitems.Length == 1 && string.IsNullOrEmpty(pathitems[0])))
                return;
            int j = 0;
            string src = pathitems[j];
            var tsivm = RootItem.First();
            tsivm = tsivm.Children.FirstOrDefault(x => x.OnlyName == src) as SelectiveSyncItemViewModel;
            if (tsivm == null)
                return;
            if (pathitems.Length == 1)
            {
                tsivm.IsChecked = isCheck;
                return;
            }
            while (j < pathitems.Length - 1)
            {
                src = pathitems[++j];
                if ((src == pathitems.Last() && pathitems.Length == (j - 1)) || pathitems.Length == (j - 1))
                    break;
                var tsivm2 = tsivm.Children.FirstOrDefault(x => x.OnlyName == src) as SelectiveSyncItemViewModel;
                if (tsivm2 == null)
                    return;
                tsivm = tsivm2;
            }
            // Only a walk that reached the last segment sets the check state.
            if (j == pathitems.Length - 1)//utolsó
                tsivm.IsChecked = isCheck;
        }
    }
}
