using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.NamedPipe;
using WinGuiV5.Updater;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using static Zenlavo.AsyncApi.Messages.Helpers.Types;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The objects of the running client that do not belong to a user (App.Global): the command
    /// line, the machine-wide settings (GlobalSpecificData, saved in settings.xml), the engine
    /// (TheCore, set by CoreInitializer), language, validation, the computer status and update
    /// checks, the shell-extension communicator, and the exit of the application.
    /// </summary>
    public class GlobalObjects
    {
        private readonly CancellationTokenSource schedulerCancellation = new CancellationTokenSource();

        public GlobalObjects()
        {
            CommandLineArgumentHandler = new CommandLineArgumentHandler();
            GlobalSpecificData = GlobalData.Create(MyPath.Combine(true, ContextEnvironment.DefaultZenlavoDirectory, "settings.xml"), out _);
            Validator = new Validator();
            LanguageHandler = new LanguageHandler();
            Scheduler = new TimedTaskScheduler(schedulerCancellation.Token);
            UpdateChecker = new UpdateChecker(this);
        }

        public CommandLineArgumentHandler CommandLineArgumentHandler { get; }

        public GlobalData GlobalSpecificData { get; }

        internal Validator Validator { get; }

        public LanguageHandler LanguageHandler { get; }

        public TimedTaskScheduler Scheduler { get; }

        internal UpdateChecker UpdateChecker { get; }

        internal CoreInitializer CoreInitializer { get; set; }

        public Core TheCore { get; set; }

        public ComputerStatusChecker ComputerStatusChecker { get; set; }

        public ShellCommunicator.ShellCommunicator ShellCommunicator { get; set; }

        public bool IsFirstStart { get; set; }

        /// <summary>Set by the login screen before the first login of this installation.</summary>
        public bool IsPreFirstLogin { get; set; }

        public bool IsExitInProgress { get; private set; }

        /// <summary>Runs the computer status check (activity, connectivity, window state) on the scheduler.</summary>
        public void InitUserActivityWatch()
        {
            if (ComputerStatusChecker != null)
                Scheduler.TryAddTask(ComputerStatusChecker);
        }

        /// <summary>After the pipe server restarted, the shell-extension communicator is built again on it.</summary>
        public void RestartShellCommunicator(NamedPipeServer pipeServer)
        {
            ShellCommunicator?.Destroy();
            ShellCommunicator = new ShellCommunicator.ShellCommunicator(pipeServer, LanguageHandler.CurrentZenlavoAppLanguage);
        }

        internal Task NavigateToUpgradeSiteAsync(UpgradeMetricsType upgradeReason)
        {
            return CommonUtils.NavigateToUpgradeSiteAsync(this, upgradeReason);
        }

        /// <summary>Whether anonymous logs are sent: kept in the settings and told to the engine.</summary>
        public async Task SetLogSendSettingAsync(bool sendLogs)
        {
            GlobalSpecificData.SendAnonymousLogsEnabled = sendLogs;
            Properties.Settings.Default.DisableLogSending = !sendLogs;
            Properties.Settings.Default.Save();
            await CoreBase.SetLogSettingsAsync(new LogSettings { SendLogs = sendLogs ? OptionalBool.True : OptionalBool.False });
        }

        /// <summary>Sets the engine's transfer limits (and the hours they apply in, when scheduled) and keeps them in the settings.
        /// The speeds come in KB/s, as the settings page shows and keeps them (0 = no limit); the engine takes bytes/s.</summary>
        public async Task SetBandwidthAsync(bool downloadLimitEnabled, int maxDownloadSpeed, bool uploadLimitEnabled, int maxUploadSpeed,
            bool isSchedulerEnabled, IEnumerable<BandwidthSettings.Types.LimitedInterval> schedulerIntervals)
        {
            var settings = new BandwidthSettings
            {
                DownloadLimitEnabled = downloadLimitEnabled,
                MaxDownloadSpeed = (ulong)Math.Max(0, maxDownloadSpeed) * 1024,
                UploadLimitEnabled = uploadLimitEnabled,
                MaxUploadSpeed = (ulong)Math.Max(0, maxUploadSpeed) * 1024,
                IsSchedulerEnabled = isSchedulerEnabled
            };
            if (schedulerIntervals != null)
                settings.SchedulerInterval.AddRange(schedulerIntervals);

            await CoreBase.SetBandwidthSettingsAsync(settings);

            Properties.Settings.Default.MaxDownloadSpeed = downloadLimitEnabled ? (uint)Math.Max(0, maxDownloadSpeed) : 0;
            Properties.Settings.Default.MaxUploadSpeed = uploadLimitEnabled ? (uint)Math.Max(0, maxUploadSpeed) : 0;
            Properties.Settings.Default.IsBandwidthLimitScheduler = isSchedulerEnabled;
            Properties.Settings.Default.Save();
        }

        /// <summary>Stops the engine.</summary>
        public Task DestroyCoreAsync()
        {
            return Core.DestroyAsync();
        }

        /// <summary>Stops the engine (unless told not to) and shuts the application down.</summary>
        public async Task ExitFromApplicationAsync(bool destroyCore = true)
        {
            if (IsExitInProgress)
                return;
            IsExitInProgress = true;

            if (destroyCore)
            {
                try
                {
                    await DestroyCoreAsync();
                }
                catch (Exception ex)
                {
                    Logger.LogException("Failed to destroy core on exit.", ex);
                }
            }

            ShutDown();
        }

        /// <summary>Shuts the application down without stopping the engine (it was stopped already).</summary>
        public void ExitFromApplicationWithoutDestroy()
        {
            IsExitInProgress = true;
            ShutDown();
        }

        private void ShutDown()
        {
            schedulerCancellation.Cancel();
            ShellCommunicator?.Destroy();
            DispatcherExtensions.RunOnGui(() =>
            {
                App.Current.ZenlavoShutdown();
                App.Current.Shutdown();
            });
        }
    }
}
