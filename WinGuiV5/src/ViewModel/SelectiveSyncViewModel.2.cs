/*
 * Backs a modal dialog where the user picks how a folder syncs: everything, nothing, or chosen
 * subfolders from a tree, with an optional step to browse for a local folder first. Each property
 * setter raises change notifications for itself and for the computed visibility, enablement and
 * button-text properties that read it, so the view refreshes them without extra wiring. Setting
 * FolderPath starts an async path check that later updates IsSyncEnabled and HintText. Before the
 * dialog closes, ValidatePath runs the injected validator and shows a dialog for each rejected
 * outcome, and GetConfig turns the tree's check boxes into a list of Rule objects, root rule
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Garrimex.Asyncapi.Messages.SelectiveSyncRules.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ContextWrappers;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
	public class SelectiveSyncViewModel : ViewModelBase , IModalViewModel
	{
		private Action<ModalDialogResult> closeDialog;
		private ObservableCollection<SelectiveSyncItemViewModel> rootItem;
		private ICommand resetSettingsCommand;
		private ICommand setSelectiveSyncCommand;
		private ICommand expandItemCommand;
		private ICommand browseCommand;
		private ICommand ssLearnMoreCommand;
		/// <summary>
		/// Deepest tree level reached by the last GetConfig walk; GetConfig resets it to 1 each
		/// time and logs it only when asked to.
		/// </summary>
		private int maxDepth = 1;

		private string _tresorName;
		private bool hasConfig;
		private bool previouslySyncWasOn;
		private bool isBrowseEnabled;
		private bool isSyncEnabled;
		private bool isSyncEnabledGui;
		private string _hintText;
		private string folderPath;
		private bool syncAllSelected;
		private bool selectiveSyncSelected;
		private bool syncNoneSelected;
		private bool folderBrowseDone;
		private ICommand folderBrowseNextCommand;
		private bool initializing;
		private bool alsoDeleteLocal;
		private bool syncToggleTurningOff;
		/// <summary>
		/// Maps a folder path to a FolderTresorStates outcome; the parameterless constructor
		/// installs one that returns Correct for any path, the other constructor takes it from the
		/// caller.
		/// </summary>
		private Func<string, FolderTresorStates> validatePath;

		public Action<ModalDialogResult> CloseDialog
		{
			get { return closeDialog; }
			set
			{
				if (Equals(closeDialog, value)) return;
				closeDialog = value;
				NotifyPropertyChanged( "CloseDialog" );
			}
		}

		public ObservableCollection<SelectiveSyncItemViewModel> RootItem
		{
			get { return rootItem; }
			set
			{
				if (Equals(rootItem, value)) return;
				rootItem = value;
				NotifyPropertyChanged( "RootItem" );
			}
		}

		public ICommand ResetSettingsCommand
		{
			get { return resetSettingsCommand; }
			set
			{
				if (Equals(resetSettingsCommand, value)) return;
				resetSettingsCommand = value;
				NotifyPropertyChanged( "ResetSettingsCommand" );
			}
		}

		public ICommand SetSelectiveSyncCommand
		{
			get { return setSelectiveSyncCommand; }
			set
			{
				if (Equals(setSelectiveSyncCommand, value)) return;
				setSelectiveSyncCommand = value;
				NotifyPropertyChanged( "SetSelectiveSyncCommand" );
			}
		}

		public ICommand ExpandItemCommand
		{
			get { return expandItemCommand; }
			set
			{
				if (Equals(expandItemCommand, value)) return;
				expandItemCommand = value;
				NotifyPropertyChanged( "ExpandItemCommand" );
			}
		}

		public ICommand BrowseCommand
		{
			get { return browseCommand; }
			set
			{
				if (Equals(browseCommand, value)) return;
				browseCommand = value;
				NotifyPropertyChanged( "BrowseCommand" );
			}
		}

		public ICommand SsLearnMoreCommand
		{
			get { return ssLearnMoreCommand; }
			set
			{
				if (Equals(ssLearnMoreCommand, value)) return;
				ssLearnMoreCommand = value;
				NotifyPropertyChanged( "SsLearnMoreCommand" );
			}
		}

		public string TresorName
		{
			get { return _tresorName; }
			set
			{
				if (string.Equals(_tresorName, value, StringComparison.Ordinal)) return;
				_tresorName = value;
				NotifyPropertyChanged( "TresorName" );
			}
		}

		/// <summary>
		/// SyncAllVisible and SelectiveSyncVisible are computed from this value, so they are
		/// notified too.
		/// </summary>
		public bool HasConfig
		{
			get { return hasConfig; }
			set
			{
				if (hasConfig == value) return;
				hasConfig = value;
				NotifyPropertyChanged( "SyncAllVisible" );
				NotifyPropertyChanged( "SelectiveSyncVisible" );
				NotifyPropertyChanged("HasConfig");
			}
		}

		/// <summary>
		/// IsSyncEnabled_GUI reads this value, so it is notified as well.
		/// </summary>
		public bool PreviouslySyncWasOn
		{
			get { return previouslySyncWasOn; }
			set
			{
				if (previouslySyncWasOn == value) return;
				previouslySyncWasOn = value;
				NotifyPropertyChanged( "IsSyncEnabled_GUI" );
				NotifyPropertyChanged("PreviouslySyncWasOn");
			}
		}

		/// <summary>
		/// While browsing is enabled the mode options stay hidden, and the tree stays hidden until
		/// FolderBrowseDone, so all three computed properties are notified.
		/// </summary>
		public bool IsBrowseEnabled
		{
			get { return isBrowseEnabled; }
			set
			{
				if (isBrowseEnabled == value) return;
				isBrowseEnabled = value;
				NotifyPropertyChanged( "SyncAllVisible" );
				NotifyPropertyChanged( "SelectiveSyncVisible" );
				NotifyPropertyChanged("TreeVisible");
				NotifyPropertyChanged("IsBrowseEnabled");
			}
		}

		public bool IsSyncEnabled
		{
			get { return isSyncEnabled; }
			set
			{
				if (isSyncEnabled == value) return;
				isSyncEnabled = value;
				NotifyPropertyChanged("IsSyncEnabled_GUI");
				NotifyPropertyChanged("IsSyncEnabled");
			}
		}

		public bool IsSyncEnabled_GUI
		{
			// SyncNoneSelected alone enables the control, even while initializing; otherwise
			// initialization must be finished and either the path is valid or sync was on before.
			// E.g. Initializing true, IsSyncEnabled true, SyncNoneSelected false gives false.
			get { return (!Initializing && (IsSyncEnabled || PreviouslySyncWasOn)) || SyncNoneSelected; }
		}

		public string HintText
		{
			get { return _hintText; }
			set 
			{
				if (string.Equals(_hintText, value, StringComparison.Ordinal)) return;
				_hintText = value;
				NotifyPropertyChanged("HintText");
			}
		}

		public string FolderPath
		{
			get { return folderPath; }
			set 
			{
				if (string.Equals(folderPath, value, StringComparison.Ordinal)) return;
				folderPath = value;
				NotifyPropertyChanged("FolderPath");
				// The check starts only when the path changes under ordinal comparison, and the
				// setter does not wait for it: IsSyncEnabled and HintText change later, when the
				// task finishes.
				this.updateBasedOnFolderPath();
			}
		}

		/// <summary>
		/// Item1 of the check result sets IsSyncEnabled and Item2 becomes the hint shown to the
		/// user.
		/// </summary>
		private async Task updateBasedOnFolderPath() {
			Tuple<bool, String> isMountPathValid = await CommonUtils.IsMountPathValid(this.folderPath, true, default(TresorId));
			this.IsSyncEnabled = isMountPathValid.Item1;
			// Raises the notification even when the setter above returned early because the value
			// was unchanged.
			this.NotifyPropertyChanged(() => this.IsSyncEnabled);
			this.HintText = isMountPathValid.Item2;
		}

		public bool SyncAllSelected
		{
			get { return syncAllSelected; }
			set
			{
				if (syncAllSelected == value) return;
				syncAllSelected = value;
				// The button caption depends on which mode flag is set.
				NotifyPropertyChanged("OkayButtonText");
				NotifyPropertyChanged("SyncAllSelected");
			}
		}

		public bool SelectiveSyncSelected
		{
			get { return selectiveSyncSelected; }
			set
			{
				if (selectiveSyncSelected == value) return;
				selectiveSyncSelected = value;
				// Selective mode controls both the tree and the loading placeholder, which split
				// on Initializing.
				NotifyPropertyChanged("TreeVisible");
				NotifyPropertyChanged("LoadingConfigPlaceholderVisible");
				NotifyPropertyChanged("OkayButtonText");
				NotifyPropertyChanged("SelectiveSyncSelected");
			}
		}

		public bool SyncNoneSelected
		{
			get { return syncNoneSelected; }
			set
			{
				if (syncNoneSelected == value) return;
				syncNoneSelected = value;
				// Choosing no sync enables the sync control regardless of other state, see
				// IsSyncEnabled_GUI.
				NotifyPropertyChanged("IsSyncEnabled_GUI");
				NotifyPropertyChanged("OkayButtonText");
				NotifyPropertyChanged("SyncNoneSelected");
			}
		}

		public bool FolderBrowseDone {
			get { return folderBrowseDone; }
			set
			{
				if (folderBrowseDone == value) return;
				folderBrowseDone = value;
				NotifyPropertyChanged("TreeVisible");
				NotifyPropertyChanged("FolderBrowseDone");
			}
		}

		public ICommand FolderBrowseNextCommand
		{
			get { return folderBrowseNextCommand; }
			set
			{
				if (Equals(folderBrowseNextCommand, value)) return;
				folderBrowseNextCommand = value;
				NotifyPropertyChanged("FolderBrowseNextCommand");
			}
		}

		public bool Initializing
		{
			get { return initializing; }
			set
			{
				if (initializing == value) return;
				initializing = value;
				// While initializing, the tree is swapped for the loading placeholder and the sync
				// control is disabled unless SyncNoneSelected.
				NotifyPropertyChanged("IsSyncEnabled_GUI");
				NotifyPropertyChanged("TreeVisible");
				NotifyPropertyChanged("LoadingConfigPlaceholderVisible");
				NotifyPropertyChanged("Initializing");
			}
		}

		public bool AlsoDeleteLocal
		{
			get { return alsoDeleteLocal; }
			set
			{
				if (alsoDeleteLocal == value) return;
				alsoDeleteLocal = value;
				NotifyPropertyChanged("AlsoDeleteLocal");
			}
		}

		public bool SyncToggleTurningOff
		{
			get { return syncToggleTurningOff; }
			set
			{
				if (syncToggleTurningOff == value) return;
				syncToggleTurningOff = value;
				NotifyPropertyChanged("SyncToggleTurningOff");
			}
		}

		public bool SyncAllVisible
		{
			// Same condition as SelectiveSyncVisible: the mode options appear only when a config
			// exists and browsing is off.
			get { return !IsBrowseEnabled && HasConfig; }
		}

		public bool SelectiveSyncVisible
		{
			get { return !IsBrowseEnabled && HasConfig; }
		}

		public bool TreeVisible
		{
			get
			{
				// E.g. selective mode on, Initializing false, IsBrowseEnabled true and
				// FolderBrowseDone false gives false; once FolderBrowseNextCommand sets
				// FolderBrowseDone it becomes true.
				return SelectiveSyncSelected && (!Initializing) && (this.FolderBrowseDone || !IsBrowseEnabled);
			}
		}

		public bool LoadingConfigPlaceholderVisible
		{
			get
			{
				return SelectiveSyncSelected && Initializing;
			}
		}

		public string OkayButtonText
		{
			get
			{
				// Selective mode takes precedence over sync-all; with no mode flag set, which the
				// parameterless constructor leaves, the plain OK caption is used.
				if (SyncAllSelected || SelectiveSyncSelected)
				{
					return SelectiveSyncSelected ? Properties.Resources.SelectiveSync_ConfirmSelectiveSync : Properties.Resources.SelectiveSync_StartSyncing;
				}
				if (SyncNoneSelected)
				{
					return Properties.Resources.Tresor_SyncOffOkay;
				}
				return Properties.Resources.MessageBox_OK;
			}
		}


		/// <summary>
		/// Placeholder state: one loading node in the tree, no mode selected, browsing enabled and
		/// a validator that accepts every path.
		/// </summary>
		public SelectiveSyncViewModel() {
			this.validatePath=(x=> FolderTresorStates.Correct);
			this.TresorName=Properties.Resources.Tresor_Default_Fallback;
			this.RootItem=new ObservableCollection<SelectiveSyncItemViewModel>() {new SelectiveSyncItemViewModel( Properties.Resources.Tresor_State_Loading,null,false)};
			this.HasConfig=false;
			this.SyncAllSelected=false;
			this.SelectiveSyncSelected=false;
			this.SyncNoneSelected=false;
			this.IsBrowseEnabled=true;
		}

		/// <summary>
		/// Starts in sync-all mode with browsing left off; the folder step counts as done when a
		/// config is expected or sync was on before, so the tree can show without browsing.
		/// </summary>
		public SelectiveSyncViewModel( string tresorName, bool prevSyncOn, bool willHaveConfig, Func<string, FolderTresorStates> pathValidator ) {
			this.validatePath=pathValidator;
			this.HintText="";
			this.SyncAllSelected=true;
			this.SelectiveSyncSelected=false;
			this.SyncNoneSelected=false;
			this.Initializing=false;
			this.SyncToggleTurningOff=false;
			this.PreviouslySyncWasOn = prevSyncOn;
			this.HasConfig = willHaveConfig;
			if (this.HasConfig|prevSyncOn) {
				this.FolderBrowseDone = true;
			}
			this.TresorName=tresorName;
			// GetConfig reads RootItem.First(), so the tree must keep at least one root node; this
			// loading node fills that place until real content arrives.
			this.RootItem=new ObservableCollection<SelectiveSyncItemViewModel>() {new SelectiveSyncItemViewModel( Properties.Resources.Tresor_State_Loading,null,false)};
			
			// Opens the selective-sync help page in the browser and records a metric for the
			// click.
			SsLearnMoreCommand = new DelegateCommand( x=>{
			    CommonUtils.NavigateToWebsite( "https://help.example/faq/selective_sync" );
			    UserSessionLogger.Instance.LogMetricAlways( ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_LearnMoreClicked );
			} );

			FolderBrowseNextCommand = new DelegateCommand( x=>{
			    this.FolderBrowseDone = true;
			} );

			// The picker starts at the current FolderPath if that directory exists, else at the
			// default path; any exception while checking or opening the picker retries from the
			// default path. An empty or null choice leaves FolderPath unchanged.
			BrowseCommand = new DelegateCommand( x =>
			{
			    // The active window, or null when none is active, is passed to the folder picker.
			    var focusedWindow = Application.Current.Windows.Cast<Window>().SingleOrDefault( x1 => x1.IsActive );
			    string chosen;
			    try {
			        string initialFolder;
			        try {
			            initialFolder = (System.IO.Directory.Exists(this.FolderPath)) ? this.FolderPath : ContextEnvironment.DefaultTresorPath;
			        }
			        catch (Exception) {
			            initialFolder = ContextEnvironment.DefaultTresorPath;
			        }
			        chosen = CommonUtils.ChooseFolderPath( initialFolder, focusedWindow );
			    }
			    catch (Exception) {
			        chosen = CommonUtils.ChooseFolderPath( ContextEnvironment.DefaultTresorPath, focusedWindow );
			    }
			    if (string.IsNullOrEmpty( chosen )) {
			        return;
			    }

			    // If the folder doesn't already end with the appropriate folder path (belonging to the tresor name, like "C:\Where\I\wanted\my_tresor\"),
			    // we should add that.
			    if (!MyPath.BackFixPath( chosen, true, false ).ToLower().EndsWith( TresorName.ToLower() ))
			        chosen = MyPath.Combine( true, chosen, TresorName );
			    // E.g. picking C:\Data for TresorName Docs became C:\Data\Docs above, while
			    // C:\Data\docs already matched and is kept; assigning the result starts the path
			    // check.
			    FolderPath = CommonUtils.FixPath( chosen );
			} );
		}

		/// <summary>
		/// If the validator throws, the error is logged and the state stays Correct, so the path is
		/// accepted. Each rejecting state shows an error dialog and yields false; NetworkPath asks
		/// the user and yields true only if they proceed; any other unlisted state yields false
		/// without a dialog.
		/// </summary>
		internal async Task<bool> ValidatePath()  {
			FolderTresorStates valid=FolderTresorStates.Correct;
			try {
				valid=this.validatePath(FolderPath);
			} catch (Exception ex) {
				await App.Current.Logger.LogError("Failed to validate path!",ex);
			}
			var accepted=false;
			switch (valid) {
			case FolderTresorStates.ExistingTresor:
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.NewTresor_AlreadyTresor, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				break;
			case FolderTresorStates.ChildIsTresor:
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.NewTresor_ParentOfTresor, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				break;
			case FolderTresorStates.ParentIsTresor:
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.NewTresor_ChildOfTresor, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				break;
			case FolderTresorStates.InaccessiblePath:
				await MessageBoxShows.ShowUnknownErrorDialogAsync(Properties.Resources.NewTresor_PathIsInvalid, Properties.Resources.MessageBox_OK, MessageBoxIconTypes.Error, false);
				break;
			case FolderTresorStates.NetworkPath:
				var proceed=await MessageBoxShows.ShowSomeQuestionDialogAsync(Properties.Resources.Tresor_SyncOn_NetworkWarning,Properties.Resources.Tresor_SyncOn_NetworkWarningButton,Properties.Resources.MessageBox_Cancel,MessageBoxIconTypes.Warning,"",false,false);
				if (proceed) {
					accepted=true;
				}
				break;
			}
			// Correct passes directly; a network path passes only with the user's consent.
			return valid==FolderTresorStates.Correct || accepted;
		}

		/// <summary>
		/// The first rule always describes the root (empty RelPath) and takes its inclusion from
		/// the root node's check box; recurseInto appends rules for descendants to the same list.
		/// </summary>
		internal List<Rule> GetConfig( bool logDepth = false ) {
			List<Rule> ret = new List<Rule> {
				new Rule() {
					IsDirectory = true,
					RelPath = "",
					IsIncluded = RootItem.First().IsChecked
				}
			};

			var basic = new List<Rule>() { new Rule() { IsDirectory = true, RelPath = "", IsIncluded = true } };

			this.maxDepth = 1;
			// Sync-all ignores the tree entirely and returns a single rule including everything;
			// only other modes walk the children, starting at depth 1.
			var fin = SyncAllSelected ? basic : this.recurseInto( ret, RootItem.First().Children, 1 );

			if (logDepth) UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_SelectiveSync_MaxDepthReached, this.maxDepth);

			return fin;
		}

		/// <summary>
		/// The depth is recorded before the empty check, so an empty level still counts toward
		/// maxDepth. Items whose parent is not a SelectiveSyncItemViewModel add no rule but are
		/// still descended into.
		/// </summary>
		private List<Rule> recurseInto( List<Rule> ret, ObservableCollection<TreeViewItemViewModelBase> items, int depth ) {
			if (this.maxDepth < depth) {
				this.maxDepth=depth;
			}
			if (items == null || !items.Any()) {
				return ret;
			}
			foreach (var item in items) {
				// Changed items are new rules.
				
				var sscvm = item as SelectiveSyncItemViewModel;

				// A rule is needed only where a node's check state differs from its parent's;
				// matching nodes inherit. E.g. root checked, child A unchecked and A's child B
				// unchecked give one rule excluding A; if B were checked, a second rule would
				// include B.
				if ( sscvm != null && (item.Parent is SelectiveSyncItemViewModel) && (item.Parent as SelectiveSyncItemViewModel).IsChecked != sscvm.IsChecked ) {
					ret.Add( new Rule {
						RelPath = item.NameAndRelPath,
						IsDirectory = true,
						IsIncluded = sscvm.IsChecked,
					} );
				}

				// Children of a node still loading are skipped, so they add no rules and no depth.
				if (!item.IsLoading) {
					this.recurseInto(ret, item.Children, depth + 1);
				}
			}
			return ret;
		}

		/// <summary>
		/// Use this to set currently selected mode.
		/// </summary>
		internal void UpdateSelectiveSyncMode( SelectiveSyncMode mode ) {
			// Exactly one mode flag ends up true; a mode value not listed here leaves all three
			// flags as they were.
			if ( mode == SelectiveSyncMode.SelectiveSync ) {
				this.SelectiveSyncSelected = true;
				this.SyncAllSelected = false;
				this.SyncNoneSelected = false;
			} else if ( mode == SelectiveSyncMode.SyncAll ) {
				this.SyncAllSelected=true;
				this.SelectiveSyncSelected=false;
				this.SyncNoneSelected=false;
			} else if ( mode == SelectiveSyncMode.SyncNone ) {
				this.SyncNoneSelected = true;
				this.SyncAllSelected=false;
				this.SelectiveSyncSelected=false;
			}
		}

		internal bool NothingSelected()
		{
			var cfg=this.GetConfig();
			// True only when the config is the lone root rule and it excludes: the root is
			// unchecked and no descendant differs from it. In sync-all mode the lone rule includes
			// everything, so this is false.
			if (cfg.Count==1 && !cfg.First().IsIncluded) {
				return true;
			}
			return false;
		}
	}
}
