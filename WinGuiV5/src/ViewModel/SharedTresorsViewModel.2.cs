/*
 * View model that keeps a dialog service injected at construction and a user view model taken from
 * a SharedTresorsViewModelNavigationParameter on navigation.
 */
using System.Threading.Tasks;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using GalaSoft.MvvmLight.Command;

namespace WinGuiV5.ViewModel
{
    public class SharedTresorsViewModel : ViewModelBase
    {
        private UserViewModel _user;
        public UserViewModel User
        {
            get => _user;
            set
            {
                // Equals compares references unless UserViewModel overrides it, so assigning a
                // different instance with the same data still raises a notification.
                if (Equals(_user, value))
                {
                    return;
                }
                _user = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the dialog service.
        /// </summary>
        /// <value>
        /// The dialog service.
        /// </value>
        public IDialogService DialogService { get; }

        public SharedTresorsViewModel(IDialogService dialogService) : base()
        {
            DialogService = dialogService;
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // A null parameter, or one of any other type, leaves User unchanged and returns the
            // completed task.
            if (!(parameter is SharedTresorsViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }
            User = navigationParameter.User;
            return CompletedTask;
        }
    }
}
