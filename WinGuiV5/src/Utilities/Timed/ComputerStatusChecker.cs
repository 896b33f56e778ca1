/*
 * Runs every 5000 ms as a timed task and publishes the computer and window state the rest of the
 * program reacts to: user idleness, internet availability, process memory, and the main window's
 * focus, visibility and minimized state. Window state comes from events of the main window, power
 * and session changes come from system events, and the rest comes from the periodic Run. Each
 * setter raises its change events only on an actual change, and some also report to the lifecycle
 * logger. The constructor resolves its services from the default container and needs the main
 * window to be a WindowHost, so it can only be built after both exist.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using System;
using System.Windows;
using WinGuiV5.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;

namespace WinGuiV5.Utilities.Timed
{
  /// <summary>
  /// Responsible of editing <see cref="InternetAvailable"/>, <see cref="WindowActive"/>, <see cref="WindowOnSystray"/>,
  /// <see cref="UserStat"/> and the events of this class.
  /// </summary>
  public class ComputerStatusChecker : ATimedTask
  {
    private readonly IAppLifecycleLogger _logger;
    private readonly IDialogService _dialogService;

    private bool internetAvailable = true;
    public bool InternetAvailable
    {
      get
      {
        return internetAvailable;
      }
      private set
      {
        if (internetAvailable == value) { return; } 

        internetAvailable = value;

        OnInternetAvailableChanged?.Invoke(internetAvailable);
        // Both internet and user status changes feed this combined event with the current pair of
        // values.
        IntenetOrUserStateChanged?.Invoke(internetAvailable, userStat);
      }
    }

    private bool windowActive;
    public bool WindowActive
    {
      get
      {
        return windowActive;
      }
      set
      {
        if (windowActive == value) { return; }

        windowActive = value;
        // Subscribers are notified even when the logging below is skipped.
        ActiveWindowChanged?.Invoke(windowActive);

        // Don't log window losing focus caused by any open dialog.
        bool isDialogOpen = _dialogService.IsModalDialogShowing();
        if (!value && isDialogOpen) 
        { 
          return; 
        }
        else
        {
          _logger.WindowIsActiveChanged(value);
        }
      }
    }

    //true if the program's main window is on taskbar and hidden
    private bool windowHiddenOnTaskbar;
    public bool WindowHiddenOnTaskbar
    {
      get
      {
        return windowHiddenOnTaskbar;
      }

      private set
      {
        if (windowHiddenOnTaskbar == value) { return; }

        windowHiddenOnTaskbar = value;
        WindowHiddenOnTaskbarChanged?.Invoke(windowHiddenOnTaskbar);
      }
    }

    private bool windowOnSystray;
    public bool WindowOnSystray
    {
      get
      {
        return windowOnSystray;
      }
      set
      {
        if (windowOnSystray == value) { return; }

        windowOnSystray = value;
        WindowOnSystrayChanged?.Invoke(windowOnSystray);
        // The logger receives "window open", the inverse of being on the tray.
        _logger.WindowIsOpenChanged(!value);
      }
    }

    public bool IsMemoryWarningInSession { get; private set; }

    private bool isMemoryWarningCurrently = false;
    public bool IsMemoryWarningCurrently
    {
      get
      {
        return isMemoryWarningCurrently;
      }
      private set
      {
        isMemoryWarningCurrently = value;
        // The session flag is never cleared, so it records that a warning happened at some point
        // since start.
        if (value)
          IsMemoryWarningInSession = true;
      }
    }

    private UserStatus userStat = UserStatus.Active;
    public UserStatus UserStat
    {
      get
      {
        return userStat;
      }
      private set
      {
        if (userStat == value) { return; }

        userStat = value;
        UserStatChanged?.Invoke(userStat, this);
        IntenetOrUserStateChanged?.Invoke(internetAvailable, userStat);
      }
    }

    public bool IsSessionLocked { get; private set; }

    public event Action<bool> SuspendStateChanged;
    public event Action<bool> WindowOnSystrayChanged;
    public event Action<bool, UserStatus> IntenetOrUserStateChanged;
    public event Action<bool> OnInternetAvailableChanged;
    public event Action<bool> WindowHiddenOnTaskbarChanged;
    public event Action UserInteracted;
    public event Action<UserStatus, ComputerStatusChecker> UserStatChanged;
    public event Action<bool> ActiveWindowChanged;
    /// <summary>
    /// Carries the private memory size and the managed heap size, both in bytes.
    /// </summary>
    public event Action<long, long> MemoryWarning;

    public DateTime LastSuspendWakeTime { get; set; } = DateTime.MinValue;

    public ComputerStatusChecker(bool initialWindowIsActive) : base(5000, false, true, "ComputerStatusChecker Task") 
    {
      // Backing fields are set directly here, so no change events fire during construction.
      windowOnSystray = !initialWindowIsActive;
      windowActive = false;

      // Initialize dependencies
      _logger = SimpleIoc.Default.GetInstance<IAppLifecycleLogger>();
      _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();

      _logger.ApplicationStarted(initialWindowIsActive);

      // Without a WindowHost main window no window events can be observed, so construction fails.
      if (App.Current != null && App.Current.MainWindow is WindowHost wh)
      {
        windowActive = initialWindowIsActive;
        wh.Activated += (a, b) => 
        { 
          WindowActive = true;
          UserInteracted?.Invoke();
        };
        wh.Deactivated += (a, b) => 
        { 
          WindowActive = false;
        };
        wh.PreviewMouseDown += (a, b) => 
        { 
          UserInteracted?.Invoke(); 
        };
        wh.IsVisibleChanged += delegate (object sender, DependencyPropertyChangedEventArgs e)
        {
          if(e.OldValue is bool oldVal && e.NewValue is bool newVal)
          {
            if(oldVal != newVal)
            {
              // A window that becomes hidden counts as on the tray; the minimized state is
              // recomputed on every visibility change.
              WindowOnSystray = !newVal;
            }
          }

          MainWindow_StateChanged(sender, new EventArgs());
        };
        wh.StateChanged += MainWindow_StateChanged;
      }
      else
      {
        throw new InvalidOperationException("Failed to subscribe to the window specific events!");
      }

      SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
      SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
    }

    private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
    {
      if(e.Reason == SessionSwitchReason.SessionLock)
      {
        IsSessionLocked = true;
      }
      else if (e.Reason == SessionSwitchReason.SessionUnlock)
      {
        IsSessionLocked = false;
      }
    }

    private void MainWindow_StateChanged(object sender, EventArgs e)
    {
      // Reads the host from the window service rather than from the sender, and does nothing when
      // no host is registered.
      WindowHost mainWindow = SimpleIoc.Default.GetInstance<IWindowService>().GetHost();
      if(mainWindow == null)
      {
        return;
      }

      // Hidden on the taskbar means minimized while still shown in the taskbar.
      WindowHiddenOnTaskbar = mainWindow.WindowState == WindowState.Minimized && mainWindow.ShowInTaskbar;
    }

    private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
    {
      switch(e.Mode)
      {
        case PowerModes.Resume:
          SuspendStateChanged?.Invoke(true);
          // Resume and Suspend both stamp the time; only Suspend reports false, and every other
          // mode reports true.
          LastSuspendWakeTime = DateTime.Now;
          break;
        case PowerModes.StatusChange:
          SuspendStateChanged?.Invoke(true);
          break;
        case PowerModes.Suspend:
          SuspendStateChanged?.Invoke(false);
          LastSuspendWakeTime = DateTime.Now;
          break;
        default:
          SuspendStateChanged?.Invoke(true);
          break;
      }
    }

    protected override void Run()
    {
      uint idleTimeMs = WinApi.GetIdleTimeMs();
      // Idle time under 3 minutes counts as active, under 10 minutes as idle, otherwise as away.
      if (idleTimeMs < 180000)
        UserStat = UserStatus.Active;
      else
        if (idleTimeMs < 600000)
        UserStat = UserStatus.Idle;
      else
        UserStat = UserStatus.Away;

      bool connection;
      // A failing connectivity check is treated as connected.
      try { connection = WinApi.IsConnectedToInternet(); }
      catch { connection = true; }
      try
      {
        // When Windows reports no connection, the core's network state decides: available unless
        // it is Offline, including when no global state exists; an exception there falls back to
        // the Windows result.
        InternetAvailable = !connection ? CoreBase.GlobalState?.NetworkState != Zenlavo.AsyncApi.Messages.GlobalState.Types.NetworkState.Offline : true;
      }
      catch
      {
        InternetAvailable = connection;
      }
      CheckMemory();
    }

    private void CheckMemory()
    {
      var privateMemory = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64;
      // Reads the managed heap size without forcing a collection.
      var gcMemory = GC.GetTotalMemory(false);

      // 1 GiB; MemoryWarning is raised again on every check while private memory stays above it.
      const long MemoryWarningThreshold = 1073741824L;
      if (privateMemory > MemoryWarningThreshold)
      {
        MemoryWarning?.Invoke(privateMemory, gcMemory);
        IsMemoryWarningCurrently = true;
      }
      else
      {
        IsMemoryWarningCurrently = false;
      }
    }
  }
}
