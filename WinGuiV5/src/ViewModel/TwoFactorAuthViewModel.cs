/*
 * Holds the state for a two-factor sign-in screen: the active delivery channel (SMS, voice call,
 * email or authenticator app), the code being typed, the phone numbers and emails a code can go
 * to, and flags for verifying, logging in and changing password. Callers reset it with Initialize,
 * fill identifiers with MaybeAddIdentifier and MaybeAddMail, and then pick a channel through
 * SetMode or OpenDefault, which also selects the matching default identifier. Setters raise change
 * notifications for their own property and for the read-only properties computed from it, so bound
 * views stay current. The TwoFactorAuthModel cached in the MvvmLight container is dropped on
 * Dispose and on navigating away.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Dispose here only releases the container's TwoFactorAuthModel instance; the view model owns
    /// no other resources.
    /// </summary>
    public class TwoFactorAuthViewModel : ViewModelBase, IDisposable
    {
        private bool isEmbedded;
        /// <summary>
        /// Each setter in this class returns early when the value is unchanged, so a notification
        /// is raised only on a real change; setting the same value twice notifies once.
        /// </summary>
        public bool IsEmbedded
        {
            get { return isEmbedded; }
            set
            {
                if (isEmbedded == value)
                {
                    return;
                }

                isEmbedded = value;
                NotifyPropertyChanged(nameof(IsEmbedded));
            }
        }

        private bool _IsModeSelection;
        public bool IsModeSelection
        {
            get { return _IsModeSelection; }
            set
            {
                if (_IsModeSelection == value)
                {
                    return;
                }

                _IsModeSelection = value;
                NotifyPropertyChanged(nameof(IsModeSelection));
            }
        }

        private bool _IsCodeSendingInProgress;
        public bool IsCodeSendingInProgress
        {
            get { return _IsCodeSendingInProgress; }
            set
            {
                if (_IsCodeSendingInProgress == value)
                {
                    return;
                }

                _IsCodeSendingInProgress = value;
                NotifyPropertyChanged(nameof(IsCodeSendingInProgress));
            }
        }

        private string twoFactorVerificationCode;
        /// <summary>
        /// Also notifies IsVerificationCodeValid, because that property is computed from this one
        /// and has no setter of its own to raise it.
        /// </summary>
        public string TwoFactorVerificationCode
        {
            get { return twoFactorVerificationCode; }
            set
            {
                if (twoFactorVerificationCode == value)
                {
                    return;
                }

                twoFactorVerificationCode = value;
                NotifyPropertyChanged(nameof(IsVerificationCodeValid));
                NotifyPropertyChanged(nameof(TwoFactorVerificationCode));
            }
        }

        /// <summary>
        /// True only for a six-character string that int.TryParse accepts: "123456" passes, "12345"
        /// fails the length test and "12a456" fails the parse. It reads Length directly, so the
        /// code must be non-null; Initialize and the other-options command both set it to an empty
        /// string.
        /// </summary>
        public bool IsVerificationCodeValid => TwoFactorVerificationCode.Length == 6 && int.TryParse(TwoFactorVerificationCode, out int _);

        /// <summary>
        /// Reset to true both by Initialize and by the other-options command, so each return to
        /// mode selection ticks it again.
        /// </summary>
        private bool rememberMeOnThisComputer;
        public bool RememberMeOnThisComputer
        {
            get { return rememberMeOnThisComputer; }
            set
            {
                if (rememberMeOnThisComputer == value)
                {
                    return;
                }

                rememberMeOnThisComputer = value;
                NotifyPropertyChanged(nameof(RememberMeOnThisComputer));
            }
        }

        private ICommand verifyTheCodeCommand;
        public ICommand VerifyTheCodeCommand
        {
            get { return verifyTheCodeCommand; }
            set
            {
                if (Equals(verifyTheCodeCommand, value))
                {
                    return;
                }

                verifyTheCodeCommand = value;
                NotifyPropertyChanged(nameof(VerifyTheCodeCommand));
            }
        }

        private ICommand otherVerificationOptionsCommand;
        public ICommand OtherVerificationOptionsCommand
        {
            get { return otherVerificationOptionsCommand; }
            set
            {
                if (Equals(otherVerificationOptionsCommand, value))
                {
                    return;
                }

                otherVerificationOptionsCommand = value;
                NotifyPropertyChanged(nameof(OtherVerificationOptionsCommand));
            }
        }

        private ICommand backToLoginCommand;
        public ICommand BackToLoginCommand
        {
            get { return backToLoginCommand; }
            set
            {
                if (Equals(backToLoginCommand, value))
                {
                    return;
                }

                backToLoginCommand = value;
                NotifyPropertyChanged(nameof(BackToLoginCommand));
            }
        }

        private ICommand backToVerificationCommand;
        public ICommand BackToVerificationCommand
        {
            get { return backToVerificationCommand; }
            set
            {
                if (Equals(backToVerificationCommand, value))
                {
                    return;
                }

                backToVerificationCommand = value;
                NotifyPropertyChanged(nameof(BackToVerificationCommand));
            }
        }

        private ICommand resendCodeCommand;
        public ICommand ResendCodeCommand
        {
            get { return resendCodeCommand; }
            set
            {
                if (Equals(resendCodeCommand, value))
                {
                    return;
                }

                resendCodeCommand = value;
                NotifyPropertyChanged(nameof(ResendCodeCommand));
            }
        }

        /// <summary>
        /// Replaced with a fresh empty collection by Initialize and again by the constructor;
        /// MaybeAddIdentifier appends to whichever instance is current at the time.
        /// </summary>
        private ObservableCollection<string> _phoneNumbers;
        public ObservableCollection<string> PhoneNumbers
        {
            get { return _phoneNumbers; }
            set
            {
                if (Equals(_phoneNumbers, value))
                {
                    return;
                }

                _phoneNumbers = value;
                NotifyPropertyChanged(nameof(PhoneNumbers));
            }
        }

        private ObservableCollection<string> _emails;
        public ObservableCollection<string> Emails
        {
            get { return _emails; }
            set
            {
                if (Equals(_emails, value))
                {
                    return;
                }

                _emails = value;
                NotifyPropertyChanged(nameof(Emails));
            }
        }

        /// <summary>
        /// Assigned only by MaybeAddIdentifier when the first number is added; until then it stays
        /// null. SetMode copies it into SelectedIdentifier for SMS and voice, so selecting either
        /// mode before any number is added selects null.
        /// </summary>
        private string _defaultPhoneNumber;
        public string DefaultPhoneNumber
        {
            get { return _defaultPhoneNumber; }
            set
            {
                if (_defaultPhoneNumber == value)
                {
                    return;
                }

                _defaultPhoneNumber = value;
                NotifyPropertyChanged(nameof(DefaultPhoneNumber));
            }
        }

        private string _defaultEmail;
        public string DefaultEmail
        {
            get { return _defaultEmail; }
            set
            {
                if (_defaultEmail == value)
                {
                    return;
                }

                _defaultEmail = value;
                NotifyPropertyChanged(nameof(DefaultEmail));
            }
        }

        private bool _verifying;
        /// <summary>
        /// Verifying, LoggingIn and ChangingPassword each also notify VerifyingOrLoggingIn, since
        /// that property is their OR.
        /// </summary>
        public bool Verifying
        {
            get { return _verifying; }
            set
            {
                if (_verifying == value)
                {
                    return;
                }

                _verifying = value;
                NotifyPropertyChanged(nameof(VerifyingOrLoggingIn));
                NotifyPropertyChanged(nameof(Verifying));
            }
        }

        private bool _loggingIn;
        public bool LoggingIn
        {
            get { return _loggingIn; }
            set
            {
                if (_loggingIn == value)
                {
                    return;
                }

                _loggingIn = value;
                NotifyPropertyChanged(nameof(VerifyingOrLoggingIn));
                NotifyPropertyChanged(nameof(LoggingIn));
            }
        }

        private bool _loggedIn;
        /// <summary>
        /// LoggedIn does not feed VerifyingOrLoggingIn, so its setter raises only its own
        /// notification.
        /// </summary>
        public bool LoggedIn
        {
            get { return _loggedIn; }
            set
            {
                if (_loggedIn == value)
                {
                    return;
                }

                _loggedIn = value;
                NotifyPropertyChanged(nameof(LoggedIn));
            }
        }

        private bool _changingPassword;
        public bool ChangingPassword
        {
            get { return _changingPassword; }
            set
            {
                if (_changingPassword == value)
                {
                    return;
                }

                _changingPassword = value;
                NotifyPropertyChanged(nameof(VerifyingOrLoggingIn));
                NotifyPropertyChanged(nameof(ChangingPassword));
            }
        }

        /// <summary>
        /// True while any of the three busy flags is set, ChangingPassword included; the
        /// other-options command does nothing while it is true.
        /// </summary>
        public bool VerifyingOrLoggingIn => Verifying || LoggingIn || ChangingPassword;

        private Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type verificationMode;
        /// <summary>
        /// Changing the mode raises notifications for every property derived from it (the mode
        /// flags, resend visibility and both texts) before its own.
        /// </summary>
        public Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type VerificationMode
        {
            get { return verificationMode; }
            set
            {
                if (verificationMode == value)
                {
                    return;
                }

                verificationMode = value;
                NotifyPropertyChanged(nameof(IsPhoneMode));
                NotifyPropertyChanged(nameof(IsEmailMode));
                NotifyPropertyChanged(nameof(IsResendVisible));
                NotifyPropertyChanged(nameof(IsEmail));
                NotifyPropertyChanged(nameof(IsApp));
                NotifyPropertyChanged(nameof(IsSms));
                NotifyPropertyChanged(nameof(IsVoice));
                NotifyPropertyChanged(nameof(EnterCodeHintText));
                NotifyPropertyChanged(nameof(MessageSentToastText));
                NotifyPropertyChanged(nameof(VerificationMode));
            }
        }

        /// <summary>
        /// SMS and voice both deliver to a phone number, so both count as phone mode; SetMode
        /// likewise fills SelectedIdentifier from DefaultPhoneNumber for either.
        /// </summary>
        public bool IsPhoneMode => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms ||
                                   VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice;

        public bool IsEmailMode => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email;

        /// <summary>
        /// Resend is shown for every mode except App, which is also the one handled mode with no
        /// sent-code message in MessageSentToastText.
        /// </summary>
        public bool IsResendVisible => VerificationMode != Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App;

        private ICommand verifyViaEmailCommand;
        public ICommand VerifyViaEmailCommand
        {
            get { return verifyViaEmailCommand; }
            set
            {
                if (Equals(verifyViaEmailCommand, value))
                {
                    return;
                }

                verifyViaEmailCommand = value;
                NotifyPropertyChanged(nameof(VerifyViaEmailCommand));
            }
        }

        private ICommand verifyViaAuthenticatorCommand;
        public ICommand VerifyViaAuthenticatorCommand
        {
            get { return verifyViaAuthenticatorCommand; }
            set
            {
                if (Equals(verifyViaAuthenticatorCommand, value))
                {
                    return;
                }

                verifyViaAuthenticatorCommand = value;
                NotifyPropertyChanged(nameof(VerifyViaAuthenticatorCommand));
            }
        }

        private ICommand verifyViaSmsCommand;
        public ICommand VerifyViaSmsCommand
        {
            get { return verifyViaSmsCommand; }
            set
            {
                if (Equals(verifyViaSmsCommand, value))
                {
                    return;
                }

                verifyViaSmsCommand = value;
                NotifyPropertyChanged(nameof(VerifyViaSmsCommand));
            }
        }

        private ICommand verifyViaVoiceCommand;
        public ICommand VerifyViaVoiceCommand
        {
            get { return verifyViaVoiceCommand; }
            set
            {
                if (Equals(verifyViaVoiceCommand, value))
                {
                    return;
                }

                verifyViaVoiceCommand = value;
                NotifyPropertyChanged(nameof(VerifyViaVoiceCommand));
            }
        }

        private bool _availableSms;
        public bool AvailableSms
        {
            get { return _availableSms; }
            set
            {
                if (_availableSms == value)
                {
                    return;
                }

                _availableSms = value;
                NotifyPropertyChanged(nameof(AvailableSms));
            }
        }

        private bool _availableVoice;
        public bool AvailableVoice
        {
            get { return _availableVoice; }
            set
            {
                if (_availableVoice == value)
                {
                    return;
                }

                _availableVoice = value;
                NotifyPropertyChanged(nameof(AvailableVoice));
            }
        }

        private bool _availableEmail;
        public bool AvailableEmail
        {
            get { return _availableEmail; }
            set
            {
                if (_availableEmail == value)
                {
                    return;
                }

                _availableEmail = value;
                NotifyPropertyChanged(nameof(AvailableEmail));
            }
        }

        private bool _availableAuthenticator;
        public bool AvailableAuthenticator
        {
            get { return _availableAuthenticator; }
            set
            {
                if (_availableAuthenticator == value)
                {
                    return;
                }

                _availableAuthenticator = value;
                NotifyPropertyChanged(nameof(AvailableAuthenticator));
            }
        }

        /// <summary>
        /// Initialize sets this to App; OpenDefault reads it to decide which mode to open.
        /// </summary>
        private Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type _default;
        public Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type Default
        {
            get { return _default; }
            set
            {
                if (_default == value)
                {
                    return;
                }

                _default = value;
                NotifyPropertyChanged(nameof(Default));
            }
        }

        private bool _shouldSelectTwoFactorInCore;
        /// <summary>
        /// Set true by the other-options command and false by the constructor and by Initialize.
        /// </summary>
        public bool ShouldSelectTwoFactorInCore
        {
            get { return _shouldSelectTwoFactorInCore; }
            set
            {
                if (_shouldSelectTwoFactorInCore == value)
                {
                    return;
                }

                _shouldSelectTwoFactorInCore = value;
                NotifyPropertyChanged(nameof(ShouldSelectTwoFactorInCore));
            }
        }

        private string _selectedIdentifier;
        /// <summary>
        /// The phone number or email the code is tied to; SetMode and both MaybeAdd methods write
        /// it, and App mode leaves whatever value it already held.
        /// </summary>
        public string SelectedIdentifier
        {
            get { return _selectedIdentifier; }
            set
            {
                if (_selectedIdentifier == value)
                {
                    return;
                }

                _selectedIdentifier = value;
                NotifyPropertyChanged(nameof(SelectedIdentifier));
            }
        }

        public bool IsEmail => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email;

        public bool IsApp => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App;

        public bool IsSms => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms;

        public bool IsVoice => VerificationMode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice;

        /// <summary>
        /// Hint text for the code box, one resource per mode. Any value outside the four handled
        /// cases throws ArgumentOutOfRangeException, which surfaces whenever a binding reads this
        /// after VerificationMode changes.
        /// </summary>
        public string EnterCodeHintText
        {
            get
            {
                switch (VerificationMode)
                {
                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email:
                        return Resources.TwoFactor_EmailHint;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App:
                        return Resources.TwoFactor_AuthenticatorHint;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms:
                        return Resources.TwoFactor_EnterCodeSMSHint;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice:
                        return Resources.TwoFactor_EnterCodeViaVoicecall;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(VerificationMode), "Unknown verification mode.");
                }
            }
        }

        /// <summary>
        /// App falls through to the default branch, so reading this text in authenticator mode
        /// throws; only SMS, voice and email have a sent-code message.
        /// </summary>
        public string MessageSentToastText
        {
            get
            {
                switch (VerificationMode)
                {
                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms:
                        return Resources.TwoFactor_CodeSent_SMS;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice:
                        return Resources.TwoFactor_CodeSent_Voice;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email:
                        return Resources.TwoFactor_CodeSent_Email;

                    case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App:
                    default:
                        throw new ArgumentOutOfRangeException(nameof(VerificationMode), "Unknown verification mode.");
                }
            }
        }

        /// <summary>
        /// Calls Initialize first and then overrides part of it: IsModeSelection ends false here
        /// although Initialize sets it true, and the identifier collections are replaced by a
        /// second pair of empty ones.
        /// </summary>
        public TwoFactorAuthViewModel()
        {
            Initialize();

            SelectedIdentifier = "";
            ShouldSelectTwoFactorInCore = false;
            IsModeSelection = false;
            // Chained assignment sets all three busy flags to false, each through its own setter
            // so notifications fire as usual.
            ChangingPassword = LoggingIn = Verifying = false;

            // Ignored while a verify, login or password change is running; otherwise it returns
            // the screen to mode selection with an empty code, remember-me ticked and
            // ShouldSelectTwoFactorInCore set.
            OtherVerificationOptionsCommand = new DelegateCommand(a =>
            {
                if (VerifyingOrLoggingIn)
                {
                    return;
                }

                ShouldSelectTwoFactorInCore = true;
                IsModeSelection = true;
                Verifying = false;
                TwoFactorVerificationCode = "";
                RememberMeOnThisComputer = true;
            });
            PhoneNumbers = new ObservableCollection<string>();
            Emails = new ObservableCollection<string>();
        }

        /// <summary>
        /// Resets the state for a new attempt: no busy flags, empty identifier lists, mode
        /// selection shown, email as the current mode, no channel marked available and App as the
        /// default channel. DefaultPhoneNumber, DefaultEmail and LoggedIn are not touched, so their
        /// values from a previous run remain.
        /// </summary>
        internal void Initialize()
        {
            bool b;
            ChangingPassword = (b = false);
            LoggingIn = b;
            Verifying = b;
            PhoneNumbers = new ObservableCollection<string>();
            Emails = new ObservableCollection<string>();
            SelectedIdentifier = "";
            ShouldSelectTwoFactorInCore = false;
            IsModeSelection = true;
            Verifying = false;
            TwoFactorVerificationCode = "";
            RememberMeOnThisComputer = true;

            // Email is one of the cases both text getters handle, so the notifications raised by
            // this assignment read valid texts.
            VerificationMode = Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email;
            AvailableAuthenticator = false;
            AvailableEmail = false;
            AvailableSms = false;
            AvailableVoice = false;
            Default = Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App;
        }

        /// <summary>
        /// Leaves mode selection and switches to the given channel. For SMS or voice it selects
        /// DefaultPhoneNumber, for email DefaultEmail, and for App it keeps the current
        /// SelectedIdentifier.
        /// </summary>
        internal void SetMode(Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type mode)
        {
            VerificationMode = mode;
            IsModeSelection = false;

            if (mode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice ||
                mode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms)
            {
                SelectedIdentifier = DefaultPhoneNumber;
            }

            if (mode == Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email)
            {
                SelectedIdentifier = DefaultEmail;
            }
        }

        /// <summary>
        /// Opens whatever channel Default names by routing it through SetMode, so the identifier
        /// rules there apply; right after Initialize this opens App. Any other enum value throws.
        /// </summary>
        internal void OpenDefault()
        {
            switch (Default)
            {
                case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms:
                    SetMode(Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Sms);
                    break;

                case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice:
                    SetMode(Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Voice);
                    break;

                case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email:
                    SetMode(Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.Email);
                    break;

                case Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App:
                    SetMode(Zenlavo.AsyncApi.Messages.TwoFactorOption.Types.Type.App);
                    break;

                default:
                    throw new ArgumentOutOfRangeException("default", "Unknown default auth type!");
            }
        }

        /// <summary>
        /// Adds a phone number once and makes only the first one both default and selected. Trace:
        /// on an empty list "A" is captured as the candidate default, appended, and the count of
        /// one triggers the assignment; a later "B" is appended but the count of two skips it; a
        /// repeat of "A" is not added, so set stays false and nothing changes. The SecureString is
        /// converted to plain text first because the list and its comparisons work on strings.
        /// </summary>
        internal void MaybeAddIdentifier(SecureString secureString)
        {
            bool set = false;
            string tempDefaultPhone = "";
            string newIdentifierString = secureString.ToStringFromSecureString();
            if (PhoneNumbers.Count == 0)
            {
                tempDefaultPhone = newIdentifierString;
            }
            if (!PhoneNumbers.Contains(newIdentifierString))
            {
                PhoneNumbers.Add(newIdentifierString);
                set = true;
            }
            // A count of one after adding is possible only when the list was empty beforehand,
            // which is also the only case where tempDefaultPhone was filled.
            if (set && PhoneNumbers.Count == 1)
            {
                DefaultPhoneNumber = tempDefaultPhone;
                SelectedIdentifier = tempDefaultPhone;
            }
        }

        /// <summary>
        /// Same rules as MaybeAddIdentifier applied to Emails: duplicates are skipped by exact
        /// string match, and only the first address added becomes DefaultEmail and
        /// SelectedIdentifier, whatever the current mode.
        /// </summary>
        internal void MaybeAddMail(SecureString secureString)
        {
            bool set = false;
            string tempDefaultMail = "";
            string newMail = secureString.ToStringFromSecureString();
            if (Emails.Count == 0)
            {
                tempDefaultMail = newMail;
            }
            if (!Emails.Contains(newMail))
            {
                Emails.Add(newMail);
                set = true;
            }
            if (set && Emails.Count == 1)
            {
                DefaultEmail = tempDefaultMail;
                SelectedIdentifier = tempDefaultMail;
            }
        }

        /// <summary>
        /// Removes the cached TwoFactorAuthModel from the MvvmLight SimpleIoc container, so the
        /// container no longer holds that instance.
        /// </summary>
        public void Dispose()
        {
            SimpleIoc.Default.ClearInstance<TwoFactorAuthModel>();
        }

        /// <summary>
        /// Leaving the page has the same effect on the container as Dispose.
        /// </summary>
        public override void OnNavigatedFrom(object parameter)
        {
            SimpleIoc.Default.ClearInstance<TwoFactorAuthModel>();
        }

        /// <summary>
        /// Raises change notifications for the login-state properties without altering them, so
        /// bindings re-read their current values even when no setter ran.
        /// </summary>
        public void ForceRefresh()
        {
            NotifyPropertyChanged(nameof(LoggedIn));
            NotifyPropertyChanged(nameof(LoggingIn));
            NotifyPropertyChanged(nameof(VerifyingOrLoggingIn));
        }
    }
}
