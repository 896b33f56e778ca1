/*
 * Holds the email, tresor and message template strings for a merge status dialog. Each setter
 * raises a change notification only when the new value differs under ordinal comparison.
 */
using System;

namespace WinGuiV5.ViewModel.Share {
    class ShareDomainInvitationMergeStatusDialogViewModel : ViewModelBase {
        private string _email;
        private string _tresor;
        private string _messageTemplate;

        public string Email {
            get { return _email; }
            set {
                // Ordinal comparison treats case differences as changes. Assigning null when the
                // value is already null raises nothing.
                if (string.Equals(_email, value, StringComparison.Ordinal)) {
                    return;
                }
                _email = value;
                NotifyPropertyChanged();
            }
        }
        public string Tresor {
            get { return _tresor; }
            set {
                if (string.Equals(_tresor, value, StringComparison.Ordinal)) {
                    return;
                }
                _tresor = value;
                NotifyPropertyChanged();
            }
        }
        public string MessageTemplate {
            get { return _messageTemplate; }
            set {
                if (string.Equals(_messageTemplate, value, StringComparison.Ordinal)) {
                    return;
                }
                _messageTemplate = value;
                NotifyPropertyChanged();
            }
        }
    }
}
