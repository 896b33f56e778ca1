/*
 * Backs a confirmation dialog whose OK may need two presses when deleting the local folder is also
 * chosen. OnNavigatedToAsync copies the tresor name, path and CanAlsoDeleteLocal from the
 * navigation parameter. The bound properties drive the header, checkbox, description and OK text.
 * Ok and Cancel close the last dialog with true or false.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Extensions;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public class StopSyncViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Recomputed on each read. The resource text goes through SurroundOnlyParameterWithBold
        /// before TresorName is formatted into it. The TresorName setter raises Header so the view
        /// refreshes.
        /// </summary>
        public string Header => Smart.Format(ParamTextBlockHelpers.SurroundOnlyParameterWithBold(Resources.StopSync_WindowHeader), TresorName);

        private string _Path = null;
        public string Path
        {
            // Falls back to the literal text Empty path when no path was given.
            get => !string.IsNullOrEmpty(_Path) ? _Path : "Empty path";
            set
            {
                if (string.Equals(_Path, value, StringComparison.Ordinal)) { return; }
                Set(ref _Path, value);
                NotifyPropertyChanged("Path");
            }
        }

        private string tresorName;
        public string TresorName { get => tresorName; set { if (string.Equals(tresorName, value, StringComparison.Ordinal)) { return; } Set(ref tresorName, value);  NotifyPropertyChanged("Header"); NotifyPropertyChanged("TresorName"); } }

        private bool canAlsoDeleteLocal;
        public bool CanAlsoDeleteLocal { get => canAlsoDeleteLocal; set { if (canAlsoDeleteLocal == value) { return; } Set(ref canAlsoDeleteLocal, value); } }

        private bool isDeleteChecked;
        public bool IsDeleteChecked { get => isDeleteChecked; set { if (isDeleteChecked == value) { return; } Set(ref isDeleteChecked, value); } }

        private bool isDeleteCheckVisible;
        public bool IsDeleteCheckVisible { get => isDeleteCheckVisible; set { if (isDeleteCheckVisible == value) { return; } Set(ref isDeleteCheckVisible, value); } }

        private bool isDescriptionAndPathVisible;
        public bool IsDescriptionAndPathVisible { get => isDescriptionAndPathVisible; set { if (isDescriptionAndPathVisible == value) { return; } Set(ref isDescriptionAndPathVisible, value); } }

        private string okText;
        public string OkText { get => okText; set { if (string.Equals(okText, value, StringComparison.Ordinal)) { return; } Set(ref okText, value); } }

        public ICommand OkCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// The dialog starts at its first step, with the delete checkbox visible and OK showing the
        /// confirmation text.
        /// </summary>
        public StopSyncViewModel(IDialogService dialogService)
        {
            _dialogService = dialogService;
            IsDeleteCheckVisible = true;
            OkText = Resources.StopSync_DeleteLocalConfirm;

            OkCommand = new DelegateCommand(_ => Ok());
            CancelCommand = new DelegateCommand(_ => Cancel());
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // A parameter of any other type leaves the constructor defaults unchanged.
            if (!(parameter is StopSyncViewModelNavigationParameter params_)) { return CompletedTask; }
            TresorName = params_.TresorName;
            Path = params_.Path;
            CanAlsoDeleteLocal = params_.CanAlsoDeleteLocal;

            return CompletedTask;
        }

        /// <summary>
        /// If the delete box is checked while still shown, the first press only hides it, reveals
        /// the description and path, and relabels OK. The next press, or a first press with the box
        /// unchecked, closes the dialog with true.
        /// </summary>
        void Ok()
        {
            if (IsDeleteChecked && IsDeleteCheckVisible)
            {
                IsDeleteCheckVisible = false;
                IsDescriptionAndPathVisible = true;
                OkText = Resources.StopSync_DeleteLocalFolder;
                return;
            }
            _dialogService.CloseLastDialog(true);
        }
        void Cancel() => _dialogService.CloseLastDialog(false);
    }
}
