/*
 * Drives a generic what's-new dialog whose image, title, description and button text come from a
 * NavigationParameters object on navigation. Pressing OK records the action and closes the dialog
 * through the dialog service. Leaving the view logs one metric that carries the campaign and the
 * recorded action. The action defaults to a window-closed value, so leaving without pressing OK
 * logs that value instead.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.WhatsNew
{
	public class GenericWhatsNewViewModel : ViewModelBase
	{
		private string _metricsCampaign;
		/// <summary>
		/// This stays at its default unless OK is pressed before the view is left.
		/// </summary>
		private string _metricsAction = "windowsclosed";

		private ImageSource _image;

		private string _title;

		private string _description;

		private string _okButtonText;

		public ImageSource Image
		{
			get => _image;
			private set
			{
				if (Equals(_image, value))
					return;

				_image = value;
				NotifyPropertyChanged(nameof(Image));
			}
		}

		public string Title
		{
			get => _title;
			private set
			{
				if (string.Equals(_title, value, StringComparison.Ordinal))
					return;

				_title = value;
				NotifyPropertyChanged(nameof(Title));
			}
		}

		public string Description
		{
			get => _description;
			private set
			{
				if (string.Equals(_description, value, StringComparison.Ordinal))
					return;

				_description = value;
				NotifyPropertyChanged(nameof(Description));
			}
		}

		public string OkButtonText
		{
			get => _okButtonText;
			private set
			{
				if (string.Equals(_okButtonText, value, StringComparison.Ordinal))
					return;

				_okButtonText = value;
				NotifyPropertyChanged(nameof(OkButtonText));
			}
		}

		public ICommand OkButtonCommand { get; }

		public GenericWhatsNewViewModel()
		{
			OkButtonCommand = new DelegateCommand(OkButtonClicked);
		}

		private void OkButtonClicked(object obj)
		{
			// This has to be set before OnNavigatedFromAsync logs the metric, since that method
			// reads this field.
			_metricsAction = "okpressed";
			Services.IDialogService dialogService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<Services.IDialogService>();
			dialogService.CloseLastDialog<GenericWhatsNewViewModel>(null, null);
		}

		public class NavigationParameters
		{
			public string ImageName { get; set; }
			public string Title { get; set; }
			public string Description { get; set; }
			public string OkButtonText { get; set; }
			public string MetricsCampaign { get; set; }
		}

		public override Task OnNavigatedToAsync(object parameter)
		{
			// A non-matching parameter leaves the display properties unset and the campaign null.
			if (parameter is not NavigationParameters navigationParameters)
				return CompletedTask;

			// The image path is built from ImageName, so "intro" gives
			// ../../Images/WhatsNew/intro.png, which MultiDpiExtension then resolves.
			Image = new MultiDpiExtension($"../../Images/WhatsNew/{navigationParameters.ImageName}.png").MyProvideValue();
			Title = navigationParameters.Title;
			Description = navigationParameters.Description;
			OkButtonText = navigationParameters.OkButtonText;
			_metricsCampaign = navigationParameters.MetricsCampaign;

			return CompletedTask;
		}

		public override Task OnNavigatedFromAsync(object parameter)
		{
			// The campaign entry is null if no NavigationParameters arrived on navigation.
			var metricsProp = new Dictionary<string, string>()
			{
				{ "campaign", _metricsCampaign },
				{ "action", _metricsAction }
			};

			UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.WhatsNewMetrics, metricsProp);
			return CompletedTask;
		}
	}
}
