/*
 * View model for a rename warning. When navigated to, it copies three flags from a
 * RenameWarningViewModelNavigationParameter, and it also holds a do-not-notify checkbox state.
 * Each setter ignores an assignment of the current value and otherwise raises a change
 * notification, so bound views refresh only on real changes. Navigating with a null parameter, or
 * one of any other type, leaves every flag as it was and still returns a completed task.
 */
using System.Windows.Controls;
using System.Windows.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.ViewModel
{ 
    public class RenameWarningViewModel : ViewModelBase
    {
        private bool _IsFolder;
        public bool IsFolder
        {
            get => _IsFolder;
            set
            {
                if (_IsFolder == value)
                {
                    return;
                }
                _IsFolder = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsLinkWarning;
        public bool IsLinkWarning
        {
            get => _IsLinkWarning;
            set
            {
                if (_IsLinkWarning == value)
                {
                    return;
                }
                _IsLinkWarning = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsLockWarning;
        public bool IsLockWarning
        {
            get => _IsLockWarning;
            set
            {
                if (_IsLockWarning == value)
                {
                    return;
                }
                _IsLockWarning = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// OnNavigatedToAsync never touches this flag, so it keeps whatever value it had before
        /// navigation.
        /// </summary>
        private bool _IsDontNotifyChecked;
        public bool IsDontNotifyChecked
        {
            get => _IsDontNotifyChecked;
            set
            {
                if (_IsDontNotifyChecked == value)
                {
                    return;
                }
                _IsDontNotifyChecked = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Runs synchronously and returns the already completed task; the three flags are assigned
        /// one by one, each raising its own notification.
        /// </summary>
        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is RenameWarningViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }

            IsFolder = navigationParameter.IsFolder;
            IsLinkWarning = navigationParameter.IsLinkWarning;
            IsLockWarning = navigationParameter.IsLockWarning;
            return CompletedTask;
        }
    }
}
