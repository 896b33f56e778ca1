/*
 * Dialog that lets the user pick between two folder-creation modes. Each command stores its choice
 * in Result and then closes the dialog, so the caller reads Result once the dialog is gone.
 */
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class FolderCreateChooserViewModel : DialogViewModel
    {
        public class Types
        {
            /// <summary>
            /// Closed comes first, so it is the default value and remains the result when the
            /// dialog is dismissed without either command.
            /// </summary>
            public enum TresorCreateChooserDialogResult
            {
                Closed,
                NewType,
                OldType
            }
        }

        private Types.TresorCreateChooserDialogResult result;

        public Types.TresorCreateChooserDialogResult Result
        {
            get => result;
            set
            {
                if (result == value)
                {
                    return;
                }

                result = value;
                NotifyPropertyChanged(nameof(Result));
            }
        }

        public FolderCreateChooserViewModel()
        {
            CommandCreateFolderWithInvite = new DelegateCommand(_ =>
            {
                // Result is set before CloseDialog so it is already in place when the dialog
                // closes.
                Result = Types.TresorCreateChooserDialogResult.NewType;
                CloseDialog();
            });
            CommandCreateFolderWithLink = new DelegateCommand(_ =>
            {
                Result = Types.TresorCreateChooserDialogResult.OldType;
                CloseDialog();
            });
        }


        public ICommand CommandCreateFolderWithInvite { get; }
        public ICommand CommandCreateFolderWithLink { get; }
    }

    public class FolderCreateChooserViewModelDesignTime : FolderCreateChooserViewModel
    {
        public FolderCreateChooserViewModelDesignTime()
        {
        }
    }
}
