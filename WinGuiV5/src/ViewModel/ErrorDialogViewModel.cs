/*
 * Holds the ErrorModel shown by an error dialog. Its setter raises a change notification only when
 * the new value differs by Equals, and the constructor does no work.
 */
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel
{
    public class ErrorDialogViewModel : ViewModelBase
    {
        private ErrorModel _Error;

        public ErrorModel Error
        {
            get { return _Error; }
            set
            {
                if (Equals(_Error, value))
                {
                    return;
                }
                _Error = value;
                NotifyPropertyChanged();
            }
        }

        public ErrorDialogViewModel()
        {
        }
    }
}
