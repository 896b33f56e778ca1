/*
 * Abstract base that turns an asynchronous password-strength check into bindable UI state. A
 * subclass sets Password and PasswordConfirm through the protected setters and then awaits
 * ValidatePasswordsAsync. That method sends Password to the global validator and, from the result,
 * sets the four criterion flags, a hint text, a hint color and the state of both password boxes.
 * PasswordHintForeground doubles as the strength level: IsWeak, IsGood, IsStrong and
 * IsStrengthAvailable are read from it. ResetFields clears the criteria, the hint and both
 * passwords but leaves the box colors and okay flags as they are.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using ExtensionMethods = WinGuiV5.ExtensionMethods;

namespace WinGuiV5.ViewModel
{
    public abstract class PasswordValidatorViewModel : ViewModelBase
    {
        #region Properties

        private bool _containsLowercase;
        private bool _containsUppercase;
        private bool _containsNumeric;
        private bool _containsEightChars;
        private string _passwordHintTextStrengh = "";
        private PasswordBoxStateColors _passwordHintForeground;
        /// <summary>
        /// Starts as an empty SecureString rather than null, so Password.Length and the confirm
        /// comparison work before any input.
        /// </summary>
        private SecureString _password = ExtensionMethods.ToSecureString("");
        private SecureString _passwordConfirm = ExtensionMethods.ToSecureString("");
        private PasswordBoxStateColors _passwordStateColor;
        private PasswordBoxStateColors _confirmPasswordStateColor;
        /// <summary>
        /// Nullable; SetPasswordCorrect puts null here as the neutral state, so a field is marked
        /// neither right nor wrong.
        /// </summary>
        private bool? _confirmPasswordStateOkay;
        private bool? _passwordStateOkay;

        /// <summary>
        /// ContainsLowercase mezo ViewModel valtozoja
        /// </summary>
        public virtual bool ContainsLowercase
        {
            get => _containsLowercase;
            set
            {
                if (_containsLowercase == value) return;
                _containsLowercase = value;
                NotifyPropertyChanged("ContainsLowercase");
            }
        }

        /// <summary>
        /// ContainsUppercase mezo ViewModel valtozoja
        /// </summary>
        public virtual bool ContainsUppercase
        {
            get => _containsUppercase;
            set
            {
                if (_containsUppercase == value) return;
                _containsUppercase = value;
                NotifyPropertyChanged("ContainsUppercase");
            }
        }

        /// <summary>
        /// ContainsNumeric mezo ViewModel valtozoja
        /// </summary>
        public virtual bool ContainsNumeric
        {
            get => _containsNumeric;
            set
            {
                if (_containsNumeric == value) return;
                _containsNumeric = value;
                NotifyPropertyChanged("ContainsNumeric");
            }
        }

        /// <summary>
        /// ContainsEightChars mezo ViewModel valtozoja
        /// </summary>
        public virtual bool ContainsEightChars
        {
            get => _containsEightChars;
            set
            {
                if (_containsEightChars == value) return;
                _containsEightChars = value;
                NotifyPropertyChanged("ContainsEightChars");
            }
        }

        /// <summary>
        /// PasswordHintTextStrengh mezo ViewModel valtozoja
        /// </summary>
        public virtual string PasswordHintTextStrengh
        {
            get => _passwordHintTextStrengh;
            set
            {
                if (String.Equals(_passwordHintTextStrengh, value, StringComparison.Ordinal)) return;
                _passwordHintTextStrengh = value;
                NotifyPropertyChanged("PasswordHintTextStrengh");
            }
        }

        /// <summary>
        /// PasswordHintForeground mezo ViewModel valtozoja
        /// </summary>
        public virtual PasswordBoxStateColors PasswordHintForeground
        {
            get => _passwordHintForeground;
            set
            {
                if (_passwordHintForeground == value) return;
                _passwordHintForeground = value;
                // The four derived properties have no setters and change only through this color,
                // so their notifications are raised here; without them bound strength indicators
                // would go stale.
                NotifyPropertyChanged("IsWeak");
                NotifyPropertyChanged("IsGood");
                NotifyPropertyChanged("IsStrong");
                NotifyPropertyChanged("IsStrengthAvailable");
                NotifyPropertyChanged("PasswordHintForeground");
            }
        }

        /// <summary>
        /// IsWeak mezo ViewModel valtozoja
        /// </summary>
        public virtual bool IsWeak => PasswordHintForeground == PasswordBoxStateColors.Orange;

        /// <summary>
        /// IsGood mezo ViewModel valtozoja
        /// </summary>
        public virtual bool IsGood => PasswordHintForeground == PasswordBoxStateColors.Gray;

        /// <summary>
        /// IsStrong mezo ViewModel valtozoja
        /// </summary>
        public virtual bool IsStrong => PasswordHintForeground == PasswordBoxStateColors.Green;

        /// <summary>
        /// IsStrengthAvailable mezo ViewModel valtozoja
        /// </summary>
        public virtual bool IsStrengthAvailable => PasswordHintForeground != PasswordBoxStateColors.None;

        /// <summary>
        /// Password mezo ViewModel valtozoja
        /// </summary>
        public SecureString Password
        {
            get => _password;
            protected set
            {
                // SecureString compares by reference, so assigning a new instance with the same
                // content still raises a notification.
                if (Equals(_password, value)) return;
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }

        /// <summary>
        /// PasswordConfirm mezo ViewModel valtozoja
        /// </summary>
        public SecureString PasswordConfirm
        {
            get => _passwordConfirm;
            protected set
            {
                if (Equals(_passwordConfirm, value)) return;
                _passwordConfirm = value;
                NotifyPropertyChanged("PasswordConfirm");
            }
        }

        /// <summary>
        /// PasswordStateColor mezo ViewModel valtozoja
        /// </summary>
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

        /// <summary>
        /// ConfirmPasswordStateColor mezo ViewModel valtozoja
        /// </summary>
        public PasswordBoxStateColors ConfirmPasswordStateColor
        {
            get => _confirmPasswordStateColor;
            set
            {
                if (_confirmPasswordStateColor == value) return;
                _confirmPasswordStateColor = value;
                NotifyPropertyChanged("ConfirmPasswordStateColor");
            }
        }

        /// <summary>
        /// ConfirmPasswordStateOkay mezo ViewModel valtozoja
        /// </summary>
        public bool? ConfirmPasswordStateOkay
        {
            get => _confirmPasswordStateOkay;
            set
            {
                if (Equals(_confirmPasswordStateOkay, value)) return;
                _confirmPasswordStateOkay = value;
                NotifyPropertyChanged("ConfirmPasswordStateOkay");
            }
        }

        /// <summary>
        /// PasswordStateOkay mezo ViewModel valtozoja
        /// </summary>
        public bool? PasswordStateOkay
        {
            get => _passwordStateOkay;
            set
            {
                if (Equals(_passwordStateOkay, value)) return;
                _passwordStateOkay = value;
                NotifyPropertyChanged("PasswordStateOkay");
            }
        }

        #endregion

        /// <summary>
        /// Setting PasswordHintForeground to None also makes IsStrengthAvailable false.
        /// PasswordStateColor, ConfirmPasswordStateColor and the okay flags are not touched here.
        /// </summary>
        protected void ResetFields()
        {
            ContainsLowercase = false;
            ContainsUppercase = false;
            ContainsNumeric = false;
            ContainsEightChars = false;
            PasswordHintTextStrengh = "";
            PasswordHintForeground = PasswordBoxStateColors.None;
            // Each call creates fresh empty SecureString instances, which differ by reference from
            // the current ones, so both password notifications always fire.
            Password = "".ToSecureString();
            PasswordConfirm = "".ToSecureString();
        }

        /// <summary>
        /// Works in three stages: an error check, then the criteria and hint from strength and
        /// weakness, then a neutral state for fields that should not show as wrong. Properties are
        /// assigned directly, so each change notifies bindings right away.
        /// </summary>
        protected async Task ValidatePasswordsAsync()
        {
            // The call returns a result or an error as a pair; only the result carries the counts,
            // strength and weakness list used below.
            var (res, err) = await App.Current.Global.Validator.ValidatePasswordAsync(Password).CallAsync();

            // With no result, only the illegal-characters error changes the UI; any other error
            // leaves every property as the previous validation set it.
            if (res == null)
            {
                if (err != null && err.Code == Error.Types.ErrorCode.Validator_IllegalPasswordChars)
                {
                    PasswordHintTextStrengh = Resources.Registration_PasswordValidation_IllegalChars;
                    // None hides the strength indicators, so only the illegal-characters message
                    // is shown.
                    PasswordHintForeground = PasswordBoxStateColors.None;
                }
                return;
            }

            var s = res;
            // True when the validator reported at least one weakness pattern; only the first
            // entry, index 0, drives the hint.
            var trisFeedback = s.Weakness != null && s.Weakness.Count > 0;
            // Stays None without feedback; None later maps to the brute-force text and keeps the
            // hint color from turning orange.
            var wp = PasswordStrength.Types.PasswordPattern.None;
            if (trisFeedback)
            {
                wp = s.Weakness[0];
            }

            // An invalid password marks its box orange; the empty-password check at the end can
            // still reset it to None.
            if (!s.IsValid)
            {
                PasswordStateColor = PasswordBoxStateColors.Orange;
            }

            // Cleared before the branches so text and color from an earlier call do not survive
            // when no branch sets them again.
            PasswordHintTextStrengh = "";
            PasswordHintForeground = PasswordBoxStateColors.None;
            // First branch: invalid passwords, and valid ones the validator rates Weak or Stupid.
            if (!s.IsValid || s.Strength == PasswordStrength.Types.Strength.Weak || s.Strength == PasswordStrength.Types.Strength.Stupid)
            {
                // All criteria start as met and are recomputed below only when MeetsCriteria
                // fails.
                ContainsEightChars = true;
                ContainsLowercase = true;
                ContainsUppercase = true;
                ContainsNumeric = true;
                // Prefix for the hint: the weak label for valid passwords, empty for invalid ones.
                var suffix = !s.IsValid ? "" : Resources.Registration_PasswordValidation_Weak;
                // A valid weak password starts gray (IsGood) and turns orange further down only
                // when a named pattern was found.
                PasswordHintForeground = s.IsValid ? PasswordBoxStateColors.Gray : PasswordBoxStateColors.None;
                // When the minimum rules fail, the hint is cleared and each flag compares a count
                // with its minimum. Example: 6 characters with a minimum of 8 makes
                // ContainsEightChars false.
                if (!App.Current.Global.Validator.MeetsCriteria(s))
                {
                    PasswordHintTextStrengh = "";
                    ContainsEightChars = s.CharacterCount >= s.MinimumCharactersRequired;
                    ContainsLowercase = s.LowercaseCharacterCount >= s.MinimumLowercaseCharactersRequired;
                    ContainsUppercase = s.UppercaseCharacterCount >= s.MinimumUppercaseCharactersRequired;
                    ContainsNumeric =
                        s.DigitCount >= s.MinimumDigitsRequired;
                }
                else if (trisFeedback)
                {
                    ContainsEightChars = true;
                    ContainsLowercase = true;
                    ContainsUppercase = true;
                    ContainsNumeric = true;
                    // Maps the first weakness pattern to its explanation; a pattern with no case
                    // leaves the hint empty, so no prefix is added below.
                    switch (wp)
                    {
                        case PasswordStrength.Types.PasswordPattern.Dictionary:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Dictionary;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Leet:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Leet;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Spatial:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Spatial;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Repeat:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Repeat;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Sequence:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Sequence;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Digits:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Digits;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Year:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Year;
                            break;
                        case PasswordStrength.Types.PasswordPattern.Date:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Date;
                            break;
                        case PasswordStrength.Types.PasswordPattern.None:
                            PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Bruteforce;
                            break;
                    }
                }

                // Example: a valid weak password with a Dictionary weakness shows the weak label,
                // then ": ", then the dictionary text.
                if (!PasswordHintTextStrengh.IsNullOrEmpty())
                {
                    PasswordHintTextStrengh = suffix + ": " + PasswordHintTextStrengh;
                }

                // Orange needs both a valid password and a named pattern; a valid weak password
                // without one stays gray.
                if (wp != PasswordStrength.Types.PasswordPattern.None && s.IsValid)
                {
                    PasswordHintForeground = PasswordBoxStateColors.Orange;
                }
            }
            else if (s.IsValid && s.Strength != PasswordStrength.Types.Strength.Weak)
            {
                ContainsEightChars = true;
                ContainsLowercase = true;
                ContainsUppercase = true;
                ContainsNumeric = true;
                switch (s.Strength)
                {
                    case PasswordStrength.Types.Strength.Stupid:
                    case PasswordStrength.Types.Strength.Weak:
                        PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Weak;
                        PasswordHintForeground = PasswordBoxStateColors.Orange;
                        PasswordStateColor = PasswordBoxStateColors.Orange;
                        break;
                    // Good strength is shown with the weak text and orange, so IsWeak is true for
                    // it; only Great and above count as good or strong.
                    case PasswordStrength.Types.Strength.Good:
                        PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Weak;
                        PasswordHintForeground = PasswordBoxStateColors.Orange;
                        PasswordStateColor = PasswordBoxStateColors.Orange;
                        break;
                    case PasswordStrength.Types.Strength.Great:
                        PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Good;
                        PasswordHintForeground = PasswordBoxStateColors.Gray;
                        PasswordStateColor = PasswordBoxStateColors.Gray;
                        break;
                    // Over9000 is the top level: strong text, with green on both the hint and the
                    // box, which makes IsStrong true.
                    case PasswordStrength.Types.Strength.Over9000:
                        PasswordHintTextStrengh = Resources.Registration_PasswordValidation_Strong;
                        PasswordHintForeground = PasswordBoxStateColors.Green;
                        PasswordStateColor = PasswordBoxStateColors.Green;
                        break;
                }
            }

            // An empty password puts both boxes in the neutral state, whatever colors the branches
            // above set.
            if (Password.Length == 0)
            {
                // We don't want to show empty password fields as "bad" on the UI
                SetPasswordCorrect(isConfirmField: false);
                SetPasswordCorrect(isConfirmField: true);
            }
            else if (!s.IsValid)
            {
                // For an invalid password only the confirm box is reset; the password box keeps
                // the orange set at the start.
                SetPasswordCorrect(isConfirmField: true);
            }
            else if (!ExtensionMethods.SecureStringEquals(PasswordConfirm, Password) || PasswordConfirm.Length == 0)
            {
                // A mismatched or empty confirmation is reset to neutral. Nothing here sets the
                // okay flags to true or false, so when both passwords match the confirm box keeps
                // its previous state.
                SetPasswordCorrect(isConfirmField: true);
            }
        }

        /// <summary>
        /// Puts one box back to the neutral state: no state color and a null okay flag.
        /// isConfirmField selects which box.
        /// </summary>
        private void SetPasswordCorrect(bool isConfirmField)
        {
            if (isConfirmField)
            {
                ConfirmPasswordStateColor = PasswordBoxStateColors.None;
                ConfirmPasswordStateOkay = null;
            }
            else
            {
                PasswordStateColor = PasswordBoxStateColors.None;
                PasswordStateOkay = null;
            }
        }
    }
}
