/*
 * Adds Email, FolderName and MessageTemplate to the merge status dialog view model, each preset to
 * a sample value so the dialog has something to render without live data. Each setter ignores a
 * value that is ordinally equal to the current one; otherwise it stores the value and raises a
 * change notification for that property only.
 */
using System;
using WinGuiV5.ViewModel.Share;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel.DesignTime
{
    internal class ShareDomainInvitationMergeStatusDialogViewModelDesignTime : ShareDomainInvitationMergeStatusDialogViewModel
    {
        private string email = "jane.sample@mail.example";
        private string folderName = "JaneSample Main Treos";
        /// <summary>
        /// The template starts as the unknown-error message from the resources, so the dialog
        /// renders with the error wording unless a different template is assigned.
        /// </summary>
        private string messageTemplate = Resources.InviteMerge_StatusUpdateDialog_MessageUnknownError;

        public string Email
        {
            get => this.email;
            set
            {
                // The comparison is ordinal, so a change in letter case alone counts as a change
                // and does raise a notification.
                if (string.Equals(this.email, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.email = value;
                this.NotifyPropertyChanged(nameof(Email));
            }
        }

        public string FolderName
        {
            get => this.folderName;
            set
            {
                if (string.Equals(this.folderName, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.folderName = value;
                this.NotifyPropertyChanged(nameof(FolderName));
            }
        }

        public string MessageTemplate
        {
            get => this.messageTemplate;
            set
            {
                if (string.Equals(this.messageTemplate, value, StringComparison.Ordinal))
                {
                    return;
                }

                this.messageTemplate = value;
                this.NotifyPropertyChanged(nameof(MessageTemplate));
            }
        }
    }
}
