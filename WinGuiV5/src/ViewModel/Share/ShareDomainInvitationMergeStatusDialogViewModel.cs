/*
 * Holds the email, folder name and message template string that a share invitation merge status
 * dialog displays. Each setter compares ordinally and raises a change notification only when the
 * value really differs, so the same string assigned twice notifies once.
 */
namespace WinGuiV5.ViewModel.Share
{
    internal class ShareDomainInvitationMergeStatusDialogViewModel : ViewModelBase
    {
        private string email;
        private string folderName;
        private string messageTemplateKey;

        public string Email
        {
            get => email;
            set
            {
                if (string.Equals(email, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                email = value;
                NotifyPropertyChanged();
            }
        }

        public string FolderName
        {
            get => folderName;
            set
            {
                if (string.Equals(folderName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                folderName = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Exposed as MessageTemplate but stored in messageTemplateKey; the string is kept exactly
        /// as assigned and is not formatted here.
        /// </summary>
        public string MessageTemplate
        {
            get => messageTemplateKey;
            set
            {
                if (string.Equals(messageTemplateKey, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                messageTemplateKey = value;
                NotifyPropertyChanged();
            }
        }
    }
}
