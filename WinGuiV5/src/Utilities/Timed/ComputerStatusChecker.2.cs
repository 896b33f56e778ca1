using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Windows;

namespace WinGuiV5.Utilities.Timed
{
    /// <summary>
    /// Checks the computer state, whether the user is Active/AFK/Away.
    /// Checks the state of Computer/Zenlavo LocalApp wheter Online/Offline
    /// It doesn not check anything in the logic of Zenlavo, it is mostly about
    /// the state of computer.
    /// It also has an UI dimension. It can track whether the main window
    /// is Active or "blurred".
    /// </summary>
    public class ComputerStatusChecker : ATimedTask
    {
        /// <summary>
        /// Internet is available or not (on the media layer, no pings)
        /// </summary>
        public bool InternetAvailable
        {
            get 
            {
                return internetAvailable;
            }
            private set 
            {
                // Both events fire only on a real change, so subscribers see each transition once.
                if (internetAvailable != value)
                {
                    internetAvailable = value;
                    if (OnInternetAvailableChanged != null)
                    {
                        OnInternetAvailableChanged(internetAvailable, this);
                    }
                    // The combined event is raised after the specific one, with the already
                    // updated value.
                    this.blowInternetOrUserStat();
                }
            }
        }

        public event Action<bool, ComputerStatusChecker> OnInternetAvailableChanged;// Making public (and not private) because otherwise we have to do a lot of ifs in the subscribers

        /// <summary>
        /// Flag that says that whether the window is Active or not.
        /// </summary>
        public bool WindowActive
        {
            get
            {
                return this.windowActive;
            }
            set
            {
                bool oldVal = this.windowActive;
                this.windowActive = value;
                // Repeats of the same value still fire ActiveWindowChanged once
                // Consts.WindowHiddenActiveRepeatFilter has passed since the last firing; a real
                // change always fires.
                if ((DateTime.Now - Consts.WindowHiddenActiveRepeatFilter) > lastActiveWindowFired || oldVal != windowActive)
                {
                    lastActiveWindowFired = DateTime.Now;
                    if (ActiveWindowChanged != null)
                    {
                        ActiveWindowChanged(windowActive);
                    }
                }
            }
        }

        /// <summary>
        /// Flag that says whether the window is hidden on the taskbar with "resize down" or not
        /// Should only be changed if the whole app doesn't hide to the systray only taskbar
        /// </summary>
        public bool WindowHiddenOnTaskbar
        {
            get
            {
                return windowHiddenOnTaskbar;
            }
            private set
            {
                if (windowHiddenOnTaskbar != value)
                {
                    windowHiddenOnTaskbar = value;
                    if (WindowHiddenOnTaskbarChanged != null)
                    {
                        WindowHiddenOnTaskbarChanged(this.windowHiddenOnTaskbar, this);
                    }
                }
            }
        }

        public event Action<bool, ComputerStatusChecker> WindowHiddenOnTaskbarChanged;

        /// <summary>
        /// Flag that says whether the ZENLAVO.exe / main window is on systray or not.
        /// Change is allowed and event will be ran if such flag is changed.
        /// THIS DOES NOT ALWAYS EQUAL TO NOT BEING ON TASKBAR.
        /// It can be on neither of them.
        /// </summary>
        public bool WindowOnSystray
        {
            get
            {
                return windowOnSystray;
            }
            set
            {
                // In the setter we fire the changed event for sure, even if the value is the same, so when
                // we explicitly set this to true, we will fire the event.
                windowOnSystray = value;
                if (WindowOnSystrayChanged != null)
                {
                    WindowOnSystrayChanged(windowOnSystray);
                }
            }
        }

        /// <summary>
        /// When is the user status mode changed (Active, AFK, Away, Unknown)
        /// </summary>
        public event Action<UserStatus, ComputerStatusChecker> UserStatChanged;

        /// <summary>
        /// Event that fires when the Window is activated or deactivated
        /// </summary>
        public event Action<bool> ActiveWindowChanged;


        /// <summary>
        /// Event handling system suspend status change
        /// </summary>
        public event Action<bool> SuspendStateChanged;

        /// <summary>
        /// Event that tells us that whether the Systray covers the app or not
        /// </summary>
        public event Action<bool> WindowOnSystrayChanged;

        /// <summary>
        /// Fires when the internet availability or the user status changes
        /// </summary>
        public event Action<bool, UserStatus> IntenetOrUserStateChanged;
        
        /// <summary>
        /// Flag that says whether the session of the user is locked (eg. Win + L is pressed)
        /// </summary>
        public bool IsSessionLocked { get; private set; }
        public event Action<bool, ComputerStatusChecker> OnSessionLockedChanged; // Making public (and not private) because otherwise we have to do a lot of ifs in the subscribers

        public DateTime LastSuspendWakeTime { get; set; } = DateTime.MinValue;
        DateTime lastActiveWindowFired = DateTime.MinValue;

        /// <summary>
        /// What is the user status. This means whether the user is in front of the 
        /// computer or at it, or he is away from it (no moving of the mouse is triggered)
        /// </summary>
        public UserStatus UserStat
        {
            get 
            {
                return userStat;
            }
            private set 
            {
                if (userStat != value)
                {
                    userStat = value;
                    if (UserStatChanged != null)
                    {
                        UserStatChanged(userStat, this);
                    }
                    this.blowInternetOrUserStat();
                }
            }
        }

        private void blowInternetOrUserStat()
        {
            if (IntenetOrUserStateChanged != null)
            {
                IntenetOrUserStateChanged(internetAvailable, userStat);
            }
        }

        public event Action UserInteracted;
        private void userInteractedHandler()
        {
            userInteractedAggregator.Handle();
        }
        private void fireAggregatedUserInteraction()
        {
            if (UserInteracted != null)
                UserInteracted();
        }

        // private variables
        private bool internetAvailable;
        private bool windowActive;// the main window is in the FRONT or not.
        private bool windowHiddenOnTaskbar;
        private bool windowOnSystray;
        private UserStatus userStat;
        private EventAggregator userInteractedAggregator;

        /// <summary>
        /// State check run time limiter with startNow false
        /// </summary>
        /// <param name="initialWindowIsActive"></param>
        /// <param name="scheduler"></param>
        public ComputerStatusChecker(bool initialWindowIsActive, TimedTaskScheduler scheduler) : base (5000, false, true, "ComputerStatusChecker Task")
        {
            // Starts online and Active, so the first Run only raises change events when the
            // measured state differs from these assumptions.
            internetAvailable = true;
            userStat = UserStatus.Active;
            // A window that does not start active is treated as sitting on the systray until its
            // visibility changes.
            windowOnSystray = !initialWindowIsActive;
            windowActive = false;
            // Every subscription below needs the main window to be a WindowHost; otherwise
            // construction fails, because the checker would never learn about window or user
            // activity.
            if(App.Current != null && App.Current.MainWindow is WindowHost)
            {
                if (initialWindowIsActive)
                {
                    windowActive = initialWindowIsActive;
                }
                App.Current.MainWindow.Activated += (a, b) =>
                {
                    WindowActive = true;
                    // Activation is passed on to UserInteracted at once, skipping the 10 second
                    // aggregation used for mouse clicks.
                    fireAggregatedUserInteraction();
                };
                App.Current.MainWindow.Deactivated += (a, b) =>
                {
                    WindowActive = false;
                };
                // Mouse clicks are batched through userInteractedAggregator, so a burst of clicks
                // raises UserInteracted at most once per 10000 ms.
                App.Current.MainWindow.PreviewMouseDown += (a, b) => 
                {
                    userInteractedHandler();
                };

                App.Current.MainWindow.IsVisibleChanged += (sender, e) =>
                    {
                        // Systray state changes only on a real visibility flip; the taskbar state
                        // is rechecked on every call, because minimizing and hiding can overlap.
                        if (e.OldValue is bool && e.NewValue is bool && (bool)e.OldValue != (bool)e.NewValue)
                        {
                            WindowOnSystray = !(bool)e.NewValue;
                        }
                        MainWindow_StateChanged(sender, new EventArgs());
                    };
                App.Current.MainWindow.StateChanged += MainWindow_StateChanged;

                // The aggregator has to be added to the scheduler, or its RunIfNeeded is never
                // called and batched interactions never fire.
                userInteractedAggregator = new EventAggregator("UserInteracted task", 10000);
                userInteractedAggregator.IsEnabled = true;
                userInteractedAggregator.OnChanged += fireAggregatedUserInteraction;
                scheduler.TryAddTask(userInteractedAggregator);
            }
            else
            {
                throw new InvalidOperationException("Failed to subscribe to the window specific events!");
            }



            // subscribe to power mode changed system event
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
            SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            bool wasLocked = IsSessionLocked;
            // Windows Key + L/U is pressed
            if (e.Reason == SessionSwitchReason.SessionLock)
            {
                // The setter raises no event; OnSessionLockedChanged is raised below when the
                // lock state actually changes.
                IsSessionLocked = true;
            }
            else if (e.Reason == SessionSwitchReason.SessionUnlock)
            {
                IsSessionLocked = false;
            }
            if (wasLocked != IsSessionLocked && OnSessionLockedChanged != null)
            {
                OnSessionLockedChanged(IsSessionLocked, this);
            }
        }

        /// <summary>
        /// If the window is hidden NOT on the systray but on taskbar, this tries
        /// to detect that we minimized-to-taskbar the app, not minized-to-systray
        /// </summary>
        void MainWindow_StateChanged(object sender, EventArgs e)
        {
            if ((App.Current != null) && (App.Current.MainWindow != null))
            {
                // Hidden-on-taskbar means minimized while still shown in the taskbar; a minimized
                // window with ShowInTaskbar false does not count.
                if (App.Current.MainWindow.WindowState == System.Windows.WindowState.Minimized && App.Current.MainWindow.ShowInTaskbar)
                {
                    WindowHiddenOnTaskbar = true;
                }
                else
                {
                    WindowHiddenOnTaskbar = false;
                }
            }
        }

        /// <summary>
        /// Handles change of the computer power mode.
        /// We process when the computer goes into suspend state.
        /// Then fire connection down and punch the logic part right after wake up.
        /// </summary>
        void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            var pwr = e.Mode;
            switch(pwr)
            {
                // Resume and Suspend both record LastSuspendWakeTime, so it holds the time of the
                // last power transition in either direction.
                case PowerModes.Resume:
                    if (SuspendStateChanged != null)
                    {
                        SuspendStateChanged(true);
                    }
                    LastSuspendWakeTime = DateTime.Now;
                    break;
                // StatusChange, such as a battery or AC change, and any unknown mode are reported
                // as awake (true).
                case PowerModes.StatusChange:
                    if (SuspendStateChanged != null)
                    {
                        SuspendStateChanged(true);
                    }
                    break;
                case PowerModes.Suspend:
                    if (SuspendStateChanged != null)
                    {
                        SuspendStateChanged(false);
                    }
                    LastSuspendWakeTime = DateTime.Now;
                    break;
                default:
                    if (SuspendStateChanged != null)
                    {
                        SuspendStateChanged(true);
                    }
                    break;
            }
        }

        protected override void Run()
        {
            // user active or away
            uint millisecondsUntilIdle = WinApi.GetIdleTimeMs();
            // Idle time below AfkUserInMilliSeconds counts as Active, below AwayUserInMilliSeconds
            // as AFK, and anything longer as Away.
            UserStat = millisecondsUntilIdle < Consts.AfkUserInMilliSeconds ? UserStatus.Active : (millisecondsUntilIdle < Consts.AwayUserInMilliSeconds ? UserStatus.AFK : UserStatus.Away);

            // computer online or not (internet)
            bool inetAvailable = false;
            try
            {
                inetAvailable = WinApi.IsConnectedToInternet();
            }
            catch (MissingMethodException)
            {
                inetAvailable = true;
            }
            // this is for an edge case: zenlavo can't connect to server because of DNS failure, but in reality the user is 
            // online. In such cases Windows does not determines that it is online, so the icon and State of the app
            // shows as Offline, although in zenlavo directory you can see that you are "dnsOnline".
            // We explicitly ask zenlavo whether we are online or not.
            try
            {
                // The core DNS check runs only after the backend is initialized and only when
                // Windows reports offline; if it throws, the Windows result is kept.
                InternetAvailable = inetAvailable || (BackendAbstractor.IsInitialized && WinApi.IsZenlavoCoreDnsOnline());
            }
            catch
            {
                InternetAvailable = inetAvailable;
            }

            // memory check!
            checkMemory();
        }

        private void checkMemory()
        {
            long privMem64 = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
            long gcSize = System.GC.GetTotalMemory(false);
            // Threshold is 1073741824 bytes of private memory; the managed heap size is passed
            // along only for reporting.
            if (privMem64 > 1024 * 1024 * 1024)//1GB
            {
                if (MemoryWarning != null)
                    MemoryWarning(privMem64, gcSize);
            }
        }

        /// <summary>
        /// We are calling act as soon as the window gets back into focus.
        /// This may not be so efficient, thats why a 1sec timeout stands here before
        /// actual call.
        /// </summary>
        /// <param name="act">Function to call</param>
        public void CallWhenWindowActivated(Action act)
        {
            if (WindowActive)
            {
                act();
            }
            else
            {
                // Only the next activation is handled; act runs 1000 ms after it, on the UI
                // thread, and no check is made that the window is still active then.
                App.Current.MainWindow.ListenOnce("Activated", new EventHandler(async (sender, args) =>
                    {
                        await Task.Delay(1000);
                        act();
                    }));
            }
        }
        /// <summary>
        /// Fires when too much memory is used by the app (more than 1GB).
        /// </summary>
        public event Action<long, long> MemoryWarning;


        /// <summary>
        /// Visszaadja stringben az os parametereket.
        /// meglevo:
        /// - verzio (7 SP1, Vista stb..)
        /// - OS bitkapacitas.
        /// </summary>
        public string OsVersion
        {
            get
            {
                return Environment.OSVersion + " " + (Environment.Is64BitOperatingSystem ? "64bit" : "32bit");
            }
        }

        public KeyValuePair<uint, uint> PrimaryResolution
        {
            get
            {
                return new KeyValuePair<uint, uint>((uint)Screen.PrimaryScreen.Bounds.Width, (uint)Screen.PrimaryScreen.Bounds.Height);
            }
        }
        public int PrimaryScreenWidth
        {
            get
            {
                return Screen.PrimaryScreen.Bounds.Width;
            }
        }
        public int PrimaryScreenHeight
        {
            get
            {
                return Screen.PrimaryScreen.Bounds.Height;
            }
        }
    }
}
