/*
 * Base class over MvvmLight's ViewModelBase that implements INavigable with default behavior.
 * IsBusy and PageName raise PropertyChanged only when their value changes. AllowGoBack and
 * CanClose return true, and the four navigation hooks do nothing, so subclasses override only the
 * ones they need.
 */
using GalaSoft.MvvmLight;
using System.Threading.Tasks;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class VMBase : GalaSoft.MvvmLight.ViewModelBase, INavigable
    {
        private bool _IsBusy;

        /// <summary>
        /// Virtual, so subclasses can add work to both the getter and the setter.
        /// </summary>
        public virtual bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                if (_IsBusy == value)
                {
                    return;
                }
                _IsBusy = value;
                RaisePropertyChanged();
            }
        }

        private string _PageName;

        public string PageName
        {
            get { return _PageName; }
            set
            {
                if (string.Equals(_PageName, value))
                {
                    return;
                }
                _PageName = value;
                RaisePropertyChanged();
            }
        }

        public virtual bool AllowGoBack()
        {
            return true;
        }

        public virtual bool CanClose()
        {
            return true;
        }

        public virtual void OnNavigatedTo(object parameter)
        {
        }

        /// <summary>
        /// Has no await, so the returned task is already complete.
        /// </summary>
        public virtual async Task OnNavigatedToAsync(object parameter)
        {
        }

        public virtual void OnNavigatedFrom(object parameter)
        {
        }

        public virtual async Task OnNavigatedFromAsync(object parameter)
        {
        }
    }
}
