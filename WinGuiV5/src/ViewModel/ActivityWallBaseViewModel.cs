/*
 * Holds the bindable state of an activity wall dialog: commands, file details, filter lists,
 * header text and the observable list of activity groups a view binds to. Every setter returns
 * early when the value is unchanged, and several also raise notifications for derived properties
 * (IsEmpty, Header_GUI, IsMoreVisible, FilteredActivityGroups) computed from them. A derived class
 * must call InitializeActivityGroups before IsEmpty or ClearEverything is used, since both read
 * ActivityGroups. Changes to the group list and to LoadingHistory reach NotifyChangeds when the
 * instance is an ActivityWallViewModel. NameFromEmail resolves addresses through EmailNames and
 * queues unknown ones into UserFilters on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using WinGuiV5.Properties;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
	internal abstract class ActivityWallBaseViewModel : ViewModelBase, IModalViewModel
	{
		public ICommand DownloadCommand
		{
			get { return _downloadCommand; }
			set
			{
				if (Equals(_downloadCommand, value)) return;
				_downloadCommand = value;
				NotifyPropertyChanged("DownloadCommand");
			}
		}

		public ICommand LoadSomeHistoryCommand
		{
			get { return _loadSomeHistoryCommand; }
			set
			{
				if (Equals(_loadSomeHistoryCommand, value)) return;
				_loadSomeHistoryCommand = value;
				NotifyPropertyChanged("LoadSomeHistoryCommand");
			}
		}

		public ICommand UpgradeCommand
		{
			get { return _upgradeCommand; }
			set
			{
				if (Equals(_upgradeCommand, value)) return;
				_upgradeCommand = value;
				NotifyPropertyChanged("UpgradeCommand");
			}
		}

		public bool LoadingHistory
		{
			get { return _loadingHistory; }
			set
			{
				if (_loadingHistory == value) return;
				_loadingHistory = value;
				// IsEmpty reads this flag, so bindings to it must be refreshed too.
				NotifyPropertyChanged(() => IsEmpty);
				NotifyPropertyChanged("LoadingHistory");
			}
		}


		/// <summary>
		/// Item list underlying the ActivityWall
		/// </summary>
		public ObservableCollection<ActivityBaseViewModel> ActivityGroups
		{
			get { return _activityGroups; }
			set
			{
				if (Equals(_activityGroups, value)) return;
				_activityGroups = value;
				NotifyPropertyChanged(() => IsEmpty);
				// A new collection instance has its own default view, so FilteredActivityGroups
				// must be re-read.
				NotifyPropertyChanged(()=> FilteredActivityGroups);
				NotifyPropertyChanged("ActivityGroups");
			}
		}

		public bool IsEmpty
		{
			// Reads ActivityGroups.Count, so ActivityGroups must be assigned first; with zero
			// items while loading this is false, so the empty state stays hidden until loading
			// ends.
			get { return ActivityGroups.Count == 0 && !LoadingHistory; }
		}


		public bool IsFinishedLoading
		{
			get { return _isFinishedLoading; }
			set
			{
				if (_isFinishedLoading == value) return;
				_isFinishedLoading = value;
				NotifyPropertyChanged("IsFinishedLoading");
			}
		}

		public event Action ScrolledToEnd;

		public void FireScrolledToEnd()
		{
			// An event with no subscribers is null, so the check avoids a NullReferenceException.
			if (ScrolledToEnd != null)
				ScrolledToEnd();
		}

		public ICollectionView FilteredActivityGroups
		{
			// WPF returns the same default view for the same collection instance, so sorting or
			// filtering set on it is shared by every binding to ActivityGroups.
			get { return CollectionViewSource.GetDefaultView(ActivityGroups); }
		}

		public string FullFileName
		{
			get { return _fullFileName; }
			set
			{
				if (string.Equals(_fullFileName, value, StringComparison.Ordinal)) return;
				_fullFileName = value;
				NotifyPropertyChanged("FullFileName");
			}
		}

		public KnownFileTypes FileType
		{
			get { return _fileType; }
			set
			{
				if (_fileType == value) return;
				_fileType = value;
				NotifyPropertyChanged("FileType");
			}
		}

		public int VersionCount
		{
			get { return _versionCount; }
			set
			{
				if (_versionCount == value) return;
				_versionCount = value;
				NotifyPropertyChanged("VersionCount");
			}
		}

		public ActivityWallIconTypes FileOverlay
		{
			get { return _fileOverlay; }
			set
			{
				if (_fileOverlay == value) return;
				_fileOverlay = value;
				NotifyPropertyChanged("FileOverlay");
			}
		}

		public string CurrentUserEmail
		{
			get { return _currentUserEmail; }
			set
			{
				if (string.Equals(_currentUserEmail, value, StringComparison.Ordinal)) return;
				_currentUserEmail = value;
				NotifyPropertyChanged("CurrentUserEmail");
			}
		}

		public ObservableCollection<FilterByActivity> ActivityFilters
		{
			get { return _activityFilters; }
			set
			{
				if (Equals(_activityFilters, value)) return;
				_activityFilters = value;
				NotifyPropertyChanged("ActivityFilters");
			}
		}

		public FilterByActivity SelectedActivityFilter
		{
			get { return _selectedActivityFilter; }
			set
			{
				if (_selectedActivityFilter == value) return;
				_selectedActivityFilter = value;
				NotifyPropertyChanged("SelectedActivityFilter");
			}
		}

		public ObservableCollection<FilteringUser> UserFilters
		{
			get { return _userFilters; }
			set
			{
				if (Equals(_userFilters, value)) return;
				_userFilters = value;
				NotifyPropertyChanged("UserFilters");
			}
		}

		public FilteringUser SelectedUserFilter
		{
			get { return _selectedUserFilter; }
			set
			{
				if (Equals(_selectedUserFilter, value)) return;
				_selectedUserFilter = value;
				NotifyPropertyChanged("SelectedUserFilter");
			}
		}

		public string Header
		{
			get { return _header; }
			set
			{
				if (string.Equals(_header, value, StringComparison.Ordinal)) return;
				_header = value;
				// Header_GUI is built from Header, so its binding is refreshed before Header's
				// own.
				NotifyPropertyChanged("Header_GUI");
				NotifyPropertyChanged("Header");
			}
		}

		/// <summary>
		/// The bindable version of the header, prefixed according to the kind of wall.
		/// </summary>
		public string Header_GUI
		{
			// The prefix is chosen by IsVersionActivityWall and joined to Header with one space,
			// e.g. the versions prefix, a space, then the file's header text.
			get { return (IsVersionActivityWall ? Resources.ActivityWall_Header_Versions : Resources.ActivityWall_Header_Activity) + " " + Header; }
		}

		public ICommand GetLinkCommand
		{
			get { return _getLinkCommand; }
			set
			{
				if (Equals(_getLinkCommand, value)) return;
				_getLinkCommand = value;
				NotifyPropertyChanged("GetLinkCommand");
			}
		}

		public ICommand ExportCommand
		{
			get { return _exportCommand; }
			set
			{
				if (Equals(_exportCommand, value)) return;
				_exportCommand = value;
				NotifyPropertyChanged("ExportCommand");
			}
		}

		public bool IsBusinessExportable
		{
			get { return _isBusinessExportable; }
			set
			{
				if (_isBusinessExportable == value) return;
				_isBusinessExportable = value;
				// IsMoreVisible depends on this flag.
				NotifyPropertyChanged("IsMoreVisible");
				NotifyPropertyChanged("IsBusinessExportable");
			}
		}

		public bool ExportingHistory
		{
			get { return _exportingHistory; }
			set
			{
				if (_exportingHistory == value) return;
				_exportingHistory = value;
				NotifyPropertyChanged("ExportingHistory");
			}
		}

		public bool FreeLimitReached
		{
			get { return _freeLimitReached; }
			set
			{
				if (_freeLimitReached == value) return;
				_freeLimitReached = value;
				NotifyPropertyChanged("FreeLimitReached");
			}
		}

		public bool LimitReached
		{
			get { return limitReached; }
			set
			{
				if (limitReached == value) return;
				limitReached = value;
				NotifyPropertyChanged("LimitReached");

				// FreeLimitReached becomes true only when both isFreeUser and the new value are
				// true; e.g. a paying user (isFreeUser false) reaching the limit gets LimitReached
				// true but FreeLimitReached false.
				if (isFreeUser && value)
					FreeLimitReached = true;
				else if (!value)
					FreeLimitReached = false;
				else
					FreeLimitReached = false;
			}
		}

		internal Dictionary<string, string> EmailNames
		{
			get { return emailNames; }
			set
			{
				if (Equals(emailNames, value)) return;
				emailNames = value;
				NotifyPropertyChanged("EmailNames");
			}
		}


		public bool IsVersionActivityWall
		{
			get { return _isVersionActivityWall; }
			set
			{
				if (_isVersionActivityWall == value) return;
				_isVersionActivityWall = value;
				// Both Header_GUI and IsMoreVisible read this flag.
				NotifyPropertyChanged("Header_GUI");
				NotifyPropertyChanged("IsMoreVisible");
				NotifyPropertyChanged("IsVersionActivityWall");
			}
		}

		public bool IsMoreVisible
		{
			// True only for a non-version wall that is business-exportable; a version wall hides
			// it even when exportable.
			get { return !IsVersionActivityWall && IsBusinessExportable; }
		}


		public Action<ModalDialogResult> CloseDialog
		{
			get { return _closeDialog; }
			set
			{
				if (Equals(_closeDialog, value)) return;
				_closeDialog = value;
				NotifyPropertyChanged("CloseDialog");
			}
		}

		public virtual void ClearEverything()
		{
			// Detaching first means the Reset raised by the queued Clear does not reach the
			// handler; it stays detached until InitializeActivityGroups runs again.
			ActivityGroups.CollectionChanged -= ActivityGroups_CollectionChanged;
			// The clear is queued on the UI dispatcher, so items may still be present when this
			// method returns.
			App.Current.Dispatcher.BeginInvoke((Action)(ActivityGroups.Clear));
		}


		/// <summary>
		/// Defaults to true and is read by LimitReached to decide FreeLimitReached.
		/// </summary>
		protected bool isFreeUser = true;
		protected ActivityWallBaseViewModel()
		{
			// Passes a LoadingHistory selector and a callback; the ?. makes the callback do
			// nothing unless this instance is an ActivityWallViewModel.
			this.OnDangerousPropertyChanged(x => x.LoadingHistory, () => (this as ActivityWallViewModel)?.NotifyChangeds());
		}


		protected void InitializeActivityGroups()
		{
			// Assigning through the property raises IsEmpty and FilteredActivityGroups
			// notifications; the setter does not subscribe, so the next line must.
			ActivityGroups = new ObservableCollection<ActivityBaseViewModel>();
			ActivityGroups.CollectionChanged += ActivityGroups_CollectionChanged;
		}

		protected void ActivityGroups_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			// While a derived class sets changeNotifyDisabled, collection changes raise no IsEmpty
			// or NotifyChangeds notifications.
			if (changeNotifyDisabled)
				return;

			NotifyPropertyChanged(() => IsEmpty);
			(this as ActivityWallViewModel)?.NotifyChangeds();
		}



		private ICommand _downloadCommand;
		private ICommand _loadSomeHistoryCommand;
		private ICommand _upgradeCommand;
		private bool _loadingHistory;


		private ObservableCollection<ActivityBaseViewModel> _activityGroups;
		private bool _isFinishedLoading;
		private string _fullFileName;
		private KnownFileTypes _fileType;
		private int _versionCount;
		private ActivityWallIconTypes _fileOverlay;
		private string _currentUserEmail;
		private ObservableCollection<FilterByActivity> _activityFilters;
		private FilterByActivity _selectedActivityFilter;
		private ObservableCollection<FilteringUser> _userFilters;
		private FilteringUser _selectedUserFilter;
		private string _header;
		private ICommand _getLinkCommand;
		private ICommand _exportCommand;
		private bool _isBusinessExportable;
		private bool _exportingHistory;
		private bool _freeLimitReached;
		private bool limitReached;
		private Dictionary<string, string> emailNames;
		private bool _isVersionActivityWall;
		private Action<ModalDialogResult> _closeDialog;
		/// <summary>
		/// Checked by ActivityGroups_CollectionChanged; set only by derived classes.
		/// </summary>
		protected bool changeNotifyDisabled;


		/// <summary>
		/// Works just like Add, except putting it at the proper alphabetical position in the 
		/// sorted users list.
		/// </summary>
		public void CustomAdd(FilteringUser adding)
		{
			// i lives outside the loop so it keeps the insertion index; if no entry sorts at or
			// after the new name, it ends at Count and the user is appended.
			int i;
			for (i = 0; i < UserFilters.Count; i++)
			{
				// Generic entries are passed over, so the new user is never placed before them
				// unless a named entry follows them. Example: [generic, "Bob", "Dan"] adding
				// "carl" skips index 0, passes Bob, breaks at Dan, and inserts at 2.
				if (!UserFilters[i].IsGeneric)
				{
					int compareResult = string.Compare(UserFilters[i].FullName, adding.FullName, StringComparison.InvariantCultureIgnoreCase);
					// An equal name (ignoring case) breaks too, so the new entry goes before the
					// existing one.
					if (compareResult >= 0)
						break;
				}
			}
			UserFilters.Insert(i, adding);
		}


		/// <summary>
		/// Helper method to find a name to display for this email address, or add it to the user filters.
		/// </summary>
		internal string NameFromEmail(string mail, Garrimex.Asyncapi.Messages.ActivityGroup.Types.Action act)
		{
			// A null address yields an empty name and adds nothing to the filters.
			if (mail == null) return "";

			// EmailNames must be assigned before this is called.
			if (EmailNames.ContainsKey(mail))
			{
				// A known address with an empty or single-space name falls back to showing the
				// address itself.
				if (string.IsNullOrEmpty(EmailNames[mail]) || EmailNames[mail] == " ")
					return mail;

				return EmailNames[mail];
			}


			// name not known, add it for future references, if not already in there
			FilteringUser adding = new FilteringUser(mail, null);
			// EmailNames is not updated here, so repeated calls for one address each queue an add;
			// the Contains check made when the queued action runs is what filters them, and
			// UserFilters may be null by then.
			App.Current.Dispatcher.BeginInvoke((Action) (() =>
			{
				if (UserFilters != null && !UserFilters.Contains(adding))
					CustomAdd(adding);
			}));

			// Returns the raw address at once, before the queued add has run.
			return mail;
		}
	}
}
