/*
 * Holds the UserViewModel set on navigation and exposes the injected dialog service to the view.
 */
using System.Threading.Tasks;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class SharedTresorsViewModel : ViewModelBase
    {
        private UserViewModel user;
        public UserViewModel User
        {
            get { return user; }
            set { Set(ref user, value); }
        }

        public IDialogService DialogService { get; }

        public SharedTresorsViewModel(IDialogService dialogService)
        {
            DialogService = dialogService;
        }
        /// <summary>
        /// A parameter of any other type leaves User unchanged; both paths complete synchronously.
        /// </summary>
        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is SharedTresorsViewModelNavigationParameter p))
            {
                return CompletedTask;
            }

            User = p.User;

            return CompletedTask;
        }
    }
}
