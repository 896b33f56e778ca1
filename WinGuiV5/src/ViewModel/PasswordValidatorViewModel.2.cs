/*
 * Holds the state of a password entry form: the password and its confirmation as SecureString
 * values, four criteria flags, a strength hint with its color, and a color and okay flag for each
 * field. Derived classes set Password and PasswordConfirm and then call ValidatePasswordsAsync.
 * That method asks the global validator for a strength result and maps it onto the flags, the hint
 * and the colors. IsWeak, IsGood, IsStrong and IsStrengthAvailable are computed from
 * PasswordHintForeground, whose setter raises their notifications. ResetFields returns the
 * criteria, the hint and both passwords to their empty state.
 */
using System.Security;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel
{
	public abstract class PasswordValidatorViewModel : ViewModelBase
	{
		private bool _containsLowercase;
		private bool _containsUppercase;
		private bool _containsNumeric;
		private bool _containsEightChars;

		private string _passwordHintTextStrengh = "";
		private PasswordBoxStateColors _passwordHintForeground;

		/// <summary>
		/// Both passwords start as empty SecureStrings rather than null, so the Length checks in
		/// validation work before any input.
		/// </summary>
		private SecureString _password = "".ToSecureString();
		private SecureString _passwordConfirm = "".ToSecureString();
		private PasswordBoxStateColors _passwordStateColor;
		private PasswordBoxStateColors _confirmPasswordStateColor;
		/// <summary>
		/// Null means the field shows neither an okay nor an error state, and RemoveErrorIndicators
		/// puts it back to null.
		/// </summary>
		private bool? _confirmPasswordStateOkay;
		private bool? _passwordStateOkay;

		public virtual bool ContainsLowercase
		{
			get => _containsLowercase;
			set
			{
				if (_containsLowercase == value)
					return;

				_containsLowercase = value;
				NotifyPropertyChanged(nameof(ContainsLowercase));
			}
		}

		public virtual bool ContainsUppercase
		{
			get => _containsUppercase;
			set
			{
				if (_containsUppercase == value)
					return;

				_containsUppercase = value;
				NotifyPropertyChanged(nameof(ContainsUppercase));
			}
		}

		public virtual bool ContainsNumeric
		{
			get => _containsNumeric;
			set
			{
				if (_containsNumeric == value)
					return;

				_containsNumeric = value;
				NotifyPropertyChanged(nameof(ContainsNumeric));
			}
		}

		public virtual bool ContainsEightChars
		{
			get => _containsEightChars;
			set
			{
				if (_containsEightChars == value)
					return;

				_containsEightChars = value;
				NotifyPropertyChanged(nameof(ContainsEightChars));
			}
		}

		public virtual string PasswordHintTextStrengh
		{
			get => _passwordHintTextStrengh;
			set
			{
				if (string.Equals(_passwordHintTextStrengh, value, System.StringComparison.Ordinal))
					return;

				_passwordHintTextStrengh = value;
				NotifyPropertyChanged(nameof(PasswordHintTextStrengh));
			}
		}

		public virtual PasswordBoxStateColors PasswordHintForeground
		{
			get => _passwordHintForeground;
			set
			{
				if (_passwordHintForeground == value)
					return;

				_passwordHintForeground = value;
				// The four strength properties are derived from this value, so they are notified
				// together with it.
				NotifyPropertyChanged(nameof(IsWeak));
				NotifyPropertyChanged(nameof(IsGood));
				NotifyPropertyChanged(nameof(IsStrong));
				NotifyPropertyChanged(nameof(IsStrengthAvailable));
				NotifyPropertyChanged(nameof(PasswordHintForeground));
			}
		}

		/// <summary>
		/// Orange means weak, Gray means good and Green means strong, while None means no strength
		/// is shown.
		/// </summary>
		public virtual bool IsWeak => PasswordHintForeground == PasswordBoxStateColors.Orange;

		public virtual bool IsGood => PasswordHintForeground == PasswordBoxStateColors.Gray;

		public virtual bool IsStrong => PasswordHintForeground == PasswordBoxStateColors.Green;

		public virtual bool IsStrengthAvailable => PasswordHintForeground != PasswordBoxStateColors.None;

		public SecureString Password
		{
			get => _password;
			protected set
			{
				if (Equals(_password, value))
					return;

				_password = value;
				NotifyPropertyChanged(nameof(Password));
			}
		}

		public SecureString PasswordConfirm
		{
			get => _passwordConfirm;
			protected set
			{
				if (Equals(_passwordConfirm, value))
					return;

				_passwordConfirm = value;
				NotifyPropertyChanged(nameof(PasswordConfirm));
			}
		}

		public PasswordBoxStateColors PasswordStateColor
		{
			get => _passwordStateColor;
			set
			{
				if (_passwordStateColor == value)
					return;

				_passwordStateColor = value;
				NotifyPropertyChanged(nameof(PasswordStateColor));
			}
		}

		public PasswordBoxStateColors ConfirmPasswordStateColor
		{
			get => _confirmPasswordStateColor;
			set
			{
				if (_confirmPasswordStateColor == value)
					return;

				_confirmPasswordStateColor = value;
				NotifyPropertyChanged(nameof(ConfirmPasswordStateColor));
			}
		}

		public bool? ConfirmPasswordStateOkay
		{
			get => _confirmPasswordStateOkay;
			set
			{
				if (_confirmPasswordStateOkay == value)
					return;

				_confirmPasswordStateOkay = value;
				NotifyPropertyChanged(nameof(ConfirmPasswordStateOkay));
			}
		}

		public bool? PasswordStateOkay
		{
			get => _passwordStateOkay;
			set
			{
				if (_passwordStateOkay == value)
					return;

				_passwordStateOkay = value;
				NotifyPropertyChanged(nameof(PasswordStateOkay));
			}
		}

		/// <summary>
		/// PasswordStateColor, ConfirmPasswordStateColor and both okay flags are not touched here.
		/// </summary>
		protected void ResetFields()
		{
			ContainsLowercase = false;
			ContainsUppercase = false;
			ContainsNumeric = false;
			ContainsEightChars = false;
			PasswordHintTextStrengh = "";
			PasswordHintForeground = PasswordBoxStateColors.None;

			Password = "".ToSecureString();
			PasswordConfirm = "".ToSecureString();
		}

		protected async Task ValidatePasswordsAsync()
		{
			// The call yields a tuple of the strength result and an error, and either can be null.
			var (passwordStrength, error) = await App.Current.Global.Validator.ValidatePasswordAsync(Password).CallAsync<ValidatePasswordResult, PasswordStrength>();
			switch (passwordStrength)
			{
				// The password could not be evaluated (e.g. when it only consists of unsupported characters).
				case null:
				{
					// Only InvalidCharacter sets a hint; other errors leave the hint and flags as
					// they were. The early return also skips the indicator cleanup at the end.
					if (error?.Code == Error.Types.ErrorCode.InvalidCharacter)
					{
						PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_IllegalChars;
						PasswordHintForeground = PasswordBoxStateColors.None;
					}

					return;
				}

				default:
				{
					// Only the first stored weakness pattern is used. When none is stored,
					// Bruteforce is the fallback, and that fallback later keeps the hint color
					// from being forced to orange.
					var isWeaknessStored = passwordStrength.Weakness != null && passwordStrength.Weakness.Count > 0;
					var weakness = PasswordStrength.Types.PasswordPattern.Bruteforce;
					if (isWeaknessStored)
						weakness = passwordStrength.Weakness[0];

					// Only invalid passwords change the field color at this point; for valid ones
					// the field color is left as it was.
					if (!passwordStrength.IsValid)
						PasswordStateColor = PasswordBoxStateColors.Orange;

					// Clearing the hint first keeps text from an earlier run from lingering when
					// no branch below sets new text.
					PasswordHintTextStrengh = "";
					PasswordHintForeground = PasswordBoxStateColors.None;

					// This branch takes invalid, very weak and unknown results. All four flags
					// start true and are lowered only when the criteria are not met.
					if (!passwordStrength.IsValid || passwordStrength.Strength == PasswordStrength.Types.Strength.VeryWeak || passwordStrength.Strength == PasswordStrength.Types.Strength.Unknown)
					{
						ContainsEightChars = true;
						ContainsLowercase = true;
						ContainsUppercase = true;
						ContainsNumeric = true;
						// For an invalid password the prefix is empty, so a pattern hint comes out
						// as ": " followed by the pattern text.
						var strengthText = !passwordStrength.IsValid ? "" : Properties.Resources.Registration_PasswordValidation_Weak;
						// A valid but very weak or unknown result gets orange, and an invalid one
						// gets None.
						PasswordHintForeground = passwordStrength.IsValid ? PasswordBoxStateColors.Orange : PasswordBoxStateColors.None;

						// When the criteria fail, each flag is recomputed from counts against
						// minimums, so 6 characters against a minimum of 8 clears
						// ContainsEightChars. The hint stays empty in that case.
						if (!App.Current.Global.Validator.MeetsCriteria(passwordStrength))
						{
							PasswordHintTextStrengh = "";
							ContainsEightChars = passwordStrength.CharacterCount >= passwordStrength.MinimumCharactersRequired;
							ContainsLowercase = passwordStrength.LowercaseCharacterCount >= passwordStrength.MinimumLowercaseCharactersRequired;
							ContainsUppercase = passwordStrength.UppercaseCharacterCount >= passwordStrength.MinimumUppercaseCharactersRequired;
							ContainsNumeric = passwordStrength.DigitCount >= passwordStrength.MinimumDigitsRequired;
						}
						else if (isWeaknessStored)
						{
							// The criteria are met and a weakness was stored, so the hint names
							// that pattern.
							ContainsEightChars = true;
							ContainsLowercase = true;
							ContainsUppercase = true;
							ContainsNumeric = true;
							switch (weakness)
							{
								case PasswordStrength.Types.PasswordPattern.Dictionary:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Dictionary;
									break;
								case PasswordStrength.Types.PasswordPattern.Leet:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Leet;
									break;
								case PasswordStrength.Types.PasswordPattern.Spatial:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Spatial;
									break;
								case PasswordStrength.Types.PasswordPattern.Repeat:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Repeat;
									break;
								case PasswordStrength.Types.PasswordPattern.Sequence:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Sequence;
									break;
								case PasswordStrength.Types.PasswordPattern.Digits:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Digits;
									break;
								case PasswordStrength.Types.PasswordPattern.Year:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Year;
									break;
								case PasswordStrength.Types.PasswordPattern.Date:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Date;
									break;
								case PasswordStrength.Types.PasswordPattern.Bruteforce:
									PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Bruteforce;
									break;
							}
						}

						// The prefix is added only when a pattern hint was set, which gives, for
						// example, the weak text, then ": ", then the dictionary text.
						if (!PasswordHintTextStrengh.IsNullOrEmpty())
							PasswordHintTextStrengh = strengthText + ": " + PasswordHintTextStrengh;

						// A concrete pattern on a valid password forces orange; the Bruteforce
						// fallback keeps the color chosen above.
						if (weakness != PasswordStrength.Types.PasswordPattern.Bruteforce && passwordStrength.IsValid)
							PasswordHintForeground = PasswordBoxStateColors.Orange;
					}
					else if (passwordStrength.IsValid && passwordStrength.Strength != PasswordStrength.Types.Strength.VeryWeak)
					{
						// This branch covers valid results that the first branch did not take,
						// which marks all criteria as met.
						ContainsEightChars = true;
						ContainsLowercase = true;
						ContainsUppercase = true;
						ContainsNumeric = true;
						// Weak maps to orange, OK to gray and Strong to green, and each case sets
						// the hint text, the hint color and the field color together.
						switch (passwordStrength.Strength)
						{
							case PasswordStrength.Types.Strength.Unknown:
							case PasswordStrength.Types.Strength.VeryWeak:
								PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Weak;
								PasswordHintForeground = PasswordBoxStateColors.Orange;
								PasswordStateColor = PasswordBoxStateColors.Orange;
								break;
							case PasswordStrength.Types.Strength.Weak:
								PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Weak;
								PasswordHintForeground = PasswordBoxStateColors.Orange;
								PasswordStateColor = PasswordBoxStateColors.Orange;
								break;
							case PasswordStrength.Types.Strength.OK:
								PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Good;
								PasswordHintForeground = PasswordBoxStateColors.Gray;
								PasswordStateColor = PasswordBoxStateColors.Gray;
								break;
							case PasswordStrength.Types.Strength.Strong:
								PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Strong;
								PasswordHintForeground = PasswordBoxStateColors.Green;
								PasswordStateColor = PasswordBoxStateColors.Green;
								break;
							default:
								break;
						}
					}

					break;
				}
			}

			// An empty password clears both fields. A valid password clears the confirm field only
			// when the confirmation differs or is empty. An invalid password always clears the
			// confirm field.
			if (Password.Length == 0)
			{
				RemoveErrorIndicators(false);
				RemoveErrorIndicators(true);
			}
			else if (passwordStrength.IsValid)
			{
				if (!PasswordConfirm.SecureStringEquals(Password) || PasswordConfirm.Length == 0)
					RemoveErrorIndicators(true);
			}
			else RemoveErrorIndicators(true);
		}

		/// <summary>
		/// Resets the chosen field's color to None and its okay flag to null.
		/// </summary>
		private void RemoveErrorIndicators(bool isConfirmField)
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
