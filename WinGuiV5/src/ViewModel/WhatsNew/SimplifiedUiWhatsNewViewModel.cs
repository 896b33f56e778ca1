/*
 * Tracks the page of a what's-new dialog and shows Close on the confirm button at page index 2,
 * the third page, and Next before it. When the dialog is navigated away from, one WhatsNewMetrics
 * entry records whether it was left from that last page or earlier.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.WhatsNew
{
    public class SimplifiedUiWhatsNewViewModel : ViewModelBase
    {
        private bool _didSendCloseMetrics = false;

        private int currentPage = 0;
        public int CurrentPage
        {
            get => currentPage;
            set
            {
                if (currentPage == value)
                {
                    return;
                }

                currentPage = value;
                // OkButtonText depends on the page, so its notification goes out alongside the
                // page's own.
                NotifyPropertyChanged(nameof(OkButtonText));
                NotifyPropertyChanged(nameof(CurrentPage));
            }
        }

        public string OkButtonText => CurrentPage == 2 ? Resources.MessageBox_Close : Resources.MessageBox_Next;

        public void LogMetric(string action)
        {
            var custom = new Dictionary<string, string>
            {
                { "campaign", "justcarefului" },
                { "action", action }
            };

            // Sends the fixed campaign key together with the given action.
            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.WhatsNewMetrics, custom);
        }

        public override Task OnNavigatedFromAsync(object parameter)
        {
            // The flag limits this to one metric per instance even if navigation away happens
            // again.
            if (!_didSendCloseMetrics)
            {
                _didSendCloseMetrics = true;

                LogMetric(CurrentPage == 2 ? "okpressed" : "windowclosed");
            }

            return Task.FromResult(true);
        }
    }
}
