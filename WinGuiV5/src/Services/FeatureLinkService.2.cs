/*
 * Routes a feature deep-link id to its handler and records one metric per call. The "filerequest"
 * and "integrations" ids, matched case-insensitively under the current culture, log "opened" and
 * then run their handler. Any other id logs "not_available" and shows a warning dialog. Window and
 * dialog work is pushed to the GUI thread through the dispatcher helpers.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Properties;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
  public class FeatureLinkService : IFeatureLinkService
  {
    private static string FileRequestFeatureId = "filerequest";
    private static string IntegrationsFeatureId = "integrations";

    private readonly IWindowService _windowService;
    private readonly IDialogService _dialogService;

    public FeatureLinkService(IWindowService windowService, IDialogService dialogService)
    {
      _windowService = windowService;
      _dialogService = dialogService;
    }

    /// <summary>
    /// LogMetricAlways is used so the deep-link result is recorded on every call.
    /// </summary>
    private void LogMetric(string featureId, bool handled)
    {
      var data = new Dictionary<string, string>
      {
        { "feature", featureId },
        { "result", handled ?  "opened" : "not_available" }
      };
      UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FeatureDeepLink, data);
    }

    /// <summary>
    /// A null featureId throws on the first Equals call, before any metric is logged.
    /// </summary>
    public void HandleFeatureLink(string featureId)
    {
      if (featureId.Equals(FileRequestFeatureId, StringComparison.CurrentCultureIgnoreCase))
      {
        // The metric is logged before the handler runs.
        LogMetric(featureId, true);
        HandleFileRequestLink();
      }
      else if (featureId.Equals(IntegrationsFeatureId, StringComparison.CurrentCultureIgnoreCase))
      {
        LogMetric(featureId, true);
        HandleIntegrationsLink();
      }
      else
      {
        LogMetric(featureId, false);
        HandleUnhandledFeature();
      }
    }

    private void HandleIntegrationsLink()
    {
      var ns = SimpleIoc.Default.GetInstance<INavigationService>();
      // Open dialogs are closed first so the integrations page is not hidden behind them.
      _dialogService.CloseAllDialogs();
      // The navigation task is not awaited, so this returns before navigation finishes.
      ns.NavigateAsync(Pages.Integrations);
    }

    private void HandleFileRequestLink()
    {
      SimpleIoc.Default.GetInstance<IWhatsNewService>().StartFileRequestCoachmarksTour();
      // The window is shown and activated on the GUI thread after the tour is started.
      DispatcherExtensions.RunOnGui(_windowService.ShowAndActivate);
    }

    private void HandleUnhandledFeature()
    {
#pragma warning disable 4014
      // The warning is run at ApplicationIdle priority and not awaited. The window is activated
      // before the message box so that the warning has a visible owner.
      TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
        {
          _windowService.ShowAndActivate();
          await _dialogService.ShowMessageAsync(Resources.FeatureLink_UnhandledFeatureError, null, null, null,
            Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.Unknown, false, false, null, null,
            MessageBoxIconTypes.Warning);
        },
        System.Windows.Threading.DispatcherPriority.ApplicationIdle));
#pragma warning restore 4014
    }
  }
}
