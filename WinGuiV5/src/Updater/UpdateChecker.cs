/*
 * Tracks an installer announced by the core and runs it. The constructor subscribes to the core's
 * global state event. The first state that carries an updater path records the path and version
 * and raises NewUpdateAvailable once. Update then verifies the installer, saves the main window
 * placement and tears down the core. It then starts a watchdog process with the old and new
 * versions, launches the installer silently and exits the process. Two integer flags, changed with
 * Interlocked, keep the event from firing twice and Update from running concurrently.
 */
namespace WinGuiV5.Updater
{
    using System;

    using ZenlavoModel;
    using WinGuiV5.Services;

    using Zenlavo.AsyncApi.Messages;

    using Zenlavo.AsyncCore.ManagedWrapper;

    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    using WinGuiV5.Utilities;

    internal class UpdateChecker
    {

        #region Variables

        private GlobalObjects global;

        private string updatePath;

        private VersionNumber newVersion;

        /// <summary>
        /// 0 until NewUpdateAvailable has fired, then 1; it is reset to 0 only when a handler
        /// throws, so a later state event retries.
        /// </summary>
        private int newUpdateAvailableSent;

        /// <summary>
        /// 1 while Update runs; a call that finds it at 1 returns at once without doing anything.
        /// </summary>
        private int updating;

        #endregion

        #region Constructors

        public UpdateChecker(GlobalObjects global)
        {
            this.global = global;
            this.updatePath = "";
            this.updating = 0;
            this.newUpdateAvailableSent = 0;
            CoreBase.GlobalStateEvent += this.Core_GlobalStateEvent;
        }

        #endregion

        #region Events

        public event Action<UpdateChecker> NewUpdateAvailable;

        #endregion

        #region Event Handlers

        private void Core_GlobalStateEvent(GlobalState arg)
        {
            if (!string.IsNullOrEmpty(arg.UpdaterPath))
            {
                // Path and version are overwritten on every state that has a path, even after the
                // event has fired, so Update uses the latest announced installer.
                this.updatePath = CommonUtils.FromUnc(arg.UpdaterPath);
                this.newVersion = arg.UpdaterVersion;

                if (Interlocked.CompareExchange(ref this.newUpdateAvailableSent, 1, 0) == 0)
                {
                    try
                    {
                        this.NewUpdateAvailable?.Invoke(this);
                    }
                    catch (Exception e)
                    {
                        App.Current.Logger.LogError("Error firing event New update available!", e);
                        Interlocked.Exchange(ref this.newUpdateAvailableSent, 0);
                    }
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True once any state carried an updater path; it is not cleared when verification later
        /// fails.
        /// </summary>
        public bool HasUpdate => this.updatePath != "";

        #endregion

        #region Methods

        public async Task Update()
        {
            if (Interlocked.CompareExchange(ref this.updating, 1, 0) == 0)
            {
                try
                {
                    if (!this.HasUpdate)
                    {
                        // Thrown inside the try, so the finally still clears the running flag
                        // before the caller sees the exception.
                        throw new Exception("No update available yet!");
                    }

                    // A failed verification also deletes the installer file (see VerifyUpdate).
                    var verify = UpdateHelpers.VerifyUpdate(this.updatePath);
                    if (verify == UpdateVerificationResult.NoError)
                    {
                        try
                        {
                            App.Current.Logger.LogError("Updating from " + GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IVersionNumberService>().GetVersionNumberString() + " to newer version! Starting update...:" + this.updatePath);
                            // Window properties belong to the UI thread, so they are read through
                            // the dispatcher.
                            App.Current.Dispatcher.Invoke(() =>
                            {
                                // Placement is saved only for a measured window with Top and Left
                                // above zero; a window at or beyond the screen origin keeps the
                                // earlier saved values.
                                if (App.Current != null &&
                                    App.Current.MainWindow != null &&
                                    App.Current.MainWindow.ActualHeight > Double.Epsilon &&
                                    App.Current.MainWindow.ActualWidth > Double.Epsilon &&
                                    App.Current.MainWindow.Top > Double.Epsilon &&
                                    App.Current.MainWindow.Left > Double.Epsilon)
                                {
                                    Properties.Settings.Default.MinimizedToTray = App.Current.Global.ComputerStatusChecker.WindowOnSystray;
                                    // A maximized window saves its restore size, not the screen size.
                                    Properties.Settings.Default.Height = App.Current.MainWindow.WindowState == WindowState.Maximized ? App.Current.MainWindow.RestoreBounds.Height : App.Current.MainWindow.ActualHeight;
                                    Properties.Settings.Default.Width = App.Current.MainWindow.WindowState == WindowState.Maximized ? App.Current.MainWindow.RestoreBounds.Width : App.Current.MainWindow.ActualWidth;
                                    Properties.Settings.Default.Top = App.Current.MainWindow.Top;
                                    Properties.Settings.Default.Left = App.Current.MainWindow.Left;
                                    Properties.Settings.Default.Save();
                                }
                            });
                        }
                        catch
                        {
                            // failed to Update settings!
                        }

                        var isMain = CommonUtils.CheckIsOnMainThread();

                        // Stop the app, but don't kill it so settings and other files can store changes
                        await Task.WhenAny(Task.Delay(Consts.StopClientWhenUpdating), this.global.DestroyCoreAsync());

                        // Start watchdog after the application is stopped

                        var versionNumberService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IVersionNumberService>();
                        // By here the core teardown has finished or its time limit has passed; the
                        // watchdog gets the running version, the target version and the installer
                        // path.
                        this.startWatchdog(versionNumberService.GetVersionNumberString(),  versionNumberService.VersionNumberToString(this.newVersion), this.updatePath);                        

                        // The path is quoted so spaces survive; the arguments request a silent
                        // install with no restart.
                        System.Diagnostics.Process.Start("\"" + this.updatePath + "\"", "/s /v\"/quiet /qn /norestart\"");                        

                        // The core was already torn down above, so the exit path that skips
                        // teardown is used.
                        this.global.ExitFromApplicationWithoutDestroy();

                        // this can stay, because at this point everything should be stopped, no deadlock should be expected
                        Environment.Exit(0);
                    }
                    else
                    {
                        throw new Exception("Update could not be verified! Reason: " + verify);
                    }
                }
                finally
                {
                    this.updating = 0;
                }
            }
        }

        /// <summary>
        /// Writes the embedded watchdog executable into the default application directory, unless a
        /// file already exists there, in which case that file is used unchanged. A write failure is
        /// only logged and the start is still attempted. Start failures are logged too, so Update
        /// continues to the installer either way.
        /// </summary>
        private void startWatchdog(string oldVersion, string newerVersion, string pathToUpdater)
        {
            try
            {                
                var file = Properties.FileResources.UpdaterWatchdog;
                var destPath = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "UpdaterWatchdog.exe";

                if (!System.IO.File.Exists(destPath))
                {
                    try
                    {                        
                        using (var fs = new System.IO.FileStream(destPath, System.IO.FileMode.OpenOrCreate))
                        {
                            fs.Write(file, 0, file.Length);
                        }
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            Model.Logger.LogException("Failed to unpack updater watchdog dll!", ex);
                        }
                        catch
                        {
                            // Nothing to do here, just to keep the application from being crashed.
                        }
                    }
                }

                // Arguments are old version, new version and the quoted installer path, in that
                // order, separated by spaces.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(destPath, oldVersion + " " + newerVersion + " \"" + pathToUpdater + "\"")
                {
                    CreateNoWindow = true,
                    WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                    UseShellExecute = true
                });
            }
            catch (Exception e)
            {
                Model.Logger.LogException("Failed to start updater watchdog dll! ", e);
            }
        }

        #endregion
        
    }
}
