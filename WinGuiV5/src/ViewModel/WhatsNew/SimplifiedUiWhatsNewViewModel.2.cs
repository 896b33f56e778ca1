/*
 * Tracks the page of a multi-page what's-new view, switches the button text to close on page 2,
 * and logs what's-new metrics under a fixed campaign. When the view is left, it logs once,
 * choosing the OK or window-closed action by the page reached.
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

		private int _currentPage;

		public int CurrentPage
		{
			get => _currentPage;
			set
			{
				if (_currentPage == value)
					return;

				_currentPage = value;
				NotifyPropertyChanged(nameof(OkButtonText));
				NotifyPropertyChanged(nameof(CurrentPage));
			}
		}

		/// <summary>
		/// Page 2 counts as the last page, so the button reads Close there and Next on every other
		/// page.
		/// </summary>
		public string OkButtonText => CurrentPage == 2 ? Resources.MessageBox_Close : Resources.MessageBox_Next;

		public void LogMetric(string action)
		{
			const string campaignName = "justcarefului";
			var metricsProp = new Dictionary<string, string>()
			{
				{ "campaign", campaignName },
				{ "action", action }
			};

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.WhatsNewMetrics, metricsProp);
		}

		public override Task OnNavigatedFromAsync(object parameter)
		{
			// The flag limits this instance to one close metric even if navigation away is
			// reported more than once.
			if (!_didSendCloseMetrics)
			{
				_didSendCloseMetrics = true;
				LogMetric(CurrentPage == 2 ? "okpressed" : "windowclosed");
			}

			return Task.FromResult(true);
		}
	}
}
