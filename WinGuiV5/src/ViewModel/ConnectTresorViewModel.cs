/*
 * Drives a dialog in which the user picks a local folder to sync a tresor into and, where allowed,
 * edits its name. OnNavigatedToAsync reads a navigation parameter, seeds flags and texts, builds a
 * suggested folder from the sanitized name and parent path, validates it through
 * UpdateBasedOnFolderAsync and refreshes the split path display through UpdateFolderPathAsync. The
 * browse command reruns those same two steps for a folder the user chose. Validation writes
 * HintText and the TresorCreationEnabled flag. The create command turns FolderPath into
 * TheFinalFolderPath and closes the dialog with true; cancel closes it with false. The shown path
 * is split into a light part (containing directory) and a dark part (folder plus selective-sync
 * subpath), each cut from the left behind "..." to fit MaxStrWidth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{

    /// <summary>
    /// Each settable property here raises its change notification only when the value really
    /// changes. Strings are compared ordinally and other references with Equals, which for lists
    /// and dictionaries means reference identity, not equal contents.
    /// </summary>
    public class ConnectTresorViewModel : ViewModelBase
    {
		/// <summary>
		/// Set only by the preferred constructor. The obsolete parameterless constructor neither
		/// sets this nor calls InitCommands, so under it every command stays null.
		/// </summary>
		private readonly IDialogService _dialogService;

        private bool isFromAcceptedInvitation;

        /// <summary>
        /// Holds MyPath.Combine of the untrimmed light and dark parts with backslashes. It is
        /// written only by SetFullFolderPathAsync, which runs on the GUI dispatcher.
        /// </summary>
        public string FullFolderPath
        {
            get { return _fullFolderPath; }
            private set
            {
                if (string.Equals(_fullFolderPath, value, StringComparison.Ordinal))
                    return;

                _fullFolderPath = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Width budget that every CommonUtils.MeasureString result at size 14 is compared against,
        /// both for the dark part alone and for "..." plus light plus dark.
        /// </summary>
        private const int MaxStrWidth = 390;

        private string _fullFolderPath;

        /// <summary>
        /// Containing-directory part of the shown path, ending in a backslash. It may be cut from
        /// the left and prefixed with "...", and it is empty when the dark part alone is wider than
        /// MaxStrWidth.
        /// </summary>
        public string TrimmedLightPartOfFolderPath
        {
            get { return _trimmedLightPartOfFolderPath; }
            private set
            {
                if (string.Equals(_trimmedLightPartOfFolderPath, value, StringComparison.Ordinal))
                    return;

                _trimmedLightPartOfFolderPath = value;
                NotifyPropertyChanged();
            }
        }

        private string _trimmedLightPartOfFolderPath;

        /// <summary>
        /// Dark part as shown: the whole value when it measures under MaxStrWidth, otherwise "..."
        /// followed by its rightmost characters that fit.
        /// </summary>
        public string TrimmedDarkPartOfFolderPath
        {
            get { return _trimmedDarkPartOfFolderPath; }
            private set
            {
                if (string.Equals(_trimmedDarkPartOfFolderPath, value, StringComparison.Ordinal))
                    return;

                _trimmedDarkPartOfFolderPath = value;
                NotifyPropertyChanged();
            }
        }

        private string _trimmedDarkPartOfFolderPath;

        /// <summary>
        /// Also notifies TresorCreationEnabled, because that getter requires a non-empty
        /// FolderPath. Setting this alone neither revalidates the path nor refreshes the display
        /// parts; callers run UpdateBasedOnFolderAsync and UpdateFolderPathAsync themselves.
        /// </summary>
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                if (string.Equals(_folderPath, value, StringComparison.Ordinal))
                    return;

                _folderPath = value;
                NotifyPropertyChanged(nameof(TresorCreationEnabled));
                NotifyPropertyChanged();
            }
        }

        private string _folderPath;

        /// <summary>
        /// Copied from the navigation parameter. Null or empty means no selective subfolder. The
        /// count decides the header text and whether the dark part uses the first path itself or
        /// its containing directory.
        /// </summary>
        public List<string> SelectiveSyncRelPaths
        {
            get { return _selectiveSyncRelPaths; }
            set
            {
                if (Equals(_selectiveSyncRelPaths, value))
                    return;

                _selectiveSyncRelPaths = value;
                NotifyPropertyChanged();
            }
        }

        private List<string> _selectiveSyncRelPaths;

        /// <summary>
        /// Captured once, from the first non-empty path passed to SetFolderPathAsync (see
        /// firstSet). Browse opens here when FolderPath does not exist. While FolderPath still
        /// equals it, validation takes the existing-folder branch even when the folder is missing.
        /// </summary>
        public string InitialFolderPath
        {
            get { return _initialFolderPath; }
            set
            {
                if (string.Equals(_initialFolderPath, value, StringComparison.Ordinal))
                    return;

                _initialFolderPath = value;
                NotifyPropertyChanged();
            }
        }

        private string _initialFolderPath;



        public ICommand BrowseCommand
        {
            get { return _browseCommand; }
            set
            {
                if (Equals(_browseCommand, value))
                    return;

                _browseCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _browseCommand;
        public ICommand CreateTresorCommand
        {
            get { return _createTresorCommand; }
            set
            {
                if (Equals(_createTresorCommand, value))
                    return;

                _createTresorCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _createTresorCommand;

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            set
            {
                if (Equals(_cancelCommand, value))
                    return;

                _cancelCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _cancelCommand;

        /// <summary>
        /// Notifies TresorCreationEnabled as well, because an empty name makes that getter return
        /// false.
        /// </summary>
        public string TresorName
        {
            get { return _tresorName; }
            set
            {
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                    return;

                _tresorName = value;
                NotifyPropertyChanged(nameof(TresorCreationEnabled));
                NotifyPropertyChanged();
            }
        }

        private string _tresorName;

        /// <summary>
        /// Raises IsBrowseModeStyle too, since that value is computed from this flag and
        /// IsPathLocked.
        /// </summary>
        public bool IsBrowseEnabled
        {
            get { return _isBrowseEnabled; }
            set
            {
                if (_isBrowseEnabled == value)
                    return;

                _isBrowseEnabled = value;
                NotifyPropertyChanged(nameof(IsBrowseModeStyle));
                NotifyPropertyChanged();
            }
        }

        private bool _isBrowseEnabled;

        /// <summary>
        /// Result read once the dialog has closed with true. It is set only by CreateTresorCommand
        /// and may differ from FolderPath when the chosen folder lies in the temp directory.
        /// </summary>
        public string TheFinalFolderPath
        {
            get { return _theFinalFolderPath; }
            private set
            {
                if (string.Equals(_theFinalFolderPath, value, StringComparison.Ordinal))
                    return;

                _theFinalFolderPath = value;
                NotifyPropertyChanged();
            }
        }

        private string _theFinalFolderPath;

        public bool IsPathLocked
        {
            get { return _isPathLocked; }
            set
            {
                if (_isPathLocked == value)
                    return;

                _isPathLocked = value;
                NotifyPropertyChanged(nameof(IsBrowseModeStyle));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Computed on read; both IsBrowseEnabled and IsPathLocked raise its notification, so
        /// bindings stay current without a backing field.
        /// </summary>
        public bool IsBrowseModeStyle => IsBrowseEnabled && !IsPathLocked;

        private bool _isPathLocked;

        public bool IsTresorNameEnabled
        {
            get { return _isTresorNameEnabled; }
            set
            {
                if (_isTresorNameEnabled == value)
                    return;

                _isTresorNameEnabled = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isTresorNameEnabled;

        public string HeaderText
        {
            get { return _headerText; }
            set
            {
                if (string.Equals(_headerText, value, StringComparison.Ordinal))
                    return;

                _headerText = value;
                NotifyPropertyChanged();
            }
        }

        private string _headerText;

        public string HintText
        {
            get { return _hintText; }
            set
            {
                if (string.Equals(_hintText, value, StringComparison.Ordinal))
                    return;

                _hintText = value;
                NotifyPropertyChanged();
            }
        }

        private string _hintText;

        /// <summary>
        /// True from navigation until the user picks a folder with Browse. While true, validation
        /// never copies the folder name into TresorName, so the suggested name survives the first
        /// automatic check.
        /// </summary>
        public bool FirstTimeBrowse
        {
            get { return _firstTimeBrowse; }
            set
            {
                if (_firstTimeBrowse == value)
                    return;

                _firstTimeBrowse = value;
                NotifyPropertyChanged();
            }
        }

        private bool _firstTimeBrowse;

        public string OkMainText
        {
            get { return _okMainText; }
            set
            {
                if (string.Equals(_okMainText, value, StringComparison.Ordinal))
                    return;

                _okMainText = value;
                NotifyPropertyChanged();
            }
        }

        private string _okMainText;

        public string CancelText
        {
            get { return _cancelText; }
            set
            {
                if (string.Equals(_cancelText, value, StringComparison.Ordinal))
                    return;

                _cancelText = value;
                NotifyPropertyChanged();
            }
        }

        private string _cancelText;

        public bool IsInvitationEnabled
        {
            get { return _isInvitationEnabled; }
            set
            {
                if (_isInvitationEnabled == value)
                    return;

                _isInvitationEnabled = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isInvitationEnabled;

        /// <summary>
        /// The getter combines the stored flag with non-empty TresorName and FolderPath. For
        /// example, a flag of true, name "Docs" and a null FolderPath gives false. The setter
        /// compares and notifies only on the stored flag, so reads inside this class, such as the
        /// early return in UpdateBasedOnFolderAsync, see the combined result.
        /// </summary>
        public bool TresorCreationEnabled
        {
            get
            {
                if (tresorCreationEnabled &&
                    TresorName?.Length > 0)
                    return FolderPath?.Length > 0;

                return false;
            }
            set
            {
                if (tresorCreationEnabled == value)
                    return;

                tresorCreationEnabled = value;
                NotifyPropertyChanged();
            }
        }

        private bool tresorCreationEnabled;

        /// <summary>
        /// CancelText is replaced only when the flag actually changes value, because the early
        /// return skips it otherwise.
        /// </summary>
        public bool IsFromAcceptedInvitation
        {
            get { return isFromAcceptedInvitation; }
            set
            {
                if (isFromAcceptedInvitation == value)
                    return;

                isFromAcceptedInvitation = value;
                NotifyPropertyChanged();
                CancelText = Resources.NewTresor_SyncLater;
            }
        }

        private ICommand insertInviteCommand;
        public ICommand InsertInviteCommand
        {
            get => insertInviteCommand;
            set
            {
                if (Equals(insertInviteCommand, value))
                    return;
                insertInviteCommand = value;
                NotifyPropertyChanged(nameof(InsertInviteCommand));
            }
        }

        private bool pCancelPressed;
        public bool CancelPressed
        {
            get => pCancelPressed;
            set
            {
                if (pCancelPressed == value)
                    return;
                pCancelPressed = value;
                NotifyPropertyChanged(nameof(CancelPressed));
            }
        }

        private Action pCloseTheWindow;
        public Action CloseTheWindow
        {
            get => pCloseTheWindow;
            set
            {
                if (Equals(pCloseTheWindow, value))
                    return;
                pCloseTheWindow = value;
                NotifyPropertyChanged(nameof(CloseTheWindow));
            }
        }

        public bool IsSelectiveSyncAvailable
        {
            get { return _isSelectiveSyncAvailable; }
            set
            {
                if (_isSelectiveSyncAvailable == value)
                    return;

                _isSelectiveSyncAvailable = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isSelectiveSyncAvailable;

        public bool IsSelectiveSyncChecked
        {
            get { return _isSelectiveSyncChecked; }
            set
            {
                if (_isSelectiveSyncChecked == value)
                    return;

                _isSelectiveSyncChecked = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isSelectiveSyncChecked;

        public ICommand ConfigureSelectiveSyncCommand
        {
            get { return _configureSelectiveSyncCommand; }
            set
            {
                if (Equals(_configureSelectiveSyncCommand, value))
                    return;

                _configureSelectiveSyncCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _configureSelectiveSyncCommand;

        /// <summary>
        /// Keyed by relative path, with a pair of booleans as the value. Navigation replaces it
        /// with a new dictionary holding one entry for the empty relative path.
        /// </summary>
        public IDictionary<string, KeyValuePair<bool, bool>> SelectiveSyncConfig
        {
            get { return _selectiveSyncConfig; }
            set
            {
                if (Equals(_selectiveSyncConfig, value))
                    return;

                _selectiveSyncConfig = value;
                NotifyPropertyChanged();
            }
        }

        private IDictionary<string, KeyValuePair<bool, bool>> _selectiveSyncConfig;

        /// <summary>
        /// Passed to CommonUtils.IsMountPathValidAsync and to the core's ValidateSyncPathAsync. The
        /// core check is skipped unless its Value is positive.
        /// </summary>
        public TresorId ConnectingTresorId
        {
            get { return _connectingTresorId; }
            set
            {
                if (_connectingTresorId == value)
                    return;

                _connectingTresorId = value;
                NotifyPropertyChanged();
            }
        }

        private TresorId _connectingTresorId;

        /// <summary>
        /// Sets only the enable flags. No dialog service is stored and InitCommands is not called,
        /// so the commands stay null.
        /// </summary>
        [Obsolete("Use the parametered constructor instead!")]
        public ConnectTresorViewModel()
        {
            IsTresorNameEnabled = true;
            IsBrowseEnabled = true;
            IsPathLocked = false;
            IsInvitationEnabled = true;
        }

        /// <summary>
        /// One-shot switch so that InitialFolderPath keeps the first non-empty folder set through
        /// SetFolderPathAsync and later calls leave it alone.
        /// </summary>
        private bool firstSet = true;

        /// <summary>
        /// SimpleIoc picks this constructor because of PreferredConstructor. The commands are
        /// created once here and reused across later navigations.
        /// </summary>
        [PreferredConstructor]
        public ConnectTresorViewModel(IDialogService dialogService)
        {
			_dialogService = dialogService;
            InitCommands();
        }

        /// <summary>
        /// Parameters of any other type are ignored and leave the state as it was. Flags and texts
        /// are set before any await. The ConfigureAwait(false) calls let the later property sets
        /// run off the UI thread, which is why the display refresh is sent to the dispatcher in
        /// UpdateFolderPathAsync.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            var p = parameter as ConnectTresorViewModelNavigationParameter;
            if (p == null)
                return;

            ConnectingTresorId = p.ConnectingTresorId;
            IsSelectiveSyncAvailable = false;
            IsSelectiveSyncChecked = false;

            SelectiveSyncConfig = new Dictionary<string, KeyValuePair<bool, bool>>();
            SelectiveSyncConfig.Add(
                "", // relpath 0 len
                new KeyValuePair<bool, bool>(true, true)// in,out
            );

            SelectiveSyncRelPaths = p.SelectiveSyncRelPaths;

            IsFromAcceptedInvitation = p.IsFromAcceptedInvitation;
            IsPathLocked = p.PathLocked;
            IsInvitationEnabled = false;
            TresorCreationEnabled = p.BrowseEnabled;
            IsBrowseEnabled = p.BrowseEnabled;
            FirstTimeBrowse = true;
            // No selective paths gives the plain sync header. One path formats the single-folder
            // header with MyPath.GetFileName of that path. Three paths format the multiple-folders
            // header with the count 3.
            HeaderText = SelectiveSyncRelPaths == null || SelectiveSyncRelPaths.Count == 0 ? Resources.Tresor_SyncOn :
                         SelectiveSyncRelPaths.Count == 1 ? Smart.Format(Resources.SelectiveSyncThisFolderModalHeader, MyPath.GetFileName(SelectiveSyncRelPaths.First(), false)) :
                         Smart.Format(Resources.SelectiveSyncMultipleFoldersModalHeader, SelectiveSyncRelPaths.Count);
            OkMainText = Resources.Tresor_SyncOnButton;
            HintText = "";
            TresorName = p.TresorName;
            CancelText = Resources.MessageBox_Cancel;

            // With browsing off, the stored creation flag is forced on. The next validation keeps
            // it on because UpdateBasedOnFolderAsync returns at once when browsing is disabled and
            // the path is not locked. FolderPath is filled again by SetFolderPathAsync below.
            if (p.BrowseEnabled == false)
            {
                FolderPath = null;
                InitialFolderPath = null;
                TresorCreationEnabled = true;
            }

            // The name field stays disabled while suggestions and validation run. In the Valid and
            // disabled branches of UpdateBasedOnFolderAsync, the name is replaced only when this
            // flag is true.
            IsTresorNameEnabled = false;

            // The core turns the tresor name into a usable single path element. Only the Path of
            // its result is kept.
            var sanitizedNewTresorName = (await CoreBase.SuggestValidWindowsFSPathElementAsync(p.TresorName).ConfigureAwait(false)).Result.Path;

            // The parent path goes through the relative-path suggestion only when it is non-empty;
            // null or empty passes through unchanged.
            var parentPath = !p.ParentPath.IsNullOrEmpty() ?
                             await MyPath.GetValidWindowsFSRelPathSuggestionAsync(p.ParentPath).ConfigureAwait(false) :
                             p.ParentPath;

            // An explicit SuggestedMountPath wins. Otherwise the default location, the parent path
            // and the sanitized name are joined. SetFolderPathAsync also validates the result.
            await SetFolderPathAsync(p.SuggestedMountPath ?? (MyPath.Combine(true, p.DefaultTresorFolderLocation, parentPath, sanitizedNewTresorName)));

            // This is restored only after the first validation, so that pass cannot replace
            // TresorName. The display refresh then runs on the final FolderPath.
            IsTresorNameEnabled = p.TresorNameEnabled;
            await UpdateFolderPathAsync();
        }

        /// <summary>
        /// Sends the three display setters to the GUI dispatcher at ApplicationIdle priority, so
        /// their change notifications come from the UI thread even when the caller resumed on a
        /// pool thread. Each setter recomputes the light and dark parts from FolderPath itself, so
        /// none depends on another's result.
        /// </summary>
        private async Task UpdateFolderPathAsync()
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await SetTrimmedLightPartOfFolderPathAsync();
                await SetTrimmedDarkPartOfFolderPathAsync();
                await SetFullFolderPathAsync();
            }, DispatcherPriority.ApplicationIdle);
        }

        private void InitCommands()
        {
            ConfigureSelectiveSyncCommand = new DelegateCommand(a => { }); // necessary in order for the Checkbox to be enabled

            // Registers a callback on IsSelectiveSyncChecked that executes
            // ConfigureSelectiveSyncCommand only when the box turns checked; unchecking runs
            // nothing.
            ExtensionMethods.OnDangerousPropertyChanged(this, x => x.IsSelectiveSyncChecked, () =>
            {
                if (IsSelectiveSyncChecked)
                    ConfigureSelectiveSyncCommand.Execute(null);
            });

            // Logs the click, then opens the folder picker. A null or empty result means the
            // picker was dismissed, and nothing changes. Otherwise FirstTimeBrowse is cleared
            // before FolderPath is set, so the validation that follows may copy the folder name
            // into TresorName.
            BrowseCommand = new AsyncDelegateCommand(async a =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_BrowseFolderClicked);

                string newPath;

                try
                {
                    string folder;
                    try
                    {
                        // Opens at the current FolderPath when it exists, otherwise at
                        // InitialFolderPath. Any exception from the existence check also falls
                        // back to InitialFolderPath.
                        if (!System.IO.Directory.Exists(FolderPath))
                            folder = InitialFolderPath;
                        else
                            folder = FolderPath;
                    }
                    catch (Exception)
                    {
                        folder = InitialFolderPath;
                    }
                    newPath = CommonUtils.ChooseFolderPath(folder, true);
                }
                catch (Exception)
                {
                    // If the picker itself throws, it is opened once more at the default tresor
                    // path with false as the second argument. An exception there is not caught.
                    newPath = CommonUtils.ChooseFolderPath(ContextEnvironment.DefaultTresorPath, false);
                }

                if (string.IsNullOrEmpty(newPath))
                    return;

                FirstTimeBrowse = false;

                FolderPath = newPath;

                // The display is refreshed before validation, so the new path shows even while its
                // checks are still running.
                await UpdateFolderPathAsync();
                await UpdateBasedOnFolderAsync(newPath);
            });

            // With browsing on, the fixed-up FolderPath is used unless CommonUtils reports it
            // inside the temp directory. In that case an error is shown and the default tresor
            // path plus TresorName is used, with a suffix added while the folder exists: if X\Docs
            // and X\Docs(0) exist, the loop tries (0), then (1), and keeps X\Docs(1). With
            // browsing off, FolderPath is taken as is.
            CreateTresorCommand = new AsyncDelegateCommand(async a =>
            {
                if (IsBrowseEnabled)
                {
                    var chosenPath = MyPath.BackFixPath(FolderPath);
                    if (CommonUtils.CheckIfInTempDirectory(chosenPath))
                    {
                        await MessageBoxShows.ShowUnknownErrorDialogAsync(
                            Resources.NewTresor_IllegalPathError,
                            Resources.MessageBox_OK,
                            MessageBoxIconTypes.Error);

                        chosenPath = CommonUtils.FixPath(ContextEnvironment.OriginalDefaultTresorPath) +
                               TresorName;
                        var candidatePath = chosenPath;
                        var suffixNumber = 0;
                        while (System.IO.Directory.Exists(candidatePath))
                        {
                            candidatePath = chosenPath + "(" + suffixNumber + ")";
                            suffixNumber++;
                        }
                        chosenPath = candidatePath;
                    }
                    TheFinalFolderPath = chosenPath;
                }
                else
                {
                    TheFinalFolderPath = FolderPath;
                }
                _dialogService.CloseLastDialog(true);
            });

            // Closes with false and leaves TheFinalFolderPath untouched.
            CancelCommand = new DelegateCommand(x =>
            {
                _dialogService.CloseLastDialog(false);
            });
        }

        /// <summary>
        /// Validation runs in layers. First the mount-path check from CommonUtils gives validity
        /// plus a hint. Next come local checks on the path, which may change the flag, the hint and
        /// hintSet. Last, the core checks the path against existing tresors. Exceptions from the
        /// local checks are logged, and those from the core call are swallowed, leaving the state
        /// as it was.
        /// </summary>
        private async Task UpdateBasedOnFolderAsync(string tresorNewPath)
        {
            if (!IsBrowseEnabled && !IsPathLocked)
            {
                TresorCreationEnabled = true;
                return;
            }

            // Item1 is the validity and Item2 is the hint. The hint is shown even when the path is
            // valid.
            var validityAndHint = await CommonUtils.IsMountPathValidAsync(tresorNewPath, false, ConnectingTresorId);
            TresorCreationEnabled = validityAndHint.Item1;
            var hintText = validityAndHint.Item2;

            HintText = hintText;

            // This reads the combined getter, so an empty TresorName or FolderPath also stops
            // here, and in that case the name is not updated from the folder either.
            if (!TresorCreationEnabled) return;

            var futureTresorName = MyPath.GetFileName(MyPath.BackFixPath(tresorNewPath), true);

            // Records that a warning hint, such as a network path or a non-empty folder, was set
            // and must survive the Valid result, which otherwise clears HintText.
            var hintSet = false;
            try
            {
                // New folders get structural checks. An existing folder, or one still equal to
                // InitialFolderPath, is instead checked for emptiness and for the drive.
                if (!System.IO.Directory.Exists(tresorNewPath) &&
                    InitialFolderPath != FolderPath)
                {
                    try
                    {
                        // A relative path such as "Docs\New" is rejected outright and logged.
                        if (!System.IO.Path.IsPathRooted(tresorNewPath))
                        {
                            HintText = Resources.NewTresor_PathIsInvalid;
                            await App.Current.Logger.LogErrorAsync("Path is invalid!!! it is a relPath!");
                            TresorCreationEnabled = false;
                        }
                        else
                        {
                            var pathRoot = System.IO.Path.GetPathRoot(tresorNewPath);

                            if (string.IsNullOrEmpty(pathRoot))
                            {
                                HintText = Resources.NewTresor_PathIsNetworkPath;
                                hintSet = true;
                            }
                            else
                            {
                                if (ZenlavoModel.WebDavUiHandler.IsAvailableOnDrivePath(tresorNewPath))
                                {
                                    TresorCreationEnabled = false;
                                    HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                                }
                                else if (CommonUtils.IsNetworkPath(tresorNewPath))
                                {
                                    HintText = Resources.NewTresor_PathIsNetworkPath;
                                    hintSet = true;
                                }
                                else if (pathRoot == "\\" || pathRoot == "/")
                                {
                                    HintText = Resources.NewTresor_PathIsInvalid;
                                    await App.Current.Logger.LogErrorAsync("Path is invalid!!! Root is perjel!");
                                    TresorCreationEnabled = false;
                                }
                                else
                                {
                                    // check if root/drive does exist
                                    var rootDoesExist = false;
                                    // GetLogicalDrives returns roots in the same "C:\" form as
                                    // GetPathRoot, compared ignoring case. For "Q:\New" with no Q
                                    // drive, no root matches and creation is disabled.
                                    var logicalDrives = System.IO.Directory.GetLogicalDrives();
                                    foreach (var drive in logicalDrives)
                                        if (drive.ToLower().Equals(pathRoot.ToLower()))
                                        {
                                            rootDoesExist = true;
                                            break;
                                        }

                                    if (!rootDoesExist)
                                    {
                                        HintText = Resources.NewTresor_PathDriveDoesNotExist;
                                        TresorCreationEnabled = false;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        HintText = Resources.NewTresor_PathIsInvalid;
                        await App.Current.Logger.LogErrorAsync("Path is invalid!!! Exception!");
                        TresorCreationEnabled = false;
                    }
                }
                else
                {
                    // A folder with content is still allowed; the warning only tells the user that
                    // the existing files will be part of the tresor.
                    if (!CommonUtils.IsZenlavoEmptyFolder(tresorNewPath))
                    {
                        HintText = Resources.NewTresor_PathNotEmptyWarning;
                        TresorCreationEnabled = true;
                        hintSet = true;
                    }
                    else
                    {
                        if (ZenlavoModel.WebDavUiHandler.IsAvailableOnDrivePath(tresorNewPath))
                        {
                            TresorCreationEnabled = false;
                            HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                        }
                        else
                        {
                            TresorCreationEnabled = true;
                            try
                            {
                                if (System.IO.Path.IsPathRooted(tresorNewPath) && CommonUtils.IsNetworkPath(tresorNewPath))
                                {
                                    HintText = Resources.NewTresor_PathIsNetworkPath;
                                    hintSet = true;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                await App.Current.Logger.LogErrorAsync("Cannot determine errors for path.", exception);
            }

            // This again reads the combined getter.
            if (TresorCreationEnabled)
            {
                try
                {
                    // Only a positive id reaches the core check. For other ids a passing path
                    // keeps its current hint and TresorName is not changed.
                    if (ConnectingTresorId.Value > 0)
                        switch
                                ((await App.Current.Global.TheCore.ValidateSyncPathAsync(ConnectingTresorId,
                                     tresorNewPath)).Result.Result)
                        {
                            case ValidateSyncPathResultInner.Types.SyncPathResult.Valid:
                                // On Valid, an editable name follows the chosen folder's last
                                // element, but only after the user has browsed. For example,
                                // choosing D:\Work\Reports sets the name to what
                                // MyPath.GetFileName returns for it.
                                if (IsTresorNameEnabled && !FirstTimeBrowse)
                                    TresorName = futureTresorName;
                                TresorCreationEnabled = true;
                                if (!hintSet)
                                    HintText = "";
                                break;
                            case ValidateSyncPathResultInner.Types.SyncPathResult.AlreadyTresor:
                                HintText = Resources.NewTresor_AlreadyTresor;
                                TresorCreationEnabled = false;
                                break;
                            case ValidateSyncPathResultInner.Types.SyncPathResult.ChildOfTresor:
                                HintText = Resources.NewTresor_ChildOfTresor;
                                TresorCreationEnabled = false;
                                break;
                            case ValidateSyncPathResultInner.Types.SyncPathResult.ParentOfTresor:
                                HintText = Resources.NewTresor_ParentOfTresor;
                                TresorCreationEnabled = false;
                                break;
                            // Any result the switch does not list is treated like a drive-folder
                            // conflict and blocks creation.
                            default:
                                HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
                                TresorCreationEnabled = false;
                                break;
                        }
                }
                catch
                {
                }
            }
            else
            {
                // When the checks failed, the editable name still follows the folder the user
                // browsed to.
                if (IsTresorNameEnabled && !FirstTimeBrowse)
                    TresorName = futureTresorName;
            }
        }

        /// <summary>
        /// Asks the core for a valid path element made from the given name. When that differs from
        /// the input, a warning dialog is shown and a 200 ms wait follows. TresorName is not
        /// changed here.
        /// </summary>
        public async Task FixTresorNameAsync(string newTresorName)
        {
            var newName =
                (await CoreBase.SuggestValidWindowsFSPathElementAsync(newTresorName)).Result.Path;
            if (newName != newTresorName)
            {
                await MessageBoxShows.ShowUnknownErrorDialogAsync(
                    Resources.MountTresor_InvalidCharactersWarningTitle, Resources.MessageBox_OK,
                    MessageBoxIconTypes.Warning, 0, false,
                    Resources.MountTresor_InvalidCharactersWarningDesc);

                await Task.Delay(200);
            }
        }

        /// <summary>
        /// Revalidates the current FolderPath without refreshing the display parts.
        /// </summary>
        public async Task CheckFolderNowAsync()
        {
            await UpdateBasedOnFolderAsync(FolderPath);
        }

        /// <summary>
        /// Only the first selective path is used. Null or empty comes back unchanged; anything else
        /// becomes a valid relative path suggestion.
        /// </summary>
        private async Task<string> GetSelectiveSyncFsRelPathPieceAsync()
        {
            var selRelPath = SelectiveSyncRelPaths?.FirstOrDefault();
            return string.IsNullOrEmpty(selRelPath) ? selRelPath :
                (await MyPath.GetValidWindowsFSRelPathSuggestionAsync(selRelPath).ConfigureAwait(false));
        }

        /// <summary>
        /// Without a selective path the light part is empty, so the dark part carries the whole
        /// folder. Otherwise it is the containing directory of FolderPath, with forward slashes
        /// made into backslashes.
        /// </summary>
        private async Task<string> GetLightPartOfFolderPathAsync() =>
            ((string.IsNullOrEmpty(await GetSelectiveSyncFsRelPathPieceAsync())) ?
                "" :
                MyPath.GetContainingDirectoryName(FolderPath, true)).Replace('/', '\\');

        /// <summary>
        /// With no selective path this is all of FolderPath. With one, it is the folder's file name
        /// joined with the relative path. With several, it is the folder's file name joined with
        /// the containing directory of the first relative path. For FolderPath D:\Sync\Docs and one
        /// path a/b, it joins GetFileName of D:\Sync\Docs with a\b.
        /// </summary>
        private async Task<string> GetDarkPartOfFolderPathAsync()
        {
            var fsRelPath = await GetSelectiveSyncFsRelPathPieceAsync();
            return ((string.IsNullOrEmpty(fsRelPath)) ?
                    FolderPath :
                    SelectiveSyncRelPaths?.Count > 1 ?
                        MyPath.Combine(true, MyPath.GetFileName(FolderPath, true), MyPath.GetContainingDirectoryName(fsRelPath, false).Replace('/', '\\')) :
                        MyPath.Combine(true, MyPath.GetFileName(FolderPath, true), fsRelPath.Replace('/', '\\'))
                   ).Replace('/', '\\');
        }

        //Actions for Path changing.

        private async Task SetFolderPathAsync(string value)
        {
            // value must be non-null, since Replace is called on it. Validation runs next, but the
            // display strings are not refreshed here.
            FolderPath = value.Replace('/', '\\');
            if (!string.IsNullOrEmpty(FolderPath))
            {
                if (firstSet)
                {
                    firstSet = false;
                    InitialFolderPath = FolderPath;
                }
            }
            await UpdateBasedOnFolderAsync(FolderPath);
        }

        /// <summary>
        /// If the dark part alone is wider than MaxStrWidth, the light part is hidden. Otherwise a
        /// backslash is appended and the part is kept whole when both fit. If not, characters are
        /// dropped from its left until "..." plus both parts fits or one character is left. For
        /// example, with measurements of 200 for dark and 250 for light, light is cut until
        /// ellipsis plus light is at most 190.
        /// </summary>
        private async Task SetTrimmedLightPartOfFolderPathAsync()
        {
            var darkPart = await GetDarkPartOfFolderPathAsync();

            if (CommonUtils.MeasureString(darkPart, 14) > MaxStrWidth)
            {
                TrimmedLightPartOfFolderPath = string.Empty;
                return;
            }

            //lightPart
            var lightPart = await GetLightPartOfFolderPathAsync();

            if (!string.IsNullOrEmpty(lightPart))
                lightPart += "\\";

            if (CommonUtils.MeasureString(lightPart, 14) +
                CommonUtils.MeasureString(darkPart, 14) < MaxStrWidth)
            {
                TrimmedLightPartOfFolderPath = lightPart;
                return;
            }

            while (CommonUtils.MeasureString("...", 14) +
                   CommonUtils.MeasureString(lightPart, 14) +
                   CommonUtils.MeasureString(darkPart, 14) > MaxStrWidth &&
                   lightPart.Length > 1)
                lightPart = lightPart.Substring(1);

            TrimmedLightPartOfFolderPath = "..." + lightPart;
        }

        /// <summary>
        /// Uses the untrimmed parts, so this holds the whole path even when the shown parts are
        /// cut.
        /// </summary>
        private async Task SetFullFolderPathAsync()
        {
            var lightPart = await GetLightPartOfFolderPathAsync();
            var darkPart = await GetDarkPartOfFolderPathAsync();

            FullFolderPath = MyPath.Combine(true, lightPart, darkPart).Replace('/', '\\');
        }

        /// <summary>
        /// Kept whole when it measures under MaxStrWidth. Otherwise leading characters are removed
        /// one by one until "..." plus the rest fits, which keeps the end of the path, where the
        /// folder name is, visible.
        /// </summary>
        private async Task SetTrimmedDarkPartOfFolderPathAsync()
        {
            var darkPart = await GetDarkPartOfFolderPathAsync();

            if (CommonUtils.MeasureString(darkPart, 14) < MaxStrWidth)
            {
                TrimmedDarkPartOfFolderPath = darkPart;
                return;
            }

            while (CommonUtils.MeasureString("...", 14) + CommonUtils.MeasureString(darkPart, 14) > MaxStrWidth)
                darkPart = darkPart.Substring(1);

            TrimmedDarkPartOfFolderPath = "..." + darkPart;
        }
    }
}
