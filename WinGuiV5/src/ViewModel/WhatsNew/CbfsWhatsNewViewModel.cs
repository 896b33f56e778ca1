/*
 * Holds what the CBFS what's-new dialog binds to: whether the current drive uses WebDAV, and a
 * command that closes the dialog.
 */
using System;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Services.Drive;
using System.Windows.Input;

namespace WinGuiV5.ViewModel.WhatsNew
{
    public class CbfsWhatsNewViewModel : ViewModelBase
    {
        public bool IsUsingWebDav { get; }

        public ICommand UpgradeCommand { get; }

        public CbfsWhatsNewViewModel(IDialogService dialogService, IDriveService driveService)
        {
            // Read once here, so this value does not change if the drive type changes while the
            // dialog is open.
            this.IsUsingWebDav = (driveService.GetCurrentDriveType() == DriveType.Types.Type.Webdav);
            this.UpgradeCommand = new DelegateCommand(_ =>
            {
                // Ignores the command parameter and closes the most recent dialog of this
                // view-model type with a result of true.
                dialogService.CloseLastDialog<CbfsWhatsNewViewModel>(true);
            });
        }
    }
}
