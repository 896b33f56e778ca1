/*
 * Holds the WebDAV thumbnail setting for binding, taking its starting value from a navigation
 * parameter when the view is shown.
 */
using System.Threading.Tasks;

namespace WinGuiV5.ViewModel
{
    public class WebDavSettingsViewModelNavigationParameter
    {
        public bool DisableThumbnails { get; set; }
    }

    public class WebDavSettingsViewModel : ViewModelBase
    {
        private bool disableThumbnails;

        public bool DisableThumbnails
        {
            get => disableThumbnails;
            set
            {
                if (disableThumbnails == value)
                {
                    return;
                }

                disableThumbnails = value;
                NotifyPropertyChanged();
            }
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter, including null, leaves DisableThumbnails unchanged and returns
            // a completed task.
            if (!(parameter is WebDavSettingsViewModelNavigationParameter par))
            {
                return Task.CompletedTask;
            }

            DisableThumbnails = par.DisableThumbnails;

            return Task.CompletedTask;
        }
    }
}
