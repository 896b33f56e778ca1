/*
 * Holds the state behind a two-factor verification screen, and each settable property raises
 * PropertyChanged only when its value really changes. Initialize resets it. MaybeAddIdentifier and
 * MaybeAddMail fill the phone and e-mail lists, and the first entry of each becomes the default
 * and the selected identifier. SetMode or OpenDefault then leaves mode selection and picks an
 * identifier to match the mode. Verifying, LoggingIn and ChangingPassword combine into
 * VerifyingOrLoggingIn, which blocks the built-in command that returns to mode selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Security;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using Garrimex.Asyncapi.Messages;
using static Garrimex.Asyncapi.Messages.TwoFactorOption.Types;
using WinGuiV5.View;

namespace WinGuiV5.ViewModel
{
    public class TwoFactorAuthViewModel : ViewModelBase
    {
        /// <summary>
        /// Initialize runs first; the lines after it repeat some of its resets and then build the
        /// one command this class creates itself, so a later Initialize call keeps that command.
        /// </summary>
        public TwoFactorAuthViewModel()
        {
            Initialize();

            SelectedIdentifier = "";
            ShouldSelectTwoFactorInCore = false;
            IsModeSelection = true;
            Verifying = ChangingPassword = LoggingIn = false;
            // Returns the screen to the choice of method. It also clears the typed code and the
            // wrong-code flag and puts RememberMeOnThisComputer back to true, but it leaves
            // VerificationMode as it was.
            OtherVerificationOptionsCommand = new DelegateCommand(a =>
            {
                if (VerifyingOrLoggingIn) //VerifyingOrLoggingIn may be true after sending an SMS
                {
                    return;
                }
                // This is the only place besides the resets that changes
                // ShouldSelectTwoFactorInCore, and here it always becomes true.
                ShouldSelectTwoFactorInCore = true;
                IsModeSelection = true;
                Verifying = false;
                IsWrongCode = false;
                TwoFactorVerificationCode = "";
                RememberMeOnThisComputer = true;
            });
            // Fresh instances are never equal to the ones Initialize made, so PhoneNumbers and
            // Emails raise PropertyChanged a second time here.
            PhoneNumbers = new ObservableCollection<string>();
            Emails = new ObservableCollection<string>();
        }

        /// <summary>
        /// Can be called again to start over: new empty lists drop every collected identifier, all
        /// five Available flags turn off, and the mode returns to Email with Authenticator as
        /// Default. DefaultPhoneNumber, DefaultEmail and every command keep their current values.
        /// </summary>
        internal void Initialize()
        {
            Verifying = ChangingPassword = LoggingIn = false;
            PhoneNumbers = new ObservableCollection<string>();
            Emails = new ObservableCollection<string>();
            SelectedIdentifier = "";
            ShouldSelectTwoFactorInCore = false;
            IsModeSelection = true;
            Verifying = false;
            IsWrongCode = false;
            TwoFactorVerificationCode = "";
            RememberMeOnThisComputer = true;
            // Setting Email here also raises notifications for every property derived from the
            // mode, but only if the mode was something else before.
            VerificationMode = TwoFactorOption.Types.Type.Email;
            AvailableAuthenticator = false;
            AvailableEmail = false;
            AvailableOneTimePassword = false;
            AvailableSms = false;
            AvailableVoice = false;
            Default = TwoFactorOption.Types.Type.Authenticator;
        }

        /// <summary>
        /// Leaves mode selection for the given mode. For Sms or Voice it selects
        /// DefaultPhoneNumber, and for Email it selects DefaultEmail. Authenticator and Otp keep
        /// whatever SelectedIdentifier already held.
        /// </summary>
        internal void SetMode(TwoFactorOption.Types.Type mode)
        {
            VerificationMode = mode;
            IsModeSelection = false;
            if (mode == TwoFactorOption.Types.Type.Sms || mode == TwoFactorOption.Types.Type.Voice)
            {
                SelectedIdentifier = DefaultPhoneNumber;
            }
            if (mode == TwoFactorOption.Types.Type.Email)
            {
                SelectedIdentifier = DefaultEmail;
            }
        }

        /// <summary>
        /// For the five known values this does the same as SetMode(Default). Any other value of
        /// Default throws before any state changes.
        /// </summary>
        internal void OpenDefault()
        {
            switch (Default)
            {
                case TwoFactorOption.Types.Type.Sms:
                    SetMode(TwoFactorOption.Types.Type.Sms);
                    break;
                case TwoFactorOption.Types.Type.Voice:
                    SetMode(TwoFactorOption.Types.Type.Voice);
                    break;
                case TwoFactorOption.Types.Type.Email:
                    SetMode(TwoFactorOption.Types.Type.Email);
                    break;
                case TwoFactorOption.Types.Type.Authenticator:
                    SetMode(TwoFactorOption.Types.Type.Authenticator);
                    break;
                case TwoFactorOption.Types.Type.Otp:
                    SetMode(TwoFactorOption.Types.Type.Otp);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("default", "Unknown default auth type!");
            }
        }

        /// <summary>
        /// Adds a phone number only if the list doesn't hold it yet. Trace: an empty list gets "A",
        /// so Count is 1 and "A" becomes default and selected. Adding "B" gives Count 2 and changes
        /// nothing else. Adding "A" again is skipped.
        /// </summary>
        internal void MaybeAddIdentifier(SecureString secureString)
        {
            var shouldSetDefault = false;
            var defaultPhoneNumber = "";
            var identifier = secureString.ToStringFromSecureString();
            // Captured before the Add, so defaultPhoneNumber is non-empty only when the list was
            // empty on entry, and that is also the only way Count can be 1 after a new number is
            // added.
            if (PhoneNumbers.Count == 0)
            {
                defaultPhoneNumber = identifier;
            }
            if (!PhoneNumbers.Contains(identifier))
            {
                PhoneNumbers.Add(identifier);
                shouldSetDefault = true;
            }

            // Only the first number sets DefaultPhoneNumber and SelectedIdentifier; a later new
            // number leaves them as they are. A duplicate number changes nothing.
            if (shouldSetDefault && PhoneNumbers.Count == 1)
            {
                DefaultPhoneNumber = defaultPhoneNumber;
                SelectedIdentifier = defaultPhoneNumber;
            }
        }

        /// <summary>
        /// Works like MaybeAddIdentifier but on Emails, DefaultEmail and the same
        /// SelectedIdentifier. An e-mail that is already listed is not added twice.
        /// </summary>
        internal void MaybeAddMail(SecureString secureString)
        {
            var shouldSetDefault = false;
            var defaultEmail = "";
            var identifier = secureString.ToStringFromSecureString();
            if (Emails.Count == 0)
            {
                defaultEmail = identifier;
            }
            // Contains compares strings by value, so "a@x" and "A@x" count as two different
            // entries.
            if (!Emails.Contains(identifier))
            {
                Emails.Add(identifier);
                shouldSetDefault = true;
            }

            // A new e-mail added after the first one leaves DefaultEmail and SelectedIdentifier
            // as they are.
            if (shouldSetDefault && Emails.Count == 1)
            {
                DefaultEmail = defaultEmail;
                SelectedIdentifier = defaultEmail;
            }
        }

        private bool isModeSelection;
        private string _twoFactorVerificationCode;
        private bool rememberMeOnThisComputer;
        private ICommand _VerifyTheCodeCommand;
        private ICommand _OtherVerificationOptionsCommand;
        private ICommand _backToLoginCommand;
        private ICommand _backToVerificationCommand;

        private ObservableCollection<string> phoneNumbers;
        private ObservableCollection<string> emails;

        /// <summary>
        /// True while the user is choosing a method. SetMode sets it to false, and Initialize or
        /// the options command set it back to true.
        /// </summary>
        public bool IsModeSelection
        {
            get { return isModeSelection; }
            set
            {
                if (isModeSelection == value) return;
                isModeSelection = value;
                NotifyPropertyChanged("IsModeSelection");
            }
        }

        public string TwoFactorVerificationCode
        {
            get { return _twoFactorVerificationCode; }
            set
            {
                // The comparison is ordinal, so "123" and "123 " differ, and null and "" also
                // differ, so changing null to "" still raises a notification.
                if (string.Equals(_twoFactorVerificationCode, value, StringComparison.Ordinal)) return;
                _twoFactorVerificationCode = value;
                NotifyPropertyChanged("TwoFactorVerificationCode");
            }
        }

        public bool RememberMeOnThisComputer
        {
            get { return rememberMeOnThisComputer; }
            set
            {
                if (rememberMeOnThisComputer == value) return;
                rememberMeOnThisComputer = value;
                NotifyPropertyChanged("RememberMeOnThisComputer");
            }
        }

        public ICommand VerifyTheCodeCommand
        {
            get { return _VerifyTheCodeCommand; }
            set
            {
                // Uses object.Equals, which compares references unless the command type overrides
                // it, so assigning the same instance again raises nothing.
                if (Equals(_VerifyTheCodeCommand, value)) return;
                _VerifyTheCodeCommand = value;
                NotifyPropertyChanged("VerifyTheCodeCommand");
            }
        }

        public ICommand OtherVerificationOptionsCommand
        {
            get { return _OtherVerificationOptionsCommand; }
            set
            {
                if (Equals(_OtherVerificationOptionsCommand, value)) return;

                _OtherVerificationOptionsCommand = value;
                NotifyPropertyChanged("OtherVerificationOptionsCommand");
            }
        }

        public ICommand BackToLoginCommand
        {
            get { return _backToLoginCommand; }
            set
            {
                if (Equals(_backToLoginCommand, value)) return;

                _backToLoginCommand = value;
                NotifyPropertyChanged("BackToLoginCommand");
            }
        }

        public ICommand BackToVerificationCommand
        {
            get { return _backToVerificationCommand; }
            set
            {
                if (Equals(_backToVerificationCommand, value)) return;

                _backToVerificationCommand = value;
                NotifyPropertyChanged("BackToVerificationCommand");
            }
        }

        public ObservableCollection<string> PhoneNumbers
        {
            get { return phoneNumbers; }
            set
            {
                // Replacing the whole collection is announced here. Adding to or removing from the
                // existing collection is reported by ObservableCollection through its own change
                // events instead.
                if (Equals(phoneNumbers, value)) return;
                phoneNumbers = value;
                NotifyPropertyChanged("PhoneNumbers");
            }
        }

        public ObservableCollection<string> Emails
        {
            get { return emails; }
            set
            {
                if (Equals(emails, value)) return;
                emails = value;
                NotifyPropertyChanged("Emails");
            }
        }

        private string defaultPhoneNumber;

        public string DefaultPhoneNumber
        {
            get { return defaultPhoneNumber; }
            set
            {
                if (string.Equals(defaultPhoneNumber, value, StringComparison.Ordinal)) return;
                defaultPhoneNumber = value;
                NotifyPropertyChanged("DefaultPhoneNumber");
            }
        }

        private string defaultEmail;

        public string DefaultEmail
        {
            get { return defaultEmail; }
            set
            {
                if (string.Equals(defaultEmail, value, StringComparison.Ordinal)) return;
                defaultEmail = value;
                NotifyPropertyChanged("DefaultEmail");
            }
        }

        private bool verifying;

        public bool Verifying
        {
            get { return verifying; }
            set
            {
                // The early return keeps VerifyingOrLoggingIn from being announced when the flag
                // is set to the value it already has.
                if (verifying == value) return;
                verifying = value;
                //VerifyingOrLoggingIn (logically) depends on Verifying and LoggingIn:
                NotifyPropertyChanged("VerifyingOrLoggingIn");
                NotifyPropertyChanged("Verifying");
            }
        }

        private bool loggingIn;

        public bool LoggingIn
        {
            get { return loggingIn; }
            set
            {
                if (loggingIn == value) return;
                loggingIn = value;
                //VerifyingOrLoggingIn (logically) depends on Verifying and LoggingIn:
                NotifyPropertyChanged("VerifyingOrLoggingIn");
                NotifyPropertyChanged("LoggingIn");
            }
        }

        private bool changingPassword;

        public bool ChangingPassword
        {
            get { return changingPassword; }
            set
            {
                // ChangingPassword is the third input of VerifyingOrLoggingIn, which is why this
                // setter announces that property too.
                if (changingPassword == value) return;

                changingPassword = value;
                //VerifyingOrLoggingIn (logically) depends on Verifying and LoggingIn:
                NotifyPropertyChanged("VerifyingOrLoggingIn");
                NotifyPropertyChanged("ChangingPassword");
            }
        }

        /// <summary>
        /// Has no backing field. It is true if any of the three flags is true, and it relies on
        /// their setters to announce it. OtherVerificationOptionsCommand does nothing while it is
        /// true.
        /// </summary>
        public bool VerifyingOrLoggingIn
        {
            get { return Verifying || LoggingIn || ChangingPassword; }
        }

        private TwoFactorOption.Types.Type verificationMode;

        public TwoFactorOption.Types.Type VerificationMode
        {
            get { return verificationMode; }
            set
            {
                // When a property computed from the mode is added, its name must also be announced
                // below, or bound views will keep showing its old value.
                if (verificationMode == value) return;
                verificationMode = value;
                //IsPhoneMode and IsEmailMode (logically) depend on Mode:
                NotifyPropertyChanged("IsPhoneMode");
                NotifyPropertyChanged("IsEmailMode");

                NotifyPropertyChanged("IsEmail");
                NotifyPropertyChanged("IsApp");
                NotifyPropertyChanged("IsOtp");
                NotifyPropertyChanged("IsSms");
                NotifyPropertyChanged("IsVoice");
                NotifyPropertyChanged("EnterCodeHintText");
                NotifyPropertyChanged("VerificationMode");
            }
        }

        /// <summary>
        /// True for both phone-based modes, the same two modes for which SetMode selects
        /// DefaultPhoneNumber.
        /// </summary>
        public bool IsPhoneMode
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Sms || VerificationMode == TwoFactorOption.Types.Type.Voice; }
        }

        /// <summary>
        /// Gives the same result as IsEmail, and the setter announces both.
        /// </summary>
        public bool IsEmailMode
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Email; }
        }

        private bool isWrongCode;


        /// <summary>
        /// Initialize and the options command clear it. Nothing in this class sets it to true.
        /// </summary>
        public bool IsWrongCode
        {
            get { return isWrongCode; }
            set
            {
                if (isWrongCode == value) return;
                isWrongCode = value;
                NotifyPropertyChanged("IsWrongCode");
            }
        }

        private ICommand _verifyViaEmailCommand;

        /// <summary>
        /// Like the other VerifyVia commands, this one is not created in this class and stays null
        /// until something assigns it.
        /// </summary>
        public ICommand VerifyViaEmailCommand
        {
            get { return _verifyViaEmailCommand; }
            set
            {
                if (Equals(_verifyViaEmailCommand, value)) return;
                _verifyViaEmailCommand = value;
                NotifyPropertyChanged("VerifyViaEmailCommand");
            }
        }

        private ICommand _verifyViaAuthenticatorCommand;

        public ICommand VerifyViaAuthenticatorCommand
        {
            get { return _verifyViaAuthenticatorCommand; }
            set
            {
                if (Equals(_verifyViaAuthenticatorCommand, value)) return;
                _verifyViaAuthenticatorCommand = value;
                NotifyPropertyChanged("VerifyViaAuthenticatorCommand");
            }
        }

        private ICommand _verifyViaSmsCommand;

        public ICommand VerifyViaSmsCommand
        {
            get { return _verifyViaSmsCommand; }
            set
            {
                if (Equals(_verifyViaSmsCommand, value)) return;
                _verifyViaSmsCommand = value;
                NotifyPropertyChanged("VerifyViaSmsCommand");
            }
        }

        private ICommand _verifyViaVoiceCommand;

        public ICommand VerifyViaVoiceCommand
        {
            get { return _verifyViaVoiceCommand; }
            set
            {
                if (Equals(_verifyViaVoiceCommand, value)) return;
                _verifyViaVoiceCommand = value;
                NotifyPropertyChanged("VerifyViaVoiceCommand");
            }
        }

        private ICommand _verifyViaOneTimePasswordCommand;

        public ICommand VerifyViaOneTimePasswordCommand
        {
            get { return _verifyViaOneTimePasswordCommand; }
            set
            {
                if (Equals(_verifyViaOneTimePasswordCommand, value)) return;
                _verifyViaOneTimePasswordCommand = value;
                NotifyPropertyChanged("VerifyViaOneTimePasswordCommand");
            }
        }

        private bool availableSms;

        /// <summary>
        /// All Available flags start false after Initialize. SetMode and OpenDefault do not read
        /// them, so they only affect what a bound view shows.
        /// </summary>
        public bool AvailableSms
        {
            get { return availableSms; }
            set
            {
                if (availableSms == value) return;
                availableSms = value;
                NotifyPropertyChanged("AvailableSms");
            }
        }

        private bool availableVoice;

        public bool AvailableVoice
        {
            get { return availableVoice; }
            set
            {
                if (availableVoice == value) return;
                availableVoice = value;
                NotifyPropertyChanged("AvailableVoice");
            }
        }

        private bool availableEmail;

        public bool AvailableEmail
        {
            get { return availableEmail; }
            set
            {
                if (availableEmail == value) return;
                availableEmail = value;
                NotifyPropertyChanged("AvailableEmail");
            }
        }

        private bool availableAuthenticator;

        public bool AvailableAuthenticator
        {
            get { return availableAuthenticator; }
            set
            {
                if (availableAuthenticator == value) return;
                availableAuthenticator = value;
                NotifyPropertyChanged("AvailableAuthenticator");
            }
        }

        private bool availableOneTimePassword;

        public bool AvailableOneTimePassword
        {
            get { return availableOneTimePassword; }
            set
            {
                if (availableOneTimePassword == value) return;
                availableOneTimePassword = value;
                NotifyPropertyChanged("AvailableOneTimePassword");
            }
        }

        private TwoFactorOption.Types.Type _default;

        /// <summary>
        /// Initialize sets it to Authenticator, and OpenDefault reads it to choose the mode to
        /// open.
        /// </summary>
        public TwoFactorOption.Types.Type Default
        {
            get { return _default; }
            set
            {
                if (_default == value) return;
                _default = value;
                NotifyPropertyChanged("Default");
            }
        }

        private bool shouldSelectTwoFactorInCore;

        /// <summary>
        /// The constructor and Initialize set it to false, and OtherVerificationOptionsCommand sets
        /// it to true.
        /// </summary>
        public bool ShouldSelectTwoFactorInCore
        {
            get { return shouldSelectTwoFactorInCore; }
            set
            {
                if (shouldSelectTwoFactorInCore == value) return;
                shouldSelectTwoFactorInCore = value;
                NotifyPropertyChanged("ShouldSelectTwoFactorInCore");
            }
        }

        private string selectedIdentifier;
        /// <summary>
        /// SetMode and the first successful MaybeAdd call write it. Because the comparison is
        /// ordinal, a change only in letter case still raises a notification.
        /// </summary>
        public string SelectedIdentifier
        {
            get { return selectedIdentifier; }
            set
            {
                if (string.Equals(selectedIdentifier, value, StringComparison.Ordinal)) return;
                selectedIdentifier = value;
                NotifyPropertyChanged("SelectedIdentifier");
            }
        }

        /// <summary>
        /// Each Is property here is true for exactly one mode, so exactly one of the five is true
        /// for any of the five known modes.
        /// </summary>
        public bool IsEmail
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Email; }
        }

        public bool IsApp
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Authenticator; }
        }

        public bool IsOtp
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Otp; }
        }

        public bool IsSms
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Sms; }
        }

        public bool IsVoice
        {
            get { return VerificationMode == TwoFactorOption.Types.Type.Voice; }
        }

        /// <summary>
        /// Read by bindings each time VerificationMode announces a change. The mode must stay one
        /// of the five known values, or this getter throws while it is being read.
        /// </summary>
        public string EnterCodeHintText
        {
            get
            {
                switch (VerificationMode)
                {
                    case TwoFactorOption.Types.Type.Email:
                        return Resources.TwoFactor_EmailHint;
                    case TwoFactorOption.Types.Type.Authenticator:
                        return Resources.TwoFactor_AuthenticatorHint;
                    case TwoFactorOption.Types.Type.Otp:
                        return Resources.TwoFactor_OtpHint;
                    case TwoFactorOption.Types.Type.Sms:
                        return Resources.TwoFactor_EnterCodeSMSHint;
                    case TwoFactorOption.Types.Type.Voice:
                        return Resources.TwoFactor_EnterCodeViaVoicecall;
                    default:
                        throw new ArgumentOutOfRangeException("VerificationMode", "Unknown verification mode.");
                }
            }
        }
    }
}
