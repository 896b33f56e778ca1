/*
 * Holds the main window's view model and turns the engine's global-state and notification events
 * into the sync state, network flag and notification ribbon that the window and tray show. The
 * constructor builds the view model and its content switcher. Initialize must follow, because it
 * subscribes to the engine events, hands the model to its services and starts the drive,
 * what's-new and migration work without awaiting them. Sync pause is set through the engine and
 * then read back, and each change is announced through PropertyChanged and SyncStateChanged.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Web.WebView2.Core;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.NotificationFramework;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Model of the main window (page "Main"): made by MainWindow, initialized by ViewBase with the
    /// MainModelInputParameters of the login; registers itself in IMainService and keeps the
    /// user's storage and the global sync pause for the tray and the status bar.
    /// </summary>
    public class MainModel : ZenlavoModelBase, IMainModel
    {
        /// <summary>
        /// Created in Initialize and disposed in Dispose.
        /// </summary>
        private GlobalSyncStatusModel _globalSyncStatusModel;
        /// <summary>
        /// Last global state seen from the engine. It is null until the first event or pause
        /// change, and while it is null SyncEnabled reads true.
        /// </summary>
        private GlobalState _globalState;
        private NotificationFrameworkModel _notificationFramework;

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action<SyncStatus> SyncStateChanged;

        public MainModel()
        {
            MainWindowVm = new MainWindowViewModel();
            ContentSwitcher = new AdditionalContentSwitcher(MainWindowVm);
        }

        public bool IsInitialized { get; set; }

        public AdditionalContentSwitcher ContentSwitcher { get; set; }

        public UserSpecificObjects CurrentUser { get; set; }

        public MainWindowViewModel MainWindowVm { get; }

        public bool FromRegistration { get; set; }

        /// <summary>
        /// These figures are read live from UserService, not from CurrentUser. With no user or
        /// userspace state they are 0, and LoggedIn is false.
        /// </summary>
        public ulong MaximumBytes => UserService.UserSpecificObjects?.UserspaceState?.MaximumStorage ?? 0;

        public ulong UsedBytes => UserService.UserSpecificObjects?.UserspaceState?.UsedStorage ?? 0;

        public bool LoggedIn => UserService.UserSpecificObjects?.UserspaceState?.IsLoggedIn() == true;

        public bool SyncEnabled => _globalState?.PauseSync != true;

        /// <summary>
        /// Pause overrides activity. With PauseSync false and only AdhocSyncInProgress true the
        /// result is Syncing; with PauseSync true it is Paused whatever the view model reports. The
        /// enum is written Model.SyncStatus because SyncStatus alone is the string property below.
        /// </summary>
        public SyncStatus SyncState => !SyncEnabled ? Model.SyncStatus.Paused
            : MainWindowVm.SyncInProgress || MainWindowVm.AdhocSyncInProgress ? Model.SyncStatus.Syncing : Model.SyncStatus.Idle;

        public string SyncStatus => SyncState.ToString();

        public bool NetworkConnection => !MainWindowVm.NetworkError;

        public void Initialize(IModelInputParameters parameters)
        {
            var mainParameters = parameters as MainModelInputParameters;
            // A null or differently typed parameter falls back to the UserService user and sets
            // FromRegistration to false.
            CurrentUser = mainParameters?.CurrentUser ?? UserService.UserSpecificObjects;
            FromRegistration = mainParameters?.FromRegister == true;

            _globalSyncStatusModel = new GlobalSyncStatusModel(CurrentUser);
            GlobalSyncStatusModel = _globalSyncStatusModel;
            MainWindowVm.GlobalSyncStatus = _globalSyncStatusModel.GlobalSyncStatusVm;

            // Both handlers are removed in Dispose. CoreBase's event is static, so a model that is
            // never disposed stays reachable from it.
            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;
            TheCore.ActiveNotificationStateEvent += Core_ActiveNotificationStateEvent;
            SimpleIoc.Default.GetInstance<IMainService>().Initialize(this);
            SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>().Initialize(ContentSwitcher);
            // Started once Main opens after login: the drive (CBFS / WebDAV) once the global state is known, the
            // what's-new / promotion check and the migration offer.
            InitializeDriveAsync().FireAndForgetQuietAsync();
            SimpleIoc.Default.GetInstance<Services.WhatsNew.IWhatsNewService>().ShowWhatsNewIfNeededAsync().FireAndForgetQuietAsync();
            SimpleIoc.Default.GetInstance<IMigrationService>().StartAsync().FireAndForgetQuietAsync();
        }

        /// <summary>
        /// The drive reads CoreBase.GlobalState, so it starts after the global state has arrived.
        /// </summary>
        private static async Task InitializeDriveAsync()
        {
            await CoreBase.GetGlobalStateAsync();
            await SimpleIoc.Default.GetInstance<Services.Drive.IDriveService>().InitializeAsync();
        }

        public object GetViewModel()
        {
            return MainWindowVm;
        }

        /// <summary>
        /// TheCore is checked for null before unsubscribing, while CoreBase's static event needs no
        /// such check.
        /// </summary>
        public void Dispose()
        {
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
            if (TheCore != null) TheCore.ActiveNotificationStateEvent -= Core_ActiveNotificationStateEvent;
            _globalSyncStatusModel?.Dispose();
        }

        public void ResetToGlobalSelectedTresors()
        {
            MainWindowVm.AllTresorsSelected = true;
        }

        /// <summary>
        /// SyncState and its string form are both raised before the event fires, so bindings and
        /// SyncStateChanged listeners see the same value.
        /// </summary>
        public void RaiseSyncStateChanged()
        {
            OnPropertyChanged(nameof(SyncState));
            OnPropertyChanged(nameof(SyncStatus));
            SyncStateChanged?.Invoke(SyncState);
        }

        /// <summary>
        /// Sets (or, with setValueTo, clears) the tresor icon of every synced tresor's folder.
        /// </summary>
        public async Task RefreshOsSpecificStuffAsync(bool syncCheckInParallel, bool setValueTo = false)
        {
            // Before Initialize, CurrentUser is null and the UserService user is used instead;
            // with neither, the method does nothing.
            var user = CurrentUser ?? UserService.UserSpecificObjects;
            if (user == null)
            {
                return;
            }

            // The list is built once, so tresors added or changed during the loop are not part of
            // this pass.
            var syncPaths = user.Tresors.Values.Where(t => t.SyncIsOn()).Select(t => t.SyncPath).ToList();
            // The parallel path starts every icon update at once, and Task.WhenAll waits for all
            // of them and faults if any fail. The sequential loop stops at the first failure.
            if (syncCheckInParallel)
            {
                await Task.WhenAll(syncPaths.Select(path => user.OsManager.SetFolderTresorIconAsync(path, setValueTo, true)));
                return;
            }

            foreach (var path in syncPaths)
            {
                await user.OsManager.SetFolderTresorIconAsync(path, setValueTo, true);
            }
        }

        public Task EnableSyncAsync(bool isSleep = false)
        {
            return SetPauseSyncAsync(false);
        }

        public Task DisableSyncAsync(bool isSleep = false)
        {
            return SetPauseSyncAsync(true);
        }

        public void ShowInvitationInfoDialog(TresorId id)
        {
            SimpleIoc.Default.GetInstance<ITresorService>().ShowMoreInvitationInfoDialogAsync(id).FireAndForgetQuietAsync();
        }

        public Task ExitFromApplicationAsync()
        {
            return App.Current.Global.ExitFromApplicationAsync();
        }

        /// <summary>
        /// Signs out and goes back to the login page; with exitAfterLogout the application exits then.
        /// </summary>
        public async Task LogoutAsync(bool exitAfterLogout, Logout.Types.Mode mode)
        {
            // The login window is shown first, so the exit runs only after sign-out completes.
            await SimpleIoc.Default.GetInstance<ILoginService>().GoToLoginWindowAsync(true, mode);
            if (exitAfterLogout)
            {
                await ExitFromApplicationAsync();
            }
        }

        /// <summary>
        /// The WebView2 runtime that the sign-request dialogs need is installed.
        /// </summary>
        public static bool IsWebViewInstalled()
        {
            try
            {
                // GetAvailableBrowserVersionString throws WebView2RuntimeNotFoundException when no
                // runtime is found, and an empty version string also counts as not installed.
                // Other exceptions are not caught.
                return !string.IsNullOrEmpty(CoreWebView2Environment.GetAvailableBrowserVersionString());
            }
            catch (WebView2RuntimeNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// After the engine is told to pause or resume, the global state is fetched again. This
        /// makes SyncEnabled reflect what the engine holds rather than the value that was
        /// requested.
        /// </summary>
        private async Task SetPauseSyncAsync(bool pause)
        {
            await CoreBase.SetPauseSyncAsync(new SetPauseSync { Pause = pause });
            _globalState = await CoreBase.GetGlobalStateAsync();
            OnPropertyChanged(nameof(SyncEnabled));
            RaiseSyncStateChanged();
        }

        private void Core_GlobalStateEvent(GlobalState state)
        {
            // On the first event _globalState is null, and null compared with PauseSync counts as
            // a change, so the sync state is announced. Later events announce it only when the
            // pause flag flips. The network flag is updated on every event.
            var pauseChanged = _globalState?.PauseSync != state.PauseSync;
            _globalState = state;
            MainWindowVm.NetworkError = state.NetworkState == GlobalState.Types.NetworkState.Lost;
            if (pauseChanged)
            {
                OnPropertyChanged(nameof(SyncEnabled));
                RaiseSyncStateChanged();
            }
        }

        /// <summary>
        /// Each state from the engine replaces the notification model: its ribbon goes to the main window, and a
        /// notification dialog still open for the previous state is closed without dismissing it.
        /// </summary>
        private void Core_ActiveNotificationStateEvent(CoreBase core, ProtoWrapper<ActiveNotificationState> arg)
        {
            // This runs on the GUI thread because it reads the dialog stack and sets view model
            // properties. The returned task is not awaited.
            DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                var wasDialogOpen = SimpleIoc.Default.GetInstance<IDialogService>().IsLastDialogHavingViewModelType(typeof(NotificationDialogViewModel));
                if (wasDialogOpen)
                {
                    _notificationFramework?.Dispose();
                }
                // The new model is told whether a notification dialog was showing when the state
                // arrived.
                _notificationFramework = new NotificationFrameworkModel(arg.Proto, wasDialogOpen);
                MainWindowVm.Notification = _notificationFramework.NotificationVm;
                await _notificationFramework.InitializeAsync();
            }).FireAndForgetQuietAsync();
        }

        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
