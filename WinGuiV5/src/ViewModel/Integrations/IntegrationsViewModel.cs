/*
 * Backs the integrations screen. Gmail and Outlook web add-on commands log a metric and open a web
 * page. The desktop Outlook add-in commands log a metric and run install or uninstall on a
 * thread-pool thread. The four Outlook flags have no backing fields and read
 * _outlookInstallerService.State each time they are called. The view hears about changes only
 * through UpdateOutlookStateOnGui, which runs on navigation and on every OnStateChanged event from
 * the installer service.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.Commands;
using WinGuiV5.Outlook;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Integrations
{
  public class IntegrationsViewModel : ViewModelBase
  {
    private readonly IUrlService _urlService;
    private readonly ICoreService _coreService;
    private readonly IOutlookInstallerService _outlookInstallerService;
    /// <summary>
    /// Turned on after a desktop uninstall returns; nothing in this class turns it off again.
    /// </summary>
    private bool _installO365CoachMarkVisible;
    public ICommand GmailInstallCommand { get; }
    public ICommand GmailLearnMoreCommand { get; }
    public ICommand OutlookInstallCommand { get; }
    public ICommand OutlookLearnMoreCommand { get; }
    public ICommand DesktopOutlookInstallCommand { get; }
    public ICommand DesktopOutlookUninstallCommand { get; }
    public ICommand DesktopOutlookTroubleshootingCommand { get; }

    public bool InstallO365CoachMarkVisible
    {
      get
      {
        return this._installO365CoachMarkVisible;
      }
      set
      {
        if (this._installO365CoachMarkVisible == value)
          return;
        this._installO365CoachMarkVisible = value;
        this.NotifyPropertyChanged(nameof (InstallO365CoachMarkVisible));
      }
    }

    /// <summary>
    /// A failed install counts like no install, so the install button is offered again. Installing,
    /// Uninstalling and the installed states hide it.
    /// </summary>
    public bool ShouldDisplayOutlookPluginInstallButton
    {
      get
      {
        return this._outlookInstallerService.State == OutlookInstallationState.NotInstalled
          || this._outlookInstallerService.State == OutlookInstallationState.InstallationFailed;
      }
    }

    /// <summary>
    /// OutOfDate still counts as installed, so an outdated add-in shows as present rather than
    /// offering a fresh install.
    /// </summary>
    public bool IsOutlookPluginInstalled
    {
      get
      {
        return this._outlookInstallerService.State == OutlookInstallationState.UpToDate
          || this._outlookInstallerService.State == OutlookInstallationState.OutOfDate
          || this._outlookInstallerService.State == OutlookInstallationState.InstallationSuccessful;
      }
    }

    public bool IsOutlookPluginInstalling
    {
      get
      {
        return this._outlookInstallerService.State == OutlookInstallationState.Installing;
      }
    }

    public bool IsOutlookPluginUninstalling
    {
      get
      {
        return this._outlookInstallerService.State == OutlookInstallationState.Uninstalling;
      }
    }

    /// <summary>
    /// The flags are computed, so their setters cannot raise change events; this method raises one
    /// for each of the four so bindings re-read State.
    /// </summary>
    internal void UpdateOutlookStateOnGui()
    {
      this.NotifyPropertyChanged(() => this.ShouldDisplayOutlookPluginInstallButton);
      this.NotifyPropertyChanged(() => this.IsOutlookPluginInstalled);
      this.NotifyPropertyChanged(() => this.IsOutlookPluginInstalling);
      this.NotifyPropertyChanged(() => this.IsOutlookPluginUninstalling);
    }

    public override void OnNavigatedTo(object parameter)
    {
      // The handler is subscribed before Initialize, so any OnStateChanged raised while Initialize
      // runs is caught. Each call adds one subscription, which relies on a matching
      // OnNavigatedFrom to remove it.
      this._outlookInstallerService.OnStateChanged += new Action<OutlookInstallationState>(this.OutlookInstallerService_OnStateChanged);
      this._outlookInstallerService.Initialize();
      this.UpdateOutlookStateOnGui();
    }

    public override void OnNavigatedFrom(object parameter)
    {
      // A new delegate built from the same target and method compares equal, so this removes one
      // subscription added in OnNavigatedTo.
      this._outlookInstallerService.OnStateChanged -= new Action<OutlookInstallationState>(this.OutlookInstallerService_OnStateChanged);
    }

    /// <summary>
    /// The event value is ignored; the flags re-read State from the service instead.
    /// </summary>
    private void OutlookInstallerService_OnStateChanged(OutlookInstallationState value)
    {
      this.UpdateOutlookStateOnGui();
    }

    /// <summary>
    /// Leaves every service and command null; only the constructor below assigns them.
    /// </summary>
    public IntegrationsViewModel()
    {
    }

    /// <summary>
    /// Marks this as the constructor MvvmLight's SimpleIoc uses when it resolves the view model.
    /// </summary>
    [PreferredConstructor]
    public IntegrationsViewModel(IUrlService urlService, ICoreService coreService, IOutlookInstallerService outlookInstallerService)
    {
      this._urlService = urlService;
      this._coreService = coreService;
      this._outlookInstallerService = outlookInstallerService;
      // The tracking id is read once here, so Cache and UserspaceState must be available at
      // construction. The learn-more and troubleshooting links reuse this dictionary.
      Dictionary<string, string> defaultFragments = new Dictionary<string, string>() { { "userid", this._coreService.Cache.UserspaceState.TrackingId } };
      // Shared by every link built through _urlService.GetUri below.
      UTMparameters defaultUTMParameters = new UTMparameters(UTMsource.App, UTMmedium.Product, UTMcampaign.EmailAddonPromo);
      this.GmailInstallCommand = new DelegateCommand(_ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "placement",
            "integrations_tab"
          },
          {
            "action",
            "install"
          },
          {
            "shown_plugin_types",
            "outlook,o365,gmail_chrome,outlook"
          },
          {
            "clicked_plugin_type",
            "gmail_chrome"
          }
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons, properties, false);
        // The install link is passed as a fixed string and does not go through GetUri, so no UTM
        // parameters or userid are added to it here.
        CommonUtils.NavigateToWebsite("https://product.example/r/addon-for-gmail", UTMsource.App);
      });
      this.GmailLearnMoreCommand = new DelegateCommand(_ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "placement",
            "integrations_tab"
          },
          {
            "action",
            "learn_more"
          },
          {
            "shown_plugin_types",
            "outlook,o365,gmail_chrome,outlook"
          },
          {
            "clicked_plugin_type",
            "gmail_chrome"
          }
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons, properties, false);
        // Builds the link from the base address plus the shared UTM parameters and userid fragment
        // before opening it.
        CommonUtils.NavigateToWebsite(this._urlService.GetUri("https://product.example/addon-for-gmail", defaultUTMParameters, defaultFragments).ToString(), UTMsource.App);
      });
      this.OutlookInstallCommand = new DelegateCommand(_ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "placement",
            "integrations_tab"
          },
          {
            "action",
            "install"
          },
          {
            "shown_plugin_types",
            "outlook,o365,gmail_chrome,outlook"
          },
          {
            "clicked_plugin_type",
            "o365"
          }
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons, properties, false);
        // Like the Gmail install, this opens a fixed link without GetUri.
        CommonUtils.NavigateToWebsite("https://product.example/r/addon-for-outlook-integrations", UTMsource.App);
      });
      this.OutlookLearnMoreCommand = new DelegateCommand(_ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "placement",
            "integrations_tab"
          },
          {
            "action",
            "learn_more"
          },
          {
            "shown_plugin_types",
            "outlook,o365,gmail_chrome,outlook"
          },
          {
            "clicked_plugin_type",
            "o365"
          }
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons, properties, false);
        CommonUtils.NavigateToWebsite(this._urlService.GetUri("https://product.example/addon-for-outlook", defaultUTMParameters, defaultFragments).ToString(), UTMsource.App);
      });
      this.DesktopOutlookInstallCommand = new AsyncDelegateCommand(async _ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "source",
            "integrations_tab"
          }
        };
        // The metric is logged before the install starts, so it is recorded even if Install later
        // fails.
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Installed, properties, false);
        // Install runs off the UI thread. The screen's flags change only through OnStateChanged,
        // not when this task finishes.
        await Task.Run((Action) (() => this._outlookInstallerService.Install()));
      });
      this.DesktopOutlookUninstallCommand = new AsyncDelegateCommand(async _ =>
      {
        Dictionary<string, string> properties = new Dictionary<string, string>() {
          {
            "source",
            "integrations_tab"
          }
        };
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_Uninstalled, properties, false);
        await Task.Run(() =>
        {
          this._outlookInstallerService.Uninstall();
          // Runs on the thread-pool thread, and only if Uninstall returns without throwing; a
          // throwing uninstall leaves the coach mark unchanged.
          this.InstallO365CoachMarkVisible = true;
        });
      });
      this.DesktopOutlookTroubleshootingCommand = new DelegateCommand(_ =>
      {
        // This overload logs the metric without a properties dictionary, unlike the other
        // commands.
        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DesktopOutlookAddon_TroubleShooting, false);
        CommonUtils.NavigateToWebsite(this._urlService.GetUri("https://product.example/r/troubleshoot-outlook", defaultUTMParameters, defaultFragments).ToString(), UTMsource.App);
      });
    }
  }
}
