/*
 * Drives the marketplace card for the Outlook desktop add-in from an IOutlookInstallerService. The
 * service's installation state and policy install mode feed a set of derived flags, tooltips and a
 * label. Its OnStateChanged and OnInstallModeChanged events push updates; they are subscribed in
 * OnNavigatedTo and removed in OnNavigatedFrom. The main constructor calls OnNavigatedTo itself,
 * so the card is subscribed and initialized as soon as it exists. The install and uninstall
 * commands run the service work on the thread pool and log usage metrics.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Outlook;
using WinGuiV5.Properties;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using System.Collections.Generic;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Marketplace
{
    public class OutlookAddinCardViewModel : AddonCardViewModel
    {
        private readonly IOutlookInstallerService _outlookInstallerService;
        /// <summary>
        /// Copied from the service's InstallMode once in the constructor; only the two tooltips
        /// read it, while CanInstall and CanUninstall read the service directly.
        /// </summary>
        private DesktopOutlookPluginInstallMode _desktopOutlookPluginInstallMode;

        public ICommand DesktopOutlookInstallCommand { get; }

        public ICommand DesktopOutlookUninstallCommand { get; }

        public string OutlookPluginInstallButtonToolTip
        {
            get
            {
                // A tooltip appears only when policy blocks the action; null leaves the button
                // without one.
                if (DesktopOutlookPluginInstallMode == DesktopOutlookPluginInstallMode.DesktopOutlookPluginInstallModeDisabled)
                {
                    return Resources.Outlook_InstallDisabledByPolicy;
                }
                return null;
            }
        }

        public string OutlookPluginUninstallButtonToolTip
        {
            get
            {
                if (DesktopOutlookPluginInstallMode == DesktopOutlookPluginInstallMode.DesktopOutlookPluginInstallModeEnforced)
                {
                    return Resources.Outlook_UninstallDisabledByPolicy;
                }
                return null;
            }
        }

        /// <summary>
        /// State groups: NotInstalled and InstallationFailed show the install button; UpToDate,
        /// OutOfDate and InstallationSuccessful count as installed; Installing and Uninstalling
        /// count as in progress.
        /// </summary>
        public bool ShouldDisplayOutlookPluginInstallButton => _outlookInstallerService.State == OutlookInstallationState.NotInstalled || _outlookInstallerService.State == OutlookInstallationState.InstallationFailed;

        /// <summary>
        /// Install is offered only when not installed and policy does not disable it; uninstall is
        /// offered only when installed and policy does not enforce it.
        /// </summary>
        public bool CanInstallOutlookPlugin => !IsOutlookPluginInstalled && (_outlookInstallerService.InstallMode != DesktopOutlookPluginInstallMode.DesktopOutlookPluginInstallModeDisabled);

        public bool CanUninstallOutlookPlugin => IsOutlookPluginInstalled && (_outlookInstallerService.InstallMode != DesktopOutlookPluginInstallMode.DesktopOutlookPluginInstallModeEnforced);

        public bool IsOutlookPluginInstalled => _outlookInstallerService.State == OutlookInstallationState.UpToDate || _outlookInstallerService.State == OutlookInstallationState.OutOfDate || _outlookInstallerService.State == OutlookInstallationState.InstallationSuccessful;

        public bool IsOutlookInstallInProgress => _outlookInstallerService.State == OutlookInstallationState.Installing || _outlookInstallerService.State == OutlookInstallationState.Uninstalling;

        public DesktopOutlookPluginInstallMode DesktopOutlookPluginInstallMode
        {
            get => _desktopOutlookPluginInstallMode;
            set
            {
                if (_desktopOutlookPluginInstallMode == value)
                    return;
                _desktopOutlookPluginInstallMode = value;
                // Both tooltips depend on this mode, so they are notified along with it.
                NotifyPropertyChanged(nameof(OutlookPluginInstallButtonToolTip));
                NotifyPropertyChanged(nameof(OutlookPluginUninstallButtonToolTip));
                NotifyPropertyChanged(nameof(DesktopOutlookPluginInstallMode));
            }
        }

        public OutlookAddinCardViewModel()
        {
            // Without arguments the card uses a mocked service preset to NotInstalled and
            // Automatic mode; the commands stay null and no events are subscribed.
            _outlookInstallerService = new MockedOutlookInstallerService
            {
                State = OutlookInstallationState.NotInstalled,
                InstallMessage = "blabla",
                InstallMode = DesktopOutlookPluginInstallMode.Automatic
            };
        }

        public OutlookAddinCardViewModel(CardContentType type)
            : base(CardContentType.OutlookAddin)
        {
            _outlookInstallerService = SimpleIoc.Default.GetInstance<IOutlookInstallerService>();

            // Subscribes and initializes the service first, so the mode below is copied after
            // Initialize has run.
            OnNavigatedTo(null);

            DesktopOutlookPluginInstallMode = _outlookInstallerService.InstallMode;

            DesktopOutlookInstallCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var metricParams = new Dictionary<string, string>()
                {
                    { "source", "marketplace_tab" },
                };
                // Install is called synchronously, so Task.Run keeps it off the calling thread;
                // its result becomes the success entry next to the source entry of the install
                // metric.
                await Task.Run(() =>
                {
                    metricParams.Add(
                        "success",
                        _outlookInstallerService.Install().ToMetricsBool());
                    
                    UserSessionLogger.Instance.LogMetricAlways(
                        ExtendedMetricsType.DesktopOutlookAddon_Installed,
                        metricParams, false);

                    // AddTemporaryProperty supplies the card action, here install, for the
                    // marketplace metric.
                    UserSessionLogger.Instance.LogMetricAlways(
                        ExtendedMetricsType.ExtendedMetrics_MarketplaceCardAction,
                        AddTemporaryProperty("action", "install"), false);

                });
            });

            DesktopOutlookUninstallCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var metricParams = new Dictionary<string, string>()
                {
                    { "source", "marketplace_tab" },
                };

                    // Unlike install, both metrics are logged before Uninstall runs and carry no
                    // success value.
                    UserSessionLogger.Instance.LogMetricAlways(
                        ExtendedMetricsType.ExtendedMetrics_MarketplaceCardAction,
                        AddTemporaryProperty("action", "remove"), false);

                    UserSessionLogger.Instance.LogMetricAlways(
                        ExtendedMetricsType.DesktopOutlookAddon_Uninstalled,
                        metricParams, false);

                await Task.Run(() =>
                {
                    _outlookInstallerService.Uninstall();
                });
            });
        }

        internal void UpdateOutlookStateOnGui()
        {
            // Every derived flag depends on the service state, so all of them are re-announced
            // before the label is chosen.
            NotifyPropertyChanged(() => ShouldDisplayOutlookPluginInstallButton);
            NotifyPropertyChanged(() => IsOutlookPluginInstalled);
            NotifyPropertyChanged(() => IsOutlookInstallInProgress);
            NotifyPropertyChanged(() => CanInstallOutlookPlugin);
            NotifyPropertyChanged(() => CanUninstallOutlookPlugin);

            // The first matching case wins: in progress, then installed, then installable, else
            // unavailable. For example, InstallationFailed under a Disabled mode is neither
            // installed nor installable, which gives the grey Unavailable label; OutOfDate gives
            // the green Installed label.
            if (IsOutlookInstallInProgress)
            {
                LabelText = Resources.Misc_InProgress;
                SetLabelColors(LabelColorTheme.Orange);
            }
            else if (IsOutlookPluginInstalled)
            {
                LabelText = Resources.Marketplace_Label_Installed;
                SetLabelColors(LabelColorTheme.Green);
            }
            else if (CanInstallOutlookPlugin)
            {
                LabelText = Resources.Marketplace_Label_Available;
                SetLabelColors(LabelColorTheme.Orange);
            }
            else
            {
                LabelText = "Unavailable";
                SetLabelColors(LabelColorTheme.Grey);
            }
        }

        public override void OnNavigatedTo(object parameter)
        {
            _outlookInstallerService.OnStateChanged += OutlookInstallerService_OnStateChanged;
            _outlookInstallerService.OnInstallModeChanged += OutlookInstallerService_OnInstallModeChanged;
            // Initialize runs after both handlers are attached, so any change it raises reaches
            // the card.
            _outlookInstallerService.Initialize();
            UpdateOutlookStateOnGui();
        }

        private void OutlookInstallerService_OnInstallModeChanged(DesktopOutlookPluginInstallMode obj)
        {
            // The mode argument is not stored; bindings re-read the mode-dependent properties.
            NotifyPropertyChanged(() => DesktopOutlookPluginInstallMode);
            NotifyPropertyChanged(() => CanInstallOutlookPlugin);
            NotifyPropertyChanged(() => CanUninstallOutlookPlugin);
            NotifyPropertyChanged(() => OutlookPluginInstallButtonToolTip);
            NotifyPropertyChanged(() => OutlookPluginUninstallButtonToolTip);
        }

        private void OutlookInstallerService_OnStateChanged(OutlookInstallationState obj)
        {
            UpdateOutlookStateOnGui();
        }

        public override void OnNavigatedFrom(object parameter)
        {
            // Detaching stops the service from updating this card while it is not shown;
            // OnNavigatedTo attaches the handlers again.
            _outlookInstallerService.OnStateChanged -= OutlookInstallerService_OnStateChanged;
            _outlookInstallerService.OnInstallModeChanged -= OutlookInstallerService_OnInstallModeChanged;
        }
    }
}
