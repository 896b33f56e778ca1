/*
 * Holds the state and commands of the sign-up screen for data binding. Each property setter
 * ignores an equal value, stores the new one and raises change notifications, including for the
 * read-only properties derived from it. Navigation copies the name and e-mail hints from its
 * parameter into the fields, records which were prefilled, and moves focus to the first blank
 * field through Action callbacks. The constructor initialises the fields and the language list,
 * then subscribes to language changes. Picking a language hands over the typed name and e-mail,
 * stores and applies the language, and refreshes every binding.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel;

/// <summary>
/// Relies on NotifyPropertyChanged and CompletedTask from the base view model. Every setter
/// compares before assigning, so assigning the current value raises no notification.
/// </summary>
public class RegisterViewModel : PasswordValidatorViewModel
{
    // title text
    public string Title
    {
        get { return _title; }
        set
        {
            // Ordinal comparison: "a" and "A" count as different titles, and two nulls count as
            // equal.
            if (string.Equals(_title, value, StringComparison.Ordinal)) return;

            _title = value;
            NotifyPropertyChanged("Title");
        }
    }

    public PasswordBoxStateColors PasswordStateColor
    {
        get => _passwordStateColor;
        set
        {
            if (_passwordStateColor == value) return;
            _passwordStateColor = value;
            NotifyPropertyChanged("PasswordStateColor");
        }
    }

    public bool PasswordFieldIsFocused
    {
        get => _passwordFieldIsFocused;
        set
        {
            if (_passwordFieldIsFocused == value) return;
            _passwordFieldIsFocused = value;
            NotifyPropertyChanged("PasswordFieldIsFocused");
        }
    }

    public bool ConfirmPasswordFieldIsFocused
    {
        get => _confirmPasswordFieldIsFocused;
        set
        {
            if (_confirmPasswordFieldIsFocused == value) return;
            _confirmPasswordFieldIsFocused = value;
            NotifyPropertyChanged("ConfirmPasswordFieldIsFocused");
        }
    }

    /// <summary>
    /// Gate for the prefilled flags. While false, assigning Email, FirstName or LastName leaves
    /// their Is...Prefilled flags alone, so OnNavigatedToAsync can fill the fields. Once true,
    /// later edits clear those flags.
    /// </summary>
    public bool PrefillEnded
    {
        get => _prefillEnded;
        set
        {
            if (_prefillEnded == value) return;
            _prefillEnded = value;
            NotifyPropertyChanged("PrefillEnded");
        }
    }


    // Function that focuses to Email TextBox
    public Action<bool> FocusToEmail
    {
        get => _focusToEmail;
        set
        {
            if (Equals(_focusToEmail, value)) return;
            _focusToEmail = value;
            NotifyPropertyChanged("FocusToEmail");
        }
    }

    // Function that focuses to First Name TextBox
    public Action FocusToFirstName
    {
        get => _focusToFirstName;
        set
        {
            if (Equals(_focusToFirstName, value)) return;
            _focusToFirstName = value;
            NotifyPropertyChanged("FocusToFirstName");
        }
    }

    // Function that focuses to Last Name TextBox
    public Action FocusToLastName
    {
        get => _focusToLastName;
        set
        {
            if (Equals(_focusToLastName, value)) return;
            _focusToLastName = value;
            NotifyPropertyChanged("FocusToLastName");
        }
    }

    // Function that focuses to Password Box
    public Action FocusToPassword
    {
        get => _focusToPassword;
        set
        {
            if (Equals(_focusToPassword, value)) return;
            _focusToPassword = value;
            NotifyPropertyChanged("FocusToPassword");
        }
    }

    // Function that cleas the Password Box
    public Action ClearPassword
    {
        get => _clearPassword;
        set
        {
            if (Equals(_clearPassword, value)) return;
            _clearPassword = value;
            NotifyPropertyChanged("ClearPassword");
        }
    }

    // Holds the email address of the user
    public string Email
    {
        get => _email;
        set
        {
            if (string.Equals(_email, value, StringComparison.Ordinal)) return;
            _email = value;
            NotifyPropertyChanged("Email");
            // After prefill has ended, any edit marks the e-mail as no longer prefilled. Before
            // that, OnNavigatedToAsync sets the flag itself right after assigning the e-mail.
            if (PrefillEnded) IsEmailPrefilled = false;
        }
    }

    // Some error related to e-mail
    public bool WrongEmailFormatError
    {
        get => _wrongEmailFormatError;
        set
        {
            if (_wrongEmailFormatError == value) return;
            _wrongEmailFormatError = value;
            NotifyPropertyChanged("WrongEmailFormatError");
        }
    }

    public bool WrongReferralCodeError
    {
        get => _wrongReferralCodeError;
        set
        {
            if (_wrongReferralCodeError == value) return;
            _wrongReferralCodeError = value;
            NotifyPropertyChanged("WrongReferralCodeError");
        }
    }

    public bool IsInvalidEmail
    {
        get => _isEmailValid;
        set
        {
            if (_isEmailValid == value) return;
            _isEmailValid = value;
            NotifyPropertyChanged("IsInvalidEmail");
        }
    }

    // E-mail fix suggestion
    private string _suggestedEmailFix = "";
    public string SuggestedEmailFix
    {
        get => _suggestedEmailFix;
        set
        {
            if (string.Equals(_suggestedEmailFix, value, StringComparison.Ordinal)) return;
            _suggestedEmailFix = value;
            NotifyPropertyChanged("SuggestedEmailFix");
        }
    }


    //true when email is from installer name
    public bool IsEmailPrefilled
    {
        get => _isEmailPrefilled;
        set
        {
            if (_isEmailPrefilled == value) return;
            _isEmailPrefilled = value;
            NotifyPropertyChanged("IsEmailPrefilled");
        }
    }


    // true when the e-mail comes from the login screen (App.GoToRegisterScreenAsync)
    public bool IsEmailLocked { get; set; }

    // co-registration info handed over by the installer
    public string CoreRegInfo { get; set; }

    // Occasionally holds the length of the password
    public int PasswordLength
    {
        get => _passwordLength;
        set
        {
            if (_passwordLength == value) return;
            _passwordLength = value;
            // IsPasswordOkGui is computed from this length and has no setter, so it must be
            // notified here or its binding keeps the value for the old length.
            NotifyPropertyChanged("IsPasswordOkGui");
            NotifyPropertyChanged("PasswordLength");
        }
    }

    // Occasionally holds the length of the password confirm textbox
    public int ConfirmPasswordLength
    {
        get => _confirmPasswordLength;
        set
        {
            if (_confirmPasswordLength == value) return;
            _confirmPasswordLength = value;
            // Both match indicators are computed from this length, so both are re-notified along
            // with the length itself.
            NotifyPropertyChanged("IsPasswordsMatchGui");
            NotifyPropertyChanged("IsPasswordsDoesNotMatchGui");
            NotifyPropertyChanged("ConfirmPasswordLength");
        }
    }


    // First Name
    public bool FirstNameModified
    {
        get => _firstNameModified;
        set
        {
            if (_firstNameModified == value) return;
            _firstNameModified = value;
            // FirstNameIsValid reads this flag, so changing the flag must refresh the validity
            // binding.
            NotifyPropertyChanged("FirstNameIsValid");
            NotifyPropertyChanged("FirstNameModified");
        }
    }

    public string FirstName
    {
        get => _firstName;
        set
        {
            if (string.Equals(_firstName, value, StringComparison.Ordinal)) return;
            _firstName = value;
            NotifyPropertyChanged("FirstNameIsValid");
            NotifyPropertyChanged("FirstName");

            // Only a non-empty value marks the field as touched. Assigning "" leaves the flag
            // unchanged, so an untouched empty field is not reported invalid, and a flag already
            // set stays set.
            if (!string.IsNullOrEmpty(_firstName))
            {
                FirstNameModified = true;
            }

            // Once PrefillEnded is true, any change clears the prefilled flag, including a change
            // to an empty string.
            if (PrefillEnded) IsFirstNamePrefilled = false;
        }
    }

    /// <summary>
    /// Example: untouched and empty gives true. Typed "Ann" then cleared to "" keeps Modified true
    /// with length 0, giving false. A null name after modification also gives false, because null
    /// &gt; 0 is false.
    /// </summary>
    public bool FirstNameIsValid => !FirstNameModified || FirstName?.Length > 0;

    //True, if first name is from installer name
    public bool IsFirstNamePrefilled
    {
        get => _isFirstNamePrefilled;
        set
        {
            if (_isFirstNamePrefilled == value) return;
            _isFirstNamePrefilled = value;
            NotifyPropertyChanged("IsFirstNamePrefilled");
        }
    }

    // Last Name
    public bool LastNameModified
    {
        get => _lastNameModified;
        set
        {
            if (_lastNameModified == value) return;
            _lastNameModified = value;
            NotifyPropertyChanged("LastNameIsValid");
            NotifyPropertyChanged("LastNameModified");
        }
    }

    public string LastName
    {
        get => _lastName;
        set
        {
            if (string.Equals(_lastName, value, StringComparison.Ordinal)) return;
            _lastName = value;
            NotifyPropertyChanged("LastNameIsValid");
            NotifyPropertyChanged("LastName");

            if (!string.IsNullOrEmpty(_lastName))
            {
                LastNameModified = true;
                // Here the prefilled flag is cleared only when the new last name is non-empty.
                // Clearing the field after prefill leaves IsLastNamePrefilled as it was.
                if (PrefillEnded) IsLastNamePrefilled = false;
            }
        }
    }

    /// <summary>
    /// Same rule as FirstNameIsValid: valid until touched, and afterwards only while non-empty.
    /// </summary>
    public bool LastNameIsValid => !LastNameModified || LastName?.Length > 0;

    //True, if last name is from installer name
    public bool IsLastNamePrefilled
    {
        get => _isLastNamePrefilled;
        set
        {
            if (_isLastNamePrefilled == value) return;
            _isLastNamePrefilled = value;
            NotifyPropertyChanged("IsLastNamePrefilled");
        }
    }

    public bool IsCapsLockOn
    {
        get => _isCapsLockOn;
        set
        {
            if (_isCapsLockOn == value) return;
            _isCapsLockOn = value;
            NotifyPropertyChanged("IsCapsLockOn");
        }
    }

    public bool IsPasswordsMatch
    {
        get => _isPasswordsMatch;
        set
        {
            if (_isPasswordsMatch == value) return;
            _isPasswordsMatch = value;
            // Both computed match indicators depend on this value, so both are refreshed before
            // the value's own notification.
            NotifyPropertyChanged("IsPasswordsMatchGui");
            NotifyPropertyChanged("IsPasswordsDoesNotMatchGui");
            NotifyPropertyChanged("IsPasswordsMatch");
        }
    }

    /// <summary>
    /// Example: mismatch with an empty confirm box gives MatchGui true and DoesNotMatchGui false,
    /// so nothing is flagged yet. A mismatch with 3 confirm characters flips both.
    /// </summary>
    public bool IsPasswordsMatchGui => IsPasswordsMatch || ConfirmPasswordLength == 0;
    public bool IsPasswordsDoesNotMatchGui => !IsPasswordsMatch && ConfirmPasswordLength > 0;

    public bool IsPasswordOk
    {
        get => _isPasswordOk;
        set
        {
            if (_isPasswordOk == value) return;
            _isPasswordOk = value;
            NotifyPropertyChanged("IsPasswordOkGui");
            NotifyPropertyChanged("IsPasswordOk");
        }
    }

    /// <summary>
    /// An empty password box counts as OK for display. Example: IsPasswordOk false with length 0
    /// gives true; with length 4 it gives false.
    /// </summary>
    public bool IsPasswordOkGui => IsPasswordOk || PasswordLength == 0;

    public string ReferralId
    {
        get => _referralId;
        set
        {
            if (string.Equals(_referralId, value, StringComparison.Ordinal)) return;
            _referralId = value;
            NotifyPropertyChanged("ReferralId");
        }
    }

    public System.Windows.Input.ICommand SignUp
    {
        get => _signUp;
        set
        {
            if (Equals(_signUp, value)) return;
            _signUp = value;
            NotifyPropertyChanged("SignUp");
        }
    }

    public System.Windows.Input.ICommand Back
    {
        get => _back;
        set
        {
            if (Equals(_back, value)) return;
            _back = value;
            NotifyPropertyChanged("Back");
        }
    }

    public System.Windows.Input.ICommand PasswordPolicyCommand
    {
        get => _passwordpolicycommand;
        set
        {
            if (Equals(_passwordpolicycommand, value)) return;
            _passwordpolicycommand = value;
            NotifyPropertyChanged("PasswordPolicyCommand");
        }
    }

    public bool ShouldDeleteAccount
    {
        get => _shouldDeleteAccount;
        set
        {
            if (_shouldDeleteAccount == value) return;
            _shouldDeleteAccount = value;
            NotifyPropertyChanged("ShouldDeleteAccount");
        }
    }


    public System.Windows.Input.ICommand EulaCommand
    {
        get => _eulaCommand;
        set
        {
            if (Equals(_eulaCommand, value)) return;
            _eulaCommand = value;
            NotifyPropertyChanged("EulaCommand");
        }
    }

    public System.Windows.Input.ICommand PrivacyPolicyCommand
    {
        get => _privacyPolicyCommand;
        set
        {
            if (Equals(_privacyPolicyCommand, value)) return;
            _privacyPolicyCommand = value;
            NotifyPropertyChanged("PrivacyPolicyCommand");
        }
    }

    public System.Windows.Input.ICommand HelpPasswordCommand
    {
        get => _helpPasswordCommand;
        set
        {
            if (Equals(_helpPasswordCommand, value)) return;
            _helpPasswordCommand = value;
            NotifyPropertyChanged("HelpPasswordCommand");
        }
    }


    public System.Windows.Input.ICommand SaveFilledData
    {
        get => _saveFilledData;
        set
        {
            if (Equals(_saveFilledData, value)) return;
            _saveFilledData = value;
            NotifyPropertyChanged("SaveFilledData");
        }
    }

    public System.Windows.Input.ICommand SelectedLanguageChanged
    {
        get => _selectedLanguageChanged;
        set
        {
            if (Equals(_selectedLanguageChanged, value)) return;
            _selectedLanguageChanged = value;
            NotifyPropertyChanged("SelectedLanguageChanged");
        }
    }

    public System.Action DrotSetLanguage
    {
        get => _drotSetLanguage;
        set
        {
            if (Equals(_drotSetLanguage, value)) return;
            _drotSetLanguage = value;
            NotifyPropertyChanged("DrotSetLanguage");
        }
    }


    public bool IsAutomaticReferralId
    {
        get => _isAutomaticReferralId;
        set
        {
            if (_isAutomaticReferralId == value) return;
            _isAutomaticReferralId = value;
            NotifyPropertyChanged("IsAutomaticReferralId");
        }
    }

    // A list with the available languages
    public System.Collections.ObjectModel.ObservableCollection<ZenlavoLanguage> AvailableLanguages
    {
        get => _availableLanguages;
        set
        {
            if (Equals(_availableLanguages, value)) return;
            _availableLanguages = value;
            NotifyPropertyChanged("AvailableLanguages");
        }
    }

    // the currently selected language
    public ZenlavoLanguage SelectedLanguage
    {
        get => _selectedLanguage;
        set
        {
            if (Equals(_selectedLanguage, value)) return;
            _selectedLanguage = value;
            NotifyPropertyChanged("SelectedLanguage");
        }
    }

    /// <summary>
    /// The language selected when InitLangs last ran.
    /// </summary>
    private ZenlavoLanguage _originalLanguage;

    public bool IsPrefilledFromInstallerName
    {
        get => _isPrefilledFromInstallerName;
        set
        {
            if (_isPrefilledFromInstallerName == value) return;
            _isPrefilledFromInstallerName = value;
            NotifyPropertyChanged("IsPrefilledFromInstallerName");
        }
    }

    /// <summary>
    /// Initialisation runs before the subscription below is made, so the first selection InitLangs
    /// assigns does not run the language-change handler.
    /// </summary>
    public RegisterViewModel()
    {
        InitializeRegisterViewModel(true);

        this.OnDangerousPropertyChanged(x => x.SelectedLanguage, () =>
        {
            // InitializeRegisterViewModel raises this flag around InitLangs. A later
            // re-initialisation that reassigns SelectedLanguage therefore does not hand over data,
            // save settings or switch language.
            if (blockLanguageChange) return;

            // Passes the selected entry's UglyLanguageCode, e.g. "de" for German, to the command
            // before the rest of the switch happens.
            SelectedLanguageChanged.Execute(SelectedLanguage.UglyLanguageCode);
            // Any language outside the five cases leaves Missing, which is then stored and applied
            // as is.
            var selectedLanguage = SelectableLanguage.Missing;
            switch (SelectedLanguage.Language)
            {
                case SelectableLanguage.English:
                    selectedLanguage = SelectableLanguage.English;
                    break;
                case SelectableLanguage.German:
                    selectedLanguage = SelectableLanguage.German;
                    break;
                case SelectableLanguage.Hungarian:
                    selectedLanguage = SelectableLanguage.Hungarian;
                    break;
                case SelectableLanguage.French:
                    selectedLanguage = SelectableLanguage.French;
                    break;
                case SelectableLanguage.Spanish:
                    selectedLanguage = SelectableLanguage.Spanish;
                    break;
            }


            // Joins first name, last name and e-mail with '|'. Example: "Ann", "Lee" and an empty
            // e-mail give "Ann|Lee|". A null field contributes nothing, because string
            // concatenation treats null as empty.
            SaveFilledData.Execute(_firstName + "|" + _lastName + "|" + _email);
            // The choice is written to the user settings and saved through CommonUtils.Backoff
            // before the language handler applies it.
            Properties.Settings.Default.Language = selectedLanguage;
            CommonUtils.Backoff(() => Properties.Settings.Default.Save(), 5, 50);

            App.Current.Global.LanguageHandler.SetLanguage(selectedLanguage);
            // An empty property name is the change-notification convention for "all properties",
            // so every binding re-reads its value in the new language.
            NotifyPropertyChanged(string.Empty);
        });
    }

    /// <summary>
    /// Clears the password first, then focuses the e-mail box passing true. OnNavigatedToAsync
    /// passes false for the same callback. Unset callbacks are skipped by the null-conditional
    /// calls.
    /// </summary>
    public void EditEmail()
    {
        ClearPassword?.Invoke();
        FocusToEmail?.Invoke(true);
    }

    /// <summary>
    /// Resets the title, language list, error flags, password colour and the three link commands on
    /// every call. With emptyData false, the e-mail, names and referral id keep their values. The
    /// Modified and prefilled flags are not reset here.
    /// </summary>
    public void InitializeRegisterViewModel(bool emptyData)
    {
        Title = "Zenlavo";

        // Raised only for the duration of InitLangs, so reassigning SelectedLanguage there does
        // not trigger the language-change handler.
        blockLanguageChange = true;

        InitLangs();

        blockLanguageChange = false;

        // Starting as matching keeps the mismatch indicator hidden until a comparison says
        // otherwise.
        IsPasswordsMatch = true;
        if (emptyData)
        {
            // Clearing to empty strings does not set FirstNameModified or LastNameModified, so the
            // fields do not show as invalid just because they were reset.
            Email = "";
            FirstName = LastName = "";
            ReferralId = "";
        }

        WrongEmailFormatError = false;
        WrongReferralCodeError = false;
        ShouldDeleteAccount = false;

        IsAutomaticReferralId = false;
        PasswordStateColor = PasswordBoxStateColors.None;

        // Each call creates new link commands that open a fixed page through
        // CommonUtils.NavigateToWebsite with UTMsource.App. The bindings pick them up through the
        // setters' notifications.
        EulaCommand = new Model.Commands.DelegateCommand(a => CommonUtils.NavigateToWebsite("https://zenlavo.com/legal/terms-of-use?3-register", UTMsource.App), null, null);
        PrivacyPolicyCommand = new Model.Commands.DelegateCommand(a => CommonUtils.NavigateToWebsite("https://zenlavo.com/legal/privacy-policy?3-register", UTMsource.App), null, null);
        HelpPasswordCommand = new Model.Commands.DelegateCommand(a => CommonUtils.NavigateToWebsite("https://zenlavo.com/faq/how-to-create-a-strong-password?3-register", UTMsource.App), null, null);
    }

    /// <summary>
    /// Only a RegisterModelInputParameters argument changes anything. Any other argument, including
    /// null, returns the completed task with the state untouched.
    /// </summary>
    public override System.Threading.Tasks.Task OnNavigatedToAsync(object parameter)
    {
        if (parameter is RegisterModelInputParameters parameters)
        {
            // The fields are assigned before the prefilled flags are computed. If PrefillEnded is
            // already true, whatever the setters clear is overwritten a few lines later.
            Email = parameters.EmailHint;
            FirstName = parameters.FirstNameHint;
            LastName = parameters.LastNameHint;
            IsPrefilledFromInstallerName = parameters.IsPrefilledFromInstallerName;

            // A hint that is only whitespace counts as not prefilled, even though it is still
            // copied into the field.
            IsEmailPrefilled = !string.IsNullOrWhiteSpace(parameters.EmailHint);
            IsFirstNamePrefilled = !string.IsNullOrWhiteSpace(parameters.FirstNameHint);
            IsLastNamePrefilled = !string.IsNullOrWhiteSpace(parameters.LastNameHint);

            // focus a field that it's not filled by installer data after each other
            if (IsLastNamePrefilled && IsFirstNamePrefilled && IsEmailPrefilled)
            {
                FocusToPassword?.Invoke();
            }
            else if (IsFirstNamePrefilled && IsEmailPrefilled)
            {
                // Example: e-mail and first name given with last name blank lands here. E-mail and
                // last name given with first name blank falls to the next branch and focuses the
                // first name. With no e-mail, focus always goes to the e-mail box.
                FocusToLastName?.Invoke();
            }
            else if (IsEmailPrefilled)
            {
                FocusToFirstName?.Invoke();
            }
            else
            {
                FocusToEmail?.Invoke(false);
            }

            // The password box is cleared on every navigation carrying parameters, after focus has
            // moved.
            ClearPassword?.Invoke();
        }

        return CompletedTask;
    }

    private string _referralId;
    private PasswordBoxStateColors _passwordStateColor;
    private System.Windows.Input.ICommand _signUp;
    private System.Windows.Input.ICommand _back;
    private System.Collections.ObjectModel.ObservableCollection<ZenlavoLanguage> _availableLanguages;
    private ZenlavoLanguage _selectedLanguage;

    /// <summary>
    /// Builds a fresh list of five languages in a fixed order with English first, replacing the
    /// previous list and notifying its binding.
    /// </summary>
    private void InitLangs()
    {
        var languageEnglish = new ZenlavoLanguage { Language = SelectableLanguage.English, LanguageName = "English", NiceLanguageCode = "EN", UglyLanguageCode = "en-US", CountrySpecificLanguageName = "English" };

        AvailableLanguages = new System.Collections.ObjectModel.ObservableCollection<ZenlavoLanguage>
        {
            languageEnglish,
            new() { Language = SelectableLanguage.German, LanguageName = "German", NiceLanguageCode = "DE", CountrySpecificLanguageName = "Deutsch", UglyLanguageCode = "de"
            },
            new() { Language = SelectableLanguage.Spanish, LanguageName = "Spanish", NiceLanguageCode = "ES", CountrySpecificLanguageName = "Español", UglyLanguageCode = "es-ES" },
            new() { Language = SelectableLanguage.French, LanguageName = "French", NiceLanguageCode = "FR", CountrySpecificLanguageName = "Français", UglyLanguageCode = "fr-FR" },
            new() { Language = SelectableLanguage.Hungarian, LanguageName = "Hungarian", NiceLanguageCode = "HU", CountrySpecificLanguageName = "Magyar", UglyLanguageCode = "hu" }
        };

        // When App.Current.Global is null, the saved setting decides; otherwise the language
        // handler's current language does. If nothing in the list matches, e.g. a stored Missing,
        // English is selected.
        SelectedLanguage = AvailableLanguages.FirstOrDefault(x =>
                               x.Language == (App.Current.Global == null
                                   ? Properties.Settings.Default.Language
                                   : App.Current.Global.LanguageHandler.CurrentZenlavoAppLanguage)) ??
                           languageEnglish;

        // Recorded after the fallback, so it is never null after InitLangs.
        _originalLanguage = SelectedLanguage;
    }

    private string _email;

    bool _wrongEmailFormatError;
    private bool _wrongReferralCodeError;
    private bool _isEmailValid;
    private string _title;

    private int _passwordLength;

    //true when email is from installer name
    private bool _isEmailPrefilled;
    private int _confirmPasswordLength;

    // First name
    private bool _firstNameModified;
    private string _firstName;
    private bool _isFirstNamePrefilled;

    // last name
    private bool _lastNameModified;
    private string _lastName;
    private bool _isLastNamePrefilled;

    private bool _isCapsLockOn;
    private bool _isPasswordsMatch;
    private bool _isPasswordOk;

    /// <summary>
    /// The focus and clear callbacks stay null until assigned from outside. Every call site uses
    /// ?.Invoke, so an unset callback does nothing.
    /// </summary>
    private System.Action<bool> _focusToEmail;
    private System.Action _focusToFirstName;
    private System.Action _focusToLastName;
    private System.Action _focusToPassword;
    private System.Action _clearPassword;

    private System.Windows.Input.ICommand _passwordpolicycommand;

    private System.Windows.Input.ICommand _privacyPolicyCommand;
    private System.Windows.Input.ICommand _helpPasswordCommand;
    private bool _passwordFieldIsFocused;
    private bool _confirmPasswordFieldIsFocused;
    private System.Windows.Input.ICommand _saveFilledData;
    private bool _isAutomaticReferralId = false;
    private System.Windows.Input.ICommand _selectedLanguageChanged;

    private System.Windows.Input.ICommand _eulaCommand;
    private bool _shouldDeleteAccount;

    // Prefill flags
    private bool _prefillEnded;

    /// <summary>
    /// Starts true and is lowered only by InitializeRegisterViewModel once InitLangs has run.
    /// </summary>
    private bool blockLanguageChange = true;
    private System.Action _drotSetLanguage;
    private bool _isPrefilledFromInstallerName;
}
