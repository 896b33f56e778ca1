/*
 * Runs a local WebDAV server and its mapped drive from two UI toggles, and exposes busy, error and
 * tooltip flags for data binding. Init connects toggle changes to DriveOrDfoChanged, which picks a
 * transitional State under changeLock and then does the start, stop, mount or unmount work on a
 * background task. A failed step puts the handler in an error state and retries every 15 seconds
 * through TryChangeStateAsync until it succeeds or State is changed elsewhere. Each State change
 * raises PropertyChanged for the derived flags and then OnMountStateChanged. Static helpers
 * classify and convert paths and URIs against the one shared server.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV;

namespace WinGuiV5.ZenlavoModel
{
    class WebDavUiHandler : INotifyPropertyChanged
    {
        /// <summary>
        /// stopLock keeps StopWebDav calls from overlapping; changeLock only guards the state
        /// decision in DriveOrDfoChanged, not the background work it starts.
        /// </summary>
        private readonly object stopLock = new object();
        private readonly object changeLock = new object();

        /// <summary>
        /// Static, so the singleton and every static helper below share this one server.
        /// </summary>
        private static readonly ZenlavoWebDavServer WebDavServer = new ZenlavoWebDavServer();

        public delegate void MountStateChanged(States newState);
        public event MountStateChanged OnMountStateChanged;

        #region ui states
        private bool uiDfoEnabled = false;
        /// <summary>
        /// DfoAvailable is derived from this flag, so it is notified as well; Init's handlers save
        /// the new value to global settings and call DriveOrDfoChanged.
        /// </summary>
        public bool UiDfoEnabled
        {
            get { return uiDfoEnabled; }
            set
            {
                if (uiDfoEnabled == value) return;
                uiDfoEnabled = value;
                OnPropertyChanged(nameof(DfoAvailable));
                OnPropertyChanged();
            }
        }

        private bool uiDriveEnabled = false;
        public bool UiDriveEnabled
        {
            get { return uiDriveEnabled; }
            set
            {
                if (uiDriveEnabled == value) return;
                uiDriveEnabled = value;
                OnPropertyChanged(nameof(DriveAvailable));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True in every transitional state; DriveOrDfoChanged ignores toggle changes while this
        /// holds, and StopWebDav waits briefly for it to clear.
        /// </summary>
        public bool UiDriveDfoBusy
        {
            get
            {
                return State == States.Starting
                    || State == States.Stopping
                    || State == States.PostStarting
                    || State == States.Mounting
                    || State == States.Unmounting;
            }
        }

        /// <summary>
        /// Covers the two error states; Init reruns RefreshUiResolveNow whenever this value flips.
        /// </summary>
        public bool UiIssuesDetected
        {
            get
            {
                return State == States.ConnectionError
                    || State == States.MountError
                ;
            }
        }

        private bool uiResolveNowVisible = false;
        public bool UiResolveNowVisible
        {
            get { return uiResolveNowVisible; }
            protected set
            {
                if (uiResolveNowVisible == value) return;
                uiResolveNowVisible = value;
                OnPropertyChanged();
            }
        }

        private string uiIssuesTooltip = null;
        public string UiIssuesTooltip
        {
            get { return uiIssuesTooltip; }
            protected set
            {
                if (string.Equals(uiIssuesTooltip, value, StringComparison.Ordinal)) return;
                uiIssuesTooltip = value;
                OnPropertyChanged();
            }
        }
        #endregion

        private UserSpecificObjects currentUser;
        public UserSpecificObjects CurrentUser
        {
            get { return currentUser; }
            set
            {
                if (Equals(currentUser, value)) return;
                currentUser = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Created when the type initializes; the static availability and path helpers read state
        /// through it.
        /// </summary>
        public static WebDavUiHandler Instance { get; protected set; } = new WebDavUiHandler();

        /// <summary>
        /// The handlers are registered before the final DriveOrDfoChanged(true), so the start-up
        /// run is silent and later toggle changes are not.
        /// </summary>
        public void Init(UserSpecificObjects currentUser)
        {
            CurrentUser = currentUser;
            // setup ui handlers
            this.OnDangerousPropertyChanged(x => x.UiDfoEnabled, () => App.Current.Global.GlobalSpecificData.EnableDFO = UiDfoEnabled);
            this.OnDangerousPropertyChanged(x => x.UiDriveEnabled, () => App.Current.Global.GlobalSpecificData.EnableZenlavoDrive = UiDriveEnabled);
            this.OnDangerousPropertyChanged(x => x.UiDfoEnabled, () => DriveOrDfoChanged(false));
            this.OnDangerousPropertyChanged(x => x.UiDriveEnabled, () => DriveOrDfoChanged(false));
            this.OnDangerousPropertyChanged(x => x.UiIssuesDetected, RefreshUiResolveNow);
            this.OnDangerousPropertyChanged(x => x.State, () => { });
            // update on app start
            DriveOrDfoChanged(true);
        }

        private void RefreshUiResolveNow()
        {
            // Wraps each check so that an exception is logged and counted as a failed check
            // instead of breaking the refresh.
            Func<Func<bool>, bool> fn = (action) =>
            {
                try
                {
                    return action();
                }
                catch (Exception e)
                {
                    WebDavUtils.CoreLog("Exception while checking potential WebDAV issues", Severity.Error, e);
                    return false;
                }
            };
            bool dnsOk = fn(() => WebDavAdminUtils.IsDriveInHostFile());
            bool serviceExists = fn(() => ServiceHelper.Exists(ServiceHelper.WebClient));
            // Short-circuits: if the service does not exist, the running check is skipped and
            // counted as failed, so both service messages appear.
            bool serviceRuns = serviceExists && fn(() => ServiceHelper.IsRunning(ServiceHelper.WebClient));
            // Shown only in an error state with at least one failed check; for example an
            // installed but stopped service with a good hosts entry gives one bullet after the
            // header line.
            UiResolveNowVisible = UiIssuesDetected && (!dnsOk || !serviceExists || !serviceRuns);
            var fullError = new string[]
            {
                serviceExists ? null : Properties.Resources.WebDav_Issues_WebClientNotInstalled,
                serviceRuns ? null : Properties.Resources.WebDav_Issues_WebClientNotRunning,
                dnsOk ? null : Properties.Resources.WebDav_Issues_HostResolutionProblem,
            }
            .Where(x => x != null)
            .ToArray();
            UiIssuesTooltip = UiResolveNowVisible
                ? string.Concat(Properties.Resources.WebDav_Issues_Header, ":\r\n", string.Join("\r\n", fullError.Select(x => " • " + x)))
                : null;
        }
        /// <summary>
        /// When the admin tools report failure, a balloon offers a link to a troubleshooting page;
        /// the issue flags are refreshed either way.
        /// </summary>
        public static void TryToResolveIssues()
        {
            if (!WebDavAdminUtils.RunAdminTools())
            {
                SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(Properties.Resources.WebDav_ResolveIssueFailedHeader, Properties.Resources.WebDav_ResolveIssueFailedDescription, () =>
                {
                    CommonUtils.NavigateToWebsite("https://support.example/faq/drive-troubleshooting-guide");
                });
            }
            Instance.RefreshUiResolveNow();
        }


        public static string ServerNetworkPath => WebDavServer.ServerNetworkPath;

        #region state handling

        private States state = States.Stopped;
        /// <summary>
        /// Derived flags are notified before this property and before OnMountStateChanged; all of
        /// it runs on the thread that sets State, often a background task.
        /// </summary>
        public States State
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                OnPropertyChanged(nameof(UiDriveDfoBusy));
                OnPropertyChanged(nameof(UiIssuesDetected));
                OnPropertyChanged(nameof(DriveAvailable));
                OnPropertyChanged(nameof(DfoAvailable));
                OnPropertyChanged();
                OnMountStateChanged?.Invoke(value);
            }
        }


        /// <summary>
        /// The drive needs a fully Running server, while DfoAvailable also accepts MountError
        /// because it does not depend on the mounted drive.
        /// </summary>
        public static bool DriveAvailable => Instance.State == States.Running && Instance.UiDriveEnabled;

        public static bool DfoAvailable => (Instance.State == States.Running || Instance.State == States.MountError) && Instance.UiDfoEnabled;

        #endregion

        #region WebDav helpers
        /// <summary>
        /// A drive-letter path counts only while the drive is available; the UNC form is matched by
        /// host prefix alone.
        /// </summary>
        public static bool IsWebDavPath(string filePath)
        {
            if (string.IsNullOrEmpty(filePath)) return false;
            if (filePath.StartsWith(@"\\" + ZenlavoWebDavServer.ZenlavoDriveHost + "@")) return true;
            if (DriveAvailable && filePath.StartsWith(WebDavMountHelper.DriveLetter + ":")) return true;
            return false;
        }
        /// <summary>
        /// All three must match: host ignoring case, the server's port, and a path under the folder
        /// including its trailing slash, so a folder whose name merely starts the same is rejected.
        /// </summary>
        public static bool IsWebDavUri(string filePath)
        {
            Uri uri;
            try
            {
                uri = new Uri(filePath);
            }
            catch
            {
                return false;
            }

            if (!uri.Host.Equals(ZenlavoWebDavServer.ZenlavoDriveHost, StringComparison.InvariantCultureIgnoreCase)) return false;
            if (uri.Port != WebDavServer.Port) return false;
            if (!uri.AbsolutePath.StartsWith("/" + WebDavServer.TresorsFolderNameWPass + "/")) return false;
            return true;
        }
        /// <summary>
        /// The Uri constructor throws on invalid input, as there is no guard here. Example: path
        /// "/F/a%20b/c.txt" with F the folder name unescapes to "/F/a b/c.txt" and becomes the
        /// drive letter plus ":\a b\c.txt"; paths outside F just get backslashes and no drive
        /// letter.
        /// </summary>
        public static string ConvertUriToPath(string filePath)
        {
            var uri = new Uri(filePath);
            var rel = Uri.UnescapeDataString(uri.AbsolutePath);
            var usual = "/" + WebDavServer.TresorsFolderNameWPass + "/";
            if (!rel.StartsWith(usual)) return rel.Replace('/', '\\');
            var cleanPath = rel.Substring(usual.Length);
            return WebDavMountHelper.DriveLetter + ":\\" + cleanPath.Replace('/', '\\');
        }
        /// <summary>
        /// Compares the path root with the drive letter ignoring case, so "z:\x" and "Z:\x" both
        /// match.
        /// </summary>
        public static bool IsAvailableOnDrivePath(string path)
        {
            if (!DriveAvailable) return false;
            if (!Path.IsPathRooted(path)) return false;
            return Path.GetPathRoot(path)?.ToLower().StartsWith(WebDavMountHelper.DriveLetter.ToLower()) ?? false;
        }

        public static void RemoveTresor(TresorId tresorId)
        {
            WebDavServer.Store?.RemoveTresor(tresorId);
        }
        /// <summary>
        /// Example: "Z:\Docs\a.txt" drops "Z:" to "\Docs\a.txt", then becomes "/Docs/a.txt" before
        /// PathParts splits it into folder name and relative path.
        /// </summary>
        public static Tuple<string, string> GetTresorNameAndRelPathOfPath(string fsPath)
        {
            var pathcpy = string.Copy(fsPath);
            if (Path.IsPathRooted(fsPath)) pathcpy = pathcpy.Substring(2);
            pathcpy = pathcpy.TrimEnd('\\');
            pathcpy = pathcpy.Trim();
            pathcpy = string.Join("/", pathcpy.Split('\\'));
            var pp = new WebDAV.WebDAV.PathParts(pathcpy);
            return new Tuple<string, string>(pp.TresorName, pp.RelPath);
        }
        #endregion

        #region start-stop
        /// <param name="force">If stop is called because the application will stop and hang in race condition</param>
        public void StopWebDav(bool force)
        {
            lock (stopLock)
            {
                if (State == States.Stopped) return;
                // Unless forced, waits at most 7 × 400 ms = 2.8 s for a transition to finish, then
                // stops anyway.
                for (int i = 0; !force && UiDriveDfoBusy && i < 7; i++) Thread.Sleep(400); // wait with timeout
                State = States.Stopping;
                try
                {
                    WebDavMountHelper.UnmountTheZenlavoDrive();
                    WebDavServer.Stop();
                    // Both paths end in Stopped, so a failed stop does not block a later start.
                    State = States.Stopped;
                }
                catch (Exception e)
                {
                    WebDavUtils.CoreLog("Failed to stop WebDAV!", Severity.Error, e);
                    State = States.Stopped;
                }
            }
        }
        /// <summary>
        /// The first attempt is not wrapped in try, so its exception reaches the caller. After a
        /// failure, State is set to errorState and the loop retries until the action succeeds or
        /// another caller moves State away, for example a stop, which returns false.
        /// </summary>
        private async Task<bool> TryChangeStateAsync(Func<Task<bool>> action, States errorState, bool silent)
        {
            if (await action()) return true;
            if (!silent)
            {
                SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(Properties.Resources.WebDav_StartWebDavFailedHeader, Properties.Resources.WebDav_StartWebDavFailedDescription);
            }
            var oldState = State;
            State = errorState;
            while (State == errorState)
            {
                WebDavUtils.CoreLog($"WebDAV could not change state: {oldState}=>{State}. Retrying in 15 seconds...");
                await Task.Delay(15000);
                try
                {
                    // restore flow if recovery occurs
                    if (await action()) return true;
                }
                catch (Exception e)
                {
                    WebDavUtils.CoreLog($"Exception while trying to change state (the check function should be fixed): {oldState}=>{State}", Severity.Error, e);
                }
            }
            return false;
        }
        /// <summary>
        /// Only the log call is awaited; the mount itself runs synchronously on the calling task.
        /// </summary>
        private async Task<bool> MountDriveAsync()
        {
            await App.Current.Logger.LogAsync("Mounting drive");
            return WebDavMountHelper.MountTheZenlavoDrive();
        }
        /// <summary>
        /// After a connection the order is PostStarting, hijack callback, post-start setup, then
        /// mounting only if the drive toggle is on; with DFO alone, success is immediate and State
        /// becomes Running.
        /// </summary>
        private async Task WaitForConnectionAsync(bool silent)
        {
            if (await TryChangeStateAsync(async () => await WebDavServer.CheckConnectionAsync(false), States.ConnectionError, silent))
            {
                State = States.PostStarting;
                // On a bad result the drive is unmounted, the server pre-stopped and State set to
                // ConnectionError; in every case a new non-silent WaitForConnectionAsync is
                // started in the background.
                WebDavServer.DnsHijackDetector.OnHijackStateChanged = (domain, isGood) =>
                {
                    if (!isGood)
                    {
                        SimpleIoc.Default.GetInstance<ISystrayService>().ShowBalloonWarning(Properties.Resources.WebDav_DnsHijackWarningTitle, Properties.Resources.WebDav_DnsHijackWarningContent, () =>
                        {
                            Task.Run(() => WebDavAdminUtils.RunAdminTools());
                        }, true);
                        WebDavMountHelper.UnmountTheZenlavoDrive();
                        WebDavServer.PreStop();
                        State = States.ConnectionError;
                    }
                    Task.Run(async () => await WaitForConnectionAsync(false)).FireAndForgetQuietAsync();
                };
                WebDavServer.PostStartSetup();
                bool success = UiDriveEnabled is false;
                if (!success) success = await TryChangeStateAsync(async () => await MountDriveAsync(), States.MountError, silent);
                if (success) State = States.Running;
            }
        }

        /// <summary>
        /// Example: Running with the drive turned off and DFO still on gives requiredState true and
        /// serviceRunning true, so the Unmounting branch is chosen. With the drive on and State
        /// Running, Mounting is chosen again, so a DFO toggle then remounts.
        /// </summary>
        private void DriveOrDfoChanged(bool silent)
        {
            lock (changeLock)
            {
                if (UiDriveDfoBusy) return; // busy
                var serviceRunning = State == States.Running || State == States.ConnectionError || State == States.MountError;
                var requiredState = UiDfoEnabled || UiDriveEnabled;
                if (requiredState && !serviceRunning) State = States.Starting;
                else if (!requiredState && serviceRunning) State = States.Stopping;
                else if (UiDriveEnabled && State == States.Running) State = States.Mounting;
                else if (!UiDriveEnabled && (State == States.Running || State == States.MountError)) State = States.Unmounting;
                else return; // nothing to do
                // The task reads State after the lock is released, so the work runs outside
                // changeLock and relies on the busy state to hold off other changes.
                Task.Run(async () =>
                {
                    try
                    {
                        if (State == States.Starting)
                        {
                            WebDavServer.Start(CurrentUser);
                            await WaitForConnectionAsync(silent);
                        }
                        else if (State == States.Stopping)
                        {
                            StopWebDav(false);
                        }
                        else if (State == States.Mounting)
                        {
                            var success = await TryChangeStateAsync(async () => await MountDriveAsync(), States.MountError, false);
                            if (success) State = States.Running;
                        }
                        else if (State == States.Unmounting)
                        {
                            WebDavMountHelper.UnmountTheZenlavoDrive();
                            // Unmount errors are not checked here; any exception goes to the catch
                            // below.
                            State = States.Running;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any unexpected failure during a transition ends in a full stop, leaving
                        // State Stopped.
                        WebDavUtils.CoreLog("Unexpected exception while changing WebDav state! " + e, Severity.Error);
                        StopWebDav(false);
                    }
                });
            }
        }

        /// <summary>
        /// Starting, PostStarting, Mounting, Unmounting and Stopping are the busy states;
        /// ConnectionError and MountError are the issue states.
        /// </summary>
        public enum States { Stopped, Starting, ConnectionError, PostStarting, Mounting, MountError, Running, Unmounting, Stopping }


        #endregion

        #region property events
        public event PropertyChangedEventHandler PropertyChanged;

        // This method is called by the Set accessor of each property.
        // The CallerMemberName attribute that is applied to the optional propertyName
        // parameter causes the property name of the caller to be substituted as an argument.
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
