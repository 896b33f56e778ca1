/*
 * Shows a promo with Outlook and Gmail buttons for email add-ins, and logs impression and click
 * metrics for it. Initialize must be called first: it copies the URLs, stores the parameters and
 * builds both commands. It logs an impression at once unless LinkId is "Unknown". In that case
 * LinkCreatedEventHandler later supplies the real link id and logs the impression. Each command
 * logs a click metric with the LiveLinkId current at click time, then opens its URL.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class EmailPluginsPromoContentViewModelParameters
    {
        public string OutlookButtonUrl { get; set; }
        public string GmailButtonUrl { get; set; }
        public string PromoTarget { get; set; }
        //used for metrics
        public string Source { get; set; }
        /// <summary>
        /// A value of "Unknown", in any letter case, defers the impression metric until
        /// LinkCreatedEventHandler supplies an id.
        /// </summary>
        public string LinkId { get; set; }
    }

    public class EmailPluginsPromoContentViewModel : ViewModelBase
    {
        string _outlookButtonUrl;
        public string OutlookButtonUrl
        {
            get => _outlookButtonUrl;
            set
            {
                if (string.Equals(_outlookButtonUrl, value, StringComparison.Ordinal)) return;
                _outlookButtonUrl = value;
                NotifyPropertyChanged();
            }
        }

        string _gmailButtonUrl;
        public string GmailButtonUrl
        {
            get => _gmailButtonUrl;
            set
            {
                if (string.Equals(_gmailButtonUrl, value, StringComparison.Ordinal)) return;
                _gmailButtonUrl = value;
                NotifyPropertyChanged();
            }
        }

        ICommand _outlookCommand;
        public ICommand OutlookCommand
        {
            get => _outlookCommand;
            set
            {
                if (Equals(_outlookCommand, value)) return;
                _outlookCommand = value;
                NotifyPropertyChanged();
            }
        }

        ICommand _gmailCommand;
        public ICommand GmailCommand
        {
            get => _gmailCommand;
            set
            {
                if (Equals(_gmailCommand, value)) return;
                _gmailCommand = value;
                NotifyPropertyChanged();
            }
        }


        string _liveLinkId;
        public string LiveLinkId
        {
            get => _liveLinkId;
            private set
            {
                if (string.Equals(_liveLinkId, value, StringComparison.Ordinal)) return;
                _liveLinkId = value;
                NotifyPropertyChanged();
            }
        }
        EmailPluginsPromoContentViewModelParameters _parameters;
        /// <summary>
        /// Null until Initialize runs. While it is null, LogEmailPluginsPromoShownEvent logs
        /// nothing.
        /// </summary>
        EmailPluginsPromoContentViewModelParameters Parameters
        {
            get => _parameters;
            set
            {
                if (Equals(_parameters, value)) return;
                _parameters = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stores the new link id before logging, so the impression carries it. If Initialize has
        /// not run yet, the id is kept but no impression is logged.
        /// </summary>
        public void LinkCreatedEventHandler(object sender, string liveLinkId)
        {
            LiveLinkId = liveLinkId;
            LogEmailPluginsPromoShownEvent();
        }

        private void LogEmailPluginsPromoShownEvent()
        {
            if (Parameters == null)
                return;

            // The placement and promo target come from the stored parameters. The link id is
            // whatever LiveLinkId holds at this moment.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Impression_Email_Addons,
                new Dictionary<string, string>
                {
                    ["promo_target"] = Parameters.PromoTarget,
                    ["placement"] = Parameters.Source,
                    ["shown_plugin_types"] = "o365,gmail_chrome,outlook",
                    ["link_id"] = LiveLinkId
                });
        }
        public void Initialize(EmailPluginsPromoContentViewModelParameters parameters)
        {
            OutlookButtonUrl = parameters.OutlookButtonUrl;
            GmailButtonUrl = parameters.GmailButtonUrl;

            Parameters = parameters;

            LiveLinkId = parameters.LinkId;
            // The comparison ignores case, so "unknown" or "UNKNOWN" also defer the impression.
            if (!string.Equals(parameters.LinkId, "Unknown", StringComparison.OrdinalIgnoreCase))
            {
                LogEmailPluginsPromoShownEvent();
            }

            OutlookCommand = new DelegateCommand(_ =>
            {
                // The lambda captures the parameters argument but reads LiveLinkId at click time,
                // so an id set later by LinkCreatedEventHandler shows up in the metric.
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons,
                    new Dictionary<string, string>
                    {
                        ["promo_target"] = parameters.PromoTarget,
                        ["placement"] = parameters.Source,
                        ["action"] = "open_recommendation",
                        ["shown_plugin_types"] = "o365,gmail_chrome,outlook",
                        ["clicked_plugin_type"] = "o365",
                        ["link_id"] = LiveLinkId
                    });
                // Opens the URL from the captured parameters, not the OutlookButtonUrl property,
                // so later changes to that property do not change the target.
                CommonUtils.NavigateToWebsite(parameters.OutlookButtonUrl, UTMsource.App);

            });
            GmailCommand = new DelegateCommand(_ =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.Feature_Recommendation_Action_Email_Addons,
                    new Dictionary<string, string>
                    {
                        ["promo_target"] = parameters.PromoTarget,
                        ["placement"] = parameters.Source,
                        ["action"] = "open_recommendation",
                        ["shown_plugin_types"] = "o365,gmail_chrome,outlook",
                        ["clicked_plugin_type"] = "gmail_chrome",
                        ["link_id"] = LiveLinkId
                    });
                // As with Outlook, the captured GmailButtonUrl is opened, after the click is
                // logged as "gmail_chrome".
                CommonUtils.NavigateToWebsite(parameters.GmailButtonUrl, UTMsource.App);
            });
        }
    }
}
