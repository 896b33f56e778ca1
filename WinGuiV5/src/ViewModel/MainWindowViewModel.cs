/*
 * Holds the main window's bindable state and turns tab clicks into navigation requests. One
 * string, the selected page key, backs all five tab flags: each flag's getter compares against it,
 * and assigning the key raises change events for every flag. Setting a flag to true only asks
 * INavigationService to open that page; the flags change once SelectedTab itself is assigned.
 * Every command resolves its service from SimpleIoc when it runs, not when it is built. The sync
 * and network fields are plain values; UpdateStatusBar re-announces them together.
 */
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Gamification;
using WinGuiV5.ViewModel.GlobalSyncStatusViewModels;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// View model of the main window (MainModel makes it): the selected tab, the selected content
    /// panel, the sync and network state of the status bar and the portal commands of the
    /// navigation bar. Setting one of the *Selected flags to true opens that tab.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase, IMainWindowViewModel
    {
        /// <summary>
        /// Holds a Pages key, or null when no tab is selected; the five *Selected getters read only
        /// this field.
        /// </summary>
        private string _selectedTab;
        private bool _networkError;
        private bool _logoutInProgress;
        private bool _syncInProgress;
        private bool _adhocSyncInProgress;
        private bool _isMasteringZenlavoDismissVisible;
        private bool _isMasteringZenlavoVisible;
        private MasteringZenlavoGameViewModel _masteringVm;
        private ISelectedContentOperator _selectedContentOperator;
        private UserControl _selectedContentOperations;
        private GlobalSyncStatusViewModel _globalSyncStatus;
        private NotificationFramework.NotificationFrameworkViewModel _notification;

        public MainWindowViewModel()
        {
            // The lambda looks up ILoginService on each run, so the service only has to be
            // registered by the time the command first executes.
            AccountPortalCommand = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<ILoginService>().NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage.Main));
            AdminPortalCommand = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<ILoginService>().NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage.Management));
            // Opening the help site is synchronous, so a plain DelegateCommand is used here
            // instead of an AsyncDelegateCommand.
            HelpCenterCommand = new DelegateCommand(_ => CommonUtils.NavigateToWebsite(Consts.HelpCenterLink));
            InitEdrCommand = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<INavigationService>().NavigateAsync(Pages.Edx, null));
            // The navigation bar passes its MetricsSource (Sidebar) as the parameter.
            SettingsCommand = new AsyncDelegateCommand(source => SimpleIoc.Default.GetInstance<INavigationService>().OpenSettingsAsync(source is MetricsSource metricsSource ? metricsSource : MetricsSource.Unknown));
            // Opens the "Mastering Zenlavo" checklist (GamificationViewModel, titled MasteringZenlavo_WindowTitle).
            MasteringZenlavoGameCommand = new AsyncDelegateCommand(_ => SimpleIoc.Default.GetInstance<IDialogService>().ShowDialogAsync<GamificationViewModel>());
        }

        public ICommand AccountPortalCommand { get; }

        public ICommand AdminPortalCommand { get; }

        public ICommand HelpCenterCommand { get; }

        public ICommand InitEdrCommand { get; }

        public ICommand SettingsCommand { get; }

        public ICommand MasteringZenlavoGameCommand { get; }

        /// <summary>
        /// The checklist shown in the navigation bar (MasteringZenlavoGameModel fills its items and commands).
        /// </summary>
        public MasteringZenlavoGameViewModel MasteringVm
        {
            get => _masteringVm;
            set => SetField(ref _masteringVm, value);
        }

        /// <summary>
        /// Whether the checklist has its own navigation bar item; otherwise the settings menu offers it.
        /// </summary>
        public bool IsMasteringZenlavoVisible
        {
            get => _isMasteringZenlavoVisible;
            set => SetField(ref _isMasteringZenlavoVisible, value);
        }

        public string SelectedTab
        {
            get => _selectedTab;
            set
            {
                // SetField returns false when the value did not change, and then no flag events
                // are raised.
                if (!SetField(ref _selectedTab, value)) return;
                // The flags have no fields of their own, so each one must be announced here. For
                // example, going from Pages.Tresors to Pages.Links flips AllTresorsSelected to
                // false and EncryptedLinksSelected to true.
                NotifyPropertyChanged(nameof(AllTresorsSelected));
                NotifyPropertyChanged(nameof(RecentsSelected));
                NotifyPropertyChanged(nameof(EncryptedLinksSelected));
                NotifyPropertyChanged(nameof(FileRequestLinksSelected));
                NotifyPropertyChanged(nameof(SignRequestSelected));
            }
        }

        public bool AllTresorsSelected
        {
            // String equality compares values, so a null SelectedTab makes all five flags read
            // false.
            get => _selectedTab == Pages.Tresors;
            set => SelectTab(Pages.Tresors, value);
        }

        public bool RecentsSelected
        {
            get => _selectedTab == Pages.Recents;
            set => SelectTab(Pages.Recents, value);
        }

        public bool EncryptedLinksSelected
        {
            get => _selectedTab == Pages.Links;
            set => SelectTab(Pages.Links, value);
        }

        public bool FileRequestLinksSelected
        {
            get => _selectedTab == Pages.FileRequestLinks;
            set => SelectTab(Pages.FileRequestLinks, value);
        }

        public bool SignRequestSelected
        {
            get => _selectedTab == Pages.SignRequests;
            set => SelectTab(Pages.SignRequests, value);
        }

        public ISelectedContentOperator SelectedContentOperator
        {
            get => _selectedContentOperator;
            set => SetField(ref _selectedContentOperator, value);
        }

        public UserControl SelectedContentOperations
        {
            get => _selectedContentOperations;
            set => SetField(ref _selectedContentOperations, value);
        }

        public GlobalSyncStatusViewModel GlobalSyncStatus
        {
            get => _globalSyncStatus;
            set => SetField(ref _globalSyncStatus, value);
        }

        /// <summary>
        /// The engine's active notification; its Ribbon shows above the main window's content.
        /// </summary>
        public NotificationFramework.NotificationFrameworkViewModel Notification
        {
            get => _notification;
            set => SetField(ref _notification, value);
        }

        public bool NetworkError
        {
            get => _networkError;
            set => SetField(ref _networkError, value);
        }

        public bool LogoutInProgress
        {
            get => _logoutInProgress;
            set => SetField(ref _logoutInProgress, value);
        }

        public bool SyncInProgress
        {
            get => _syncInProgress;
            set => SetField(ref _syncInProgress, value);
        }

        public bool AdhocSyncInProgress
        {
            get => _adhocSyncInProgress;
            set => SetField(ref _adhocSyncInProgress, value);
        }

        public bool IsMasteringZenlavoDismissVisible
        {
            get => _isMasteringZenlavoDismissVisible;
            set => SetField(ref _isMasteringZenlavoDismissVisible, value);
        }

        /// <summary>Debug-console switches that force the read-only server mode on.</summary>
        public bool IsForceGlobalServerInReadOnlyMode { get; set; }

        /// <summary>
        /// These two auto-properties raise no change notification, so a bound view does not see a
        /// new value set here.
        /// </summary>
        public bool IsForceUserServerInReadOnlyMode { get; set; }

        /// <summary>
        /// With no MainModel yet, sync counts as enabled.
        /// </summary>
        public bool IsSyncEnabled => SimpleIoc.Default.GetInstance<IMainService>().MainModel?.SyncEnabled ?? true;

        /// <summary>
        /// Returns null when the core cache is missing.
        /// </summary>
        public UserspaceState UserState => SimpleIoc.Default.GetInstance<ICoreService>().Cache?.UserspaceState;

        /// <summary>
        /// When UserState is null, Subscription is the enum's default value.
        /// </summary>
        public UserspaceState.Types.SubscriptionType Subscription => UserState?.SubscriptionType ?? default;

        public void ClearAllSelection()
        {
            // Clearing the key makes every tab flag false and raises all five notifications,
            // unless the key was already null.
            SelectedTab = null;
        }

        public void UpdateStatusBar()
        {
            // IsSyncEnabled is computed from MainModel on each read, so raising it makes bindings
            // fetch the current value. The three stored flags are raised again even if their
            // values did not change.
            NotifyPropertyChanged(nameof(IsSyncEnabled));
            NotifyPropertyChanged(nameof(SyncInProgress));
            NotifyPropertyChanged(nameof(AdhocSyncInProgress));
            NotifyPropertyChanged(nameof(NetworkError));
            // MainModel is also told to raise its own sync-state event, if it exists.
            SimpleIoc.Default.GetInstance<IMainService>().MainModel?.RaiseSyncStateChanged();
        }

        /// <summary>
        /// Re-reads every binding, e.g. after the language changed.
        /// </summary>
        public void UpdateEverything()
        {
            // In WPF, an empty property name means all properties changed.
            RaisePropertyChanged(string.Empty);
        }

        /// <summary>
        /// This one is called by the file-request list, UpdateServerInReadOnlyMode by the debug console;
        /// no built view shows either state, so both keep nothing.
        /// </summary>
        public void UpdateShowAllUsersFrls(bool showAllUsers)
        {
        }

        public void UpdateServerInReadOnlyMode(GlobalState globalState, UserspaceState userspaceState)
        {
        }

        private void SelectTab(string pageKey, bool selected)
        {
            // Setting a flag to false is ignored, so clearing a flag never navigates anywhere.
            // Asking again for the page that is already selected is also skipped.
            if (!selected || _selectedTab == pageKey) return;
            // Navigation starts without being awaited, so the setter returns at once. The flag's
            // getter keeps returning the old answer until SelectedTab is assigned.
            SimpleIoc.Default.GetInstance<INavigationService>().NavigateAsync(pageKey, null).FireAndForgetQuietAsync();
        }
    }
}
