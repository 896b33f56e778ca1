/*
 * Backs a screen with two commands, one opening a download page in the browser and one exiting the
 * application. Each navigation to the screen runs a forced update check, and IsTryingToUpdate is
 * true while that check is pending. The constructor creates both commands.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class UnsupportedViewModel : ViewModelBase
    {
        private bool _IsTryingToUpdate;

        public bool IsTryingToUpdate
        {
            get { return _IsTryingToUpdate; }
            set
            {
                if (_IsTryingToUpdate == value)
                {
                    return;
                }
                _IsTryingToUpdate = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _NavigateToWebsiteCommand;

        public ICommand NavigateToWebsiteCommand
        {
            get { return _NavigateToWebsiteCommand; }
            set
            {
                if (Equals(_NavigateToWebsiteCommand, value))
                {
                    return;
                }
                _NavigateToWebsiteCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _ExitCommand;

        public ICommand ExitCommand
        {
            get { return _ExitCommand; }
            // The setter is private, so only the constructor assigns this command.
            private set
            {
                if (Equals(_ExitCommand, value))
                {
                    return;
                }
                _ExitCommand = value;
                NotifyPropertyChanged();
            }
        }

        public UnsupportedViewModel()
        {
            // The fixed download address is tagged with the App source value.
            NavigateToWebsiteCommand = new DelegateCommand(_ => CommonUtils.NavigateToWebsite("https://downloads.example/download/windows?3-update", UTMsource.App));
            ExitCommand = new AsyncDelegateCommand(async _ => await App.Current.Global.ExitFromApplicationAsync());
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Raised before the await and cleared once the check completes. If
            // ForceUpdateCheckAsync throws, the clearing line is not reached and the flag stays
            // true.
            IsTryingToUpdate = true;

            await CoreBase.ForceUpdateCheckAsync();

            IsTryingToUpdate = false;
        }
    }
}
