/*
 * Edits the list of allowed emails and domains for a live link, working on a copy of the list held
 * by the wrapping CreateLiveLinksViewModel. Each change to the copy starts a background
 * revalidation that sets HasInvalidEmailsOrDomains and IsPolicyErrorTextVisible, and a generation
 * counter drops results from older runs. The save command revalidates every entry in turn. Only if
 * all entries pass does it replace the wrapped list and clear subscription access, then either
 * send the user through password editing or run the wrapper's edit command.
 * InnerEmailValidatorAsync does the checking for the save command, for the background check and,
 * through ValidatorFunc, for the text box.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;

namespace WinGuiV5.ViewModel
{
    public class AddWhiteListLiveLinkEmailViewModel : ViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly IContactService _contactService;

        public AddWhiteListLiveLinkEmailViewModel(CreateLiveLinksViewModel wrappedViewModel)
        {
            _coreService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ICoreService>();
            _contactService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IContactService>();
            var toastManager = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<IToastManager>();
            WrappedViewModel = wrappedViewModel;
            // True only when the wrapped view model already had entries at construction, meaning
            // an existing list is being edited rather than a new one started.
            IsModification = WrappedViewModel.WhiteListEmailsAndDomains.IsNotEmpty();
            EmailsAndDomains.AddRange(WrappedViewModel.WhiteListEmailsAndDomains);
            // The handler is attached after the copy is filled, so the initial entries do not
            // count as a user change and do not start a validation run.
            EmailsAndDomains.CollectionChanged += EmailsAndDomainsOnCollectionChanged;
            Contacts.AddRange(_contactService.GetContactsForLiveLinkWhitelist());

            ValidatorFunc = InnerEmailValidatorAsync;
            CommandSave = new AsyncDelegateCommand(async _ =>
            {
                try
                {
                    // The finally block clears IsModifying on every exit, including the early
                    // returns for an empty list or an invalid entry. It runs before the wrapped
                    // list is changed below.
                    WrappedViewModel.IsModifying = true;
                    if (EmailsAndDomains.IsEmpty())
                    {
                        toastManager.ShowToastNotificationWithDelay(Resources.LL_WhiteList_EmptyAddedUsers_ErrorToast, MessageBoxIconTypes.Error);
                        return;
                    }
                    foreach (var emailAndDomain in EmailsAndDomains)
                    {
                        // Entries are checked one at a time. The first failure shows a toast and
                        // returns, so the wrapped list stays untouched.
                        var validationResult = await InnerEmailValidatorAsync(emailAndDomain);
                        if (!validationResult.Item1)
                        {
                            toastManager.ShowToastNotificationWithDelay(Resources.LL_WhiteList_InvalidAddedUsers_ErrorToast, MessageBoxIconTypes.Error);
                            return;
                        }
                    }
                }
                finally
                {
                    WrappedViewModel.IsModifying = false;
                }

                // Reached only when the list is non-empty and every entry passed. The wrapped list
                // is cleared and refilled, so removed entries do not survive.
                WrappedViewModel.WhiteListEmailsAndDomains.Clear();
                WrappedViewModel.WhiteListSubscriptionAccess = false;
                WrappedViewModel.WhiteListEmailsAndDomains.AddRange(EmailsAndDomains);
                WrappedViewModel.WhitelistTypeForNextModifyMetrics = WhiteListType.OnlyAllowed;

                // When a password is required, EditAction (set by the host) runs only if
                // navigation to the password settings is allowed; otherwise the wrapper's cancel
                // command runs.
                if (WrappedViewModel.MustSetPasswordToModifyLink())
                {
                    if (await WrappedViewModel.CanNavigateToSettingsToEditPasswordAsync())
                    {
                        EditAction?.Invoke();
                    }
                    else
                    {
                        WrappedViewModel.CancelCommand?.Execute(null);
                    }
                }
                else
                {
                    WrappedViewModel.EditCommand.Execute(null);
                }
            });
        }

        public CreateLiveLinksViewModel WrappedViewModel { get; }
        public ObservableCollection<string> EmailsAndDomains { get; } = new ObservableCollection<string>();
        public ObservableCollection<CompletingUserViewModel> Contacts { get; } = new ObservableCollection<CompletingUserViewModel>();

        public ICommand CommandSave { get; }
        /// <summary>
        /// Does nothing until the host assigns a real cancel command.
        /// </summary>
        ICommand _commandCancel = new DelegateCommand(_ => { });
        public ICommand CommandCancel
        {
            get => _commandCancel;
            set
            {
                if (Equals(_commandCancel, value)) return;
                _commandCancel = value;
                NotifyPropertyChanged();
            }
        }

        Action _editAction;
        public Action EditAction
        {
            get => _editAction;
            set
            {
                if (Equals(_editAction, value)) return;
                _editAction = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Accepts every typed entry, pairing each with a null string.
        /// </summary>
        public TokenizedAutocompleteTextBox.CanAddDelegate CanAddFunc { get; } = (emails) => emails.Select(email => email.Pair((string)null));

        public TokenizedAutocompleteTextBox.ValidatorDelegate ValidatorFunc { get; }

        bool _isNotChangedYet = true;
        public bool IsNotChangedYet
        {
            get => _isNotChangedYet;
            private set
            {
                if (_isNotChangedYet == value) return;
                _isNotChangedYet = value;
                NotifyPropertyChanged();
            }
        }

        public bool IsModification { get; }

        string _innerTextSource = "";
        public string InnerTextSource
        {
            get => _innerTextSource;
            set
            {
                if (string.Equals(_innerTextSource, value, StringComparison.Ordinal)) return;
                _innerTextSource = value;
                NotifyPropertyChanged();
            }
        }

        bool _hasInvalidEmailsOrDomains;
        public bool HasInvalidEmailsOrDomains
        {
            get => _hasInvalidEmailsOrDomains;
            set
            {
                if (_hasInvalidEmailsOrDomains == value) return;
                _hasInvalidEmailsOrDomains = value;
                NotifyPropertyChanged();
            }
        }
        bool _isPolicyErrorTextVisible;
        public bool IsPolicyErrorTextVisible
        {
            get => _isPolicyErrorTextVisible;
            set
            {
                if (_isPolicyErrorTextVisible == value) return;
                _isPolicyErrorTextVisible = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Incremented on each collection change; a background run whose captured value no longer
        /// matches has been superseded and writes nothing.
        /// </summary>
        private int _validationGeneration;

        private void EmailsAndDomainsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The snapshot is taken on the calling thread, so the background loop validates the
            // list as it was at this change and does not enumerate a live collection.
            var items = EmailsAndDomains.ToList();
            var generation = System.Threading.Interlocked.Increment(ref _validationGeneration);
            DispatcherExtensions.RunOnBg(async () =>
            {
                IsNotChangedYet = false;
                foreach (var item in items)
                {
                    var validationResult = await InnerEmailValidatorAsync(item);
                    // Example: two quick edits produce generations 1 and 2. After its await, run 1
                    // reads 2 and returns, leaving the flags to run 2.
                    if (generation != System.Threading.Volatile.Read(ref _validationGeneration)) return;
                    if (!validationResult.Item1)
                    {
                        // Stops at the first invalid entry. IsPolicyErrorTextVisible keeps
                        // whatever value the validator gave it.
                        HasInvalidEmailsOrDomains = true;
                        return;
                    }
                }

                if (generation != System.Threading.Volatile.Read(ref _validationGeneration)) return;
                // Both error flags are cleared only after every entry in the latest run has
                // passed.
                IsPolicyErrorTextVisible = false;
                HasInvalidEmailsOrDomains = false;
            });
        }

        /// <summary>
        /// Returns whether the entry is valid, paired with the trimmed entry. Any exception in
        /// either step is swallowed, and the method then reports the entry as valid with its
        /// current value.
        /// </summary>
        public async Task<Tuple<bool, string>> InnerEmailValidatorAsync(string email)
        {
            try
            {
                email = email.Trim();
            }
            catch
            {
            }
            try
            {
                var nonStartWithAtEmail = email.StartsWith("@") ? "x" + email : email;
                var valid = await App.Current.Global.Validator.ValidateEmailAsync(nonStartWithAtEmail);
                if (!valid)
                {
                    return valid.To(email);
                }

                // The contact service check applies only under the CurrentTeamPlusTrusted policy.
                // A rejection there also shows the policy error text. Under other policies, an
                // entry with a valid format falls through and is accepted.
                if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == SharingPolicy.CurrentTeamPlusTrusted)
                {
                    valid = await _contactService.CanSetEmailWhitelistAsync(email);
                    if (!valid)
                    {
                        IsPolicyErrorTextVisible = true;
                    }
                    return valid.To(email);
                }
            }
            catch
            {
            }
            return new Tuple<bool, string>(true, email);
        }
    }
}
