/*
 * Holds the WebDAV thumbnail setting for a settings view and fills it from a navigation parameter
 * when the view is navigated to.
 */
using System.Threading.Tasks;

namespace WinGuiV5.ViewModel
{
	public class WebDavSettingsViewModel : ViewModelBase
	{
		private bool _disableThumbnails;

		public bool DisableThumbnails
		{
			get => _disableThumbnails;
			set
			{
				if (_disableThumbnails == value)
					return;

				_disableThumbnails = value;

				NotifyPropertyChanged(nameof(DisableThumbnails));
			}
		}

		public override Task OnNavigatedToAsync(object parameter)
		{
			// Any other parameter, including null, leaves DisableThumbnails unchanged.
			if (parameter is not WebDavSettingsViewModelNavigationParameter navigationParameter)
				return CompletedTask;

			DisableThumbnails = navigationParameter.DisableThumbnails;
		
			return CompletedTask;
		}
	}

	public class WebDavSettingsViewModelNavigationParameter
	{
		public bool DisableThumbnails { get; set; }
	}
}
