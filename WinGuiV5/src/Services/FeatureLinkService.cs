/*
 * Routes a deep-link feature id to a handler. The id is compared against four known ids, ignoring
 * case under the current culture. A usage metric is logged, and then the matching handler runs, or
 * a warning is shown for unknown ids. Window and navigation work is sent to the GUI thread through
 * DispatcherExtensions. The email encryption path runs without being awaited, and
 * HasUnhandledEmailEncryptionOnboardingRequest records whether that request is still waiting for
 * the feature to become available.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Outlook;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using RefreshRate = Zenlavo.AsyncApi.Messages.GlobalState.Types.RefreshRate;
using ErrorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode;

namespace WinGuiV5.Services
{
	public class FeatureLinkService : IFeatureLinkService
	{
        private readonly IWindowService _windowService;
        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;

        private static string FileRequestFeatureId = "filerequest";

		private static string IntegrationsFeatureId = "integrations";

		private static string EsignFeatureId = "esign";

		private static string EmailEncryptionOnboarding = "emailencryptionoutlookwhatsnew";

		public bool HasUnhandledEmailEncryptionOnboardingRequest { get; set; }

        public FeatureLinkService(
            IWindowService windowService,
            IDialogService dialogService,
            ICoreService coreService
        )
        {
            _windowService = windowService;
            _dialogService = dialogService;
            _coreService = coreService;
        }

        /// <summary>
        /// A handled id is recorded with result "opened", and an unhandled one with
        /// "not_available".
        /// </summary>
        private void LogMetric(string featureId, bool handled)
        {
            var pairs = new Dictionary<string, string>
            {
                { "feature", featureId },
                { "result", handled ? "opened" : "not_available" },
            };

            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.FeatureDeepLink, pairs);
        }

        public void HandleFeatureLink(string featureId)
        {
            // Equals is an instance call here, so a null featureId throws a NullReferenceException
            // before any metric is logged.
            if (featureId.Equals(FileRequestFeatureId, StringComparison.CurrentCultureIgnoreCase))
            {
                LogMetric(featureId, true);
                HandleFileRequestLink();
            }
            else if (featureId.Equals(IntegrationsFeatureId, StringComparison.CurrentCultureIgnoreCase))
            {
                // The integrations id only logs the metric and takes no further action.
                LogMetric(featureId, true);
            }
            else if (featureId.Equals(EmailEncryptionOnboarding, StringComparison.CurrentCultureIgnoreCase))
            {
                LogMetric(featureId, true);
                // The onboarding task is not awaited, so HandleFeatureLink returns before Outlook
                // is checked or opened.
                TaskUtilities.FireAndForgetQuietAsync(HandleEmailEncryptionOnboardingLinkAsync());
            }
            else if (featureId.Equals(EsignFeatureId, StringComparison.CurrentCultureIgnoreCase))
            {
                LogMetric(featureId, true);
                HandleEsignLink();
            }
            else
            {
                // Any id not matched above falls through to here.
                LogMetric(featureId, false);
                HandleUnhandledFeature();
            }
        }

        private void HandleEsignLink()
        {
            // The navigation service is resolved on the calling thread, before the GUI lambda
            // runs.
            var navigationsService = SimpleIoc.Default.GetInstance<INavigationService>();
            DispatcherExtensions.RunOnGui(
                () =>
                {
                    // Order inside the lambda: the window is shown, open dialogs are closed, then
                    // navigation starts without being awaited.
                    _windowService.ShowAndActivate();
                    _dialogService.CloseAllDialogs(null);
                    navigationsService.NavigateAsync("SignRequests");
                }
            );
        }

        private void HandleFileRequestLink()
        {
            var whatsNewService = SimpleIoc.Default.GetInstance<IWhatsNewService>();
            // The coachmark tour is started on the calling thread, before the window is shown on
            // the GUI thread.
            whatsNewService.StartFileRequestCoachmarksTour();
            
            DispatcherExtensions.RunOnGui(_windowService.ShowAndActivate);
        }

        private async Task HandleEmailEncryptionOnboardingLinkAsync()
		{
            // Without Outlook, the code logs the problem, shows a tray balloon, and marks the
            // onboarding start as Aborted. It then returns and leaves the pending-request flag
            // unchanged.
            if (!OutlookHelpers.IsOutlookInstalled())
            {
                TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("Outlook is not installed, aborting EE onboarding"));
                var systrayService = SimpleIoc.Default.GetInstance<ISystrayService>();
                systrayService.ShowBalloonTip(Properties.Resources.Outlook_NotInstalledHeader,
                        Properties.Resources.Outlook_NotInstalledDescription, null, -1, false);
                App.Current.Global.GlobalSpecificData.EmailEncryptionOnboardingStartStatus =
                    EmailEncryptionOnboardingStartStatus.Aborted;
                return;
            }
            
			// When the availability state reports no error, Outlook is opened. A launch failure is
			// only logged, and the finally block clears the flag whether or not the launch
			// succeeded.
			if (_coreService.Cache.UserspaceState.IsEmailEncryptionAvailable.IsNoError())
			{
				try
				{
					await OutlookHelpers.OpenOutlookAsync();
				}
				catch (Exception ex)
				{
					await App.Current.Logger.LogErrorAsync("Unable to start outlook for EmailEncryption Onboarding", ex);
				}
				finally
				{
					HasUnhandledEmailEncryptionOnboardingRequest = false;
				}
			} else {
				// When the feature is not yet available, the refresh rate is set to Frequent and
				// then to Auto on a background task, both with the same timeout in seconds. The
				// flag is set to true and a tray balloon is shown.
				TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
				{
					await CoreBase.SetRefreshRateAsync(RefreshRate.Frequent, (uint)Consts.FrequentRefreshTimeoutInterval.TotalSeconds);
					await CoreBase.SetRefreshRateAsync(RefreshRate.Auto, (uint)Consts.FrequentRefreshTimeoutInterval.TotalSeconds);
                }));
                HasUnhandledEmailEncryptionOnboardingRequest = true;
                var systrayService = SimpleIoc.Default.GetInstance<ISystrayService>();
                systrayService.ShowBalloonTip(Properties.Resources.Outlook_OnboardingStartHeader,
                    Properties.Resources.Outlook_OnboardingStartDescription, null, -1, false);
			}
		}

		private void HandleUnhandledFeature()
		{
            // The dialog is queued at ApplicationIdle priority, so it runs after pending GUI work.
            // It brings the window forward and then shows the warning message.
            TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                _windowService.ShowAndActivate();
                await _dialogService.ShowMessageAsync(Properties.Resources.FeatureLink_UnhandledFeatureError,
                    null, null, null, ErrorCode.Unknown,  false, false, null, null,
                    MessageBoxIconTypes.Warning, maxWidth: 550);
            }, DispatcherPriority.ApplicationIdle));
        }
	}
}
