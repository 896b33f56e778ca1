/*
 * Backs the integrated settings page: it builds the page's view model from the current user's
 * data, connects the page commands to core, service and dialog calls, and fills proxy and
 * bandwidth fields from saved configuration. Initialize must run first. It subscribes to core
 * userspace-state events, assigns the commands and then calls Reinit, which reloads proxy and
 * bandwidth values and starts an update check through the update command assigned just before.
 * Reinit can be called again later to refresh the page, and Dispose detaches the event handler and
 * clears the view model. Slow work such as add-on install, updates and log collection runs on the
 * thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Communication;
using GalaSoft.MvvmLight.Ioc;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Microsoft.Win32;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.Logout.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.DebugConsole;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Outlook;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.WebDAV;
using WinGuiV5.Services.Network;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Model
{
    /// <summary>
    /// IntegratedSettingsVm stays null until Initialize runs, so GetViewModel returns null before
    /// then.
    /// </summary>
    internal class IntegratedSettingsModel : ZenlavoModelBase, ICacheableModel, ICreatableModel, IDisposable
    {
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IMainService _mainService;
        private readonly INavigationService _navigationService;
        private readonly IOutlookInstallerService _outlookInstallerService;

        /// <summary>
        /// Guards the proxy radio selection. SetProxyToViewModelFromFileConfig picks the selection
        /// only while this is false and then sets it to true, so later reloads refresh host and
        /// port without overriding the user's pick. Initialize and SetProxyModeAsync clear it to
        /// force a fresh selection.
        /// </summary>
        private bool initialProxyTypeSet = false;
        public bool IsInitialized { get; set; }
        public IntegratedSettingsViewModel IntegratedSettingsVm { get; set; }
        public UserSpecificObjects CurrentUser { get; set; }
        /// <summary>
        /// Resolves the four services from the default SimpleIoc container, so each must be
        /// registered before this model is constructed.
        /// </summary>
        public IntegratedSettingsModel()
        {
            _userSpecificObjectsService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _mainService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IMainService>();
            _navigationService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<INavigationService>();
            _outlookInstallerService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IOutlookInstallerService>();
        }
        public void Initialize(IModelInputParameters parameters)
        {
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Settings);
            CurrentUser = _userSpecificObjectsService.UserSpecificObjects;
            IntegratedSettingsVm = new IntegratedSettingsViewModel(CurrentUser.IsZenlavoZenlavoUser)
            {
                EnableZenlavoDriveThumbnails = WebDavUtils.IsThumbnailsEnabled

            };

            // Cleared so the first proxy load in Reinit below takes the radio selection from the
            // saved proxy again, also when Initialize runs a second time.
            initialProxyTypeSet = false;

            // Until Dispose removes this handler, each userspace-state event from the core is
            // pushed into the view model.
            TheCore.UserspaceStateEvent += TheCore_UserspaceStateEvent;
            IntegratedSettingsVm.InitializeSettingsViewModel(
                CurrentUser.Global.GlobalSpecificData,
                CurrentUser, CurrentUser.Name,
                CurrentUser.Email,
                CurrentUser.Global.GlobalSpecificData.AutologinEnabled,
                CurrentUser.OsManager,
                CurrentUser.UserspaceState,
            async (lang) =>
                    {
                        // Language callback: sends the server form of the chosen language to the
                        // core and hands back the response's error code, or Success when the
                        // response carries no error object.
                        try
                        {
                            var res = await CoreBase.SetLanguageAsync(CurrentUser.Global.LanguageHandler.ToServerString(lang));
                            if (res.Error.IsError())
                            {
                                await App.Current.Logger.LogAsync("Failed to set language, reason: " + res.Error.Code.ToString());
                            }
                            return res.Error?.Code ?? ErrorCode.Success;
                        }
                        catch (Exception e)
                        {
                            // An exception is only logged; the callback then reports Success, so
                            // the view model sees no failure in that case.
                            await App.Current.Logger.LogErrorAsync("Failed to set language, reason: ", e);
                        }
                        return ErrorCode.Success;
                    }, false, false, _mainService.MainModel.MainWindowVm.UpdateEverything);

            // Installer initialization is not awaited, so Initialize goes on wiring commands while
            // it runs on the thread pool.
            TaskUtilities.FireAndForgetQuietAsync(InitializeOutlookButtonsAsync());


            IntegratedSettingsVm.InstallOutlookPluginCommand = new AsyncDelegateCommand(async _ =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_InstallClicked);

                // Install runs on a thread-pool thread; its boolean result becomes the "success"
                // metrics value, logged together with source "settings".
                await Task.Run(() =>
                {
                    var source = new Dictionary<string, string>()
                    {
                        { "source", "settings" },
                        { "success", _outlookInstallerService.Install().ToMetricsBool() },
                    };
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Installed, source);
                });
            });

            // Uninstall runs synchronously after both metrics are logged, so the metrics are sent
            // even if uninstall then fails.
            IntegratedSettingsVm.RemoveOutlookPluginCommand = new DelegateCommand(a =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_Outlook_UninstallClicked);
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Uninstalled, new Dictionary<string, string> { { "source", "settings" } });
                _outlookInstallerService.Uninstall();
            });


            IntegratedSettingsVm.EmptyAllTrashesCommand = new AsyncDelegateCommand(async _ =>
            {
                await EmptyAllTrashesAsync(CurrentUser, MetricsSource.Settings);
            });

            IntegratedSettingsVm.SetBandwidthCommand = new AsyncDelegateCommand(async a =>
            {
                try
                {
                    // Stays null when the scheduler is off, and null is what SetBandwidthAsync
                    // receives in that case.
                    List<BandwidthSettings.Types.LimitedInterval> interval = null;

                    if (IntegratedSettingsVm.IsLimitScheduler && IntegratedSettingsVm.LimitSettings != null)
                    {
                        interval = new List<BandwidthSettings.Types.LimitedInterval>();

                        // LimitSettings is a 7 by 24 grid of rows by hour, where 1 marks a limited
                        // hour, giving 168 intervals. The offset rotates rows for a Sunday-first
                        // week: with offset 6, row 0 becomes DayOfWeek 6, row 1 becomes 0 and row
                        // 6 becomes 5; with offset 0 the row index is the day number.
                        uint offset = DateTimeFormatter.IsSundayFirstWeek() ? 6u : 0u;
                        for (uint i = 0; i < 7; i++)
                        {
                            for (uint j = 0; j < 24; j++)
                            {
                                interval.Add(new BandwidthSettings.Types.LimitedInterval
                                {
                                    DayOfWeek = (i + offset) % 7,
                                    HourOfDay = j,
                                    IsLimited = IntegratedSettingsVm.LimitSettings[i, j] == 1
                                });
                            }
                        }
                    }
                    else if (IntegratedSettingsVm.IsLimitScheduler)
                    {
                        // Scheduler on but no grid from the page: the core's saved intervals are
                        // sent back unchanged, or null if global state or its bandwidth settings
                        // are missing.
                        interval = CoreBase.GlobalState?.BandwidthSettings?.SchedulerInterval?.ToList();
                    }

                    // A schedule with neither an upload nor a download limit has nothing to apply,
                    // so the scheduler flag is dropped before saving.
                    if (!IntegratedSettingsVm.UploadLimitSet && !IntegratedSettingsVm.DownloadLimitSet && IntegratedSettingsVm.IsLimitScheduler)
                    {
                        IntegratedSettingsVm.IsLimitScheduler = false;
                    }

                    // For a direction without a limit the flag is false and the
                    // previous-or-default value from LoadLimits is sent instead, e.g. 500 for
                    // download when the core had no stored maximum.
                    await App.Current.Global.SetBandwidthAsync(IntegratedSettingsVm.DownloadLimitSet,
                                                               (IntegratedSettingsVm.DownloadLimitSet ? IntegratedSettingsVm.DownloadLimit : (int)IntegratedSettingsVm.PreviousOrDefaultDownloadLimit),
                                                               IntegratedSettingsVm.UploadLimitSet,
                                                               (IntegratedSettingsVm.UploadLimitSet ? IntegratedSettingsVm.UploadLimit : (int)IntegratedSettingsVm.PreviousOrDefaultUploadLimit),
                                                               IntegratedSettingsVm.IsLimitScheduler,
                                                               interval);

                    ToastManager.Instance.ShowToastNotification(Resources.Settings_BandwidthSaved, MessageBoxIconTypes.Success);
                }
                catch (Exception e)
                {
                    // Any failure while building or saving shows the error toast and is logged; it
                    // is not rethrown to the command.
                    ToastManager.Instance.ShowToastNotification(Resources.Settings_BandwidthSaveFailed, MessageBoxIconTypes.Error);
                    await App.Current.Logger.LogErrorAsync("Failed to set bandwidth limit!", e);
                }
            });

            // Turning off the overall limit also turns off the scheduler, so a schedule never
            // stays on without a limit.
            this.IntegratedSettingsVm.OnDangerousPropertyChanged(x => x.LimitSet, () =>
            {
                if (!IntegratedSettingsVm.LimitSet)
                {
                    IntegratedSettingsVm.IsLimitScheduler = false;
                }
            });

            // When the core already knows an updater path, the new-version state is shown at once
            // and no check is forced.
            IntegratedSettingsVm.CheckForUpdatesCommand = new AsyncDelegateCommand(async a =>
            {
                if (!string.IsNullOrEmpty(CoreBase.GlobalState?.UpdaterPath))
                {
                    IntegratedSettingsVm.UpdateCheckingInProgress = false;
                    IntegratedSettingsVm.VersionStatus = Properties.Resources.Settings_NewVersionAvailable;
                    IntegratedSettingsVm.HasNewUpdate = true;
                    return;
                }

                var updateTask = CoreBase.ForceUpdateCheckAsync();
                // Progress text appears only if the check has not finished after 2 seconds. A
                // status other than RanToCompletion covers both still running and faulted;
                // awaiting a faulted task throws into the catch, which resets the status fields.
                await Task.Delay(2000);

                if (updateTask.Status != TaskStatus.RanToCompletion)
                {
                    IntegratedSettingsVm.UpdateCheckingInProgress = true;
                    IntegratedSettingsVm.VersionStatus = Properties.Resources.Settings_UpdateCheckTexting;
                    try
                    {
                        await updateTask;

                        if (!string.IsNullOrEmpty(CoreBase.GlobalState?.UpdaterPath))
                        {
                            IntegratedSettingsVm.UpdateCheckingInProgress = false;
                            IntegratedSettingsVm.VersionStatus = Properties.Resources.Settings_NewVersionAvailable;
                            IntegratedSettingsVm.HasNewUpdate = true;
                            return;
                        }

                        // Check finished without an updater path: progress flag, status text and
                        // update flag are cleared.
                        IntegratedSettingsVm.UpdateCheckingInProgress = false;
                        IntegratedSettingsVm.VersionStatus = "";
                        IntegratedSettingsVm.HasNewUpdate = false;
                    }
                    catch
                    {
                        IntegratedSettingsVm.UpdateCheckingInProgress = false;
                        IntegratedSettingsVm.VersionStatus = "";
                        IntegratedSettingsVm.HasNewUpdate = false;
                    }
                }
                else if (!string.IsNullOrEmpty(CoreBase.GlobalState?.UpdaterPath))
                {
                    // Reached only when the check completed within the 2 seconds and an updater
                    // path exists; a quick check without one leaves the fields as they were.
                    IntegratedSettingsVm.UpdateCheckingInProgress = false;
                    IntegratedSettingsVm.VersionStatus = Properties.Resources.Settings_NewVersionAvailable;
                    IntegratedSettingsVm.HasNewUpdate = true;
                    return;
                }
            });

            IntegratedSettingsVm.UpdateNowCommand = new AsyncDelegateCommand(async a =>
            {
                // The flag is set before the update starts and reset only on failure; a successful
                // update leaves it set.
                IntegratedSettingsVm.UpdateInProgress = true;
                await Task.Run(async () =>
                {
                    try
                    {
                        await App.Current.Global.UpdateChecker.Update();
                    }
                    catch(Exception e)
                    {
                        // Each cleanup step has its own try, so a failing flag reset or log write
                        // still lets the error dialog show.
                        try
                        {
                            IntegratedSettingsVm.UpdateInProgress = false;
                        }
                        catch { }
                        try
                        {
                            await App.Current.Logger.LogErrorAsync("Update failed! Reason:", e);
                        }
                        catch (Exception)
                        {

                        }

                        // The dialog is shown on the GUI thread because this handler runs on a
                        // thread-pool thread.
                        await RunOnGuiAsync(() =>
                        {
                            MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Settings_UpdateFailed);
                        });
                    }
                });


            });

            IntegratedSettingsVm.SendLogsCommand = new AsyncDelegateCommand(async a =>
            {
                IntegratedSettingsVm.SendingLogs = true;

                // When anonymous log sending is off, it is switched on only for this send and
                // switched off again afterwards, also when the send fails.
                try
                {
                    if (!IntegratedSettingsVm.SendAnonymousLogsEnabled)
                    {
                        await CurrentUser.Global.SetLogSendSettingAsync(true);
                    }
                    await Task.Run(() => CoreBase.SendLogsAsync());
                }
                finally
                {
                    if (!IntegratedSettingsVm.SendAnonymousLogsEnabled)
                    {
                        await CurrentUser.Global.SetLogSendSettingAsync(false);
                    }

                    // After the send and the setting restore, the sending indicator stays on for
                    // one more second before it is cleared.
                    await Task.Delay(1000);
                    IntegratedSettingsVm.SendingLogs = false;
                }

            });

            this.IntegratedSettingsVm.CollectLogsForSupportCommand = new AsyncDelegateCommand(async (a) =>
                {
                    try
                    {
                        // The in-progress flag is set inside the thread-pool work and cleared in
                        // the finally, so it is cleared also when log preparation throws.
                        await Task.Run(async () =>
                        {
                            this.IntegratedSettingsVm.IsCollectingLogsInProgress = true;

                            var debugService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IDebugService>();

                            // Builds the log archive with extended debug information, zips it and
                            // uploads it.
                            await debugService.PrepareLogsAsync(createAndUploadZip: true, addExtendedDebugInfo: true);
                        });

                    }
                    finally
                    {
                        this.IntegratedSettingsVm.IsCollectingLogsInProgress = false;
                    }

                }
            );

            IntegratedSettingsVm.LogoutCommand = new AsyncDelegateCommand(async obj =>
            {
                MetricsSource source = MetricsSource.Unknown;
                // The view may pass the metrics source as the command parameter; any other value,
                // including null, is logged as Unknown.
                if (obj is MetricsSource)
                {
                    MetricsSource ms = (MetricsSource)obj;
                    source = ms;
                }
                await LogoutAsync(source);
            });

            IntegratedSettingsVm.ChangePasswordCommand = new AsyncDelegateCommand(async param =>
            {
                MetricsSource source = MetricsSource.Unknown;
                if (param is MetricsSource)
                {
                    MetricsSource ms = (MetricsSource)param;
                    source = ms;
                }

                // Only the source name goes into the change-password metric.
                var source2 = new Dictionary<string, string>()
                {
                    { "source", source.SourceToString() },
                };

                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_Settings_ChangePasswordScreen, source2);

                // The change-password dialog opens with the user's e-mail already filled in.
                ChangePasswordViewModelNavigationParameter viewParameter = new ChangePasswordViewModelNavigationParameter
                {
                    Email = IntegratedSettingsVm.UserEmail
                };

                await this.DialogService.ShowDialogAsync<ChangePasswordViewModel>(viewParameter);
            });

            // Both legal commands open fixed web pages tagged with the app as UTM source.
            IntegratedSettingsVm.OpenPrivacyPolicyCommand = new DelegateCommand(a =>
            {
                CommonUtils.NavigateToWebsite("https://vendor.example/legal/privacy-policy?3-settings", UTMsource.App);
            });

            IntegratedSettingsVm.OpenEulaCommand = new DelegateCommand(a =>
            {
                CommonUtils.NavigateToWebsite("https://vendor.example/legal/terms-of-use?3-settings", UTMsource.App);
            });

            // Must stay after the CheckForUpdatesCommand assignment, because Reinit executes that
            // command; called earlier it would hit a null command. TracingCommand and
            // ReportIssueCommand are assigned afterwards and are not used by Reinit.
            Reinit(null);
            IntegratedSettingsVm.TracingCommand = new AsyncDelegateCommand(async _ =>
            {
                var debug = SimpleIoc.Default.GetInstance<IDebugService>();

                // IsTracing is flipped only after start or stop completes, so if either throws the
                // flag keeps its old value.
                if (IntegratedSettingsVm.IsTracing)
                {
                    await debug.StopTracingAsync();
                }
                else
                {
                    // The debug service is initialized before every start, not once for the model.
                    debug.Initialize();
                    await debug.StartTracingAsync(addMetricsTracers: true, addTrayHandlerTracers: true, addModelTracers: true, addNetworkingTracers: true);
                }

                IntegratedSettingsVm.IsTracing = !IntegratedSettingsVm.IsTracing;
            });
            IntegratedSettingsVm.ReportIssueCommand = new AsyncDelegateCommand(async _ =>
            {
                // Asks the core for a bug-report support form URL, with the other request
                // arguments left null or default, and opens it.
                var result = await SimpleIoc.Default.GetInstance<ICoreService>().Core.GenerateSupportFormUrlAsync(GenerateSupportFormUrl.Types.HelpType.BugReport, null, null, default);
                CommonUtils.NavigateToWebsite(result.Result.Url_, UTMsource.App);
            });
        }
        /// <summary>
        /// Refreshes the page: clears the selection in the additional content switcher, reloads
        /// proxy and then bandwidth values, then runs the update check. The parameters argument is
        /// not used.
        /// </summary>
        public void Reinit(IModelInputParameters parameters)
        {
            SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>().Selectioner.ChangeSelected(null);
            SetProxyToViewModelFromFileConfig();
            SetBandwidthFromFileConfig();
            IntegratedSettingsVm.CheckForUpdatesCommand.Execute(null);
        }
        public bool IsActive { get; set; }

        /// <summary>
        /// Exceptions raised while updating the view model are passed to ErrorHandlerUtils instead
        /// of reaching the core event raiser.
        /// </summary>
        private void TheCore_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg) 
            => ErrorHandlerUtils.HandleExceptions(() => IntegratedSettingsVm.UpdateInformation(arg.Proto));

        private async Task InitializeOutlookButtonsAsync()
        {
            await Task.Run(() =>
            {
                _outlookInstallerService.Initialize();
            });
        }

        /// <summary>
        /// Fills the bandwidth part of the page from application settings and core state, and does
        /// nothing while the app or its global object is not yet available.
        /// </summary>
        private void SetBandwidthFromFileConfig()
        {

            if (App.Current == null || App.Current.Global == null) return;


            this.IntegratedSettingsVm.DownloadLimit = (int)Settings.Default.MaxDownloadSpeed;
            
            this.IntegratedSettingsVm.UploadLimit = (int)Settings.Default.MaxUploadSpeed;

            this.IntegratedSettingsVm.IsLimitScheduler = Settings.Default.IsBandwidthLimitScheduler;

            // LoadLimits runs between reading the two limits and deriving the flags; it fills
            // fallback values, minimums and the schedule grid, not the two limits read above.
            LoadLimits();

            // A stored limit above 0 counts as set; 0 or below means no limit, e.g.
            // MaxDownloadSpeed 0 gives DownloadLimitSet false and NoDownloadLimit true.
            this.IntegratedSettingsVm.DownloadLimitSet = this.IntegratedSettingsVm.DownloadLimit > 0;
            this.IntegratedSettingsVm.NoDownloadLimit = this.IntegratedSettingsVm.DownloadLimit <= 0;

            this.IntegratedSettingsVm.UploadLimitSet = this.IntegratedSettingsVm.UploadLimit > 0;
            this.IntegratedSettingsVm.NoUploadLimit = this.IntegratedSettingsVm.UploadLimit <= 0;

            // Marked loaded only after every bandwidth field above is filled.
            this.IntegratedSettingsVm.BandwidthSettingsLoaded = true;
        }

        private void LoadLimits()
        {
            var settings = CoreBase.GlobalState?.BandwidthSettings;
            if (settings != null)
            {
                var intervals = settings.SchedulerInterval;

                // Core maximums are divided by 1024 for the page, and a zero maximum falls back to
                // 500 for download and 100 for upload; e.g. a MaxDownloadSpeed of 2097152 gives
                // 2048.
                this.IntegratedSettingsVm.PreviousOrDefaultDownloadLimit =
                    settings.MaxDownloadSpeed == 0 ? 500 : settings.MaxDownloadSpeed / 1024;
                
                this.IntegratedSettingsVm.PreviousOrDefaultUploadLimit =
                    settings.MaxUploadSpeed == 0 ? 100 : settings.MaxUploadSpeed / 1024;

                IntegratedSettingsVm.SetBandwidthLimitSchedulerValues(intervals);
            }

            // Minimums come from global state even when its bandwidth settings are missing; they
            // are also divided by 1024 and truncated to int.
            var globalState = CoreBase.GlobalState;
            if (globalState != null)
            {
                this.IntegratedSettingsVm.MinimumDownloadLimit = (int)(globalState.MinimumDownloadSpeed / 1024);
                this.IntegratedSettingsVm.MinimumUploadLimit = (int)(globalState.MinimumUploadSpeed / 1024);

            }
        }

        /// <summary>
        /// Logout goes through the base class helper, which is handed the main model's logout as
        /// the action to run.
        /// </summary>
        private async Task LogoutAsync(MetricsSource metricsSource)
        {
            await LogoutInnerAsync(metricsSource, _mainService.MainModel.LogoutAsync);
        }

        /// <summary>
        /// Applies the proxy mode picked on the page: no proxy and autodetection at once, a manual
        /// proxy through the proxy dialog (opened from the settings, so its mode is locked). The
        /// page then shows what was saved.
        /// </summary>
        public async Task SetProxyModeAsync(ProxySettingTypes mode)
        {
            var proxyDetector = SimpleIoc.Default.GetInstance<IProxyDetectionService>();
            if (mode == ProxySettingTypes.Manual)
            {
                // A new dialog view model each time, prefilled from saved settings. The proxy is
                // saved only when the dialog returns true, so cancelling leaves the saved proxy
                // untouched.
                var pVm = SimpleIoc.Default.GetNewInstance<ProxySettingsViewModel>();
                var nav = new ProxySettingsViewModelNavigationParameter { Settings = proxyDetector.GetProxyFromSavedSettings(false), IsFromSettings = true };
                if (await DialogService.ShowDialogAsync(pVm, new DialogParameters(), nav) == true)
                {
                    await proxyDetector.SetProxyAsync(new ProxySettingsData(pVm.ProxyHost, pVm.ProxyPort, pVm.ProxyType, ProxySettingTypes.Manual),
                                                      pVm.AuthenticationRequired, true, pVm.ProxyUserName, pVm.ProxyPassword);
                }
            }
            else if (mode == ProxySettingTypes.None)
            {
                await proxyDetector.ResetSavedAndSetProxyAsync(true);
            }
            else
            {
                // Any other mode is autodetect: saved settings are zeroed before probing; when no
                // proxy is found the saved proxy is reset with false, unlike the true passed in
                // the None case, otherwise the detected proxy is saved.
                proxyDetector.ResetSettingsToZero();
                var detectedProxy = await proxyDetector.CheckProxyAccessibilityAsync();
                if (detectedProxy == null)
                    await proxyDetector.ResetSavedAndSetProxyAsync(false);
                else
                    await proxyDetector.SetProxyAsync(detectedProxy);
            }

            // Clearing the flag makes the reload take the radio selection from what was actually
            // saved, e.g. a cancelled manual dialog shows the earlier mode again.
            initialProxyTypeSet = false;
            SetProxyToViewModelFromFileConfig();
        }

        private void SetProxyToViewModelFromFileConfig()
        {
            if (App.Current == null || App.Current.Global == null) return;

            var currentProxy = SimpleIoc.Default.GetInstance<IProxyDetectionService>().GetProxyFromSavedSettings();


            if (!initialProxyTypeSet)
            {
                initialProxyTypeSet = true;
                // A missing saved proxy is shown as autodetect.
                if (currentProxy == null || currentProxy.ProxySetting == ProxySettingTypes.Autodetect)
                {
                    IntegratedSettingsVm.NoProxySelected = false;
                    IntegratedSettingsVm.AutodetectProxySelected = true;
                    IntegratedSettingsVm.ManualProxySelected = false;
                }
                else if (currentProxy.ProxySetting == ProxySettingTypes.None)
                {
                    IntegratedSettingsVm.NoProxySelected = true;
                    IntegratedSettingsVm.AutodetectProxySelected = false;
                    IntegratedSettingsVm.ManualProxySelected = false;
                }
                else if (currentProxy.ProxySetting == ProxySettingTypes.Manual)
                {
                    IntegratedSettingsVm.NoProxySelected = false;
                    IntegratedSettingsVm.AutodetectProxySelected = false;
                    IntegratedSettingsVm.ManualProxySelected = true;
                }
            }
            // Host, port, type and authentication are refreshed on every call, unlike the
            // selection above.
            if (currentProxy == null)
            {
                IntegratedSettingsVm.ResetProxyOnViewModel(true);
            }
            else
            {
                this.IntegratedSettingsVm.ProxyHost = currentProxy.ProxyHost;
                this.IntegratedSettingsVm.ProxyPort = (ushort)currentProxy.ProxyPort;
                this.IntegratedSettingsVm.ProxyType = currentProxy.ProxyType;
                this.IntegratedSettingsVm.AuthenticationRequired = currentProxy.IsCustomPasswordProtected;
            }
        }

        public object GetViewModel()
        {
            return IntegratedSettingsVm;
        }
        /// <summary>
        /// Any exception is swallowed; e.g. if Initialize never ran, removing the handler does
        /// nothing and the failing ClearAll on a null view model is ignored.
        /// </summary>
        public void Dispose()
        {
            try
            {
                TheCore.UserspaceStateEvent -= TheCore_UserspaceStateEvent;
                IntegratedSettingsVm.ClearAll();
            }
            catch { }
        }
    }
}
