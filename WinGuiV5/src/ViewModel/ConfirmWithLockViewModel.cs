/*
 * Backs a dialog that asks whether to lock a file while it is being edited, and for how long.
 * OnNavigatedToAsync copies a navigation parameter into FileName, IsOpen, IsFirst, the auto-ask
 * checkbox and one of four duration flags. The titles and button text are computed from IsOpen and
 * IsFirst, so those setters also raise change notifications for the computed properties. Both
 * commands, built in the constructor, first write LockResult and then close the last dialog
 * through the dialog service. MarkAsEditingCommand stores a duration and DoNotMarkCommand stores
 * None, which leaves the user's choice in LockResult.
 */
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel
{
    public class ConfirmWithLockViewModel : ViewModelBase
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
                // ModalTitle embeds FileName when IsFirst is true, so it is refreshed on every
                // name change.
                NotifyPropertyChanged(nameof(ModalTitle));
                NotifyPropertyChanged();
            }
        }

        public string ModalTitle
        {
            get
            {
                // IsFirst takes precedence over IsOpen. With both true the title is the file-name
                // heading, and the open or lock label is left to ModalTitle2.
                if (IsFirst)
                {
                    return Resources.CloudBrowser_OpenNonLockedFile_Dialog_Title2.FormatSmart(FileName);
                }
                else if (IsOpen)
                {
                    return Resources.CloudBrowser_OpenNonLockedFile_Dialog_Label;
                }
                else
                {
                    return Resources.CloudBrowser_LockFile_Dialog_Label;
                }
            }
        }

        /// <summary>
        /// Chooses between the open and lock labels as ModalTitle does when IsFirst is false, but
        /// ignores IsFirst. A first-time dialog can therefore show the file-name heading together
        /// with this label.
        /// </summary>
        public string ModalTitle2
        {
            get { return IsOpen ? Resources.CloudBrowser_OpenNonLockedFile_Dialog_Label : Resources.CloudBrowser_LockFile_Dialog_Label; }
        }

        public string LockFor20MinutesOption
        {
            // The numbers passed to the format strings (20 minutes, then 1, 3 and 24 hours) match
            // the four durations that MarkAsEditingCommand maps the selection flags to.
            get { return Resources.CloudBrowser_FileContextMenu_Lock_For_Minutes.FormatSmart(20); }
        }

        public string LockFor1HourOption
        {
            get { return Resources.Misc_Hours.FormatSmart(1); }
        }

        public string LockFor3HoursOption
        {
            get { return Resources.Misc_Hours.FormatSmart(3); }
        }

        public string LockFor24HoursOption
        {
            get { return Resources.Misc_Hours.FormatSmart(24); }
        }

        public string MarkAsEditingButtonText
        {
            // Depends only on IsOpen, whose setter raises the notification for this text.
            get { return this.IsOpen ? Resources.CloudBrowser_OpenNonLockedFile_Dialog_Positive : Resources.CloudBrowser_LockFile_Dialog_Positive; }
        }

        private ICommand _MarkAsEditingCommand;
        public ICommand MarkAsEditingCommand
        {
            get { return _MarkAsEditingCommand; }
            set
            {
                if (Equals(_MarkAsEditingCommand, value))
                {
                    return;
                }
                _MarkAsEditingCommand = value;
                NotifyPropertyChanged();
            }
        }

        private ICommand _DoNotMarkCommand;
        public ICommand DoNotMarkCommand
        {
            get { return _DoNotMarkCommand; }
            set
            {
                if (Equals(_DoNotMarkCommand, value))
                {
                    return;
                }
                _DoNotMarkCommand = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, so a newly created dialog defaults to the 20-minute choice; the other three
        /// flags start false.
        /// </summary>
        private bool _IsFirstSelected = true;
        public bool IsFirstSelected
        {
            get { return _IsFirstSelected; }
            set
            {
                if (_IsFirstSelected == value)
                {
                    return;
                }
                _IsFirstSelected = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsSecondSelected;
        public bool IsSecondSelected
        {
            get { return _IsSecondSelected; }
            set
            {
                if (_IsSecondSelected == value)
                {
                    return;
                }
                _IsSecondSelected = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsThirdSelected;
        public bool IsThirdSelected
        {
            get { return _IsThirdSelected; }
            set
            {
                if (_IsThirdSelected == value)
                {
                    return;
                }
                _IsThirdSelected = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsForthSelected;
        public bool IsForthSelected
        {
            get { return _IsForthSelected; }
            set
            {
                if (_IsForthSelected == value)
                {
                    return;
                }
                _IsForthSelected = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true; OnNavigatedToAsync overwrites it with the inverse of the parameter's
        /// IsIgnored.
        /// </summary>
        private bool _IsAskAutoChecked = true;
        public bool IsAskAutoChecked
        {
            get { return _IsAskAutoChecked; }
            set
            {
                if (_IsAskAutoChecked == value)
                {
                    return;
                }
                _IsAskAutoChecked = value;
                NotifyPropertyChanged();
            }
        }

        private bool _IsOpen;

        public bool IsOpen
        {
            get => _IsOpen;
            set
            {
                if (_IsOpen == value)
                {
                    return;
                }
                _IsOpen = value;
                // All three strings read IsOpen, so each is announced again before the property
                // itself.
                NotifyPropertyChanged(nameof(ModalTitle));
                NotifyPropertyChanged(nameof(ModalTitle2));
                NotifyPropertyChanged(nameof(MarkAsEditingButtonText));
                NotifyPropertyChanged();
            }
        }

        private bool _IsFirst;

        public bool IsFirst
        {
            get { return _IsFirst; }
            set
            {
                if (_IsFirst == value)
                {
                    return;
                }
                _IsFirst = value;
                // Of the computed strings, only ModalTitle reads IsFirst.
                NotifyPropertyChanged(nameof(ModalTitle));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Holds the dialog's outcome: a duration from MarkAsEditingCommand or None from
        /// DoNotMarkCommand. Until a command runs it holds LockType's default value.
        /// </summary>
        private LockType _LockResult;

        public LockType LockResult
        {
            get => _LockResult;
            set
            {
                if (_LockResult == value)
                {
                    return;
                }
                _LockResult = value;
                NotifyPropertyChanged();
            }
        }

        public ConfirmWithLockViewModel(IDialogService dialogService)
        {
            this.MarkAsEditingCommand = new DelegateCommand(a =>
            {
                // The flags are tested in a fixed order and the first true one wins. For example,
                // with IsFirstSelected and IsThirdSelected both true, the result is For20Min. If
                // no flag is true, LockResult keeps its previous value.
                if (IsFirstSelected)
                {
                    LockResult = LockType.For20Min;
                }
                else if (IsSecondSelected)
                {
                    LockResult = LockType.For1Hour;
                }
                else if (IsThirdSelected)
                {
                    LockResult = LockType.For3Hours;
                }
                else if (IsForthSelected)
                {
                    LockResult = LockType.For24Hours;
                }
                // Both commands close with true, so the close result does not tell the two choices
                // apart; LockResult does.
                dialogService.CloseLastDialog(true);
            });

            this.DoNotMarkCommand = new DelegateCommand(a =>
            {
                LockResult = LockType.None;
                dialogService.CloseLastDialog(true);
            });
        }

        public override System.Threading.Tasks.Task OnNavigatedToAsync(object parameter)
        {
            // A null or differently typed parameter leaves every property as it was.
            if (!(parameter is ConfirmWithLockViewModelNavigationParameter p))
            {
                return CompletedTask;
            }

            FileName = p.FileName;
            IsOpen = p.IsOpen;
            IsFirst = p.IsFirst;
            // The checkbox shows the opposite of IsIgnored, so IsIgnored false gives a checked
            // box.
            IsAskAutoChecked = !p.IsIgnored;
            // The first option starts selected, so it is cleared when the parameter asks for a
            // longer lock; otherwise it would win in MarkAsEditingCommand.
            switch (p.LockType)
            {
                // Each case raises only its own flag and clears the first one. The other flags
                // keep earlier values, and a LockType not listed here, such as None, changes no
                // flag.
                case LockType.For20Min:
                    IsFirstSelected = true;
                    break;
                case LockType.For1Hour:
                    IsFirstSelected = false;
                    IsSecondSelected = true;
                    break;
                case LockType.For3Hours:
                    IsFirstSelected = false;
                    IsThirdSelected = true;
                    break;
                case LockType.For24Hours:
                    IsFirstSelected = false;
                    IsForthSelected = true;
                    break;
            }

            return CompletedTask;
        }
    }
}
