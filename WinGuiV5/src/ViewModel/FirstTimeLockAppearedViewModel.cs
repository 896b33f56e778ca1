/*
 * Supplies a dialog with the file name, the tresor name, a content text formatted from the tresor
 * name, and the LockerViewModel describing the lock holder. OnNavigatedToAsync copies all three
 * inputs from a FirstTimeLockAppearedViewModelNavigationParameter; any other parameter leaves them
 * unchanged. The dialog service passed to the constructor is stored and exposed but not used
 * inside the class.
 */
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class FirstTimeLockAppearedViewModel : ViewModelBase
    {
        private string _FileName;

        public string FileName
        {
            get { return _FileName; }
            set
            {
                if (string.Equals(_FileName, value))
                {
                    return;
                }
                _FileName = value;
                NotifyPropertyChanged();
            }
        }

        private string _TresorName;

        public string TresorName
        {
            get { return _TresorName; }
            set
            {
                if (string.Equals(_TresorName, value))
                {
                    return;
                }
                _TresorName = value;
                // DialogContent is computed from TresorName, so it is announced whenever the name
                // changes.
                NotifyPropertyChanged(nameof(DialogContent));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Formatted again on every read. A null TresorName is passed to the formatter as it is.
        /// </summary>
        public string DialogContent => WinGuiV5.Properties.Resources.CloudBrowser_FirstTimeLockAppeared_Dialog_Content_File.FormatSmart(TresorName);

        public IDialogService DialogService { get; }

        private LockerViewModel _Locker;

        public LockerViewModel Locker
        {
            get { return _Locker; }
            set
            {
                if (Equals(_Locker, value))
                {
                    return;
                }
                _Locker = value;
                NotifyPropertyChanged();
            }
        }

        public FirstTimeLockAppearedViewModel(IDialogService dialogService)
        {
            DialogService = dialogService;
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is FirstTimeLockAppearedViewModelNavigationParameter p))
            {
                return CompletedTask;
            }

            FileName = p.FileName;
            TresorName = p.TresorName;
            Locker = p.Locker;

            return CompletedTask;
        }
    }
}
