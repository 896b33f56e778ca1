using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Sign-out dialog: the user signs out, or unlinks the device, optionally deleting the local
    /// folders of the synced tresors. The chosen mode is handed to the caller's LogoutAction, which
    /// logs the metric, signs out, closes this dialog and shows the toast.
    /// </summary>
    public class SignOutViewModel : DialogViewModel
    {
        private SignOutViewModelNavigationParameter _parameter;
        private string _email;
        private List<string> _syncedTresorPathList = new List<string>();
        private bool _isUnlink;
        private bool _deleteLocalFolders;
        private string _header = Resources.Wipe_Header_SignOut;

        public SignOutViewModel()
        {
            SignOutCommand = new AsyncDelegateCommand(_ => SignOutAsync(), () => !IsBusy);
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            if (parameter is SignOutViewModelNavigationParameter navParam)
            {
                _parameter = navParam;
                Email = navParam.Email;
                SyncedTresorPathList = navParam.SyncedTresorPathList ?? new List<string>();
            }

            return CompletedTask;
        }

        public string Email { get => _email; set => SetField(ref _email, value); }

        public List<string> SyncedTresorPathList
        {
            get => _syncedTresorPathList;
            set
            {
                if (SetField(ref _syncedTresorPathList, value))
                    NotifyPropertyChanged(nameof(HasSyncedTresors));
            }
        }

        /// <summary>
        /// Deleting local folders is offered only when synced folders exist.
        /// </summary>
        public bool HasSyncedTresors => SyncedTresorPathList.Count > 0;

        public bool IsUnlink
        {
            get => _isUnlink;
            set
            {
                if (SetField(ref _isUnlink, value))
                    NotifyPropertyChanged(nameof(SignOutButtonText));
            }
        }

        public bool DeleteLocalFolders
        {
            get => _deleteLocalFolders;
            set
            {
                if (SetField(ref _deleteLocalFolders, value))
                    NotifyPropertyChanged(nameof(SignOutButtonText));
            }
        }

        public string Header { get => _header; set => SetField(ref _header, value); }

        public string SignOutButtonText =>
            DeleteLocalFolders ? Resources.Wipe_Button_DeleteLocal
            : IsUnlink ? Resources.Wipe_Button_Unlink
            : Resources.Wipe_Button_Logout;

        public ICommand SignOutCommand { get; }

        /// <summary>
        /// Deleting the local folders removes the tresor files and clears the data; unlinking
        /// unlinks the device; otherwise the user is signed out and the local database deleted.
        /// </summary>
        private async Task SignOutAsync()
        {
            Logout.Types.Mode mode;
            if (DeleteLocalFolders)
            {
                mode = Logout.Types.Mode.RemoveTresorFilesAndClearData;
                Header = Resources.Wipe_Header_DeletingLocal;
            }
            else if (IsUnlink)
            {
                mode = Logout.Types.Mode.UnlinkingDevice;
                Header = Resources.Wipe_Header_Unlinking;
            }
            else
            {
                mode = Logout.Types.Mode.LogoutAndDeleteDb;
                Header = Resources.Wipe_Header_SigningOut;
            }

            var toast = IsUnlink || DeleteLocalFolders ? Resources.Toast_Wipe_SuccessToast_Unlink : Resources.Toast_Wipe_SuccessToast_SignOut;

            IsBusy = true;
            try
            {
                if (_parameter?.LogoutAction != null)
                    await _parameter.LogoutAction(mode, mode.ToString(), toast, _parameter.MetricsSource);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
