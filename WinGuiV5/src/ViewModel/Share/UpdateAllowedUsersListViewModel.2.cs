/*
 * Dialog view model for editing a live link allow list of emails or domains. Contacts for
 * autocompletion are loaded once at construction. Every change to Whitelist re-validates all
 * entries in the background and updates HasInvalidEmailsOrDomains. Save validates again and closes
 * the dialog with true only for a non-empty list whose every entry is valid, and otherwise shows
 * an error toast. Cancel closes the dialog with false.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;


namespace WinGuiV5.ViewModel.Share {
    public class UpdateAllowedUsersListViewModel : ViewModelBase {
        private readonly IDialogService _dialogService;
        private readonly IContactService _contactService;
        private readonly IToastManager _toastManager;
        private string _innerTextSource = "";
        private bool _isDirectoryLink;
        private bool _hasInvalidEmailsOrDomains;

        public UpdateAllowedUsersListViewModel(
            IDialogService dialogService,
            IContactService contactService,
            IToastManager toastManager
        ) {
            _dialogService = dialogService;
            _contactService = contactService;
            _toastManager = toastManager;
            // The text box uses the same contact-service check as the list and the save path, so
            // token validation and save validation agree.
            ValidatorFunc = ValidateEmailAsync;
            CommandSave = new AsyncDelegateCommand(SaveAsync);
            CommandCancel = new DelegateCommand(_ =>
                dialogService.CloseLastDialog(false)
            );

            // The contact list is filled once, so contacts added later do not appear until the
            // dialog is recreated.
            Contacts.AddRange(_contactService.GetContactsForLiveLinkWhitelist());
            // Subscribed in the constructor, so the flag reflects only changes made after this
            // point and starts as false.
            Whitelist.CollectionChanged += WhitelistOnCollectionChanged;
        }

        private void WhitelistOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            // Runs off the UI thread because validation awaits the contact service. Entries are
            // checked in order, and the first invalid one sets the flag and ends the scan.
            DispatcherExtensions.RunOnBg(async () => {
                // An empty list skips the loop and leaves the flag false.
                foreach (string email in Whitelist) {
                    (bool isValid, string _) = await ValidateEmailAsync(email);
                    if (!isValid) {
                        HasInvalidEmailsOrDomains = true;
                        return;
                    }
                }
                HasInvalidEmailsOrDomains = false;
            });
        }

        private async Task SaveAsync(object a) {
            // An empty list cannot be saved and shows its own error toast.
            if (Whitelist.IsEmpty()) {
                _toastManager.ShowToastNotificationWithDelay(Resources.LL_WhiteList_EmptyAddedUsers_ErrorToast, MessageBoxIconTypes.Error);
                return;
            }
            
            // The entries are checked again rather than relying on HasInvalidEmailsOrDomains,
            // whose background check may not have finished. The first invalid entry shows a toast
            // and keeps the dialog open.
            foreach (string email in Whitelist) {
                (bool isValid, string _) = await ValidateEmailAsync(email);
                if (!isValid) {
                    _toastManager.ShowToastNotificationWithDelay(Resources.LL_WhiteList_InvalidAddedUsers_ErrorToast, MessageBoxIconTypes.Error);
                    return;
                }
            }
            _dialogService.CloseLastDialog(true);
        }

        private async Task<Tuple<bool, string>> ValidateEmailAsync(string email) {
            // Only a Valid result counts as valid, and every other validation result fails. The
            // flag is returned together with the email it was checked for.
            return (await _contactService.ValidateEmailForLiveLinkAllowListAsync(email) == EmailOrDomainValidationResult.Valid).To(email);
        }

        public ObservableCollection<string> Whitelist { get; } = new ObservableCollection<string>();
        public ObservableCollection<CompletingUserViewModel> Contacts { get; } = new ObservableCollection<CompletingUserViewModel>();
        public TokenizedAutocompleteTextBox.ValidatorDelegate ValidatorFunc { get; }
        public TokenizedAutocompleteTextBox.CanAddDelegate CanAddFunc { get; } = (emails) => emails.Select(a => a.Pair<string, string>(null));
        public string InnerTextSource { 
            get { return _innerTextSource; }
            set {
                if (string.Equals(_innerTextSource, value, StringComparison.Ordinal)) {
                    return;
                }
                _innerTextSource = value;
                NotifyPropertyChanged();
            }
        }
        public bool IsDirectoryLink {
            get { return _isDirectoryLink; }
            set {
                if (_isDirectoryLink == value) {
                    return;
                }
                _isDirectoryLink = value;
                NotifyPropertyChanged();
            }
        }
        public ICommand CommandSave { get; }
        public ICommand CommandCancel { get; }

        public bool HasInvalidEmailsOrDomains {
            get => _hasInvalidEmailsOrDomains;
            private set {
                if (_hasInvalidEmailsOrDomains == value) {
                    return;
                }
                _hasInvalidEmailsOrDomains = value;
                NotifyPropertyChanged();
            }
        }
    }
}
