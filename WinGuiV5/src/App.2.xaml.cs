/*
 * Startup, error handling and restart logic for the WPF application object. OnStartup first
 * migrates settings when an upgrade is signalled and handles an admin argument. If another copy of
 * the same executable is running, it hands that copy the command line or a show-up request over a
 * named pipe and stops. It may also relaunch itself through a shortcut. Core setup then runs on a
 * thread-pool task, and the dispatcher builds the global objects, login window and host window,
 * tries autologin and switches to the main, login or registration screen. The shutdown and restart
 * helpers tear down the scheduler, the core and the tray icon.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using WinGuiV5;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Windows;
using System.IO;
using System.Windows.Threading;
using Garrimex.Asyncapi.Messages;
using System.Diagnostics;
using WinGuiV5.NamedPipe;
using Google.Protobuf;
using System.Net.Sockets;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using WinGuiV5.WebDAV;

namespace WinGuiV5
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        internal ILogger Logger { get; set; }

        public bool IsSplashMode { get; set; }

        /// <summary>
        /// Casts Application.Current to App, so it throws InvalidCastException if the running
        /// application object is of any other type.
        /// </summary>
        internal new static App Current => (App)Application.Current;

        /// <summary>
        /// Static and shared between the constructor's background task and OpenDebugConsole. It can
        /// still be null when startup code runs, because the constructor only fills it
        /// asynchronously.
        /// </summary>
        internal static DebugModel debugModel = null;

        public static bool IsDesignTime
        {
            get { return false; }
        }

        /// <summary>
        /// Created together with App. initialize reads its Config for the version, and the startup
        /// task calls InitializeCore and AutoLogin on it.
        /// </summary>
        CoreInitializer coreInitializer = new CoreInitializer();
        public IModalDialogHandler ModalHost { get; set; }
        internal GlobalObjects Global { get; private set; }
        public StaTaskSchedulerSource StaTaskScheduler { get; private set; }

        /// <summary>
        /// The exception handlers go in first, so failures in later steps are logged. Both steps
        /// sit in empty catches, so neither can stop the application object from being constructed.
        /// </summary>
        public App()
        {
            try
            {
                initExceptionHandling();
            }
            catch
            { }
            try {
                // The debug check runs on the thread pool so that enumerating profile folders does
                // not delay startup. debugModel may therefore be assigned after OnStartup has
                // already started.
                Task.Run(() => {
                    try
                    {
                        // An exact, case-sensitive "/dc" argument enables the debug model at once.
                        // Otherwise the profile folder names are checked against fixed patterns.
                        // Any I/O error, such as a missing profiles directory, is swallowed.
                        if (Environment.GetCommandLineArgs().Any(x => x == "/dc"))
                        {
                            debugModel = new DebugModel();
                        }
                        else if (Directory.GetDirectories(ContextEnvironment.ProfilesDirectory).Any(x => x.EndsWith("@devteam.example") || x.EndsWith("@staff.example") || x.StartsWith("devuser")))
                        {
                            debugModel = new DebugModel();
                        }
                    }
                    catch
                    { }
                });
            }catch
            { }
        }

        private void initExceptionHandling()
        {
            // Exceptions on the UI thread are logged and then marked handled, so the application
            // keeps running instead of terminating.
            DispatcherUnhandledException += (sender, e) => {
                try
                {
                    var curCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                    var curCultureUI = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    // Both cultures are switched to invariant only while logging, so the logged
                    // text does not depend on the user's locale. The previous cultures are put
                    // back afterwards.
                    System.Threading.Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
                    Model.Logger.LogException(e.Exception);
                    System.Threading.Thread.CurrentThread.CurrentCulture = curCulture;
                    System.Threading.Thread.CurrentThread.CurrentUICulture = curCultureUI;
                }catch
                { }
                e.Handled = true;
            };
            // This handler can only log. The CLR does not let an AppDomain unhandled exception be
            // cancelled, so the process still terminates afterwards.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => {
                Model.Logger.LogException(e.ExceptionObject);
            };
            // SetObserved together with Handle returning true marks every inner exception as
            // handled. Faulted tasks that nobody awaited, such as the startup task, are then only
            // logged and never escalate.
            TaskScheduler.UnobservedTaskException += (sender, e) => {
                Model.Logger.LogException(e.Exception);
                e.SetObserved();
                e.Exception.Handle(ex => {
                    return true;
                });
            };

            Current.Exit += Current_Exit;

            // A missing restart API on the running OS surfaces as EntryPointNotFoundException and
            // is ignored quietly. Any other failure is logged, and startup continues either way.
            try
            {
                RegisterForRestarting();
            }
            catch (EntryPointNotFoundException)
            {

            }
            catch (Exception ex)
            {
                try
                {
                    Model.Logger.LogException("Failed to register for restart handling!" + ex);
                }
                catch
                { }
            }
        }

        private void Current_Exit(object sender, ExitEventArgs e)
        {
        }

        /// <summary>
        /// Registers the process with Windows so it is relaunched with the "/forcerestarted"
        /// argument under the conditions given by the combined WinApi.RECOVERY flags. That argument
        /// contains "restart", so checkForShortcut skips its relaunch for such a start.
        /// </summary>
        private void RegisterForRestarting()
        {
            WinApi.RegisterApplicationRestart("/forcerestarted", (uint)(WinApi.RECOVERY.RECOVERY_FIRST_BOOT | WinApi.RECOVERY.RECOVERY_AFTER_SHUTDOWN));
        }

        /// <summary>
        /// Must run on the dispatcher after InitializeCore, because it reads
        /// coreInitializer.Config, and before anything touches Global or creates a window.
        /// </summary>
        void initialize()
        {
            Global = new GlobalObjects
            {
                CoreInitializer = this.coreInitializer,
                Version = new TheVersion(coreInitializer.Config.VersionNumber),
            };

            // Software rendering is switched on here, before the login and host windows are
            // created, so that it applies to them.
            if (Global.CommandLineArgumentHandler.IsRenderThreadFailure())
            {
                handleRenderThreadFailure();
            }

            if (Global.CommandLineArgumentHandler.GetSilentInstallValue() == (int)SilentInstallValuesEnum.SilentSplash)
            {
                IsSplashMode = true;
            }

            if (IsSplashMode)
            {
                // Show(true, false) makes the splash close on its own once the application has
                // loaded, and keeps it from being topmost.
                SplashScreen s = new SplashScreen("Images/login_splash_2_thesplash.png");
                s.Show(true, false);
            }

            this.StaTaskScheduler = new StaTaskSchedulerSource();

        }

        /// <summary>
        /// this will migrate old legacy autologin in token if it had not been already migrated
        /// </summary>
        private void migrateAutologinIfNeeded()
        {
            // Moves a login secret from the old GUI store into the core's per-profile store, then
            // removes the old copy once the move has been verified.
            try
            {
                var olddata = ContextEnvironment.GetSecureLoginData();
                // A null or zero-length secret means there is nothing to migrate. In that case the
                // old store is left as it is.
                if (olddata == null || olddata.LoginSecret.Length == 0)
                    return;

                //migrate the token into the core's token system
                string profilePath = MyPath.Combine(true, ContextEnvironment.ProfilesDirectory, olddata.UserEmail);
                ContextEnvironment.SetCoreLoginSecret(profilePath, olddata.LoginSecret);

                //the migration worked if the guiLogindata token can be read back from the core level
                var loadback = ContextEnvironment.GetCoreLoginSecret(profilePath);
                // The old store is cleared only if the read-back bytes match exactly. A failed or
                // partial write therefore leaves the old secret in place, and the migration is
                // retried on the next start. Any exception is swallowed so that startup continues.
                if(loadback != null && loadback.SequenceEqual(olddata.LoginSecret))
                {
                    //the data in the deprecated store is not needed anymore, we remove it
                    ContextEnvironment.RemoveLoginData();
                }
            }
            catch
            {
                //silently eat
            }
        }

        /// <summary>
        /// checkForUpgrade runs first so that migrated settings are in place before anything reads
        /// them. If another instance is found, the method returns without calling base.OnStartup.
        /// That other instance gets this start's message, and the background task in
        /// checkIfMultipleInstances ends this process.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            checkForUpgrade();

            WebDavAdminUtils.HandleZenlavoDriveAdminArgument(Model.Logger.LogException, Model.Logger.LogException);

            if (!checkIfMultipleInstances())
            {
                return;
            }

            // This call may launch the shortcut and end this process through Environment.Exit. In
            // that case nothing below it runs.
            checkForShortcut();
            // The outer Task<Task> completes when the async lambda reaches its first await, and
            // nothing waits on the inner task. An exception thrown later in this body is therefore
            // seen only by the UnobservedTaskException handler.
            Task t = new Task<Task>(async () =>
            {
                    migrateAutologinIfNeeded();
                    try
                    {
                        ContextEnvironment.SetZenlavoProtocolHandler(false);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            Model.Logger.LogException("Unable to set protocol handler! Reason: " + ex.Message + System.Environment.NewLine);
                        }
                        catch
                        { }
                    }

                    // The core must be initialized before the proxy settings are read and before
                    // the dispatcher part calls initialize, which depends on
                    // coreInitializer.Config.
                    coreInitializer.InitializeCore();

                    await CoreBase.GetProxySettingsAsync();

                    ContextEnvironment.HandleShellExtensions();

                // The awaited DispatcherOperation completes when this async void delegate reaches
                // its own first await, not when the whole login flow has finished.
                await Current.Dispatcher.BeginInvoke(new Action(async () =>
                    {
                        initialize();

                        bool IsSilentUpgrade = Global.CommandLineArgumentHandler.GetSilentInstallValue() == (int)SilentInstallValuesEnum.Upgrade;

                        bool isFirstStart = false;

                        // A false result from CreateFirstStart is treated as this being the first
                        // start. Autostart and the tray icon mode are set only then, and a failure
                        // there is logged without stopping startup.
                        if (!ContextEnvironment.CreateFirstStart())
                        {
                            try
                            {
                                IntegratedSettingsViewModel.SetAutoStart(System.Reflection.Assembly.GetExecutingAssembly().Location);
                                NotifyTraySettings.QuickProgramSet("zenlavo", NotifyIconData.Modes.ShowIconAndNotifications);
                            }
                            catch (Exception ex)
                            {
                                try
                                {
                                    Model.Logger.LogException("Unable to set protocol handler! Reason: " + ex.Message + System.Environment.NewLine);
                                }
                                catch
                                { }
                            }
                            isFirstStart = true;
                        }

                        Global.IsFirstStart = isFirstStart;

                        if (isFirstStart)
                        {
                            // On a first start there is no earlier user data, so the migration is
                            // recorded as already done.
                            Global.GlobalSpecificData.IsUserDataMigrationHappened = true;
                        }
                        
                        var IsMinimizedToTrayStart = Global.CommandLineArgumentHandler.IsStartOnTray();

                        // The login window is created before the host window. Its focus method is
                        // handed to the view model, so later code can move focus to the password
                        // field through LoginVM.FocusToPassword.
                        var login = new ModelCreator<LoginWindow, LoginModel>().CreateModelWindow(new EmptyModelInputParameters());
                        var loginvm = login.Model.GetViewModel() as LoginViewModel;
                        if (loginvm != null)
                        {
                            loginvm.FocusToPassword = login.Window.focusToPassword;
                        }

                        this.MainWindow = new WindowHost();
                        if (IsSplashMode)
                        {
                            MainWindow.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        }

                        // The modal dialog host wraps MainWindow, so it has to be created after
                        // MainWindow is assigned.
                        App.Current.ModalHost = new ModalDialogHandler(App.Current.MainWindow as IModalDialogHostWindow);

                        var mw = App.Current.MainWindow as WindowHost;
                        if (mw != null)
                        {
                            WindowsSwitcher.SetHostWindowForSwitcher(mw);
                            {
                                if (IsSilentUpgrade && !WinGuiV5.Properties.Settings.Default.DisableUpdateNotifications)
                                {
                                    NotifyIconManager.Instance.ShowBalloonTip(WinGuiV5.Properties.Resources.App_OnStartup_UpdateTitle,
                                        WinGuiV5.Properties.Resources.App_OnStartup_UpdateText);
                                }
                                bool isWindowVisible = false;
                                try
                                {
                                    isWindowVisible = mw.IsVisible && mw.Visibility == Visibility.Visible && mw.ShowInTaskbar;
                                }
                                catch
                                { }
                                // && binds tighter than ||. The window is hidden when it is not
                                // the first start, it is not yet visible and the app was started
                                // to tray, or when it is a silent upgrade with the MinimizedToTray
                                // setting on. For example, a silent upgrade with MinimizedToTray
                                // on hides the window even on a first start.
                                if ((!isFirstStart && !isWindowVisible) && (IsMinimizedToTrayStart) || IsSilentUpgrade && WinGuiV5.Properties.Settings.Default.MinimizedToTray)
                                {
                                    mw.HideWindow();
                                }
                                else if ((!isFirstStart && !IsMinimizedToTrayStart) && IsSilentUpgrade && !WinGuiV5.Properties.Settings.Default.MinimizedToTray)
                                {
                                    mw.HideWindow();
                                }
                                else
                                {
                                    mw.ShowWindow();
                                }
                            }

                        }

                        // The login screen is shown first, so it is what the user sees while
                        // autologin runs.
                        WindowsSwitcher.Switch(login);

                        // The checker is given the host window's IsActive value as it stands at
                        // this moment.
                        Global.ComputerStatusChecker = new Utilities.Timed.ComputerStatusChecker(Current.MainWindow.IsActive, Global.Scheduler);

                        Current.Global.InitUserActivityWatch();

                        // The busy flag stays set for the whole autologin attempt and is cleared
                        // on both the success path and the failure path.
                        login.Model.LoginVM.IsAutologinBusy = true;
                        if (await coreInitializer.AutoLogin())
                        {
                            // An empty UserspaceState is the fallback when fetching the state
                            // fails, so the main window still opens after a successful autologin.
                            UserspaceState uss = new UserspaceState();
                            try
                            {
                                var r=await Current.Global.TheCore.GetUserspaceStateAsync();
                                uss = r.Proto;
                            }
                            catch
                            { }
                            MainModelInputParameters gp = new MainModelInputParameters { CurrentUser = new UserSpecificObjects(Current.Global) { UserspaceState = uss } };
                            login.Model.LoginVM.IsAutologinBusy = false;
                            WindowsSwitcher.Switch(new ModelCreator<MainWindow, MainModel>().CreateModelWindow(gp));
                        }
                        else
                        {
                            login.Model.LoginVM.IsAutologinBusy = false;
                            if (Global.CommandLineArgumentHandler.IsDatabaseCorrupt())
                            {
                                ToastManager.Instance.ShowToastNotification(WinGuiV5.Properties.Resources.Toast_DatabaseCorruptSqliteError, MessageBoxIconTypes.Error);
                            }
                            try
                            {
                                // Registration data saved earlier takes precedence. Installer data
                                // is looked at only when nothing was saved.
                                if (!String.IsNullOrEmpty(Global.GlobalSpecificData.RegSavedInfos))
                                {
                                    goToRegisterScreen(login.Model.LoginVM.Email);
                                }
                                else
                                {
                                    InstallerData installerData = null;
                                    if (Global.CommandLineArgumentHandler.IsLazyInviteStart())
                                    {
                                        installerData = ContextEnvironment.GetDataFromInstallerName(Global.CommandLineArgumentHandler.GetInstallerName());
                                    }
                                    // Installer data is applied only if no user has logged in on
                                    // this machine before. Its ScreenStartInfo then decides
                                    // between filling the login email and opening registration.
                                    if (installerData != null && string.IsNullOrEmpty(Global.GlobalSpecificData.LastLoggedInEmail))
                                    {
                                        if (installerData.ScreenStartInfo == InstallerData.ScreenStart.LoginScreen)
                                        {
                                            login.Model.LoginVM.Email = installerData.Email;
                                            login.Model.LoginVM.FocusToPassword?.Invoke();
                                        }
                                        else
                                        {
                                            login.Model.LoginVM.Email = installerData.Email;
                                            goToRegisterScreen(installerData.Email, installerData);
                                        }

                                    }
                                }
                            }
                            catch
                            { }
                            // On the failure path the host window is always shown and activated,
                            // even if the branch above chose to hide it.
                            Current.MainWindow.ShowWindow();
                            Current.MainWindow.Activate();
                        }
                    }), DispatcherPriority.Normal);
                }
            );
                t.Start();
            base.OnStartup(e);
        }



        /// <summary>
        /// Relaunches the app through a launcher shortcut next to the executable when "/shortcut"
        /// is passed, carrying the other arguments along.
        /// </summary>
        private void checkForShortcut()
        {
            try
            {
                var args = Environment.GetCommandLineArgs();

                // Any argument containing "restart", in any case, stops this step. That includes
                // "/restart" and "/forcerestarted". The relaunch below appends "/restart", so the
                // new instance will not relaunch again.
                if (args.Any(x => x.ToLower().Contains("restart")))
                {
                    return;
                }

                for (int i=0;i<args.Length;i++)
                {
                    if (args[i].ToLower().Equals("/shortcut"))
                    {
                        //fix if /shortcut was a parameter for something
                        string newparams = "";
                        // Every argument except the "/shortcut" one and any argument containing
                        // "shortcut" (case-sensitive) is joined with a trailing space. For
                        // example, ["app.exe", "/shortcut", "/dc"] gives "app.exe /dc ", and the
                        // relaunch arguments become that text, a space, and "/restart".
                        for (int k = 0; k < args.Length; k++)
                        {
                            if(i!=k)
                            if (!args[k].Contains("shortcut"))
                            {
                                newparams += args[k] + " ";
                            }
                        }

                        Process p = new Process();
                        // The shortcut path is the executable path with the exe file name
                        // replaced, which is a case-sensitive replacement. If no such file exists,
                        // the method returns and normal startup continues.
                        string path = System.Reflection.Assembly.GetExecutingAssembly().Location.Replace("Zenlavo.exe", "ZenlavoLauncher.lnk");
                        if (!File.Exists(path))
                        {
                            return;
                        }
                        string _params = newparams+ (string.IsNullOrEmpty(newparams)? "" : " ")+"/restart";
                        p.StartInfo.FileName = path;
                        p.StartInfo.Arguments = _params;
                        p.Start();

                        // Exits at once after launching the shortcut. The new process does the
                        // actual startup.
                        Environment.Exit(0);

                    }
                }
            }
            catch
            {}
        }

        private void checkForUpgrade()
        {
            try
            {
                var args = Environment.GetCommandLineArgs();
                int silentInstallValue = -1;
                // The loop stops one short of the end so that args[i + 1] always exists. If the
                // flag appears more than once, the last numeric value wins, and -1 means no valid
                // "/silentinstall" value was given.
                for (int i = 0; i < args.Length-1; i++)
                {
                    if (args[i].ToLower().Equals("/silentinstall"))
                    {
                        int sival;
                        if (int.TryParse(args[i + 1], out sival))
                        {
                            silentInstallValue = sival;
                        }

                    }
                }
                if (silentInstallValue == (int)SilentInstallValuesEnum.Upgrade)
                {
                    try
                    {
                        // On an upgrade, Settings.Upgrade copies the user settings over from the
                        // previous installed version before the older-format migration runs. Any
                        // other non-negative value runs only the older-format migration.
                        WinGuiV5.Properties.Settings.Default.Upgrade();
                        checkAndUpgradeFromOldApiIfNeeded();
                    }catch(Exception ex)
                    {
                        try
                        {
                            Model.Logger.LogException("Failed to update settings from previous! Reason: " + ex.Message + System.Environment.NewLine + ex);
                        }
                        catch
                        { }
                    }
                }
                else if (silentInstallValue >= 0)
                {
                    checkAndUpgradeFromOldApiIfNeeded();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Copies a fixed set of settings from one old settings folder's user.config into the
        /// current settings. It guarantees this runs at most once by setting the
        /// AlreadyUpgradedFromOldApi flag on every path, including the failure path.
        /// </summary>
        private void checkAndUpgradeFromOldApiIfNeeded()
        {
            try
            {
                if (WinGuiV5.Properties.Settings.Default.AlreadyUpgradedFromOldApi) return;

                // Looks under the local application data folder for folders whose names start with
                // the executable name. Inside each, it looks for a subfolder with one specific
                // version name, and the first match is used.
                var dirs = Directory.GetDirectories(MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenlavo")).Where(x => MyPath.GetFileName(x, true).StartsWith("Zenlavo.exe"));
                string oldsettingspath = "";
                foreach(var dir in dirs)
                {
                    var oldversiondirs = Directory.GetDirectories(dir).Where(x => MyPath.GetFileName(x, true).Equals("3.0.1190.696")).ToList();
                    if (oldversiondirs.Count > 0)
                    {
                        oldsettingspath = oldversiondirs.First();
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(oldsettingspath))
                {
                    // First throws if there is no user.config. The catch below then logs the error
                    // and still sets the flag.
                    var file = Directory.GetFiles(oldsettingspath).Where(x => x.ToLower().EndsWith("user.config")).First();
                    var content = File.ReadAllLines(file);
                    if (content.Length == 0) return;

                    // Each group of names is paired with the parser for its setting type. A
                    // setting that is not in any group is never copied.
                    var doublePropertiesNames = new string[] { "Height", "Top", "Left", "Width" };
                    Func<string, double> doubleConvert = double.Parse;
                    var intPropertiesNames = new string[] { "TresorListWidth" };
                    Func<string, int> intConvert = int.Parse;
                    var boolPropertiesNames = new string[] { "DisableLogSending", "DisableUpdateNotifications", "DisableMetricsSending" };
                    Func<string, bool> boolConvert = bool.Parse;
                    var uintPropertiesNames = new string[] { "MaxDownloadSpeed", "MaxUploadSpeed" };
                    Func<string, uint> uintConvert = uint.Parse;
                    var stringPropertiesNames = new string[] { "Language" };
                    Func<string, SelectableLanguage> strConvert = str => (SelectableLanguage)Enum.Parse(typeof(SelectableLanguage), str);

                    // Goes through the current settings' properties, so only names that exist in
                    // the current settings and appear in one of the groups are read from the old
                    // file.
                    foreach (var sp in WinGuiV5.Properties.Settings.Default.Properties)
                    {
                        var sProp = sp as System.Configuration.SettingsProperty;
                        if (sProp != null)
                        {
                            if (doublePropertiesNames.Contains(sProp.Name))
                            {
                                var val = extractValue(sProp.Name, content, doubleConvert);
                                if (val.Item1)
                                {
                                    setProperty(sProp.Name, val.Item2);
                                }
                            }
                            else if (intPropertiesNames.Contains(sProp.Name))
                            {
                                var val = extractValue(sProp.Name, content, intConvert);
                                if (val.Item1)
                                {
                                    setProperty(sProp.Name, val.Item2);
                                }
                            }
                            else if (boolPropertiesNames.Contains(sProp.Name))
                            {
                                var val = extractValue(sProp.Name, content, boolConvert);
                                if (val.Item1)
                                {
                                    setProperty(sProp.Name, val.Item2);
                                }
                            }
                            else if (uintPropertiesNames.Contains(sProp.Name))
                            {
                                var val = extractValue(sProp.Name, content, uintConvert);
                                if (val.Item1)
                                {
                                    setProperty(sProp.Name, val.Item2);
                                }
                            }
                            else if (stringPropertiesNames.Contains(sProp.Name))
                            {
                                var val = extractValue(sProp.Name, content, strConvert);
                                if (val.Item1)
                                {
                                    setProperty(sProp.Name, val.Item2);
                                }
                            }
                        }

                    }

                    WinGuiV5.Properties.Settings.Default.AlreadyUpgradedFromOldApi = true;
                    WinGuiV5.Properties.Settings.Default.Save();
                    // The old folder is deleted only after the new values have been saved.
                    Directory.Delete(oldsettingspath, true);
                }
                else
                {
                    WinGuiV5.Properties.Settings.Default.AlreadyUpgradedFromOldApi = true;
                    WinGuiV5.Properties.Settings.Default.Save();
                }
            }
            catch (Exception ex)
            {
                Model.Logger.LogException(ex);
                WinGuiV5.Properties.Settings.Default.AlreadyUpgradedFromOldApi = true;
                WinGuiV5.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Returns (true, value) for the first line that contains the key in double quotes, reading
        /// the value from the line after it. The quotes keep "Width" from matching the
        /// "TresorListWidth" line. For example, a line naming "Width" followed by a line whose
        /// value tag holds 800 gives (true, 800.0).
        /// </summary>
        private Tuple<bool, T> extractValue<T>(string key, string[] content, Func<string, T> converter)
        {
            // The loop stops one line early so that content[i + 1] is always in range. A key on
            // the last line is therefore never found.
            for (int i = 0; i < content.Length-1; i++)
            {
                if (content[i].Contains("\"" + key + "\""))
                {
                    var strvalue = content[i + 1].Trim();
                    strvalue = strvalue.Replace("<value>", "");
                    strvalue = strvalue.Replace("</value>", "");
                    // Parsing follows the converter. double.Parse, for instance, uses the current
                    // culture. A parse exception propagates to checkAndUpgradeFromOldApiIfNeeded,
                    // which ends the migration there.
                    return new Tuple<bool, T>(true, converter(strvalue));
                }
            }
            return new Tuple<bool, T>(false,default(T));
        }

        /// <summary>
        /// Each cast unboxes, so it needs the exact type that the matching converter produced. A
        /// name that is not listed here is ignored.
        /// </summary>
        private void setProperty(string propName,object value)
        {
            if(propName == "Height")
            {
                WinGuiV5.Properties.Settings.Default.Height = (double)value;
            }
            else if(propName == "Top")
            {
                WinGuiV5.Properties.Settings.Default.Top = (double)value;
            }
            else if(propName == "Left")
            {
                WinGuiV5.Properties.Settings.Default.Left = (double)value;
            }
            else if(propName == "Width")
            {
                WinGuiV5.Properties.Settings.Default.Width = (double)value;
            }
            else if(propName == "TresorListWidth")
            {
                WinGuiV5.Properties.Settings.Default.TresorListWidth = (int)value;
            }
            else if(propName == "DisableLogSending")
            {
                WinGuiV5.Properties.Settings.Default.DisableLogSending = (bool)value;
            }
            else if(propName == "DisableUpdateNotifications")
            {
                WinGuiV5.Properties.Settings.Default.DisableUpdateNotifications = (bool)value;
            }
            else if(propName == "DisableMetricsSending")
            {
                WinGuiV5.Properties.Settings.Default.DisableMetricsSending = (bool)value;
            }
            else if(propName == "MaxDownloadSpeed")
            {
                WinGuiV5.Properties.Settings.Default.MaxDownloadSpeed = (uint)value;
            }
            else if(propName == "MaxUploadSpeed")
            {
                WinGuiV5.Properties.Settings.Default.MaxUploadSpeed = (uint)value;
            }
            else if(propName == "Language")
            {
                WinGuiV5.Properties.Settings.Default.Language = (SelectableLanguage)value;
            }
        }

        /// <summary>
        /// Opens registration. Saved registration data, stored as "first|last|invite email",
        /// overrides the installer's names wherever a saved field is non-empty.
        /// </summary>
        private void goToRegisterScreen(string loginemail, InstallerData data=null)
        {
            string firstname = null;
            string lastname = null;
            string invitemail = null;
            if (data != null)
            {
                firstname = data.FirstName;
                lastname = data.LastName;
            }

            if (!String.IsNullOrEmpty(Global.GlobalSpecificData.RegSavedInfos))
            {
                var allsavedinfo = Global.GlobalSpecificData.RegSavedInfos.Split(new char[] { '|' });
                // Only a value with exactly three fields is used and then cleared, so it is
                // consumed once. A value in any other shape is left unchanged.
                if (allsavedinfo.Length == 3)
                {
                    if (!string.IsNullOrEmpty(allsavedinfo[0]))
                    {
                        firstname = allsavedinfo[0];
                    }
                    if (!string.IsNullOrEmpty(allsavedinfo[1]))
                    {
                        lastname = allsavedinfo[1];
                    }
                    if (!string.IsNullOrEmpty(allsavedinfo[2]))
                    {
                        invitemail = allsavedinfo[2];
                    }

                    Global.GlobalSpecificData.RegSavedInfos = "";
                }
            }

            var regInput = new RegisterModelInputParameters
            {
                EmailHint = invitemail ?? loginemail,
                FirstNameHint = firstname,
                LastNameHint = lastname,
            };

            var reg = new ModelCreator<RegisterWindow, RegisterModel>().CreateModelWindow(regInput);
            WindowsSwitcher.Switch(reg);

            if (Current.MainWindow is WindowHost)
            {
                Current.MainWindow.ShowWindow();
                Current.MainWindow.Activate();
            }
            // A second show and activate is queued on the dispatcher, so focus is set in the
            // register window after the switch has been processed.
            Current.Dispatcher.BeginInvoke(new Action(() => {
                Current.MainWindow.ShowWindow();
                Current.MainWindow.Activate();
                reg.Window.SetMyFocus();
            }));
        }

        /// <summary>
        /// Returns false when another process is running from the same executable path. That
        /// process is then sent this start's link or a show-up request, and this process ends. With
        /// "/restart" (exact match, any case) the check is skipped, because the old instance may
        /// still be exiting.
        /// </summary>
        private bool checkIfMultipleInstances()
        {
            if (
                !Environment.GetCommandLineArgs().Any(x => x.ToLower().Equals("/restart"))
                )
            {
                Process runningProcess = System.Diagnostics.Process.GetCurrentProcess();
                string appLocation = System.Reflection.Assembly.GetExecutingAssembly().Location;
                try
                {
                    System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName(runningProcess.ProcessName);
                    // GetProcessesByName includes this process, so cnt > 1 means at least one
                    // other copy of the same file is running. Processes whose MainModule cannot be
                    // read are skipped.
                    if (processes.Length > 1)
                    {
                        int cnt = 0;
                        string windowTitle = "";
                        foreach (System.Diagnostics.Process processInThe in processes)
                        {
                            try
                            {
                                if (String.Equals(processInThe.MainModule.FileName, appLocation, StringComparison.CurrentCultureIgnoreCase))
                                {
                                    cnt++;
                                    // Only the first matching title is kept. It may be this
                                    // process's own empty title, and then "Zenlavo" is used
                                    // instead.
                                    if (windowTitle == "")
                                    {
                                        windowTitle = processInThe.MainWindowTitle;
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                        if (cnt > 1)
                        {
                            if (windowTitle == "")
                            {
                                windowTitle = "Zenlavo";
                            }

                            // The forwarding runs in the background and the method returns false
                            // right away. Once the message has been sent, or the send has failed,
                            // KillClientNowDeprecated is called.
                            Task.Run(async () => {
                                string msg;
                                Task t = null;
                                if (IsMessageTypeStart(out msg))
                                {
                                    try
                                    {
                                        t = SendMessageViaPipe(msg);
                                    }
                                    catch
                                    { }
                                }
                                else
                                {
                                    t = sendWindowToFrontCommand(windowTitle);
                                }
                                if (t != null)
                                {
                                    await t;
                                }
                                ModelCreatorHelpers.KillClientNowDeprecated();
                            });

                            return false;
                        }
                    }
                }
                catch (Exception)
                {
                }

            }
            return true;
        }

        /// <summary>
        /// True only when the command line is the executable plus exactly one argument that starts
        /// with the app's URL scheme prefix. That argument is returned in msg.
        /// </summary>
        internal static bool IsMessageTypeStart(out string msg)
        {
            msg = null;
            if (Environment.GetCommandLineArgs().Length != 2)
            {
                return false;
            }
            string secondArg = Environment.GetCommandLineArgs()[1];
            if (secondArg.StartsWith("zenlavo://"))
            {
                msg = secondArg;
                return true;
            }
            return false;
        }

        void handleRenderThreadFailure()
        {
            WindowHost.ForceSoftwareRender = true;
            System.Windows.Media.RenderOptions.ProcessRenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;
        }

        /// <summary>
        /// Connects to the running instance's pipe, waiting up to 5 seconds to connect, with
        /// 3-second read and write timeouts, and sends the message. If no connection is made, or
        /// the send fails, the message is dropped silently.
        /// </summary>
        internal async Task SendMessageViaPipe(string msg)
        {
            try
            {
                NamedPipeClient ntpcli = new NamedPipeClient("ZenlavoGui2");
                ntpcli.DefaultReadTimeout = 3000;
                ntpcli.DefaultWriteTimeout = 3000;
                if (ntpcli.Connect(5000))
                {
                    await MessageStreamImplementation.SendMessageAsync(ntpcli, msg);
                    ntpcli.Dispose();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Asks the running instance to show itself through a shell-extension "showUp" command. If
        /// the pipe connection or the send fails, it falls back to bringWindowToFront with the
        /// window title found earlier.
        /// </summary>
        async Task sendWindowToFrontCommand(string windowTitle)
        {
            try
            {
                NamedPipeClient ntpcli = new NamedPipeClient("ZenlavoGui2");
                ntpcli.DefaultReadTimeout = 3000;
                ntpcli.DefaultWriteTimeout = 3000;
                if (!ntpcli.Connect(5000))
                {
                    bringWindowToFront(windowTitle);
                    return;
                }
                await MessageStreamImplementation.SendMessageAsync(ntpcli, "shellext v1 invokeCommand showUp " + Dummies.GetEmptyShellExtFileMenuRequest());
                ntpcli.Dispose();
            }
            catch
            {
                bringWindowToFront(windowTitle);
            }
        }

        public static void bringWindowToFront(String title)
        {
        }

        /// <summary>
        /// Stops the STA scheduler first, then destroys the core and the host window, and calls
        /// Shutdown last. A failure while stopping the scheduler is ignored, so shutdown still
        /// continues.
        /// </summary>
        public async Task ZenlavoShutdown()
        {
            try
            {
                Current.StaTaskScheduler.StopAndClear();
            }
            catch
            {

            }

            await CoreBase.DestroyAsync();
            (Current.MainWindow as WindowHost)?.Destroy();
            Current.Shutdown();
        }

        /// <summary>
        /// Creates the debug model on demand when neither the "/dc" argument nor the profile check
        /// set it up during construction.
        /// </summary>
        public void OpenDebugConsole()
        {
            if (debugModel == null)
            {
                debugModel = new DebugModel();
            }
            debugModel.ShowDebugConsole();
        }

        /// <summary>
        /// Calls Init on the model before switching to it, and takes only an email hint, with no
        /// name hints.
        /// </summary>
        public void ShowRegistrationWindow(string emailHint)
        {
            var modelholder = new ModelCreator<RegisterWindow,RegisterModel>().CreateModelWindow(new RegisterModelInputParameters { EmailHint = emailHint });
            modelholder.Model.Init();
            WindowsSwitcher.Switch<RegisterWindow, RegisterModel>(modelholder);
        }

        /// <summary>
        /// Hides and disposes the tray icon before exiting so that the icon does not linger in the
        /// notification area.
        /// </summary>
        public void KillAndHardRestartClientNow(string restartParam)
        {
            try
            {
                Global.Systray.SystrayIcon.IsVisible = false;
                Global.Systray.SystrayIcon.Dispose();
            }
            catch
            {

            }

            // A null or "restart" argument relaunches with "/restart". Any other value is
            // normalised to one leading slash, so "foo" and "/foo" both become "/foo".
            if (restartParam == null || restartParam == "restart")
            {
                Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/restart");
            } else
            {
                if (restartParam.StartsWith("/"))
                {
                    restartParam = restartParam.Substring(1);
                }
                Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location, "/" + restartParam);
            }            
            // Ends the process immediately, without the normal WPF shutdown. A "/restart" relaunch
            // skips the single-instance check, because this process may still be running while the
            // new one starts.
            Environment.Exit(0);
        }
    }
}
