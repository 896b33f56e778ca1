/*
 * View model for a stop-sync prompt that may take two steps. Navigation fills in the tresor name,
 * the path and whether local deletion is offered, and Header is rebuilt from the tresor name with
 * that name set in bold. The OK command either moves from the delete checkbox to a second
 * confirmation stage or closes the last dialog with true. Cancel always closes it with false. The
 * boolean passed to CloseLastDialog is the only result sent out; the checkbox choice stays in
 * IsDeleteChecked.
 */
using System.Windows.Input;
using System.Threading.Tasks;
using WinGuiV5.Controls;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using SmartFormat;

namespace WinGuiV5.ViewModel
{
    public class StopSyncViewModel : ViewModelBase
    {
        /// <summary>
        /// Used only to close the topmost dialog with a true or false result.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <value>
        /// The header.
        /// </value>
        public string Header => Smart.Format(Resources.StopSync_WindowHeader.SurroundOnlyParameterWithBold(), TresorName);

        private string _Path;
        public string Path
        {
            // Null or empty reads back as the fixed text "Empty path" while the field keeps the
            // raw value. The setter compares against the raw field, not this substitute.
            get => !string.IsNullOrEmpty(_Path) ? _Path : "Empty path";
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a new value.
                if (string.Equals(_Path, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                Set(ref _Path, value);
                NotifyPropertyChanged();
            }
        }

        private string tresorName;
        public string TresorName
        {
            get => tresorName;
            set
            {
                if (string.Equals(tresorName, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                Set(ref tresorName, value);
                // Header is computed from TresorName, so it must be announced here, or bound views
                // keep showing the old header text.
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged();
            }
        }

        private bool _canAlsoDeleteLocal;
        public bool CanAlsoDeleteLocal
        {
            get => _canAlsoDeleteLocal;
            set
            {
                if (_canAlsoDeleteLocal == value)
                {
                    return;
                }
                _canAlsoDeleteLocal = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isDeleteChecked;
        public bool IsDeleteChecked
        {
            get => _isDeleteChecked;
            set
            {
                if (_isDeleteChecked == value)
                {
                    return;
                }
                _isDeleteChecked = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isDeleteCheckVisible;
        /// <summary>
        /// Starts true in the constructor and turns false once OK is pressed with delete checked.
        /// Ok relies on this flag to tell which stage it is in.
        /// </summary>
        public bool IsDeleteCheckVisible
        {
            get => _isDeleteCheckVisible;
            set
            {
                if (_isDeleteCheckVisible == value)
                {
                    return;
                }
                _isDeleteCheckVisible = value;
                NotifyPropertyChanged();
            }
        }

        private bool _isDescriptionAndPathVisible;
        /// <summary>
        /// Starts false and becomes true only in the second stage reached through Ok.
        /// </summary>
        public bool IsDescriptionAndPathVisible
        {
            get => _isDescriptionAndPathVisible;
            set
            {
                if (_isDescriptionAndPathVisible == value)
                {
                    return;
                }
                _isDescriptionAndPathVisible = value;
                NotifyPropertyChanged();
            }
        }

        private string _okText;

        /// <summary>
        /// OK text: the delete-local confirm resource in the first stage, then the
        /// delete-local-folder resource in the second.
        /// </summary>
        public string OkText
        {
            get => _okText;
            set
            {
                if (string.Equals(_okText, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _okText = value;
                NotifyPropertyChanged();
            }
        }

        #region Constructor
        /// <summary>
        /// Gets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public ICommand OkCommand { get; }

        /// <summary>
        /// Gets the cancel command.
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StopSyncViewModel"/> class.
        /// </summary>
        /// <param name="dialogService">The dialog service.</param>
        public StopSyncViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            // Sets the first-stage state. OnNavigatedToAsync does not reset these values, so
            // navigating an instance already in the second stage leaves it there.
            IsDeleteCheckVisible = true;
            OkText = Resources.StopSync_DeleteLocalConfirm;
            // Both commands ignore their argument and act only on this instance's state and the
            // dialog service.
            OkCommand = new DelegateCommand(_ => Ok());
            CancelCommand = new DelegateCommand(_ => Cancel());
        }

        #region Initializer

        public override Task OnNavigatedToAsync(object parameter)
        {
            // A null parameter, or one of any other type, leaves every field as it was.
            if (!(parameter is StopSyncViewModelNavigationParameter navigationParameter))
            {
                return CompletedTask;
            }

            TresorName = navigationParameter.TresorName;
            Path = navigationParameter.Path;
            CanAlsoDeleteLocal = navigationParameter.CanAlsoDeleteLocal;

            return CompletedTask;
        }
        #endregion
        #endregion

        /// <summary>
        /// Example: with delete checked, the first press hides the checkbox, shows the description
        /// and path, and swaps the OK text, but the dialog stays open; the second press closes it
        /// with true. With delete unchecked, a single press closes it with true.
        /// </summary>
        private void Ok()
        {
            // Both conditions are needed. After the first stage IsDeleteCheckVisible is false, so
            // a second press falls through to closing even though the box is still checked.
            if (IsDeleteChecked && IsDeleteCheckVisible)
            {
                IsDeleteCheckVisible = false;
                IsDescriptionAndPathVisible = true;
                OkText = Resources.StopSync_DeleteLocalFolder;
                return;
            }
            _dialogService.CloseLastDialog(true);
        }

        private void Cancel()
        {
            // Reports false whatever stage the prompt has reached.
            _dialogService.CloseLastDialog(false);
        }
    }
}
