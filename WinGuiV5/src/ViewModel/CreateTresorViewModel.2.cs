/*
 * Drives a dialog that creates a tresor, either synced to a local folder or created by name alone
 * without syncing. OnNavigatedToAsync picks the starting mode from the navigation parameter and
 * the userspace policy. While the user edits, watchers on TresorName and FolderPath recompute
 * IsTresorCreationEnabled and FolderErrorText, and property setters raise change notifications for
 * the derived visibility and text properties. The create command runs CreateTresorAsync, then
 * CreateTresorCoreAsync for the folder and network checks, then FinishCreateTresorAsync to create
 * and optionally start syncing, and finally AfterCreationAsync. NewTresorId is the state these
 * steps share: it is written inside a background task and read afterwards to decide whether
 * creation succeeded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.NavigationParameters;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.Utilities.WpfExtensions;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using TresorId = Zenlavo.AsyncCore.ManagedWrapper.TresorId;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The three mode flags IsTresorNameModify, IsBrowsable and IsFolderPathLocked decide which
    /// creation branch runs and which controls are visible; CreateTresorAsync checks them in that
    /// order, so the name-only mode wins if more than one flag is set.
    /// </summary>
    public class CreateTresorViewModel : ViewModelBase
    {
        #region InjectedServices

        private readonly IUserSpecificObjectsService _userService;
        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;

        private readonly ICloudBrowserService _cloudBrowserService;

        #endregion


        #region field variables

        /// <summary>
        /// Holds the initial path chosen on navigation (the default tresor path or the mandatory
        /// path); Browse falls back to it when FolderPath does not name an existing directory.
        /// </summary>
        private string recommendedTresorPath;

        #region bindable fields

        /// <summary>
        /// Set to Adding or NameChoose on navigation, to Error by SetUpError, and to Creating or
        /// SilentCreating once the network-path warning is confirmed.
        /// </summary>
        private CreateTresorViewModelState state;
        private ZenlavoMessageBoxViewModel errorViewModel;

        private string tresorName;
        private string tresorNameErrorText;

        private string initialFolderPath;
        private string folderPath;
        private string folderErrorText;

        /// <summary>
        /// Set to true only in OnNavigatedToAsync, when the navigation parameter carries a
        /// mandatory folder path; in that case creation uses InitialFolderPath.
        /// </summary>
        private bool isFolderPathLocked;

        /// <summary>
        /// True in synced mode, where the user picks a folder and the tresor is named after it.
        /// </summary>
        private bool isBrowsable;
        /// <summary>
        /// True in the name-only mode, where no folder is synced and the typed TresorName is used.
        /// </summary>
        private bool isTresorNameModify;

        /// <summary>
        /// Recomputed by UpdateBasedOnTresorName and UpdateBasedOnFolderPathAsync; when it is false
        /// while a folder error is shown, that error counts as critical and the creation buttons
        /// are hidden.
        /// </summary>
        private bool isTresorCreationEnabled;

        private bool canShare;


        /// <summary>
        /// These three flags must all be true, together with at least one mode flag, for the DRM
        /// toggle to appear.
        /// </summary>
        private bool isRmsUser;
        private bool isRmsSubscription;
        private bool isRmsSettingOn;

        private bool isDrmTurnedOnForThisTresor;

        /// <summary>
        /// Set at the start of CreateTresorAsync and never cleared in the code shown; they switch
        /// the header and button texts to their in-progress wording.
        /// </summary>
        private bool creatingTresor;
        private bool creatingAndSharingTresor;


        /// <summary>
        /// Turned off when the folder path is locked, which hides the choice between synced and
        /// non-synced mode.
        /// </summary>
        private bool isModeChangeAvailable;
        private bool isSyncPolicyOff;




        private ICommand chooseNonSyncedModeCommand;

        private ICommand chooseSyncedModeCommand;

        private ICommand browseCommand;

        private ICommand learnMoreAboutDrmCommand;

        private ICommand createTresorCommand;
        

        #endregion

        #endregion

        #region Properties

        #region bindable properties

        public CreateTresorViewModelState State
        {
            get => state;
            set => Set(() => State, ref state, value);
        }

        public ZenlavoMessageBoxViewModel ErrorViewModel
        {
            get => errorViewModel;
            private set => Set(() => ErrorViewModel, ref errorViewModel, value);
        }


        public string HeaderText
        {
            get
            {
                if (CreatingTresor)
                {
                    return Resources.NewTresor_CreatingHeader;
                }

                return Resources.NewTresor_CreateHeader;
            }
        }

        public string TresorName
        {
            get => tresorName;
            set => Set(() => TresorName, ref tresorName, value);
        }

        public string TresorNameErrorText
        {
            get => tresorNameErrorText;
            set
            {
                // Dependent notifications are raised only when Set reports a change, so assigning
                // the same text again does not refresh the visibility binding.
                if (Set(() => TresorNameErrorText, ref tresorNameErrorText, value))
                {
                    NotifyPropertyChanged(() => IsTresorNameErrorTextVisible);
                }

            }
        }

        public bool IsTresorNameErrorTextVisible
        {
            get { return !string.IsNullOrEmpty(TresorNameErrorText); }
        }

        

        public string InitialFolderPath
        {
            get => initialFolderPath;
            set => Set(() => InitialFolderPath, ref initialFolderPath, value);
        }

        public string FolderPath
        {
            get => folderPath;
            set
            {
                // Besides these notifications, the watcher registered in the constructor runs
                // UpdateBasedOnFolderPathAsync on each change of FolderPath.
                if (!Set(() => FolderPath, ref folderPath, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsMainBrowseVisible);
                NotifyPropertyChanged(() => IsFolderPathAlreadyBrowsed);
                NotifyPropertyChanged(() => IsCreationButtonsVisible);
            }
        }

        /// <summary>
        /// True in synced mode before any folder has been picked. For example, with IsBrowsable
        /// true, FolderPath empty and IsTresorNameModify false, the main browse button shows; once
        /// a folder is set, IsFolderPathAlreadyBrowsed becomes true instead.
        /// </summary>
        public bool IsMainBrowseVisible
        {
            get { return !IsTresorNameModify && (IsBrowsable && string.IsNullOrEmpty(FolderPath)); }
        }

        public bool IsFolderPathAlreadyBrowsed
        {
            get { return IsBrowsable && !string.IsNullOrEmpty(FolderPath); }
        }

        

        public string FolderErrorText
        {
            get => folderErrorText;
            set
            {
                if (Set(() => FolderErrorText, ref folderErrorText, value))
                {
                    NotifyPropertyChanged(() => FolderErrorTextBody);
                    NotifyPropertyChanged(() => IsFolderErrorVisible);
                    NotifyPropertyChanged(() => IsCriticalFolderErrorVisible);
                    NotifyPropertyChanged(() => IsCreationButtonsVisible);
                }
            }
        }

        /// <summary>
        /// When the path is locked and the error is critical, the generic choose-another-path text
        /// replaces the specific error, for example an already-a-tresor message.
        /// </summary>
        public string FolderErrorTextBody
        {
            get
            {
                if (IsCriticalFolderErrorVisible && IsFolderPathLocked)
                {
                    return Resources.NewTresor_ChooseAnotherPath;
                }

                return FolderErrorText;
            }
        }

        public bool IsFolderErrorVisible
        {
            get { return !string.IsNullOrEmpty(FolderErrorText); }
        }

        /// <summary>
        /// Warnings that keep creation enabled are not critical. For example, the not-empty-folder
        /// text is set with IsTresorCreationEnabled true, so IsFolderErrorVisible is true but this
        /// property is false.
        /// </summary>
        public bool IsCriticalFolderErrorVisible
        {
            get { return IsFolderErrorVisible && !IsTresorCreationEnabled; }
        }

        public bool IsFolderPathLocked
        {
            get => isFolderPathLocked;
            set
            {
                if (!Set(() => IsFolderPathLocked, ref isFolderPathLocked, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => FolderErrorTextBody);
                NotifyPropertyChanged(() => IsRmsToggleVisible);
                NotifyPropertyChanged(() => IsCreationButtonsVisible);
            }
        }

        

        public bool IsBrowsable
        {
            get => isBrowsable;
            set
            {
                if (!Set(() => IsBrowsable, ref isBrowsable, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsMainBrowseVisible);
                NotifyPropertyChanged(() => IsFolderPathAlreadyBrowsed);
                NotifyPropertyChanged(() => IsRmsToggleVisible);
                NotifyPropertyChanged(() => IsCreationButtonsVisible);
            }
        }

        public bool IsTresorNameModify
        {
            get => isTresorNameModify;
            set
            {
                if (!Set(() => IsTresorNameModify, ref isTresorNameModify, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsMainBrowseVisible);
                NotifyPropertyChanged(() => IsRmsToggleVisible);
                NotifyPropertyChanged(() => IsCreationButtonsVisible);
            }
        }

        public bool IsTresorCreationEnabled
        {
            get => isTresorCreationEnabled;
            set
            {
                if (!Set(() => IsTresorCreationEnabled, ref isTresorCreationEnabled, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsCriticalFolderErrorVisible);
                NotifyPropertyChanged(() => FolderErrorTextBody);
                NotifyPropertyChanged(() => IsCreationButtonsVisible);
            }
        }



        public bool CanShare
        {
            get => canShare;
            set => Set(() => CanShare, ref canShare, value);
        }

        public bool IsRmsUser
        {
            get => isRmsUser;
            set
            {
                if (!Set(() => IsRmsUser, ref isRmsUser, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsRmsToggleVisible);
            }
        }

        public bool IsRmsSubscription
        {
            get => isRmsSubscription;
            set
            {
                if (!Set(() => IsRmsSubscription, ref isRmsSubscription, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsRmsToggleVisible);
            }
        }

        public bool IsRmsSettingOn
        {
            get => isRmsSettingOn;
            set
            {
                if (!Set(() => IsRmsSettingOn, ref isRmsSettingOn, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsRmsToggleVisible);
            }
        }

        /// <summary>
        /// For example, with user and subscription allowed but the DRM setting turned off by the
        /// user, the toggle stays hidden in every mode; with all three true, it shows in any of the
        /// three modes.
        /// </summary>
        public bool IsRmsToggleVisible
        {
            get { return IsRmsUser && IsRmsSettingOn && IsRmsSubscription && (IsBrowsable || IsFolderPathLocked || IsTresorNameModify); }
        }


        public bool IsDrmTurnedOnForThisTresor
        {
            get => isDrmTurnedOnForThisTresor;
            set => Set(() => IsDrmTurnedOnForThisTresor, ref isDrmTurnedOnForThisTresor, value);
        }



        /// <summary>
        /// Rebuilt through the notification raised by the CreatingTresor setter.
        /// </summary>
        public string OkMainText
        {
            get
            {
                if (CreatingTresor)
                {
                    return Resources.Tresor_State_Creating;

                }
                else
                {
                    return Resources.NewTresor_CreateDefault;
                }
            }
        }

        public string CancelText
        {
            get { return Resources.MessageBox_Cancel; }
        }

        public string CreateAndShareButtonText
        {
            get
            {
                if (CreatingAndSharingTresor)
                {
                    return Resources.Tresor_State_Creating;
                }

                return Resources.NewTresor_CreateAndShare;
            }
        }



        public bool CreatingTresor
        {
            get => creatingTresor;
            set
            {
                if (!Set(() => CreatingTresor, ref creatingTresor, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => HeaderText);
                NotifyPropertyChanged(() => OkMainText);
                NotifyPropertyChanged(() => CreatingOrCreatingAndSharingTresor);
            }
        }

        /// <summary>
        /// This setter also notifies AutomaticText, which is the only place where that text is
        /// refreshed.
        /// </summary>
        public bool CreatingAndSharingTresor
        {
            get => creatingAndSharingTresor;
            set
            {
                if (!Set(() => CreatingAndSharingTresor, ref creatingAndSharingTresor, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => CreateAndShareButtonText);
                NotifyPropertyChanged(() => CreatingOrCreatingAndSharingTresor);
                NotifyPropertyChanged(() => AutomaticText);
            }
        }

        public bool CreatingOrCreatingAndSharingTresor
        {
            get { return CreatingTresor || CreatingAndSharingTresor; }
        }


        

        public bool IsModeChangeAvailable
        {
            get => isModeChangeAvailable;
            set
            {
                if (!Set(() => IsModeChangeAvailable, ref isModeChangeAvailable, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsLocalSyncAvailable);
            }
        }

        public bool IsSyncPolicyOff
        {
            get => isSyncPolicyOff;
            set
            {
                if (!Set(() => IsSyncPolicyOff, ref isSyncPolicyOff, value))
                {
                    return;
                }

                NotifyPropertyChanged(() => IsLocalSyncAvailable);
            }
        }

        /// <summary>
        /// Both flags are needed: a locked path turns IsModeChangeAvailable off, and a sync policy
        /// that blocks syncing leaves IsSyncPolicyOff false.
        /// </summary>
        public bool IsLocalSyncAvailable
        {
            get { return IsModeChangeAvailable && IsSyncPolicyOff; }
        }



        public ICommand ChooseNonSyncedModeCommand { get => chooseNonSyncedModeCommand; set => Set(() => ChooseNonSyncedModeCommand, ref chooseNonSyncedModeCommand, value); }

        public ICommand ChooseSyncedModeCommand { get => chooseSyncedModeCommand; set => Set(() => ChooseSyncedModeCommand, ref chooseSyncedModeCommand, value); }

        public ICommand BrowseCommand { get => browseCommand; set => Set(() => BrowseCommand, ref browseCommand, value); }

        public ICommand LearnMoreAboutDrmCommand { get => learnMoreAboutDrmCommand; set => Set(() => LearnMoreAboutDrmCommand, ref learnMoreAboutDrmCommand, value); }

        public ICommand CreateTresorCommand { get => createTresorCommand; set => Set(() => CreateTresorCommand, ref createTresorCommand, value); }
        

        /// <summary>
        /// Hidden whenever a critical folder error shows. Otherwise the buttons show in synced mode
        /// once FolderPath is non-empty, in name-only mode, or with a locked path; for example,
        /// IsBrowsable true with FolderPath empty gives false.
        /// </summary>
        public bool IsCreationButtonsVisible
        {
            get { return !IsCriticalFolderErrorVisible && ((IsBrowsable && !string.IsNullOrEmpty(FolderPath)) || IsTresorNameModify || IsFolderPathLocked); }
        }



        public string AutomaticText
        {
            get
            {
                if (CreatingAndSharingTresor)
                {
                    return Resources.Tresor_State_CreatingAndSharing;
                }

                return Resources.Tresor_State_Creating;
            }
        }

        

        /// <summary>
        /// Taken from the navigation parameter; when it is true, OnNavigatedToAsync starts creation
        /// immediately, and a confirmed network warning moves to SilentCreating instead of
        /// Creating.
        /// </summary>
        public bool IsSilentMode
        {
            get { return isSilentMode; }
            private set
            {
                if (!Set(() => IsSilentMode, ref isSilentMode, value))
                {
                    return;
                }

            }
        }

        /// <summary>
        /// Set to true in CreateTresorAsync just before the sync policy warning is shown.
        /// </summary>
        public bool IsShowSyncPolicyWarning
        {
            get { return isShowSyncPolicyWarning; }
            private set
            {
                if (!Set(() => IsShowSyncPolicyWarning, ref isShowSyncPolicyWarning, value))
                {
                    return;
                }

            }
        }

        #endregion


        #region extra properties


        /// <summary>
        /// Written inside the Task.Run body of FinishCreateTresorAsync and read after that task to
        /// decide success; it is set to null when the folder check fails or the network warning is
        /// cancelled.
        /// </summary>
        public TresorId NewTresorId
        {
            get { return newTresorId; }
            set
            {
                if (!Set(() => NewTresorId, ref newTresorId, value))
                {
                    return;
                }
            }
        }

        #endregion
        #endregion

        #region Construction

        /// <summary>
        /// Stores the services, creates the commands and registers the watchers that keep
        /// validation and the DRM confirmation in step with the bound properties.
        /// </summary>
        public CreateTresorViewModel(IUserSpecificObjectsService userService, IDialogService dialogService, ICoreService coreService, ICloudBrowserService cloudBrowserService)
        {
            this._userService = userService;
            this._dialogService = dialogService;
            this._coreService = coreService;

            this._cloudBrowserService = cloudBrowserService;

            // Both paths start as empty strings, so synced mode shows the main browse button and
            // hides the creation buttons until a folder is chosen.
            this.FolderPath = string.Empty;
            this.InitialFolderPath = string.Empty;

            ChooseNonSyncedModeCommand = new DelegateCommand(_ => ChooseNonSyncedMode());
            ChooseSyncedModeCommand = new DelegateCommand(_ => ChooseSyncedMode());
            LearnMoreAboutDrmCommand = new DelegateCommand(_ => LearnMoreAboutDrm());
            BrowseCommand = new DelegateCommand(_ => Browse());

            // Only a boolean true parameter means create and share; any other parameter, null
            // included, gives a plain create.
            CreateTresorCommand = new AsyncDelegateCommand(async (param) => await CreateTresorAsync(param is true));

            // Turning DRM on asks for confirmation; if the user cancels, the flag is set back to
            // false, which runs this watcher again with false and therefore shows no second
            // dialog.
            this.OnDangerousPropertyChanged(x => x.IsDrmTurnedOnForThisTresor, async () =>
            {
                if (IsDrmTurnedOnForThisTresor)
                {
                    if (!await MessageBoxShows.ShowSomeQuestionDialogAsync(Resources.NewTresor_DrmToggleWarn_Header, Resources.NewTresor_DrmToggleWarn_OK, Resources.MessageBox_Cancel, MessageBoxIconTypes.Warning, Resources.NewTresor_DrmToggleWarn_Body))
                    {
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_TurnOnWarningCancel);

                        IsDrmTurnedOnForThisTresor = false;
                    }
                    else
                    {
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_TurnOnWarningEnable);
                    }
                }
            });

            // Each name change recomputes whether creation is allowed.
            this.OnDangerousPropertyChanged(x => x.TresorName, () =>
            {
                UpdateBasedOnTresorName();
            });

            // Folder validation can query the core, so it runs asynchronously after each path
            // change.
            this.OnDangerousPropertyChanged(x => x.FolderPath, async () =>
            {
                await UpdateBasedOnFolderPathAsync();
            });
        }

        #endregion

        #region Navigation

        /// <summary>
        /// Sets up the dialog from the optional navigation parameter and the userspace state; in
        /// silent mode it also performs the creation at once.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            bool isFolderPathLocked = false;
            // The default tresor path, normalized by CommonUtils.FixPath, is used unless a
            // mandatory path replaces it.
            string initialPath = CommonUtils.FixPath(ContextEnvironment.DefaultTresorPath);

            bool isCreateAndShare = false;

            if (parameter is CreateTresorNavigationParameter navigationParam)
            {
                IsSilentMode = navigationParam.IsSilent;
                _isV3 = navigationParam.IsV3;


                // A non-empty mandatory path locks the folder; a missing parameter or an empty
                // mandatory path leaves the dialog unlocked.
                isFolderPathLocked = !string.IsNullOrEmpty(navigationParam.MandatoryFolderPath);
                if (!string.IsNullOrEmpty(navigationParam.MandatoryFolderPath))
                {
                    initialPath = navigationParam.MandatoryFolderPath;
                }

                isCreateAndShare = navigationParam.IsCreateAndShare;
            }

            State = isFolderPathLocked ? CreateTresorViewModelState.Adding : CreateTresorViewModelState.NameChoose;


            CanShare = _userService.UserSpecificObjects.UserspaceState.CanShareTresors();

            recommendedTresorPath = initialPath;
            // This user setting is awaited before the DRM flags are set, so IsRmsToggleVisible is
            // computed from settled values.
            bool drmIsOffByUser = await _userService.UserSpecificObjects.UserSpecificData.GetDrmTurnedOffByUserAsync();

            IsRmsSettingOn = !drmIsOffByUser;
            // Both flags come from the same CanCreateDrmTresor value.
            IsRmsUser = _userService.UserSpecificObjects.UserspaceState.CanCreateDrmTresor;
            IsRmsSubscription = _userService.UserSpecificObjects.UserspaceState.CanCreateDrmTresor;


            // Syncing is allowed when CanSyncTresors is Ok; then the dialog opens in synced mode,
            // otherwise in name-only mode.
            IsSyncPolicyOff = _userService.UserSpecificObjects.UserspaceState.CanSyncTresors == ErrorCode.Ok;

            if (IsSyncPolicyOff)
            {
                IsBrowsable = true;
            }
            else
            {
                IsTresorNameModify = true;
            }

            IsModeChangeAvailable = true;


            // A locked path overrides the mode chosen above: it clears the other mode flags,
            // disables the mode switch and stores the path in both FolderPath and
            // InitialFolderPath, which the locked branch of CreateTresorAsync reads.
            if (isFolderPathLocked)
            {
                IsTresorNameModify = false;
                IsFolderPathLocked = true;
                IsBrowsable = false;
                IsModeChangeAvailable = false;
                FolderPath = initialPath;
                InitialFolderPath = initialPath;
            }

            // Silent mode passes the create-and-share flag from the parameter straight to
            // creation, without any user input.
            if (IsSilentMode)
            {
                await CreateTresorAsync(isCreateAndShare);
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Closes whichever dialog the dialog service opened last.
        /// </summary>
        public void Close()
        {
            _dialogService.CloseLastDialog();
        }


        /// <summary>
        /// Switches to name-only mode and clears both inputs and their errors, so a previously
        /// browsed folder is not carried into the new mode.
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
        /// Switches to synced mode with cleared inputs; the user must browse for a folder again
        /// before the creation buttons show.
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
        /// Opens a fixed DRM information web page, tagged with the app as its source.
        /// </summary>
        private void LearnMoreAboutDrm()
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/drm?3-new-tresor", UTMsource.App);
        }

        /// <summary>
        /// Opens a folder picker and stores the choice in FolderPath, which then triggers
        /// validation. A cancelled picker (null or empty result) leaves FolderPath unchanged.
        /// </summary>
        private void Browse()
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_BrowseFolderClicked);

            string chosenFolder;

            try
            {
                // in case of invalid path or invalid characters, like '*'
                string iniPath;
                try
                {
                    // at double sync code path we should open folder browsers previous opened location
                    if (Directory.Exists(FolderPath))
                    {
                        iniPath = FolderPath;
                    }
                    else
                    {
                        iniPath = recommendedTresorPath;
                    }
                }
                catch (Exception)
                {
                    iniPath = recommendedTresorPath;
                }

                chosenFolder = CommonUtils.ChooseFolderPath(iniPath, true);
            }
            catch (Exception)
            {
                // If opening the picker at the computed start folder throws, it is opened again at
                // the default tresor path, with the second argument set to false.
                chosenFolder = CommonUtils.ChooseFolderPath(ContextEnvironment.DefaultTresorPath, false);
            }


            if (string.IsNullOrEmpty(chosenFolder))
            {
                return;
            }

            // With a locked path, TresorName is appended unless the chosen folder already ends
            // with it, ignoring case. For example, "D:\Data" with name "Docs" gives
            // "D:\Data\Docs", while "D:\Data\docs" is kept; the check compares text endings, so
            // "D:\MyDocs" is kept as well.
            if (IsFolderPathLocked)
            {
                bool notSameFolderName = MyPath.BackFixPath(chosenFolder).ToLower().EndsWith(TresorName.ToLower()) == false;
                if (notSameFolderName)
                {
                    chosenFolder = MyPath.Combine(true, chosenFolder, TresorName);
                }
            }

            FolderPath = chosenFolder;
        }

        /// <summary>
        /// Marks the dialog as busy, blocks synced creation when policy forbids it, and then calls
        /// CreateTresorCoreAsync with the name and path of the active mode; failures are turned
        /// into error dialogs.
        /// </summary>
        private async Task CreateTresorAsync(bool needsShare)
        {
            if (needsShare)
            {
                CreatingAndSharingTresor = true;
            }
            else
            {
                CreatingTresor = true;
            }


            // In either synced mode, a PolicyFileSystemNotManaged answer closes the dialog and
            // shows the policy warning instead of creating anything.
            if ((IsBrowsable || IsFolderPathLocked) && _userService.UserSpecificObjects.UserspaceState.CanSyncTresors == ErrorCode.PolicyFileSystemNotManaged)
            {
                IsShowSyncPolicyWarning = true;
                _dialogService.CloseLastDialog(false);
                await ShowSyncPolicyWarnAsync();
                return;
            }


            try
            {

                if (IsTresorNameModify)
                {
                    // An empty name shows an error dialog and creates nothing.
                    if (string.IsNullOrEmpty(TresorName))
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Resources.NewTresor_EmptyTresorName, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                        return;
                    }

                    await CreateTresorCoreAsync(TresorName, IsDrmTurnedOnForThisTresor, false, null);
                }
                else if (IsBrowsable)
                {
                    // In synced mode the tresor name is MyPath.GetFileName of FolderPath, and that
                    // folder is mounted.
                    await CreateTresorCoreAsync(MyPath.GetFileName(FolderPath), IsDrmTurnedOnForThisTresor, true, FolderPath);
                }
                else if (IsFolderPathLocked)
                {
                    // The locked mode reads InitialFolderPath, not FolderPath, for both the name
                    // and the mount path.
                    await CreateTresorCoreAsync(MyPath.GetFileName(InitialFolderPath), IsDrmTurnedOnForThisTresor, true, InitialFolderPath);
                }
            }
            catch (CoreException ce)
            {
                // ce.Error is read with a null-conditional here, but the checks below read
                // ce.Error.Code directly.
                await App.Current.Logger.LogErrorAsync("Create tresor failed. " + ce.Error?.ToString(), ce);
                _dialogService.CloseLastDialog();
                // The dialog is closed first and the message box opens 200 ms later.
                await Task.Delay(200);

                if (ce.Error.Code == ErrorCode.FeatureQuotaExceeded)
                {
                    // The quota message is formatted with the user's MaximumTresorCount.
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.FeatureLimit_BalloonTitle, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.FeatureQuotaExceeded,
                       false, Smart.Format(Resources.FeatureLimit_TresorLimit, _userService.UserSpecificObjects.UserspaceState.MaximumTresorCount));
                }
                else if (ce.Error.Code == ErrorCode.PolicyFileSystemNotManaged)
                {
                    await _dialogService.ShowMessageAsync(Resources.Tresor_Create_PolicyConflict, Resources.Tresor_Create_PolicyConflictDesc, Resources.MessageBox_OK, default, ErrorCode.PolicyFileSystemNotManaged);
                }
                else
                {
                    MessageBoxShows.ShowUnknownErrorDialog(Resources.Tresor_CreationFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ce.Error.Code,
                        true, Resources.Tresor_CreateFailed);
                }
            }
            catch (Exception exc)
            {
                await App.Current.Logger.LogErrorAsync("Create tresor failed. ", exc);
                _dialogService.CloseLastDialog();
                await Task.Delay(200);

                // A non-core exception is reported with ErrorCode.Ok as its code.
                MessageBoxShows.ShowUnknownErrorDialog(Resources.Tresor_CreationFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.Ok,
                      true, Resources.Tresor_CreateFailed);
            }
        }


        /// <summary>
        /// Returns true when the path may be mounted; a null path, as passed by the name-only
        /// branch, always passes. For any other state it closes the dialog, waits 300 ms and shows
        /// an error before returning false.
        /// </summary>
        private async Task<bool> CheckFolderAsync(string path)
        {
            if (path == null)
            {
                return true;
            }

            FolderTresorStates state = await CheckFolderTresorStatesAsync(path);
            if (state == FolderTresorStates.Correct)
            {
                return true;
            }

            string folderErrorText = "";

            switch (state)
            {
                // A state not listed here, other than Correct, leaves the error text empty but
                // still fails the check.
                case FolderTresorStates.ExistingTresor: folderErrorText = Resources.NewTresor_AlreadyTresor; break;
                case FolderTresorStates.ParentIsTresor: folderErrorText = Resources.NewTresor_ChildOfTresor; break;
                case FolderTresorStates.ChildIsTresor: folderErrorText = Resources.NewTresor_ParentOfTresor; break;
                case FolderTresorStates.ZenlavoDrivePath: folderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders; break;
            }

            _dialogService.CloseLastDialog(false);
            await Task.Delay(300);

            await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_CreationFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.Ok,
            false, folderErrorText);

            return false;
        }

        /// <summary>
        /// Builds the in-dialog message box with async ok and cancel commands and switches State to
        /// Error so the view shows it; the fourth argument is true when cancelText is empty.
        /// </summary>
        private void SetUpError(string text, string okText, string cancelText, MessageBoxIconTypes iconType, Func<object, Task> okFunc, Func<object, Task> cancelFunc)
        {
            ErrorViewModel = new ZenlavoMessageBoxViewModel(text, okText, cancelText, string.IsNullOrEmpty(cancelText), iconType, ErrorCode.Ok, "", "", null,
               new AsyncDelegateCommand(okFunc), new AsyncDelegateCommand(cancelFunc));
            State = CreateTresorViewModelState.Error;
        }

        /// <summary>
        /// Returns true for non-network paths so the caller goes on at once. For a network path it
        /// shows a warning and returns false; creation then resumes only through the ok command,
        /// which runs FinishCreateTresorAsync itself, while cancel clears NewTresorId and closes
        /// the dialog.
        /// </summary>
        private bool CheckNetworkPath(string name, string path, bool isMounting, bool isRmsEnabled)
        {
            if (CommonUtils.IsNetworkPath(path))
            {
                SetUpError(Resources.Tresor_SyncOn_NetworkWarning, Resources.Tresor_SyncOn_NetworkWarningButton, Resources.Tresor_SyncOn_NetworkWarningCancelButtonCreate, MessageBoxIconTypes.Warning,
                    async _ =>
                    {
                        // In silent mode the state becomes SilentCreating, otherwise Creating, before creation
                        // goes on.
                        State = IsSilentMode ? CreateTresorViewModelState.SilentCreating : CreateTresorViewModelState.Creating;
                        await FinishCreateTresorAsync(name, path, isMounting, isRmsEnabled);
                    }, async _ =>
                    {
                        NewTresorId = null;
                        _dialogService.CloseLastDialog(false);
                        await Task.FromResult(0);
                    });
                return false;
            }

            return true;
        }
        /// <summary>
        /// Runs the checks in order: it logs the DRM metric, checks the folder (only when
        /// mounting), checks for a network path, and then creates the tresor. Any failed check
        /// stops the sequence.
        /// </summary>
        private async Task CreateTresorCoreAsync(string name, bool isRmsEnabled, bool isMounting, string path)
        {
            if (isRmsEnabled)
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_DRM_TurnedOn);
            }

            if (isMounting && !await CheckFolderAsync(path))
            {
                // return from window
                NewTresorId = null;
                return;
            }


            if (!CheckNetworkPath(name, path, isMounting, isRmsEnabled))
            {
                return;
            }

            await FinishCreateTresorAsync(name, path, isMounting, isRmsEnabled);
        }

        /// <summary>
        /// Creates the tresor in the core on a background task, starts syncing to the path if
        /// allowed, and turns error codes into dialogs. On success it closes the dialog with true
        /// and runs AfterCreationAsync.
        /// </summary>
        private async Task FinishCreateTresorAsync(string name, string path, bool isMounting, bool isRmsEnabled)
        {
            await Task.Run(async () =>
            {
                // No data center is given, and _isV3 from the navigation parameter is passed
                // through.
                var response = await _coreService.Core.CreateTresorAsync(name: name, dataCenterId: null, isV3: _isV3);

                // Syncing starts only when mounting with a non-empty path, while policy allows
                // syncing and the path does not begin with "UNC"; otherwise the tresor is created
                // without syncing.
                if (isMounting && !string.IsNullOrEmpty(path)
                                && _userService.UserSpecificObjects.UserspaceState.CanSyncTresors != ErrorCode.PolicyFileSystemNotManaged
                                && !TotallyInvalidPath(path))
                {
                    StartSyncingResult mountingResult = null;

                    try
                    {

                        mountingResult = await _coreService.Core.StartSyncingAsync(response.Result, path);

                        // For a path that is not a favorite tresor, the default tresor path is
                        // updated from it and saved as the user's last base path.
                        if (!ContextEnvironment.IsFavoriteTresor(path))
                        {
                            ContextEnvironment.UpdateDefaultTresorPathFromMountPath(path);
                            await _userService.UserSpecificObjects.UserSpecificData.SetLastTresorBasePathAsync(ContextEnvironment.DefaultTresorPath);
                        }
                    }
                    catch (CoreException cre)
                    {
                        // A core failure becomes a result that carries the error, so it reaches
                        // the toast handling below; other exceptions are only logged and leave
                        // mountingResult null.
                        mountingResult = new StartSyncingResult
                        {
                            Query = new FSPath { Path = path },
                            Error = cre.Error,
                            Result = null,
                        };
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogAsync("Start syncing or favorites updating failed", e);
                    }


                    // A failed mount produces only a toast; the tresor itself still counts as
                    // created if the core returned an id.
                    if (mountingResult?.Error?.IsError() == true)
                    {
                        await App.Current.Logger.LogErrorAsync("StartSyncingResult error", mountingResult.Error);

                        switch (mountingResult.Error.Code)
                        {
                            case ErrorCode.Ok:
                                break;

                            case ErrorCode.FilesystemError:
                                ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_FileSystemError, MessageBoxIconTypes.Error);
                                break;

                            default:
                                ToastManager.Instance.ShowToastNotification(Resources.StartSyncErrorToast_GeneralError, MessageBoxIconTypes.Error);
                                break;
                        }
                    }
                }

                // Assigned even when the response reports an error; the checks below use both the
                // error and whether an id is present.
                NewTresorId = response.Result;

                bool closed = false;

                if (response.Error.IsError())
                {
                    if (response.Error.Code == ErrorCode.FeatureQuotaExceeded)
                    {
                        // A quota error only closes the dialog; no message is shown on this path.
                        closed = true;
                        _dialogService.CloseLastDialog(false);
                    }
                    else if (response.Error.Code == ErrorCode.PolicyFileSystemNotManaged)
                    {
                        closed = true;
                        _dialogService.CloseLastDialog(false);

                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_Create_PolicyConflict, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.PolicyFileSystemNotManaged,
                                                                          false, Resources.Tresor_Create_PolicyConflictDesc);
                        await App.Current.Logger.LogErrorAsync("New tresor creation hit: policy conflict.");
                    }
                    else if (NewTresorId.HasValue == false || response.Error.IsError())
                    {
                        closed = true;
                        _dialogService.CloseLastDialog(false);

                        await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Tresor_CreateFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error, response.Error.Code,
                                                   true, null);

                        await App.Current.Logger.LogErrorAsync("Failed to create tresor!", response.Error.Code);
                    }
                }

                // Without an id the dialog is closed on the GUI thread at idle priority; the
                // closed flag keeps this from calling CloseLastDialog a second time after an error
                // branch already did.
                if (NewTresorId.HasValue == false)
                {
                    await DispatcherExtensions.RunOnGuiAsync(() =>
                    {
                        if (!closed)
                        {
                            _dialogService.CloseLastDialog(false);
                        }
                    }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                }
            });


            // NewTresorId is read only after the background task finishes, so success is decided
            // from its final value.
            if (NewTresorId.HasValue == false)
            {
                return;
            }

            _dialogService.CloseLastDialog(true);
            await AfterCreationAsync();
        }


        /// <summary>
        /// Asks the core to validate the path and maps the response to a FolderTresorStates value
        /// through ToFolderTresorStates.
        /// </summary>
        private async Task<FolderTresorStates> CheckFolderTresorStatesAsync(string path)
        {
            var response = await _coreService.Core.ValidateSyncPathForNewTresorAsync(path);
            return response.ToFolderTresorStates();
        }

        /// <summary>
        /// True only when the path text starts with "UNC"; such paths skip StartSyncingAsync.
        /// </summary>
        private bool TotallyInvalidPath(string path)
        {
            return path.StartsWith("UNC");
        }

        /// <summary>
        /// Validates FolderPath step by step and sets FolderErrorText and IsTresorCreationEnabled.
        /// Each failing step disables creation and returns early, while warnings set text but keep
        /// creation enabled; the final check against existing tresors runs only if creation is
        /// still enabled.
        /// </summary>
        private async Task UpdateBasedOnFolderPathAsync()
        {

            // In name-only mode the folder does not matter, so creation is enabled without any
            // checks.
            if (IsBrowsable == false && IsFolderPathLocked == false)
            {
                IsTresorCreationEnabled = true;
                return;
            }

            if (string.IsNullOrEmpty(FolderPath))
            {
                IsTresorCreationEnabled = false;
                return;
            }


            // Both outputs are reset before the checks so an earlier error does not remain after
            // the path changes.
            IsTresorCreationEnabled = true;
            FolderErrorText = "";


            string localnewpath = "";
            try
            {
                // The full path is used only to detect an over-long path and to appear in the log
                // below; other exceptions are logged and validation continues.
                localnewpath = Path.GetFullPath(FolderPath);

            }
            catch (PathTooLongException)
            {
                IsTresorCreationEnabled = false;
                FolderErrorText = Resources.NewTresor_PathTooLong;
                return;
            }
            catch (Exception exc)
            {
                await App.Current.Logger.LogErrorAsync("Failed to create path from given path in new tresor dialog.", exc);
            }



            if ((await App.Current.Global.TheCore.ValidateSyncPathForNewTresorAsync(FolderPath)).Error.IsError())
            {
                IsTresorCreationEnabled = false;
                FolderErrorText = Resources.NewTresor_PathcontainsInvalidChars;
                return;
            }



            // Rejects a last segment made only of dots. For example, in "C:\x\.." the last
            // backslash is at index 4, so the substring is ".." and the path is rejected; a path
            // ending in a slash has no last segment and skips this check.
            int LastSlash = Math.Max(FolderPath.LastIndexOf('/'), FolderPath.LastIndexOf('\\'));
            if (LastSlash + 1 < FolderPath.Length)
            {
                if (FolderPath.Substring(LastSlash + 1).All(x => x == '.'))
                {
                    IsTresorCreationEnabled = false;
                    FolderErrorText = Resources.NewTresor_PathcontainsInvalidChars;
                    return;
                }
            }


            try
            {
                // A missing directory that equals InitialFolderPath is not sent down this branch,
                // so a locked mandatory path that does not exist yet is treated like an existing
                // one.
                if (!Directory.Exists(FolderPath) && InitialFolderPath != FolderPath)
                {
                    // Directory does not exist
                    // check if disk exists
                    try
                    {
                        if (Path.IsPathRooted(FolderPath))
                        {
                            string diskpath = Path.GetPathRoot(FolderPath);

                            // The network and drive-folder texts in this branch leave creation
                            // enabled, so they show as warnings, not critical errors.
                            if (string.IsNullOrEmpty(diskpath))
                            {
                                FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                            }
                            else
                            {
                                if (WebDavUiHandler.IsAvailableOnDrivePath(FolderPath))
                                {
                                    FolderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                                }
                                else if (CommonUtils.IsNetworkPath(FolderPath))
                                {
                                    FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                                }
                                else if (diskpath == "\\" || diskpath == "/")
                                {
                                    FolderErrorText = Resources.NewTresor_PathIsInvalid;
                                    IsTresorCreationEnabled = false;
                                }
                                else 
                                {
                                    // Compares the path root with each logical drive, ignoring
                                    // case; for example, root "q:\" matches drive "Q:\". No match
                                    // means the drive does not exist.
                                    string[] drives = Directory.GetLogicalDrives();
                                    bool driveFound = false;

                                    foreach (string d in drives)
                                    {
                                        if (d.ToLower().Equals(diskpath.ToLower()))
                                        {
                                            driveFound = true;
                                            break;
                                        }
                                    }

                                    if (!driveFound)
                                    {
                                        FolderErrorText = Resources.NewTresor_PathDriveDoesNotExist;
                                        IsTresorCreationEnabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A relative path is rejected as invalid.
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
                else
                {
                    // directory exists
                    if (!CommonUtils.IsZenlavoEmptyFolder(FolderPath))
                    {
                        FolderErrorText = Resources.NewTresor_PathNotEmptyWarning;
                        IsTresorCreationEnabled = true;
                    }
                    else if (WebDavUiHandler.IsAvailableOnDrivePath(FolderPath))
                    {
                        FolderErrorText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                        IsTresorCreationEnabled = false;
                    }
                    else
                    {
                        IsTresorCreationEnabled = true;

                        try
                        {
                            if (Path.IsPathRooted(FolderPath) && CommonUtils.IsNetworkPath(FolderPath))
                            {
                                FolderErrorText = Resources.NewTresor_PathIsNetworkPath;
                            }
                        }
                        catch { /* just to be sure, nothing to do in this case */}
                    }
                }
            }
            catch (Exception exc)
            {
                // localnewpath is still empty here if GetFullPath failed earlier.
                await App.Current.Logger.LogErrorAsync("Cannot determine errors for path " + localnewpath, exc);
            }


            if (IsTresorCreationEnabled)
            {
                // The same state mapping as CheckFolderAsync, except that here the error is shown
                // inline and creation is disabled instead of a dialog being opened; Correct and
                // unlisted states keep whatever text was set earlier.
                FolderTresorStates state = await CheckFolderTresorStatesAsync(FolderPath);

                switch (state)
                {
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
        /// A null or empty name disables creation, and any non-empty name enables it.
        /// </summary>
        private void UpdateBasedOnTresorName()
        {
            IsTresorCreationEnabled = !String.IsNullOrEmpty(TresorName);
        }


        /// <summary>
        /// Basic subscribers get an upgrade dialog that opens the upgrade site if accepted;
        /// everyone else gets an error saying a synced tresor cannot be created.
        /// </summary>
        private async Task ShowSyncPolicyWarnAsync()
        {
            if (_userService.UserSpecificObjects.UserspaceState.SubscriptionType == SubscriptionType.Basic)
            {
                if (await MessageBoxShows.ShowUpgradeToProDialogAsync(Resources.SyncPolicy_CannotSyncBasicHeader, Resources.SyncPolicy_CannotSyncBasicBody, Resources.MessageBox_Upgrade, Resources.MessageBox_Later))
                {
                    await CommonUtils.NavigateToUpgradeSiteAsync(_userService.UserSpecificObjects.Global, UpgradeMetricsType.UpgradeMetrics_General);
                }
            }
            else
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.SyncPolicy_CannotCreateSyncedTresorHeader, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.Ok,
                    false, Resources.SyncPolicy_CannotCreateSyncedTresorBody);
            }
        }

        /// <summary>
        /// Shows the success toast, then either opens sharing or brings the main window forward,
        /// and finally opens the cloud browser on the new tresor.
        /// </summary>
        private async Task AfterCreationAsync()
        {
            ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_TresorCreated, TresorName), MessageBoxIconTypes.Success);

            // With a default id, nothing after the toast runs.
            if (NewTresorId == default)
            {
                return;
            }

            if (CreatingAndSharingTresor)
            {
                // Sharing permission is checked again at this point; if it is refused, the error
                // is shown and the method returns without opening the cloud browser.
                if (_userService.UserSpecificObjects.UserspaceState.CanShareTresors() == false)
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.Resources_Members_InvitationFailedHeader, Resources.MessageBox_OK, MessageBoxIconTypes.Error, ErrorCode.Ok,
                        false, Resources.Members_InvitationDisabledByPolicy);
                    return;
                }
                else
                {
                    // The new tresor opens in the share dialog, whose invite step checks each invitee.
                    await _dialogService.ShowDialogShare(NewTresorId);
                }

            }
            else
            {
                // The main window is activated at idle priority on the GUI thread before the cloud
                // browser opens.
                await DispatcherExtensions.RunOnGuiAsync(() =>
                {
                    App.Current.MainWindow.ShowAndActivate();
                }, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
            }

            await _cloudBrowserService.ShowCloudBrowserAsync(NewTresorId);
        }

        #endregion

        #region extra variables

        private bool isSilentMode;
        private bool isShowSyncPolicyWarning;
        private TresorId newTresorId;
        /// <summary>
        /// Copied from the navigation parameter and passed to the core when the tresor is created.
        /// </summary>
        private bool _isV3;

        #endregion
    }
}
