/*
 * Holds the name typed for a new folder and decides whether the view may go back. A blank name
 * blocks going back and shows an error message through the dialog service passed to the
 * constructor.
 */
using System;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class FolderCreatorViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;

        private string newFolderName;

        public string NewFolderName
        {
            get => this.newFolderName;

            set
            {
                if (string.Equals(this.newFolderName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.newFolderName = value;
                this.NotifyPropertyChanged();
            }
        }

        public FolderCreatorViewModel(IDialogService dialogService)
        {
            this._dialogService = dialogService;
        }

        /// <summary>
        /// Returns false for null, empty or whitespace-only names such as "   ", and true for
        /// anything else. The message call is started but not awaited, so the answer comes back
        /// before the user closes the dialog.
        /// </summary>
        public override bool AllowGoBack()
        {
            if (string.IsNullOrWhiteSpace(this.NewFolderName))
            {
                _ = this._dialogService.ShowMessageAsync(
                    global::WinGuiV5.Properties.Resources.FolderCreator_FolderNameCanNotBeEmpty,
                    null,
                    global::WinGuiV5.Properties.Resources.MessageBox_OK,
                    null,
                    default,
                    false,
                    false,
                    null,
                    null,
                    MessageBoxIconTypes.Error,
                    null,
                    false,
                    null,
                    550);
                return false;
            }

            return true;
        }
    }
}
