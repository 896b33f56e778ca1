/*
 * Backs a dialog where the user edits a list of allowed email addresses or domains. Entries are
 * kept in the Whitelist collection, which an autocomplete textbox fills; the contact service
 * supplies the suggestions and does the checking. Each change to Whitelist starts a new check of
 * every entry on a background thread, and that check sets two flags the view can show. Save checks
 * every entry again and closes the dialog with true only if all of them pass. Cancel closes it
 * with false. OnNavigatedToAsync puts in any existing entries and sets edit mode, which changes
 * the header and button text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using static WinGuiV5.Controls.TokenizedAutocompleteTextBox;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.ViewModel.Share.Refactor.Params;

namespace WinGuiV5.ViewModel.Share
{
    public class UpdateAllowedUsersListViewModel : ViewModelBase
    {
        private string _innerTextSource = "";
        private bool _isDirectoryLink;
        private bool _hasInvalidEmailsOrDomains;
        private bool _hasInvalidEmailFormat;
        private bool _isEditMode;
        private bool _isRequiredByPolicyVisible;
        private readonly IDialogService _dialogService;
        private readonly IContactService _contactService;
        private readonly IToastManager _toastManager;
        private readonly ICoreService _coreService;

        /// <summary>
        /// Handed to the textbox so it can check each token. It resolves to whether the contact
        /// service reports the address as Valid, paired with the address itself.
        /// </summary>
        public ValidatorDelegate ValidatorFunc { get; }

        /// <summary>
        /// The list being edited. A handler hooked up in the constructor checks the list again on
        /// every add, remove or reset.
        /// </summary>
        public ObservableCollection<string> Whitelist { get; } = new ObservableCollection<string>();

        public string InnerTextSource
        {
            get => _innerTextSource;
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // new value and raises a notification.
                if (string.Equals(_innerTextSource, value, StringComparison.Ordinal))
                {
                    return;
                }

                _innerTextSource = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsDirectoryLink
        {
            get => _isDirectoryLink;
            set
            {
                if (_isDirectoryLink == value)
                {
                    return;
                }

                _isDirectoryLink = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set only by the background check. It becomes true when the first failing entry is one
        /// the user cannot invite or one the policy does not allow.
        /// </summary>
        public bool HasInvalidEmailsOrDomains
        {
            get => _hasInvalidEmailsOrDomains;
            private set
            {
                if (_hasInvalidEmailsOrDomains == value)
                {
                    return;
                }

                _hasInvalidEmailsOrDomains = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set only by the background check. It becomes true when the first failing entry is badly
        /// formatted.
        /// </summary>
        public bool HasInvalidEmailFormat
        {
            get => _hasInvalidEmailFormat;
            private set
            {
                if (_hasInvalidEmailFormat == value)
                {
                    return;
                }

                _hasInvalidEmailFormat = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Autocomplete suggestions. They are loaded once in the constructor and are not refreshed
        /// afterwards.
        /// </summary>
        public ObservableCollectionFast<CompletingUserViewModel> Contacts { get; } = new ObservableCollectionFast<CompletingUserViewModel>();

        public ICommand CommandSave { get; }
        public ICommand CommandCancel { get; }


        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                if (_isEditMode == value)
                {
                    return;
                }

                _isEditMode = value;
                // ButtonText and Header both come from IsEditMode, so they are notified here as
                // well. Without this their bindings would keep showing the old text.
                NotifyPropertyChanged(nameof(ButtonText));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged();
            }
        }

        public bool isRequiredByPolicyVisible
        {
            get => _isRequiredByPolicyVisible;
            set
            {
                if (_isRequiredByPolicyVisible == value)
                {
                    return;
                }

                _isRequiredByPolicyVisible = value;
                NotifyPropertyChanged();
            }
        }

        public string ButtonText
        {
            get
            {
                if (IsEditMode)
                    return Properties.Resources.LL_Whitelist_AddDialog_PositiveButton_Change;
                else
                    return Properties.Resources.LL_Whitelist_AddDialog_PositiveButton_Add;
            }
        }

        public string Header
        {
            get
            {
                if (IsEditMode)
                    return Properties.Resources.LL_Whitelist_AddDialog_Title;
                else
                    return Properties.Resources.SharingPolicy_UpdateAllowedUsers_Title2;
            }
        }

        public CanAddDelegate CanAddFunc  { get;  }  = (IEnumerable<string> emails) =>
        {
            return emails.Select(a => a.Pair<string, string>(null));
        };

        public UpdateAllowedUsersListViewModel(IDialogService dialogService, IContactService contactService, IToastManager toastManager, ICoreService coreService)
        {
            _dialogService = dialogService;
            _contactService = contactService;
            _toastManager = toastManager;
            _coreService = coreService;
            ValidatorFunc = ValidateEmailAsync;
            CommandSave = new AsyncDelegateCommand(SaveAsync);
            CommandCancel = new DelegateCommand(_ =>
            {
                dialogService.CloseLastDialog(false);
            });

            // Contacts are loaded before the handler is attached. The handler is attached before
            // any entries are added, so entries put in by OnNavigatedToAsync are checked too.
            Contacts.AddRange(_contactService.GetContactsForLiveLinkWhitelist());
            Whitelist.CollectionChanged += WhitelistOnCollectionChanged;
            // Shows the "required by policy" hint only when the cached sharing policy is
            // DomainWhitelist.
            isRequiredByPolicyVisible = _coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.DomainWhitelist;
        }

        /// <summary>
        /// The entries are added one at a time, and each Add raises CollectionChanged. So a list of
        /// three entries starts three background checks. A parameter of any other type leaves the
        /// dialog empty and not in edit mode.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            if (parameter is UpdateAllowListParameter updater)
            {
                updater.Whitelist.ForEach(item =>
                {
                    Whitelist.Add(item);
                });

                IsEditMode = updater.IsEditMode;
                NotifyPropertyChanged(nameof(Whitelist));
                NotifyPropertyChanged(nameof(IsEditMode));
            }
        }

        private void WhitelistOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            DispatcherExtensions.RunOnBg(async () =>
            {
                HasInvalidEmailsOrDomains = false;
                HasInvalidEmailFormat     = false;

                foreach (var individualWhitelist in Whitelist)
                {
                    switch ((await ValidateEmailAddressAsync(individualWhitelist)).Item1)
                    {
                        case EmailOrDomainValidationResult.InvalidFormat:
                            HasInvalidEmailFormat = true;
                            return;
                        case EmailOrDomainValidationResult.CannotInvite:
                        case EmailOrDomainValidationResult.NotAllowedByPolicy:
                            HasInvalidEmailsOrDomains = true;
                            return;
                        case EmailOrDomainValidationResult.Valid:
                            break;
                        default:
                            App.Current.Logger.LogErrorAsync("Invalid value for EmailOrDomainValidationResult enum").FireAndForgetSafeAsync();
                            return;
                    }
                }
            });
        }

        /// <summary>
        /// The entries are checked again here instead of relying on the flags, because a background
        /// check may not have finished yet. An empty list or any entry that is not Valid shows an
        /// error toast after a 200 ms delay, and the dialog stays open.
        /// </summary>
        private async Task SaveAsync(object _)
        {
            if (Whitelist.IsEmpty())
            {
                _toastManager.ShowToastNotificationWithDelay(Properties.Resources.LL_WhiteList_EmptyAddedUsers_ErrorToast, MessageBoxIconTypes.Error, 200);
                return;
            }

            foreach (var individualWhitelist in Whitelist)
            {
                var validationResult = await ValidateEmailAddressAsync(individualWhitelist);

                if (validationResult.Item1 != EmailOrDomainValidationResult.Valid)
                {
                    _toastManager.ShowToastNotificationWithDelay(Properties.Resources.LL_WhiteList_InvalidAddedUsers_ErrorToast, MessageBoxIconTypes.Error, 200);
                    return;
                }
            }

            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Narrows the four-way result to a pass or fail for the textbox. Only Valid counts as a
        /// pass.
        /// </summary>
        private async Task<Tuple<bool, string>> ValidateEmailAsync(string email)
        {
            return ((await ValidateEmailAddressAsync(email)).Item1 == EmailOrDomainValidationResult.Valid).To(email);
        }

        /// <summary>
        /// Pairs the service's result with the address that was checked, so callers can tell which
        /// entry each result belongs to.
        /// </summary>
        private async Task<Tuple<EmailOrDomainValidationResult, string>> ValidateEmailAddressAsync(string email)
        {
            var result = await _contactService.ValidateEmailForLiveLinkAllowListAsync(email);

            return result.To(email);
        }
    }
}
