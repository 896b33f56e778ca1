/*
 * Backs a dialog that binds a local folder to a tresor: it holds the folder path, tresor name,
 * dialog texts and mode flags, and raises change notifications so bound views refresh. The folder
 * path is shown split into a light parent part and a dark part; both are trimmed to a measured
 * width. Every change to FolderPath starts UpdateBasedOnFolder without awaiting it. That method
 * sets TresorCreationEnabled and HintText, first from local file-system checks and then from the
 * core's sync-path validation. CreateTresorCommand only decides TheFinalFolderPath, which the
 * caller reads once the command has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncCore.ManagedWrapper;
using ZenlavoFS.Api;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using static Garrimex.Asyncapi.Messages.ValidateSyncPathResultInner.Types;
using ContextEnvironment = WinGuiV5.Utilities.ContextEnvironment;

namespace WinGuiV5.ViewModel {
	public class ConnectTresorViewModel : ViewModelBase {
		/// <summary>
		/// Width limit for the trimmed path getters. It is compared against
		/// CommonUtils.MeasureString results taken at size 14.
		/// </summary>
		private const int maxStrWidth = 390;
		private string folderPath;
		private string suggestedMountPath;
		private string initialFolderPath;
		private ICommand browseClickCommand;
		private ICommand shareWithCommand;
		private ICommand insertInviteCommand;
		private ICommand createTresorCommand;
		private ICommand learnMoreAboutEdrCommand;
		private string tresorName;
		private bool pPathLocked;
		private bool pTresorNameEnabled;
		private string pHeaderText;
		private string pHintText;
		private bool pFirstTimeBrowse;
		private bool pAutoCompletePathEnabled = true;
		private string pOkMainText;
		private string pCancelText;
		private bool pShareMode;
		private bool pIsInvitationEnabled;
		private string pNewUserEmail;
		private ICommand removeInvitationFromList;
		private bool pTresorCreationEnabled;
		private bool pCancelPressed;
		private bool pIsFromAcceptedInvitation;
		private bool pIsSelectiveSyncAvailable;
		private bool pIsSelectiveSyncChecked;
		private ICommand configureSelectiveSyncCommand;
		private IDictionary<string, KeyValuePair<bool, bool>> pSelectiveSyncConfig;
		private Action pCloseTheWindow;
		private TresorId pConnectingTresorId;
		private string tresorBasePathInitially;

		/// <summary>
		/// With no selective-sync relative path the light part is empty, so the dark part carries
		/// the whole FolderPath.
		/// </summary>
		public string FullFolderPath => MyPath.Combine(true, LightPartOfFolderPath, DarkPartOfFolderPath).Replace('/', '\\');

		/// <summary>
		/// Holds the parent directory of FolderPath, but only while a selective-sync relative path
		/// is set. For example, FolderPath "C:\Users\a\Tresor" with rel path "docs/x" gives a light
		/// part of "C:\Users\a" and a dark part of "Tresor\docs\x".
		/// </summary>
		public string LightPartOfFolderPath => (string.IsNullOrEmpty(SelectiveSyncRelPath) ? "" : MyPath.GetDirectoryName(FolderPath))
			.Replace('/', '\\');

		public string TrimmedLightPartOfFolderPath {
			get {
				// If the dark part alone is wider than the limit, the light part is dropped
				// entirely and TrimmedDarkPartOfFolderPath does the shortening.
				if (CommonUtils.MeasureString(DarkPartOfFolderPath, 14) > maxStrWidth) {
					//Impossible DD trim is so long,that is doesn't fit. try - "" version!
					return "";
				}
				string newPath = LightPartOfFolderPath;
				// Adds a separator only to a non-empty parent, so an empty light part stays empty.
				if (!string.IsNullOrEmpty(newPath)) {
					newPath += "\\";
				}
				// The whole parent fits next to the dark part, so it is returned untrimmed with
				// its trailing separator.
				if (CommonUtils.MeasureString(newPath, 14) + CommonUtils.MeasureString(DarkPartOfFolderPath, 14) < maxStrWidth) {
					return newPath;
				}
				// Drops leading characters one at a time until "..." plus the rest plus the dark
				// part fits. The Length > 1 guard keeps at least one character, so the loop ends
				// even when nothing fits.
				for (; CommonUtils.MeasureString("...", 14) +
				       CommonUtils.MeasureString(newPath, 14) +
				       CommonUtils.MeasureString(DarkPartOfFolderPath, 14) > maxStrWidth && newPath.Length > 1;
				     newPath = newPath.Substring(1)) {
				}
				return "..." + newPath;
			}
		}

		public string DarkPartOfFolderPath =>
			(string.IsNullOrEmpty(SelectiveSyncRelPath) ? FolderPath : MyPath.Combine(true, MyPath.GetFileName(FolderPath), SelectiveSyncRelPath.Replace('/', '\\')))
			.Replace('/', '\\');

		/// <summary>
		/// Unlike the light part, this is trimmed against the limit on its own, without adding the
		/// light part's width.
		/// </summary>
		public string TrimmedDarkPartOfFolderPath {
			get {
				string newPath = DarkPartOfFolderPath;
				if (CommonUtils.MeasureString(newPath, 14) < maxStrWidth) {
					return newPath;
				}
				// Removes characters from the front until "..." plus the remainder measures no
				// more than maxStrWidth; the kept tail is the end of the path.
				for (; CommonUtils.MeasureString("...", 14) + CommonUtils.MeasureString(newPath, 14) > maxStrWidth;
				     newPath = newPath.Substring(1)) {
				}
				return "..." + newPath;
			}
		}
		public string FolderPath
		{
			get => folderPath;
			set
			{
				// The incoming value is compared with the stored, backslash-normalized path. An
				// equal value returns here, with no notifications and no revalidation.
				if (string.Equals(folderPath,value, StringComparison.Ordinal))
					return;
				folderPath = value.Replace('/', '\\');

				// Every split, trimmed and full path getter derives from folderPath, as does
				// TresorCreationEnabled, so each one is re-announced.
				NotifyPropertyChanged(nameof(LightPartOfFolderPath));
				NotifyPropertyChanged(nameof(FullFolderPath));
				NotifyPropertyChanged(nameof(TrimmedLightPartOfFolderPath));
				NotifyPropertyChanged(nameof(DarkPartOfFolderPath));
				NotifyPropertyChanged(nameof(TrimmedDarkPartOfFolderPath));
				NotifyPropertyChanged(nameof(TresorCreationEnabled));
				NotifyPropertyChanged(nameof(FolderPath));
				// Only the first non-empty value becomes InitialFolderPath. The browse command
				// falls back to it, and UpdateBasedOnFolder compares against it to skip
				// missing-folder checks on the untouched path.
				if (!string.IsNullOrEmpty(folderPath) && firstSet) {
					firstSet = false;
					InitialFolderPath = folderPath;
				}

				// The returned task is not awaited, so HintText and TresorCreationEnabled may
				// change after the setter has returned.
				UpdateBasedOnFolder(folderPath);
			}
		}
		public string SuggestedMountPath
		{
			get => suggestedMountPath;
			set
			{
				if (string.Equals(suggestedMountPath,value, StringComparison.Ordinal))
					return;
				suggestedMountPath = value;
				NotifyPropertyChanged(nameof(SuggestedMountPath));
			}
		}
		public string SelectiveSyncRelPath
		{
			get => selectiveSyncRelPath;
			set
			{
				if (string.Equals(selectiveSyncRelPath,value, StringComparison.Ordinal))
					return;
				selectiveSyncRelPath = value;
				// A new relative path moves text between the light and dark parts, so all path
				// getters are re-announced; this setter does not revalidate the folder.
				NotifyPropertyChanged(nameof(LightPartOfFolderPath));
				NotifyPropertyChanged(nameof(FullFolderPath));
				NotifyPropertyChanged(nameof(TrimmedLightPartOfFolderPath));
				NotifyPropertyChanged(nameof(DarkPartOfFolderPath));
				NotifyPropertyChanged(nameof(TrimmedDarkPartOfFolderPath));
				NotifyPropertyChanged(nameof(SelectiveSyncRelPath));
			}
		}
		/// <summary>
		/// Starts empty, so the light part is empty until a relative path is set.
		/// </summary>
		private string selectiveSyncRelPath="";
		/// <summary>
		/// One-shot flag that lets the FolderPath setter record InitialFolderPath a single time.
		/// </summary>
		private bool firstSet = true;
		public string InitialFolderPath
		{
			get => initialFolderPath;
			set
			{
				if (string.Equals(initialFolderPath,value, StringComparison.Ordinal))
					return;
				initialFolderPath = value;
				NotifyPropertyChanged(nameof(InitialFolderPath));
			}
		}
		public ICommand BrowseCommand
		{
			get => browseClickCommand;
			set
			{
				if (Equals(browseClickCommand,value))
					return;
				browseClickCommand = value;
				NotifyPropertyChanged(nameof(BrowseCommand));
			}
		}

		public ICommand ShareWithCommand
		{
			get => shareWithCommand;
			set
			{
				if (Equals(shareWithCommand,value))
					return;
				shareWithCommand = value;
				NotifyPropertyChanged(nameof(ShareWithCommand));
			}
		}

		public ICommand InsertInviteCommand
		{
			get => insertInviteCommand;
			set
			{
				if (Equals(insertInviteCommand,value))
					return;
				insertInviteCommand = value;
				NotifyPropertyChanged(nameof(InsertInviteCommand));
			}
		}

		public ICommand CreateTresorCommand
		{
			get => createTresorCommand;
			set
			{
				if (Equals(createTresorCommand,value))
					return;
				createTresorCommand = value;
				NotifyPropertyChanged(nameof(CreateTresorCommand));
			}
		}

		public ICommand LearnMoreAboutEdrCommand
		{
			get => learnMoreAboutEdrCommand;
			set
			{
				if (Equals(learnMoreAboutEdrCommand,value))
					return;
				learnMoreAboutEdrCommand = value;
				NotifyPropertyChanged(nameof(LearnMoreAboutEdrCommand));
			}
		}

		public string TresorName
		{
			get => tresorName;
			set
			{
				if (string.Equals(tresorName,value, StringComparison.Ordinal))
					return;
				tresorName = value;
				// The TresorCreationEnabled getter checks the name's length, so a name change must
				// re-announce it.
				NotifyPropertyChanged(nameof(TresorCreationEnabled));
				NotifyPropertyChanged(nameof(TresorName));
			}
		}

		private bool pBrowseEnabled;
		public bool IsBrowseEnabled
		{
			get => pBrowseEnabled;
			set
			{
				if (pBrowseEnabled == value)
					return;
				pBrowseEnabled = value;
				// Browse and lock state together decide the two style flags, so both are
				// re-announced.
				NotifyPropertyChanged(nameof(IsLockedBrowseStyle));
				NotifyPropertyChanged(nameof(IsBrowseModeStyle));
				NotifyPropertyChanged(nameof(IsBrowseEnabled));
			}
		}

		/// <summary>
		/// The result of CreateTresorCommand. The constructor sets it to null, and it stays null
		/// until that command runs.
		/// </summary>
		public string TheFinalFolderPath
		{
			get => theFinalFolderPath;
			private set
			{
				if (string.Equals(theFinalFolderPath,value, StringComparison.Ordinal))
					return;
				theFinalFolderPath = value;
				NotifyPropertyChanged(nameof(TheFinalFolderPath));
			}
		}
		private string theFinalFolderPath;

		public bool isPathLocked
		{
			get => pPathLocked;
			set
			{
				if (pPathLocked == value)
					return;
				pPathLocked = value;
				NotifyPropertyChanged(nameof(IsLockedBrowseStyle));
				NotifyPropertyChanged(nameof(IsBrowseModeStyle));
				NotifyPropertyChanged(nameof(isPathLocked));
			}
		}

		/// <summary>
		/// The two style flags cannot both be true; when browse and lock are both on or both off,
		/// both flags read false.
		/// </summary>
		public bool IsLockedBrowseStyle => !IsBrowseEnabled && isPathLocked;

		public bool IsBrowseModeStyle => IsBrowseEnabled && !isPathLocked;

		public bool IsTresorNameEnabled
		{
			get => pTresorNameEnabled;
			set
			{
				if (pTresorNameEnabled == value)
					return;
				pTresorNameEnabled = value;
				NotifyPropertyChanged(nameof(IsTresorNameEnabled));
			}
		}

		public string HeaderText
		{
			get => pHeaderText;
			set
			{
				if (String.Equals(pHeaderText,value, StringComparison.Ordinal))
					return;
				pHeaderText = value;
				NotifyPropertyChanged(nameof(HeaderText));
			}
		}

		public string HintText
		{
			get => pHintText;
			set
			{
				if (String.Equals(pHintText,value, StringComparison.Ordinal))
					return;
				pHintText = value;
				NotifyPropertyChanged(nameof(HintText));
			}
		}


		public bool FirstTimeBrowse
		{
			get => pFirstTimeBrowse;
			set
			{
				if (pFirstTimeBrowse == value)
					return;
				pFirstTimeBrowse = value;
				NotifyPropertyChanged(nameof(FirstTimeBrowse));
			}
		}

		public bool AutoCompletePathEnabled
		{
			get => pAutoCompletePathEnabled;
			private set
			{
				if (pAutoCompletePathEnabled == value)
					return;
				pAutoCompletePathEnabled = value;
				NotifyPropertyChanged(nameof(AutoCompletePathEnabled));
			}
		}

		public string OkMainText
		{
			get => pOkMainText;
			set
			{
				if (String.Equals(pOkMainText,value, StringComparison.Ordinal))
					return;
				pOkMainText = value;
				NotifyPropertyChanged(nameof(OkMainText));
			}
		}

		public string CancelText
		{
			get => pCancelText;
			set
			{
				if (String.Equals(pCancelText,value, StringComparison.Ordinal))
					return;
				pCancelText = value;
				NotifyPropertyChanged(nameof(CancelText));
			}
		}

		public bool ShareMode
		{
			get => pShareMode;
			set
			{
				if (pShareMode == value)
					return;
				pShareMode = value;
				NotifyPropertyChanged(nameof(ShareMode));
			}
		}

		public bool IsInvitationEnabled
		{
			get => pIsInvitationEnabled;
			set
			{
				if (pIsInvitationEnabled == value)
					return;
				pIsInvitationEnabled = value;
				NotifyPropertyChanged(nameof(IsInvitationEnabled));
			}
		}

		public string NewUserEmail
		{
			get => pNewUserEmail;
			set
			{
				if (String.Equals(pNewUserEmail,value, StringComparison.Ordinal))
					return;
				pNewUserEmail = value;
				NotifyPropertyChanged(nameof(NewUserEmail));
			}
		}

		public ICommand RemoveInvitationFromList
		{
			get => removeInvitationFromList;
			set
			{
				if (Equals(removeInvitationFromList,value))
					return;
				removeInvitationFromList = value;
				NotifyPropertyChanged(nameof(RemoveInvitationFromList));
			}
		}

		/// <summary>
		/// The four role flags are constant false.
		/// </summary>
		public bool IsOwnerEnabled => false;

		public bool IsManagerEnabled => false;

		public bool IsEditorEnabled => false;

		public bool IsReaderEnabled => false;

		public bool TresorCreationEnabled
		{
			// Reads true only when the stored flag is set and both TresorName and FolderPath are
			// non-empty. The setter stores just the flag.
			get => pTresorCreationEnabled && TresorName.Length > 0 && FolderPath.Length > 0;
			set
			{
				if (pTresorCreationEnabled == value)
					return;
				pTresorCreationEnabled = value;
				NotifyPropertyChanged(nameof(TresorCreationEnabled));
			}
		}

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

		public bool IsFromAcceptedInvitation
		{
			get => pIsFromAcceptedInvitation;
			set
			{
				if (pIsFromAcceptedInvitation == value)
					return;
				pIsFromAcceptedInvitation = value;
				NotifyPropertyChanged(nameof(IsFromAcceptedInvitation));
				// Any change of this flag, to true or false, switches the cancel button text to
				// the sync-later text.
				CancelText = Resources.NewTresor_SyncLater;
			}
		}

		public bool IsSelectiveSyncAvailable
		{
			get => pIsSelectiveSyncAvailable;
			set
			{
				if (pIsSelectiveSyncAvailable == value)
					return;
				pIsSelectiveSyncAvailable = value;
				NotifyPropertyChanged(nameof(IsSelectiveSyncAvailable));
			}
		}

		public bool IsSelectiveSyncChecked
		{
			get => pIsSelectiveSyncChecked;
			set
			{
				if (pIsSelectiveSyncChecked == value)
					return;
				pIsSelectiveSyncChecked = value;
				NotifyPropertyChanged(nameof(IsSelectiveSyncChecked));
			}
		}

		public ICommand ConfigureSelectiveSyncCommand
		{
			get => configureSelectiveSyncCommand;
			set
			{
				if (Equals(configureSelectiveSyncCommand,value))
					return;
				configureSelectiveSyncCommand = value;
				NotifyPropertyChanged(nameof(ConfigureSelectiveSyncCommand));
			}
		}

		public IDictionary<string, KeyValuePair<bool, bool>> SelectiveSyncConfig
		{
			get => pSelectiveSyncConfig;
			set
			{
				if (Equals(pSelectiveSyncConfig,value))
					return;
				pSelectiveSyncConfig = value;
				NotifyPropertyChanged(nameof(SelectiveSyncConfig));
			}
		}

		public Action CloseTheWindow
		{
			get => pCloseTheWindow;
			set
			{
				if (Equals(pCloseTheWindow,value))
					return;
				pCloseTheWindow = value;
				NotifyPropertyChanged(nameof(CloseTheWindow));
			}
		}

		public TresorId ConnectingTresorId
		{
			get => pConnectingTresorId;
			set
			{
				if (EqualityComparer<TresorId>.Default.Equals(pConnectingTresorId,value))
					return;
				pConnectingTresorId = value;
				NotifyPropertyChanged(nameof(ConnectingTresorId));
			}
		}


		/// <summary>
		/// Sets up share and invitation mode, but creates no commands and no selective-sync config.
		/// </summary>
		[Obsolete("Use the parametered constructor instead!")]
		public ConnectTresorViewModel() {
			// Read and Write mode!
			IsTresorNameEnabled = true;
			IsBrowseEnabled = true;

			ShareMode = true;
			isPathLocked = false;
			IsInvitationEnabled = true;
		}

		internal ConnectTresorViewModel(
			TresorId connectingTresorId,
			bool isFree,
			string defaultTresorFolderLocation,
			string tresorName,
			bool tresorNameEnabled = true,
			bool browseEnabled = false,
			bool pathLocked = false,
			string suggestedMountPath = null,
			string selectiveSyncRelPath = "") {
			// Kept for FixTresorName, which rebuilds FolderPath from this base and a sanitized
			// name.
			tresorBasePathInitially = defaultTresorFolderLocation;
			ConnectingTresorId = connectingTresorId;
			// Browse only mode:
			IsSelectiveSyncAvailable = false;
			IsSelectiveSyncChecked = false;
			// Holds a single entry under the empty key with both flags true.
			SelectiveSyncConfig = new Dictionary<string, KeyValuePair<bool, bool>> {
				[""] = new KeyValuePair<bool, bool>(true, true)
			};
			// Set before FolderPath so the first split-path values already include the relative
			// path.
			SelectiveSyncRelPath = selectiveSyncRelPath;
			TheFinalFolderPath = null;
			isPathLocked = pathLocked;
			IsInvitationEnabled = false;
			ShareMode = false;
			TresorCreationEnabled = browseEnabled;
			IsBrowseEnabled = browseEnabled;
			FirstTimeBrowse = true;
			HeaderText = Resources.NewTresor_CreateDefault;
			OkMainText = Resources.NewTresor_CreateDefault;
			HintText = "";
			TresorName = tresorName;
			CancelText = Resources.MessageBox_Cancel;
			// Without browsing, the backing field is cleared directly, so there is no notification
			// or validation. Creation is forced on, and firstSet stays true, so the FolderPath
			// assignment below still records InitialFolderPath.
			if (!browseEnabled) {
				folderPath = null;
				InitialFolderPath = null;
				TresorCreationEnabled = true;
			}
			// The name is disabled while the first FolderPath is assigned. The rename branches in
			// UpdateBasedOnFolder also need FirstTimeBrowse false, and it is still true here.
			IsTresorNameEnabled = false;
			// A suggested mount path takes precedence; otherwise the default location is combined
			// with the tresor name. Assigning through the property announces the change, records
			// InitialFolderPath and starts validation.
			FolderPath = suggestedMountPath ?? MyPath.Combine(true, defaultTresorFolderLocation, tresorName);
			IsTresorNameEnabled = tresorNameEnabled;
			// This command does nothing when executed.
			ConfigureSelectiveSyncCommand = new DelegateCommand(_ => {
			});
			// Registers a callback for IsSelectiveSyncChecked that executes
			// ConfigureSelectiveSyncCommand while the flag reads true.
			this.OnDangerousPropertyChanged(x => x.IsSelectiveSyncChecked, () => {
				if (IsSelectiveSyncChecked) {
					ConfigureSelectiveSyncCommand.Execute(null);
				}
			});
			ShareWithCommand = new DelegateCommand(_ => {
				ShareMode = true;
			});
			BrowseCommand = new AsyncDelegateCommand(async _ => {
				UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v2_NewTresor_Location_BrowseFolderClicked, false);
				// SingleOrDefault yields null when no window is active, and the folder chooser
				// then gets a null owner.
				var parentWindow = App.Current.Windows.Cast<Window>().SingleOrDefault(x => x.IsActive); // Latest active!
				string selectedPath;
				try {
					string initialBrowsePath;
					// Browsing starts at the current folder if it exists, else at the first
					// recorded path.
					try {
						if (Directory.Exists(FolderPath))
							initialBrowsePath = FolderPath;
						else
							initialBrowsePath = InitialFolderPath;
					} catch (Exception) {
						initialBrowsePath = InitialFolderPath;
					}

					selectedPath = CommonUtils.ChooseFolderPath(initialBrowsePath,parentWindow);
				} catch (Exception) {
					// If choosing from the computed start path throws, the chooser is opened again
					// at the default tresor path.
					selectedPath = CommonUtils.ChooseFolderPath(
						WinGuiV5.Utilities.ContextEnvironment.DefaultTresorPath, parentWindow);
				}
				// A null or empty selection counts as cancelled, and no state changes.
				if (string.IsNullOrEmpty(selectedPath))
					return;
				// Clearing FirstTimeBrowse lets UpdateBasedOnFolder replace TresorName with the
				// chosen folder's name.
				FirstTimeBrowse = false;
				// The setter starts an unawaited validation of the fixed path. The await below
				// runs UpdateBasedOnFolder again on the raw selection, so the command finishes
				// only after that pass.
				FolderPath = CommonUtils.FixPath(selectedPath);
				await UpdateBasedOnFolder(selectedPath);
			}
			);
			CreateTresorCommand = new AsyncDelegateCommand(async _ => {
				if (IsBrowseEnabled) {
					// Only the browse flow checks for temp directories and may pick a different
					// path.
					var ultimatePath = MyPath.BackFixPath(FolderPath);
					var inTempDir = CommonUtils.CheckIfInTempDirectory(ultimatePath);
					// A temp-directory target shows an error, then falls back to the original
					// default tresor path plus TresorName.
					if (inTempDir) {
						await MessageBoxShows.ShowUnknownErrorDialogAsync(Resources.NewTresor_IllegalPathError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
						ultimatePath =
							CommonUtils.FixPath(
								ContextEnvironment.OriginalDefaultTresorPath) + TresorName;
						string overflowPath = ultimatePath;
						// Appends a counter until the name is unused: if "Docs" and "Docs(0)"
						// exist, the result is "Docs(1)".
						for (int flowingDetails = 0; Directory.Exists(overflowPath); ++flowingDetails) {
							overflowPath = ultimatePath + "(" + flowingDetails + ")" ;
						}
						ultimatePath = overflowPath;
					}
					TheFinalFolderPath = ultimatePath;
				}
				else {
					// Without browsing, FolderPath is used as it stands, without BackFixPath.
					TheFinalFolderPath = FolderPath;
				}
			});
			LearnMoreAboutEdrCommand = new DelegateCommand(_ => {
				// Opens a fixed help page.
				CommonUtils.NavigateToWebsite("https://vendor.example/drm?3-new-tresor");
			});
		}

		/// <summary>
		/// Sets TresorCreationEnabled and HintText for a candidate path in three stages: the
		/// mount-path check, then local file-system checks, then the core's sync-path check for a
		/// known tresor id. hintSet marks warnings that must survive a Valid core result. When it
		/// ends with creation enabled, the tresor name may be replaced by the folder name, but only
		/// if the name is editable and the user has browsed.
		/// </summary>
		internal async Task UpdateBasedOnFolder(string tresorNewPath) {
			// With neither browsing nor a locked path there is nothing to validate, so creation is
			// allowed outright.
			if (!IsBrowseEnabled && !isPathLocked) {
				TresorCreationEnabled = true;
				return;
			}
			// Item1 decides whether creation is allowed and Item2 gives the hint. The deeper
			// checks run only when Item1 is true.
			var pathCheck = await CommonUtils.IsMountPathValid(tresorNewPath,false,ConnectingTresorId);
			TresorCreationEnabled = pathCheck.Item1;
			var hintText = pathCheck.Item2;			
			HintText = hintText;
			if (TresorCreationEnabled) {
				// The folder's last segment becomes the proposed name for later renaming.
				var futureTresorName = MyPath.GetFileName(MyPath.BackFixPath(tresorNewPath));
				var hintSet = false;
				// Check if it is already a Tresor, is an empty folder and it is at least valid!
				try {
					// Only check the path itself if not breaking changes!
					if (!Directory.Exists(tresorNewPath) && InitialFolderPath != FolderPath) {
						try {
							//Assume it is valid path - > Exception if not
							if (Path.IsPathRooted(tresorNewPath)) {
								var driveRoot = Path.GetPathRoot(tresorNewPath);
								// A rooted path whose root comes back empty only gets the
								// network-path hint and stays enabled.
								if (string.IsNullOrEmpty(driveRoot)) {
									HintText = Resources.NewTresor_PathIsNetworkPath;
									hintSet = true;
								}
								else {
									// A WebDAV-backed drive path is refused; a network path only
									// gets a warning.
									if (WebDavUiHandler.IsAvailableOnDrivePath(tresorNewPath)) {
										TresorCreationEnabled = false;
										HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
									} else if(CommonUtils.IsNetworkPath(tresorNewPath)) {
										HintText = Resources.NewTresor_PathIsNetworkPath;
										hintSet = true;
									}
									else {
										// A root without a drive letter is refused; for example,
										// "\Tresor" has root "\".
										if (driveRoot == "\\" || driveRoot == "/") {
											HintText = Resources.NewTresor_PathIsInvalid;
											App.Current.Logger.LogError("Path is invalid!!! Root is perjel!");
											TresorCreationEnabled = false;
										}
										else {
											// The root must match a logical drive, ignoring case:
											// "d:\" matches "D:\". An unknown drive disables
											// creation.
											var logicalDrives = Directory.GetLogicalDrives();
											bool found = false;
											foreach (var drive in logicalDrives) {
												if (drive.ToLower().Equals(driveRoot.ToLower())) {
													found = true;
													break;
												}
											}
											if (!found) {
												HintText = Resources.NewTresor_PathDriveDoesNotExist;
												TresorCreationEnabled = false;
											}
										}
									}
								}
							} else {
								// Relative paths are refused.
								HintText = Resources.NewTresor_PathIsInvalid;
								App.Current.Logger.LogError("Path is invalid!!! it is a relPath!");
								TresorCreationEnabled = false;
							}
						} catch (Exception) {
							HintText = Resources.NewTresor_PathIsInvalid;
							App.Current.Logger.LogError("Path is invalid!!! Exception!");
							TresorCreationEnabled = false;
						}
					} else {
						// A folder that is not empty only gets a warning, and creation stays
						// allowed.
						if (!CommonUtils.IsZenlavoEmptyFolder(tresorNewPath)) {
							HintText = Resources.NewTresor_PathNotEmptyWarning;
							TresorCreationEnabled = true;
							hintSet = true;
						} else if (WebDavUiHandler.IsAvailableOnDrivePath(tresorNewPath)) {
							TresorCreationEnabled = false;
							HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
						} else {
							// Good one.	
							TresorCreationEnabled = true;
							try {
								// The network check is guarded, because an unrooted path may throw
								// here; the catch keeps the enabled state.
								if (Path.IsPathRooted(tresorNewPath) && CommonUtils.IsNetworkPath(tresorNewPath)) {
									HintText = Resources.NewTresor_PathIsNetworkPath;
									hintSet = true;
								}
							} catch {
								// Path is not rooted - exception.
							}
						}
					}
				} catch (Exception e) {
					// Path is invalid!
					App.Current.Logger.LogError("Cannot determine errors for path.", e);
				}

				// Additional checks are below - is a part of Sync? etc
				if (TresorCreationEnabled) {
					try {
						// Ids whose Value is 0 or less skip the core check, and the local result
						// stands.
						if (ConnectingTresorId.Value > 0) {
							// Logged in!
							var syncPathCheck = await App.Current.Global.TheCore.ValidateSyncPathAsync(ConnectingTresorId,
								tresorNewPath);
							// Valid returns early. The other listed results refuse creation with a
							// matching hint, and any result not listed leaves the local outcome
							// unchanged.
							switch (syncPathCheck.Result.Result) {
								case SyncPathResult.Valid: {
									if (IsTresorNameEnabled && !FirstTimeBrowse)
										TresorName = futureTresorName;
									TresorCreationEnabled = true;
									// A network or non-empty warning set earlier is kept;
									// otherwise the hint is cleared.
									if (!hintSet)
										HintText = "";
									return;
								}
								case SyncPathResult.ParentOfTresor: {
									HintText = Resources.NewTresor_ParentOfTresor;
									TresorCreationEnabled = false;
									break;
								}
								case SyncPathResult.ProtectedByTresorAlready: {
									HintText = Resources.NewTresor_ChildOfTresor;
									TresorCreationEnabled = false;
									break;
								}
								case SyncPathResult.OtherwiseSyncedTresor: {
									HintText = Resources.NewTresor_AlreadyTresor;
									TresorCreationEnabled = false;
									break;
								}
								case SyncPathResult.ContentProviderSynced:
								case SyncPathResult.FilesystemAccessDenied:
								// These three results share the hint used for drive-backed
								// folders.
								case SyncPathResult.DriveAccessDenied: {
									HintText = Resources.NewTresor_TryingToMountZenlavoDriveFolders;
									TresorCreationEnabled = false;
									break;
								}
							}
						}
					} catch {
						// Ignore...
					}
				} else if (IsTresorNameEnabled && !FirstTimeBrowse) {
					TresorName = futureTresorName;
				}
			}
		}

		/// <summary>
		/// Replaces the folder's last segment with a sanitized name under the constructor's base
		/// path. Changing FolderPath starts validation; TresorName itself is not changed here.
		/// </summary>
		public async Task FixTresorName(string newTresorName)
		{
			var sanitizedNewTresorName = CommonUtils.RemoveIllegalCharsFromFilename(newTresorName);
			// A name that sanitizes to empty falls back to "Tresor".
			if (string.IsNullOrEmpty(sanitizedNewTresorName))
			{
				sanitizedNewTresorName = "Tresor";
			}
			// The warning appears only when sanitizing changed the name.
			if (sanitizedNewTresorName != newTresorName)
			{
				await MessageBoxShows.ShowUnknownErrorDialogAsync(
					Resources.MountTresor_InvalidCharactersWarningTitle,
					Resources.MessageBox_OK, MessageBoxIconTypes.Warning, false,
					Resources.MountTresor_InvalidCharactersWarningDesc
				);
				await Task.Delay(200); // To prevent TWO popups in a sec!
			}
			// The rebuilt path always ends in a backslash followed by the sanitized name.
			FolderPath = MyPath.BackFixPath(tresorBasePathInitially) + "\\" + sanitizedNewTresorName;
		}

		/// <summary>
		/// Starts a fresh validation of the current FolderPath and returns before it has finished.
		/// </summary>
		internal void CheckFolderNow() {
			_ = UpdateBasedOnFolder(FolderPath);
		}
	}
}
