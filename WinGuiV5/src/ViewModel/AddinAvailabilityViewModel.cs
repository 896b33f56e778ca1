/*
 * Backs a dialog about the desktop Outlook add-in that offers three actions: opening the setup
 * guide, installing the add-in, or dismissing. Each command closes the dialog first and then logs
 * an AddinAvailabilityWindowAction metric carrying the action and the state of the
 * don't-show-again checkbox. Install and dismiss also stop the add-in availability check service
 * when that box is ticked. Only the constructor taking isDisabled resolves the services and
 * creates the commands.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Outlook;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class AddinAvailabilityViewModel : DialogViewModel, IPopup
    {
        /// <summary>
        /// Page opened by NavigateCommand, tagged with the App UTM source.
        /// </summary>
        public const string setupGuideUrl = "https://setup-guide.example/r/outlook-plugin-setup-guide";
        private readonly ILogger _logger;

        private readonly IMetricsLogger _metricsLogger;

        private readonly IAddinAvailabilityCheckService _addinAvailabilityCheckerService;

        private readonly IOutlookInstallerService _outlookInstallerService;

        #region Public commands
        private ICommand navigateCommand;
        /// <summary>
        /// Setters across this class raise PropertyChanged only when the value differs, so
        /// assigning the same command or flag again sends no notification.
        /// </summary>
        public ICommand NavigateCommand
        {
            get
            {
                return navigateCommand;
            }
            set
            {
                if (Equals(navigateCommand, value))
                    return;
                navigateCommand = value;
                NotifyPropertyChanged(nameof(NavigateCommand));
            }
        }

        private ICommand installCommand;
        public ICommand InstallCommand
        {
            get
            {
                return installCommand;
            }
            set
            {
                if (Equals(installCommand, value))
                    return;
                installCommand = value;
                NotifyPropertyChanged(nameof(InstallCommand));
            }
        }

        private ICommand discardCommand;
        public ICommand DiscardCommand
        {
            get
            {
                return discardCommand;
            }
            set
            {
                if (Equals(discardCommand, value))
                    return;
                discardCommand = value;
                NotifyPropertyChanged(nameof(DiscardCommand));
            }
        }
        #endregion

        #region Public Bindings
        private bool isDisabledMode;
        /// <summary>
        /// Taken from the constructor argument, and false for the parameterless constructor.
        /// </summary>
        public bool IsDisabledMode
        {
            get
            {
                return isDisabledMode;
            }
            set
            {
                if (isDisabledMode == value)
                    return;
                isDisabledMode = value;
                NotifyPropertyChanged(nameof(IsDisabledMode));
            }
        }

        private bool dontShowAgainChecked;
        /// <summary>
        /// Read by every command when it runs, both for the metric and, for install and dismiss, to
        /// decide whether to stop the check service; it starts false.
        /// </summary>
        public bool DontShowAgainChecked
        {
            get
            {
                return dontShowAgainChecked;
            }
            set
            {
                if (dontShowAgainChecked == value)
                    return;
                dontShowAgainChecked = value;
                NotifyPropertyChanged(nameof(DontShowAgainChecked));
            }
        }
        #endregion

        /// <summary>
        /// Leaves the services and commands null, so an instance built this way has no commands to
        /// bind.
        /// </summary>
        public AddinAvailabilityViewModel()
        {
            IsDisabledMode = false;
            DontShowAgainChecked = false;
        }

        public AddinAvailabilityViewModel(bool isDisabled)
        {
            // Services come from the default SimpleIoc container and must be registered before
            // this constructor runs, or GetInstance throws.
            _logger = SimpleIoc.Default.GetInstance<ILogger>();
            _metricsLogger = SimpleIoc.Default.GetInstance<IMetricsLogger>();
            _addinAvailabilityCheckerService = SimpleIoc.Default.GetInstance<IAddinAvailabilityCheckService>();
            _outlookInstallerService = SimpleIoc.Default.GetInstance<IOutlookInstallerService>();
            IsDisabledMode = isDisabled;
            InitCommands();
        }

        private void InitCommands()
        {
            // The metric is awaited before the browser is opened, so navigation waits for the
            // logging call to finish.
            NavigateCommand =
                new AsyncDelegateCommand(async _ =>
                {
                    CloseDialog();
                    await _metricsLogger.LogMetricAsync(ExtendedMetricsType.AddinAvailabilityWindowAction, new Dictionary<string, string>()
                    {
                        { "action", "url_open" },
                        { "dont_show_again_checked", DontShowAgainChecked.ToMetricsBool()}
                    });
                    CommonUtils.NavigateToWebsite(setupGuideUrl, UTMsource.App);
                });
            // A synchronous command: after closing the dialog it hands the work to a thread-pool
            // task that is not awaited, so the install does not block the UI thread.
            InstallCommand =
                new DelegateCommand(_ =>
                {
                    CloseDialog();
                    TaskUtilities.FireAndForgetBackgroundAsync(Task.Run(async () =>
                    {
                        await _metricsLogger.LogMetricAsync(ExtendedMetricsType.AddinAvailabilityWindowAction, new Dictionary<string, string>()
                        {
                            { "action", "install" },
                            { "dont_show_again_checked", DontShowAgainChecked.ToMetricsBool()}
                        });

                        // Install() runs while this dictionary is built, so it happens after the
                        // action metric and its boolean result is sent as success.
                        await _metricsLogger.LogMetricAsync(ExtendedMetricsType.DesktopOutlookAddon_Installed, new Dictionary<string, string>()
                        {
                            { "source", "addin_availability" },
                            { "success", _outlookInstallerService.Install().ToMetricsBool() }
                        });

                        // Read on the background task after the install, so the flag is taken as
                        // it stands at that point.
                        if (DontShowAgainChecked)
                        {
                            _addinAvailabilityCheckerService.StopService(true);
                        }
                    }));
                });
            // Same flow as NavigateCommand without opening a page; when the box is ticked the
            // check service is stopped after the metric is logged.
            DiscardCommand =
                new AsyncDelegateCommand(async _ =>
                {
                    CloseDialog();
                    await _metricsLogger.LogMetricAsync(ExtendedMetricsType.AddinAvailabilityWindowAction, new Dictionary<string, string>()
                    {
                        { "action", "dismiss" },
                        { "dont_show_again_checked", DontShowAgainChecked.ToMetricsBool()}
                    });

                    if (DontShowAgainChecked)
                    {
                        _addinAvailabilityCheckerService.StopService(true);
                    }
                });
        }

    }
}
