/*
 * Runs the dialog that creates a new tresor. The tresor is either named by the user and not
 * synced, or built from a chosen or mandatory folder and synced to it. OnNavigatedToAsync reads
 * the navigation parameter and the userspace state to set the mode flags. Change hooks registered
 * in the constructor then re-validate the name or the folder on every edit, which updates
 * IsTresorCreationEnabled and FolderErrorText. CreateTresorCommand runs CreateTresorAsync, which
 * passes through CreateTresorCoreAsync's folder and network-path checks to
 * FinishCreateTresorAsync. That asks the core for the tresor, optionally starts syncing it, and
 * records NewTresorId. A non-null NewTresorId closes the dialog with true and opens the cloud
 * browser on the new tresor; failures close the dialog and show a message box or a toast.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncApi.Messages.RelPathChanged.Types;
using Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Managers;
using WinGuiV5.Model.Commands;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.WpfExtensions;
using MessageBoxIconTypes = DigitalSignatureCheck.Models.MessageBoxIconTypes;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;
using System.IO;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Most setters return early on an equal value, then raise notifications for themselves and for
    /// every computed property that reads them, so bindings on derived flags such as
    /// IsCreationButtonsVisible stay in step without their own backing fields.
    /// </summary>
    public class CreateTresorViewModel : ViewModelBase
    {

        #region Fileds

        private readonly IUserSpecificObjectsService _userService;
        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;
        private readonly ICloudBrowserService _cloudBrowserService;

        /// <summary>
        /// This can be a custom recommended path, because it can be used from multiple locations,
        /// eg. from mount tresor window.
        /// </summary>
        private string recommendedTresorPath;
        /// <summary>
        /// Which panel the view shows: OnNavigatedToAsync picks FirstStep or SecondStep, SetUpError
        /// switches to Error, and the network-warning OK handler switches back.
        /// </summary>
        private CreateTresorViewModelState _state;
        private ZenlavoMessageBoxViewModel _errorViewModel;
        private string _tresorName;
        private string _tresorNameErrorText;
        /// <summary>
        /// Set only from a mandatory folder; creation in locked mode uses this value instead of
        /// FolderPath, and folder validation skips its missing-folder checks while FolderPath
        /// equals it.
        /// </summary>
        private string _initialFolderPath;
        private string _browseFolderPath;
        private string _folderErrorText;
        /// <summary>
        /// Set when navigation supplies a mandatory folder; in that mode Browse appends the tresor
        /// name to the picked folder and creation uses InitialFolderPath.
        /// </summary>
        private bool _isFolderPathLocked;
        /// <summary>
        /// Synced mode: the tresor is created from a folder the user browses to, and its name is
        /// the folder's last segment.
        /// </summary>
        private bool _isBrowsable;
        /// <summary>
        /// Non-synced mode: the user types the tresor name and no folder is involved.
        /// </summary>
        private bool _isTresorNameModify;
        /// <summary>
        /// Gate written by UpdateBasedOnTresorName and UpdateBasedOnFolderPathAsync; a false value
        /// together with a folder error makes that error critical.
        /// </summary>
        private bool _isTresorCreationEnabled;
        private bool _canShare;
        private bool _creatingTresor;
        private bool _creatingAndSharingTresor;
        private bool _isModeChangeAvailable;
        /// <summary>
        /// Set from the userspace state: true when CanSyncTresors reports NoError, and
        /// OnNavigatedToAsync then starts in synced mode.
        /// </summary>
        private bool _isSyncPolicyOff;
        private ICommand _chooseNonSyncedModeCommand;
        private ICommand _chooseSyncedModeCommand;
        private ICommand _browseCommand;
        private ICommand _createTresorCommand;
        /// <summary>
        /// When set from the navigation parameter, creation starts straight after navigation
        /// without waiting for the user.
        /// </summary>
        private bool _isSilentMode;
        /// <summary>
        /// Raised by CreateTresorAsync when a synced creation hits a policy conflict, just before
        /// the dialog closes and the warning is shown.
        /// </summary>
        private bool _isShowSyncPolicyWarning;
        /// <summary>
        /// Result of the last creation attempt; null after a cancelled network warning or a failed
        /// folder check, and only a value with HasValue leads to closing with true.
        /// </summary>
        private TresorId _newTresorId;

        #endregion

        #region Properties

        public CreateTresorViewModelState State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                    return;

                _state = value;
                NotifyPropertyChanged(nameof(State));
            }
        }

        public ZenlavoMessageBoxViewModel ErrorViewModel
        {
            get { return _errorViewModel; }
            private set
            {
                if (Equals(_errorViewModel, value))
                    return;

                _errorViewModel = value;
                NotifyPropertyChanged(nameof(ErrorViewModel));
            }
        }

        /// <summary>
        /// Read-only text switched by CreatingTresor, whose setter raises this property's
        /// notification.
        /// </summary>
        public string HeaderText
        {
            get
            {
                if (CreatingTresor)
                    return Resources.NewTresor_CreatingHeader;
                else
                    return Resources.NewTresor_CreateHeader;
            }
        }

        public string TresorName
        {
            get { return _tresorName; }
            set
            {
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                    return;

                _tresorName = value;
                NotifyPropertyChanged(nameof(TresorName));
            }
        }

        public string TresorNameErrorText
        {
            get { return _tresorNameErrorText; }
            // Also notifies IsTresorNameErrorTextVisible, because that flag is computed from this
            // text.
            set
            {
                if (string.Equals(_tresorNameErrorText, value, StringComparison.Ordinal))
                    return;

                _tresorNameErrorText = value;
                NotifyPropertyChanged(nameof(IsTresorNameErrorTextVisible));
                NotifyPropertyChanged(nameof(TresorNameErrorText));
            }
        }

        public bool IsTresorNameErrorTextVisible { get { return !string.IsNullOrEmpty(TresorNameErrorText); } }

        public string InitialFolderPath
        {
            get { return _initialFolderPath; }
            set
            {
                if (string.Equals(_initialFolderPath, value, StringComparison.Ordinal))
                    return;

                _initialFolderPath = value;
                NotifyPropertyChanged(nameof(InitialFolderPath));
            }
        }

        /// <summary>
        /// Besides the listed notifications, each assignment triggers UpdateBasedOnFolderPathAsync
        /// through the constructor's hook, so the resets to "" in the mode commands re-run
        /// validation as well.
        /// </summary>
        public string FolderPath
        {
            get { return _browseFolderPath; }
            set
            {
                if (string.Equals(_browseFolderPath, value, StringComparison.Ordinal))
                    return;

                _browseFolderPath = value;
                NotifyPropertyChanged(nameof(IsMainBrowseVisible));
                NotifyPropertyChanged(nameof(IsFolderPathAlreadyBrowsed));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(FolderPath));
            }
        }

        /// <summary>
        /// The main browse button shows only in synced mode before any folder is picked; with
        /// IsBrowsable true and FolderPath "" it is visible, and once Browse sets "D:\\Work" it
        /// hides and IsFolderPathAlreadyBrowsed turns true.
        /// </summary>
        public bool IsMainBrowseVisible { get { return !IsTresorNameModify && IsBrowsable && string.IsNullOrEmpty(FolderPath); } }
        public bool IsFolderPathAlreadyBrowsed { get { return IsBrowsable && !string.IsNullOrEmpty(FolderPath); } }

        public string FolderErrorText
        {
            get { return _folderErrorText; }
            set
            {
                if (string.Equals(_folderErrorText, value, StringComparison.Ordinal))
                    return;

                _folderErrorText = value;
                NotifyPropertyChanged(nameof(FolderErrorTextBody));
                NotifyPropertyChanged(nameof(IsFolderErrorVisible));
                NotifyPropertyChanged(nameof(IsCriticalFolderErrorVisible));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(FolderErrorText));
            }
        }

        /// <summary>
        /// In locked mode the folder can't be browsed, so a blocking error is replaced by the
        /// choose-another-path text; warnings and unlocked errors show FolderErrorText unchanged.
        /// </summary>
        public string FolderErrorTextBody
        {
            get
            {
                return IsCriticalFolderErrorVisible && IsFolderPathLocked ?
                    Resources.NewTresor_ChooseAnotherPath : FolderErrorText;
            }
        }

        public bool IsFolderErrorVisible { get { return !string.IsNullOrEmpty(FolderErrorText); } }
        /// <summary>
        /// An error counts as critical only when creation is also disabled, so warnings such as the
        /// not-empty or network-path texts keep the create buttons visible.
        /// </summary>
        public bool IsCriticalFolderErrorVisible { get { return IsFolderErrorVisible && !IsTresorCreationEnabled; } }

        public bool IsFolderPathLocked
        {
            get { return _isFolderPathLocked; }
            set
            {
                if (_isFolderPathLocked == value)
                    return;

                _isFolderPathLocked = value;
                NotifyPropertyChanged(nameof(FolderErrorTextBody));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(IsFolderPathLocked));
            }
        }

        public bool IsBrowsable
        {
            get { return _isBrowsable; }
            set
            {
                if (_isBrowsable == value)
                    return;

                _isBrowsable = value;
                NotifyPropertyChanged(nameof(IsMainBrowseVisible));
                NotifyPropertyChanged(nameof(IsFolderPathAlreadyBrowsed));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(IsBrowsable));
            }
        }

        public bool IsTresorNameModify
        {
            get { return _isTresorNameModify; }
            set
            {
                if (_isTresorNameModify == value)
                    return;

                _isTresorNameModify = value;
                NotifyPropertyChanged(nameof(IsMainBrowseVisible));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(IsTresorNameModify));
            }
        }

        /// <summary>
        /// Notifies the flags that combine this value with the error text, so the error view and
        /// the buttons switch together.
        /// </summary>
        public bool IsTresorCreationEnabled
        {
            get { return _isTresorCreationEnabled; }
            set
            {
                if (_isTresorCreationEnabled == value)
                    return;

                _isTresorCreationEnabled = value;
                NotifyPropertyChanged(nameof(IsCriticalFolderErrorVisible));
                NotifyPropertyChanged(nameof(FolderErrorTextBody));
                NotifyPropertyChanged(nameof(IsCreationButtonsVisible));
                NotifyPropertyChanged(nameof(IsTresorCreationEnabled));
            }
        }

        public bool CanShare
        {
            get { return _canShare; }
            set
            {
                if (_canShare == value)
                    return;

                _canShare = value;
                NotifyPropertyChanged(nameof(CanShare));
            }
        }

        /// <summary>
        /// Button label that changes to the creating text while a plain creation is running.
        /// </summary>
        public string OkMainText
        {
            get
            {
                if (CreatingTresor)
                    return Resources.Tresor_State_Creating;
                else
                    return Resources.NewTresor_CreateDefault;
            }
        }

        public string CancelText => Resources.MessageBox_Cancel;

        public string CreateAndShareButtonText
        {
            get
            {
                if (CreatingAndSharingTresor)
                    return Resources.Tresor_State_Creating;
                else
                    return Resources.NewTresor_CreateAndShare;
            }
        }

        /// <summary>
        /// Set by CreateTresorAsync when needsShare is false; it drives HeaderText and OkMainText.
        /// </summary>
        public bool CreatingTresor
        {
            get { return _creatingTresor; }
            set
            {
                if (_creatingTresor == value)
                    return;

                _creatingTresor = value;
                NotifyPropertyChanged(nameof(HeaderText));
                NotifyPropertyChanged(nameof(OkMainText));
                NotifyPropertyChanged(nameof(CreatingOrCreatingAndSharingTresor));
                NotifyPropertyChanged(nameof(CreatingTresor));
            }
        }

        /// <summary>
        /// Set instead of CreatingTresor when needsShare is true; it switches the share button
        /// label and AutomaticText.
        /// </summary>
        public bool CreatingAndSharingTresor
        {
            get { return _creatingAndSharingTresor; }
            set
            {
                if (_creatingAndSharingTresor == value)
                    return;

                _creatingAndSharingTresor = value;
                NotifyPropertyChanged(nameof(CreateAndShareButtonText));
                NotifyPropertyChanged(nameof(CreatingOrCreatingAndSharingTresor));
                NotifyPropertyChanged(nameof(AutomaticText));
                NotifyPropertyChanged(nameof(CreatingAndSharingTresor));
            }
        }

        public bool CreatingOrCreatingAndSharingTresor { get { return CreatingTresor || CreatingAndSharingTresor; } }

        public bool IsModeChangeAvailable
        {
            get { return _isModeChangeAvailable; }
            set
            {
                if (_isModeChangeAvailable == value)
                    return;

                _isModeChangeAvailable = value;
                NotifyPropertyChanged(nameof(IsLocalSyncAvailable));
                NotifyPropertyChanged(nameof(IsModeChangeAvailable));
            }
        }

        public bool IsSyncPolicyOff
        {
            get { return _isSyncPolicyOff; }
            set
            {
                if (_isSyncPolicyOff == value)
                    return;

                _isSyncPolicyOff = value;
                NotifyPropertyChanged(nameof(IsLocalSyncAvailable));
                NotifyPropertyChanged(nameof(IsSyncPolicyOff));
            }
        }

        /// <summary>
        /// The mode switch offers local sync only when the mode may change (no mandatory folder)
        /// and syncing is allowed by the userspace state.
        /// </summary>
        public bool IsLocalSyncAvailable { get { return IsModeChangeAvailable && IsSyncPolicyOff; } }

        #endregion

        #region Commands

        public ICommand ChooseNonSyncedModeCommand
        {
            get { return _chooseNonSyncedModeCommand; }
            set
            {
                if (Equals(_chooseNonSyncedModeCommand, value))
                    return;

                _chooseNonSyncedModeCommand = value;
                NotifyPropertyChanged(nameof(ChooseNonSyncedModeCommand));
            }
        }

        public ICommand ChooseSyncedModeCommand
        {
            get { return _chooseSyncedModeCommand; }
            set
            {
                if (Equals(_chooseSyncedModeCommand, value))
                    return;

                _chooseSyncedModeCommand = value;
                NotifyPropertyChanged(nameof(ChooseSyncedModeCommand));
            }
        }

        public ICommand BrowseCommand
        {
            get { return _browseCommand; }
            set
            {
                if (Equals(_browseCommand, value))
                    return;

                _browseCommand = value;
                NotifyPropertyChanged(nameof(BrowseCommand));
            }
        }

        public ICommand CreateTresorCommand
        {
            get { return _createTresorCommand; }
            set
            {
                if (Equals(_createTresorCommand, value))
                    return;

                _createTresorCommand = value;
                NotifyPropertyChanged(nameof(CreateTresorCommand));
            }
        }

        #endregion

        #region Calculated properties

        /// <summary>
        /// Buttons show when no critical error exists and a target is known: a browsed folder, name
        /// mode, or a locked folder; for example synced mode with FolderPath "" gives false until a
        /// folder is picked.
        /// </summary>
        public bool IsCreationButtonsVisible
        {
            get
            {
                return !IsCriticalFolderErrorVisible &&
                       ((IsBrowsable && !string.IsNullOrEmpty(FolderPath)) || IsTresorNameModify || IsFolderPathLocked);
            }
        }

        /// <summary>
        /// Progress text that reads creating-and-sharing while CreatingAndSharingTresor is set,
        /// otherwise creating.
        /// </summary>
        public string AutomaticText
        {
            get
            {
                if (CreatingAndSharingTresor)
                    return Resources.Tresor_State_CreatingAndSharing;
                return Resources.Tresor_State_Creating;
            }
        }

        public bool IsSilentMode
        {
            get { return _isSilentMode; }
            private set
            {
                if (_isSilentMode == value)
                    return;

                _isSilentMode = value;
                NotifyPropertyChanged(nameof(IsSilentMode));
            }
        }

        public bool IsShowSyncPolicyWarning
        {
            get { return _isShowSyncPolicyWarning; }
            private set
            {
                if (_isShowSyncPolicyWarning == value)
                    return;

                _isShowSyncPolicyWarning = value;
                NotifyPropertyChanged(nameof(IsShowSyncPolicyWarning));
            }
        }

        /// <summary>
        /// Compared with == so that assigning the same id raises no notification; null is also
        /// assigned here on cancel or failed checks.
        /// </summary>
        public TresorId NewTresorId
        {
            get { return _newTresorId; }
            set
            {
                if (_newTresorId == value)
                    return;

                _newTresorId = value;
                NotifyPropertyChanged(nameof(NewTresorId));
            }
        }
        #endregion

        public CreateTresorViewModel(IUserSpecificObjectsService userService, IDialogService dialogService, ICoreService coreService, ICloudBrowserService cloudBrowserService)
        {
            _userService = userService;
            _dialogService = dialogService;
            _coreService = coreService;
            _cloudBrowserService = cloudBrowserService;

            // These run before the hooks below are registered, so the initial empty values trigger
            // no validation.
            FolderPath = string.Empty;
            InitialFolderPath = string.Empty;
            ChooseNonSyncedModeCommand = new DelegateCommand(_ => ChooseNonSyncedMode());
            ChooseSyncedModeCommand = new DelegateCommand(_ => ChooseSyncedMode());
            BrowseCommand = new DelegateCommand(_ => Browse());
            // A bool parameter selects create-and-share; any other parameter, including null,
            // creates without sharing, and this command always passes isV3 as false.
            CreateTresorCommand = new AsyncDelegateCommand(async (param) =>
            {
                if (param is bool)
                {
                    await CreateTresorAsync((bool)param, false);
                }
                else
                {
                    await CreateTresorAsync(false, false);
                }
            });

            // Registers the change hooks that re-validate on every TresorName or FolderPath
            // change; the folder check is async, so its result can arrive after later edits.
            this.OnDangerousPropertyChanged(x => x.TresorName, UpdateBasedOnTresorName);
            this.OnDangerousPropertyChanged(x => x.FolderPath, async () => await UpdateBasedOnFolderPathAsync());

        }

        /// <summary>
        /// Sets the dialog mode from the navigation parameter and the userspace state, then starts
        /// creation at once in silent mode.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            var isMandatoryFolderPath = false;
            // Default start folder for browsing; a mandatory folder from the parameter replaces it
            // and also becomes recommendedTresorPath.
            var defaultTresorPath = CommonUtils.FixPath(ContextEnvironment.DefaultTresorPath);

            var needShare = false;
            var isV3 = false;
            if (parameter is CreateTresorNavigationParameter navigationParameter)
            {
                IsSilentMode = navigationParameter.IsSilent;
                isMandatoryFolderPath = !string.IsNullOrEmpty(navigationParameter.MandatoryFolderPath);
                if (!string.IsNullOrEmpty(navigationParameter.MandatoryFolderPath))
                {
                    defaultTresorPath = navigationParameter.MandatoryFolderPath;
                }

                needShare = navigationParameter.IsCreateAndShare;
                isV3 = navigationParameter.IsV3;
            }

            // A mandatory folder opens on FirstStep, any other case on SecondStep.
            State = isMandatoryFolderPath ? CreateTresorViewModelState.FirstStep : CreateTresorViewModelState.SecondStep;
            CanShare = _userService.UserSpecificObjects.UserspaceState.CanShareTresors();

            recommendedTresorPath = defaultTresorPath;
            // If syncing is allowed the dialog starts in synced (browse) mode, otherwise in
            // name-only mode.
            IsSyncPolicyOff = _userService.UserSpecificObjects.UserspaceState.CanSyncTresors == ErrorCode.NoError;
            if (IsSyncPolicyOff)
            {
                IsBrowsable = true;
            }
            else
            {
                IsTresorNameModify = true;
            }
            IsModeChangeAvailable = true;

            // A mandatory folder overrides the mode chosen above. The flags are set before
            // FolderPath so that the validation triggered by that assignment treats the folder as
            // locked.
            if (isMandatoryFolderPath)
            {
                IsTresorNameModify = false;
                IsFolderPathLocked = true;
                IsBrowsable = false;
                IsModeChangeAvailable = false;
                FolderPath = defaultTresorPath;
                InitialFolderPath = defaultTresorPath;
            }

            // Silent creation uses the share and V3 choices from the parameter, values the command
            // itself never supplies.
            if (IsSilentMode)
            {
                await CreateTresorAsync(needShare, isV3);
            }
        }

        /// <summary>
        /// Closes the topmost dialog with a null result, unlike the true or false results used by
        /// the creation paths.
        /// </summary>
        public void Close()
        {
            _dialogService.CloseLastDialog(null);
        }

        /// <summary>
        /// Clears both inputs and any errors, then switches to name-only mode; clearing TresorName
        /// leaves creation disabled until a name is typed.
        /// </summary>
        private void ChooseNonSyncedMode()
        {
            FolderPath = "";
            TresorName = "";
            FolderErrorText = "";
            TresorNameErrorText = "";
            IsBrowsable = false;
            IsTresorNameModify = true;
            IsFolderPathLocked = false;
        }

        /// <summary>
        /// Clears inputs and errors, then switches to synced mode; the empty FolderPath keeps
        /// creation disabled until a folder is browsed.
        /// </summary>
        private void ChooseSyncedMode()
        {
            TresorName = "";
            FolderPath = "";
            FolderErrorText = "";
            TresorNameErrorText = "";
            IsBrowsable = true;
            IsTresorNameModify = false;
            IsFolderPathLocked = false;
        }

        /// <summary>
        /// Opens a folder picker and stores the choice in FolderPath, which then triggers folder
        /// validation.
        /// </summary>
        private void Browse()
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_BrowseFolderClicked);

            string answer;

            try
            {
                string initialFolderPath;
                try
                {
                    // The picker starts at the current folder if it exists, else at
                    // recommendedTresorPath; an exception while checking also falls back to
                    // recommendedTresorPath.
                    if (Directory.Exists(FolderPath))
                    {
                        initialFolderPath = FolderPath;
                    }
                    else
                    {
                        initialFolderPath = recommendedTresorPath;
                    }
                }
                catch (Exception)
                {
                    initialFolderPath = recommendedTresorPath;
                }

                answer = CommonUtils.ChooseFolderPath(initialFolderPath);
            }
            catch (Exception)
            {
                // If the first picker call throws, it is retried once from
                // ContextEnvironment.DefaultTresorPath.
                answer = CommonUtils.ChooseFolderPath(ContextEnvironment.DefaultTresorPath, false);
            }

            // A cancelled picker returns empty, and FolderPath keeps its previous value.
            if (string.IsNullOrEmpty(answer))
                return;

            // In locked mode the picked folder must end with the tresor name, compared
            // case-insensitively after MyPath.BackFixPath; with TresorName "Docs", "D:\\Work"
            // becomes "D:\\Work\\Docs" while "D:\\Work\\docs" is kept.
            if (IsFolderPathLocked && !MyPath.BackFixPath(answer, true).ToLower().EndsWith(TresorName.ToLower()))
                answer = MyPath.Combine(true, answer, TresorName);

            FolderPath = answer;
        }

        /// <summary>
        /// Marks creation as running, blocks synced creation under a policy conflict, then hands
        /// off to CreateTresorCoreAsync by mode and turns exceptions into message boxes.
        /// </summary>
        private async Task CreateTresorAsync(bool needsShare, bool isV3)
        {
            if (needsShare)
            {
                CreatingAndSharingTresor = true;
            }
            else
            {
                CreatingTresor = true;
            }

            // Synced or locked creation under a policy conflict closes the dialog with false
            // before the warning, so nothing is created.
            if ((IsBrowsable || IsFolderPathLocked) && _userService.UserSpecificObjects.UserspaceState.CanSyncTresors == ErrorCode.PolicyConflict)
            {
                IsShowSyncPolicyWarning = true;
                _dialogService.CloseLastDialog(false);
                await ShowSyncPolicyWarnAsync();
                return;
            }

            try
            {
                // Name mode is tested first, then browsable, then locked; if none of the three is
                // set, nothing is created.
                if (IsTresorNameModify)
                {
                    if (string.IsNullOrEmpty(TresorName))
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.NewTresor_EmptyTresorName,
                           Resources.MessageBox_OK,
                           MessageBoxIconTypes.Error);
                        return;
                    }

                    // Name mode creates an unsynced tresor: isMounting false and no path.
                    await CreateTresorCoreAsync(TresorName, false, null, isV3);
                }
                else if (IsBrowsable)
                {
                    // The tresor takes the folder's last segment as its name; for example
                    // "D:\\Work\\Docs" gives "Docs".
                    await CreateTresorCoreAsync(MyPath.GetFileName(FolderPath), true, FolderPath, isV3);
                }
                else if (IsFolderPathLocked)
                {
                    await CreateTresorCoreAsync(MyPath.GetFileName(InitialFolderPath), true, InitialFolderPath, isV3);
                }
            }
            catch (CoreException ce)
            {
                // On a core error the dialog closes first, and the message box appears after a 200
                // ms pause.
                await App.Current.Logger.LogErrorAsync($"Create tresor failed. {ce.Error}", ce);
                _dialogService.CloseLastDialog();
                await Task.Delay(200);
                if (ce.Error.Code == ErrorCode.UserspaceLimitReached)
                {
                    // Userspace limit message, formatted with the maximum tresor count from the
                    // userspace state.
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.FeatureLimit_BalloonTitle,
                        Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.UserspaceLimitReached, false, Smart.Format(Resources.FeatureLimit_TresorLimit, _userService.UserSpecificObjects.UserspaceState.MaximumTresorCount));
                }
                else if (ce.Error.Code == ErrorCode.PolicyConflict)
                {
                    await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict, Resources.Tresor_Create_PolicyConflictDesc, Resources.MessageBox_OK, null, ErrorCode.PolicyConflict, false, false, null, icon: MessageBoxIconTypes.Error, dialogMinWidth: 550);
                }
                else
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Tresor_CreationFailed,
                                 Resources.MessageBox_OK,
                                 MessageBoxIconTypes.Error,
                                 ce.Error.Code,
                                 true, Resources.Tresor_CreateFailed);
                }
            }
            catch (Exception e)
            {
                // Any non-core exception gets the generic failure message with NoError as its
                // code.
                await App.Current.Logger.LogErrorAsync("Create tresor failed. ", e);
                _dialogService.CloseLastDialog();
                await Task.Delay(200);

                MessageBoxShows.ShowUnknownErrorDialog(Resources.Tresor_CreationFailed,
                                 Resources.MessageBox_OK,
                                 MessageBoxIconTypes.Error,
                                 ErrorCode.NoError,
                                 true, Resources.Tresor_CreateFailed);
            }
        }

        /// <summary>
        /// Returns true when the path may hold a new tresor; a null path, as in name mode, passes
        /// without a check. Otherwise it closes the dialog with false and shows why, then returns
        /// false.
        /// </summary>
        private async Task<bool> CheckFolderAsync(string path)
        {
            if (path == null)
                return true;

            var states = await CheckFolderTresorStatesAsync(path);
            if (states == FolderTresorStates.Correct)
                return true;

            var folderErrorText = "";
            // Any state not listed here leaves the message body empty.
            switch (states)
            {
                case FolderTresorStates.ExistingTresor:
                    folderErrorText = Resources.NewTresor_AlreadyTresor;
                    break;

                case FolderTresorStates.ParentIsTresor:
                    folderErrorText = Resources.NewTresor_ChildOfTresor;
                    break;

                case FolderTresorStates.ChildIsTresor:
                    folderErrorText = Resources.NewTresor_ParentOfTresor;
                    break;

                case FolderTresorStates.ZenlavoDrivePath:
                    folderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                    break;
            }

            _dialogService.CloseLastDialog(false);
            // Waits 300 ms after closing the dialog before showing the message box.
            await Task.Delay(300);
            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_CreationFailed,
                Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.NoError, false, folderErrorText);

            return false;
        }

        /// <summary>
        /// Shows the error inline inside this dialog by switching State to Error; an empty
        /// cancelText hides the cancel button.
        /// </summary>
        private void SetUpError(string text, string okText, string cancelText, MessageBoxIconTypes iconType, Func<object, Task> okFunc, Func<object, Task> cancelFunc)
        {
            ErrorViewModel = new ZenlavoMessageBoxViewModel(text, okText, cancelText: cancelText, noCancelButton: string.IsNullOrEmpty(cancelText), iconType: iconType, okCommand: new AsyncDelegateCommand(okFunc), cancelCommand: new AsyncDelegateCommand(cancelFunc));
            State = CreateTresorViewModelState.Error;
        }

        /// <summary>
        /// Returns true for non-network paths so creation goes on at once. For a network path it
        /// shows a warning and returns false, and the rest of the flow moves into the warning's
        /// buttons.
        /// </summary>
        private bool CheckNetworkPath(string name, string path, bool isMounting, bool isV3)
        {
            if (!CommonUtils.IsNetworkPath(path))
                return true;
            SetUpError(Resources.Tresor_SyncOn_NetworkWarning, Resources.Tresor_SyncOn_NetworkWarningButton,
                Resources.Tresor_SyncOn_NetworkWarningCancelButtonCreate, MessageBoxIconTypes.Warning, async _ =>
                {
                    // OK restores the normal step (FirstStep in silent mode) and finishes creation
                    // with the same arguments.
                    State = IsSilentMode ? CreateTresorViewModelState.FirstStep : CreateTresorViewModelState.SecondStep;
                    await FinishCreateTresorAsync(name, path, isMounting, isV3);
                }, async _ =>
                {
                    // Cancel clears NewTresorId and closes the dialog with false; nothing has been
                    // created at this point.
                    NewTresorId = null;
                    _dialogService.CloseLastDialog(false);
                    await Task.FromResult(0);
                });
            return false;
        }

        /// <summary>
        /// Runs the folder check for mounted creation and the network-path check, then finishes
        /// creation; a failed folder check clears NewTresorId.
        /// </summary>
        private async Task CreateTresorCoreAsync(string name, bool isMounting, string path, bool isV3)
        {
            if (isMounting && !await CheckFolderAsync(path))
            {
                NewTresorId = null;
                return;
            }

            if (!CheckNetworkPath(name, path, isMounting, isV3))
                return;

            await FinishCreateTresorAsync(name, path, isMounting, isV3);
        }

        /// <summary>
        /// Does the core work on a thread-pool task: it creates the tresor, optionally starts
        /// syncing it to path, and sets NewTresorId. It then closes the dialog with true and runs
        /// AfterCreationAsync only if an id came back.
        /// </summary>
        private async Task FinishCreateTresorAsync(string name, string path, bool isMounting, bool isV3)
        {
            await Task.Run(async () =>
            {
                CreateTresorResult result;
                try
                {
                    result = await _coreService.Core.CreateTresorAsync(name, isV3: isV3).ConfigureAwait(false);

                    // Syncing starts only for mounted creation with a non-empty path, no sync
                    // policy conflict, and a path that TotallyInvalidPath accepts; otherwise the
                    // tresor is created without a folder.
                    if (isMounting && !string.IsNullOrEmpty(path) &&
                        _userService.UserSpecificObjects.UserspaceState.CanSyncTresors != ErrorCode.PolicyConflict &&
                        !TotallyInvalidPath(path))
                    {
                        StartSyncingResult startSyncingResult = null;
                        try
                        {
                            startSyncingResult = await _coreService.Core.StartSyncingAsync(result.Result, path).ConfigureAwait(false);

                            // Outside favorite folders, the mount path updates the default tresor
                            // path, and that path is stored as the last base path.
                            if (!ContextEnvironment.IsFavoriteTresor(path))
                            {
                                ContextEnvironment.UpdateDefaultTresorPathFromMountPath(path);
                                await _userService.UserSpecificObjects.UserSpecificData.SetLastTresorBasePathAsync(ContextEnvironment.DefaultTresorPath).ConfigureAwait(false);
                            }

                            await _userService.UserSpecificObjects.OsManager.SetFolderTresorIconAsync(path).ConfigureAwait(false);
                        }
                        catch (CoreException mountError)
                        {
                            // A core error while mounting is wrapped into a result so the check
                            // below reports it; other exceptions are only logged, and the tresor
                            // stays created either way.
                            startSyncingResult = new StartSyncingResult
                            {
                                Query = new FSPath { Path = path },
                                Error = mountError.Error,
                                Result = null
                            };
                        }
                        catch (Exception ex)
                        {
                            await App.Current.Logger.LogAsync("Start syncing or favorites updating failed", ex, Severity.Error);
                        }

                        // Mount failures are reported by toast, a file-system text for
                        // BundleBuilderFailed and a general one otherwise; creation itself still
                        // counts as done.
                        if (startSyncingResult?.Error?.IsError() == true)
                        {
                            await App.Current.Logger.LogErrorAsync("StartSyncingResult error", startSyncingResult.Error);
                            if (startSyncingResult.Error.Code != ErrorCode.NoError)
                            {
                                if (startSyncingResult.Error.Code == ErrorCode.BundleBuilderFailed)
                                    ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
                                else
                                    ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
                            }
                        }
                        startSyncingResult = null;
                    }

                    // Set even when syncing failed, so a created tresor still counts as a success
                    // further on.
                    NewTresorId = (TresorId)result.Result;

                    // Tracks whether an error branch below already closed the dialog, so the
                    // idle-time close further down does not close a second dialog.
                    var closed = false;
                    if (result.Error.IsError())
                    {
                        // A reached limit just closes the dialog with false here.
                        if (result.Error.Code == ErrorCode.UserspaceLimitReached)
                        {
                            closed = true;
                            _dialogService.CloseLastDialog(false);
                        }
                        else if (result.Error.Code == ErrorCode.PolicyConflict)
                        {
                            closed = true;
                            _dialogService.CloseLastDialog(false);
                            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Create_PolicyConflict, Resources.MessageBox_OK,
                                MessageBoxIconTypes.Error, result.Error.Code, false, Resources.Tresor_Create_PolicyConflictDesc);
                            await App.Current.Logger.LogErrorAsync("New tresor creation hit: policy conflict.");
                        }
                        else if (!NewTresorId.HasValue || result.Error.IsError())
                        {
                            closed = true;
                            _dialogService.CloseLastDialog(false);
                            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_CreateFailed,
                                Resources.MessageBox_OK, MessageBoxIconTypes.Error, result.Error.Code, true, null);
                            await App.Current.Logger.LogErrorAsync("Failed to create tresor!", result.Error.Code);
                        }
                    }
                    // Without an id the dialog is closed on the GUI thread at idle priority,
                    // unless an error branch already closed it.
                    if (!NewTresorId.HasValue)
                        await DispatcherExtensions.RunOnGuiAsync(() =>
                        {
                            if (!closed)
                            {
                                _dialogService.CloseLastDialog(false);
                            }
                        }, DispatcherPriority.ApplicationIdle);
                }
                catch (Exception e)
                {
                    // Logs and rethrows so that CreateTresorAsync's handlers show the failure
                    // message.
                    await App.Current.Logger.LogErrorAsync($"TresorId is invalid {e}");
                    throw;
                }
            });

            // No id means failure or cancellation; the dialog was already handled, so no success
            // steps run.
            if (!NewTresorId.HasValue)
                return;

            _dialogService.CloseLastDialog(true);
            await AfterCreationAsync();
        }

        /// <summary>
        /// Maps the core's validation of a sync path to FolderTresorStates; both CheckFolderAsync
        /// and folder validation use it.
        /// </summary>
        private async Task<FolderTresorStates> CheckFolderTresorStatesAsync(string path)
        {
            return (await _coreService.Core.ValidateSyncPathForNewTresorAsync(path)).ToFolderTresorStates();
        }

        /// <summary>
        /// A path starting with "UNC" still gets a tresor, but syncing is skipped for it.
        /// </summary>
        private bool TotallyInvalidPath(string path)
        {
            return path.StartsWith("UNC");
        }

        /// <summary>
        /// Re-validates FolderPath after each change and leaves IsTresorCreationEnabled and
        /// FolderErrorText set. Returns early for name mode or an empty path; texts set while
        /// creation stays enabled are warnings, the rest block creation.
        /// </summary>
        private async Task UpdateBasedOnFolderPathAsync()
        {
            // Outside synced and locked modes the folder does not matter, so creation is enabled
            // here regardless of TresorName.
            if (!IsBrowsable && !IsFolderPathLocked)
            {
                IsTresorCreationEnabled = true;
                return;
            }

            if (string.IsNullOrEmpty(FolderPath))
            {
                IsTresorCreationEnabled = false;
                return;
            }

            // Starts from enabled with no error, so each check below only needs to set what it
            // finds.
            IsTresorCreationEnabled = true;
            FolderErrorText = "";

            var localnewpath = "";
            try
            {
                // Used to catch too-long paths early; other failures are only logged, and the
                // result is used in the final log message.
                localnewpath = Path.GetFullPath(FolderPath);
            }
            catch (PathTooLongException)
            {
                IsTresorCreationEnabled = false;
                FolderErrorText = Resources.NewTresor_PathTooLong;
                return;
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create path from given path in new tresor dialog.", e);
            }

            // A validation error from the core is shown as the invalid-characters message and
            // blocks creation.
            if ((await App.Current.Global.TheCore.ValidateSyncPathForNewTresorAsync(FolderPath)).Error.IsError())
            {
                IsTresorCreationEnabled = false;
                FolderErrorText = Resources.NewTresor_PathcontainsInvalidChars;
                return;
            }

            // Rejects a last segment made only of dots; "D:\\Work\\.." gives index 7 and segment
            // "..", which is rejected, while "D:\\Work\\" has index + 1 equal to the length and
            // skips the test.
            int index = Math.Max(FolderPath.LastIndexOf('/'), FolderPath.LastIndexOf('\\'));
            if (index + 1 < FolderPath.Length)
            {
                if (FolderPath.Substring(index + 1).All(x => x == '.'))
                {
                    IsTresorCreationEnabled = false;
                    FolderErrorText = Resources.NewTresor_PathcontainsInvalidChars;
                    return;
                }
            }

            try
            {
                // A folder that does not exist yet, and is not the mandatory initial one, is
                // judged by its root instead of its contents.
                if (!Directory.Exists(FolderPath) && InitialFolderPath != FolderPath)
                {
                    try
                    {
                        if (Path.IsPathRooted(FolderPath))
                        {
                            string drivePart = Path.GetPathRoot(FolderPath);
                            // A rooted path with an empty root gets the network-path text as a
                            // warning only, and creation stays enabled.
                            if (string.IsNullOrEmpty(drivePart))
                            {
                                FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                                return;
                            }

                            if (WebDavUiHandler.IsAvailableOnDrivePath(FolderPath))
                            {
                                FolderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                                return;
                            }

                            if (CommonUtils.IsNetworkPath(FolderPath))
                            {
                                FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                                return;
                            }

                            // A root of just "\\" or "/", as for "\\Data", has no drive and is
                            // rejected.
                            if (drivePart == "\\" || drivePart == "/")
                            {
                                FolderErrorText = Resources.NewTresor_PathIsInvalid;
                                IsTresorCreationEnabled = false;
                                return;
                            }

                            // The root must match an existing logical drive, ignoring case; "q:\\"
                            // matches "Q:\\", and an unknown drive blocks creation.
                            bool foundDrive = false;
                            foreach (var logicalDrive in Directory.GetLogicalDrives())
                            {
                                if (logicalDrive.ToLower().Equals(drivePart.ToLower()))
                                {
                                    foundDrive = true;
                                    break;
                                }
                            }
                            if (!foundDrive)
                            {
                                FolderErrorText = Resources.NewTresor_PathDriveDoesNotExist;
                                IsTresorCreationEnabled = false;
                            }
                        }
                        else
                        {
                            // Relative paths are rejected.
                            FolderErrorText = Resources.NewTresor_PathIsInvalid;
                            IsTresorCreationEnabled = false;
                        }
                    }
                    catch (Exception)
                    {
                        FolderErrorText = Resources.NewTresor_PathIsInvalid;
                        IsTresorCreationEnabled = false;
                    }
                }
                else if (!CommonUtils.IsZenlavoEmptyFolder(FolderPath))
                {
                    // An existing folder that CommonUtils.IsZenlavoEmptyFolder does not accept as
                    // empty only gets a warning, and creation stays enabled.
                    FolderErrorText = Resources.NewTresor_PathNotEmptyWarning;
                    IsTresorCreationEnabled = true;
                }
                else if (WebDavUiHandler.IsAvailableOnDrivePath(FolderPath))
                {
                    // An existing empty folder that WebDavUiHandler reports as available on a
                    // drive path blocks creation.
                    FolderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                    IsTresorCreationEnabled = false;
                }
                else
                {
                    // An existing empty folder is accepted; a network path only adds a warning,
                    // and errors from that check are ignored.
                    IsTresorCreationEnabled = true;
                    try
                    {
                        if (Path.IsPathRooted(FolderPath))
                        {
                            if (CommonUtils.IsNetworkPath(FolderPath))
                            {
                                FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                            }
                        }
                    }
                    catch
                    { }
                }
            }
            catch (Exception e)
            {
                // Unexpected failures are logged with the full path, and the flags keep whatever
                // the checks above had set.
                await App.Current.Logger.LogErrorAsync("Cannot determine errors for path " + localnewpath, e);
            }

            if (IsTresorCreationEnabled)
            {
                // The core's folder-state check runs only if nothing above blocked creation, and
                // any state other than Correct disables it with a matching text.
                switch (await CheckFolderTresorStatesAsync(FolderPath))
                {
                    case FolderTresorStates.Correct:
                        break;
                    case FolderTresorStates.ExistingTresor:
                        FolderErrorText = Resources.NewTresor_AlreadyTresor;
                        IsTresorCreationEnabled = false;
                        break;
                    case FolderTresorStates.ParentIsTresor:
                        FolderErrorText = Resources.NewTresor_ChildOfTresor;
                        IsTresorCreationEnabled = false;
                        break;
                    case FolderTresorStates.ChildIsTresor:
                        FolderErrorText = Resources.NewTresor_ParentOfTresor;
                        IsTresorCreationEnabled = false;
                        break;
                    case FolderTresorStates.ZenlavoDrivePath:
                        FolderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                        IsTresorCreationEnabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Enables creation exactly when a name is present; ChooseSyncedMode's reset of TresorName
        /// also runs this, before its FolderPath reset re-validates the folder.
        /// </summary>
        private void UpdateBasedOnTresorName()
        {
            IsTresorCreationEnabled = !string.IsNullOrEmpty(TresorName);
        }

        /// <summary>
        /// Basic subscriptions get an upgrade prompt, and accepting it opens the upgrade site; all
        /// others get a plain error saying a synced tresor can't be created.
        /// </summary>
        private async Task ShowSyncPolicyWarnAsync()
        {
            if (_userService.UserSpecificObjects.UserspaceState.SubscriptionType == SubscriptionType.Basic)
            {
                if (await MessageBoxShows.ShowUpgradeToProDialogAsync(Resources.SyncPolicy_CannotSyncBasicHeader,
                        Resources.SyncPolicy_CannotSyncBasicBody,
                        Resources.MessageBox_Upgrade, Resources.MessageBox_Later))
                {
                    await CommonUtils.NavigateToUpgradeSiteAsync(_userService.UserSpecificObjects.Global, UpgradeMetricsType.UpgradeMetrics_General);
                }
            }
            else
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.SyncPolicy_CannotCreateSyncedTresorHeader,
                    Resources.MessageBox_OK,
                    MessageBoxIconTypes.Error, ErrorCode.NoError, false, Resources.SyncPolicy_CannotCreateSyncedTresorBody);
            }
        }

        /// <summary>
        /// Shows the success toast with TresorName, then, unless the id is default, brings the main
        /// window forward on the GUI thread at idle priority and opens the cloud browser on the new
        /// tresor.
        /// </summary>
        private async Task AfterCreationAsync()
        {
            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorCreated, TresorName), MessageBoxIconTypes.Success);
            if (NewTresorId == default(TresorId)) return;
            await DispatcherExtensions.RunOnGuiAsync(() => App.Current.MainWindow.ShowAndActivate(), DispatcherPriority.ApplicationIdle);
            await _cloudBrowserService.ShowCloudBrowserAsync(NewTresorId);
        }
    }
}
