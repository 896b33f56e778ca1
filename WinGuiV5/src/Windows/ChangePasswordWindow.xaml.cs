/*
 * Code-behind for a password-change form with three password boxes: old, new and confirm. Any
 * change to the new or confirm box starts UpdatePasswordsAsync without awaiting it. That method
 * asks the application validator about the new password and turns the result into hint text,
 * colours and four criteria flags on the view model. Clicking the change button checks that the
 * two new entries match and that the validator accepts them, then runs the view model's change
 * command. The view model must already be the DataContext when Loaded fires, because every handler
 * dereferences VM without a null check.
 */
using System;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
	public partial class ChangePasswordWindow : UserControl
	{
		/// <summary>
		/// Null when DataContext is not a ChangePasswordViewModel; the handlers below would then
		/// throw on first access.
		/// </summary>
		public ChangePasswordViewModel VM => DataContext as ChangePasswordViewModel;

		/// <summary>
		/// Resolved on every access from the application-wide Global object rather than cached in
		/// the control.
		/// </summary>
		private IValidator Validator => App.Current.Global.Validator;

		public ChangePasswordWindow()
		{
			this.InitializeComponent();
			Loaded += this.ChangePasswordWindow_Loaded;
		}

		private void ChangePasswordWindow_Loaded(object sender, RoutedEventArgs e)
		{
            // Both calls are made so the old-password box gets logical focus and keyboard focus,
            // letting the user type at once.
            oldPass.PasswordBox.Focus();
			Keyboard.Focus(this.oldPass.PasswordBox);
			// Gives the view model a way to empty the old-password box, for example after a failed
			// change, without holding a reference to the control.
			this.VM.ClearOldPassword = delegate()
			{
				oldPass.PasswordBox.Password = string.Empty;
			};
			// Runs one validation pass at load, so the hint state matches whatever the
			// new-password box already holds.
			TaskUtilities.FireAndForgetQuietAsync(this.UpdatePasswordsAsync(), null);
		}

		private void changePassword_Click(object sender, RoutedEventArgs e)
		{
			TaskUtilities.FireAndForgetQuietAsync(changePassword_ClickAsync(), null);
		}

		private async Task changePassword_ClickAsync()
		{
			// When the view model is in BullshtMode or FinishedMode, no validation runs; the
			// command gets this control as its parameter instead of the passwords.
			if (!this.VM.BullshtMode && !this.VM.FinishedMode)
			{
				// All three entries are copied into the view model before the match check, so they
				// are stored even when a dialog rejects the input.
				this.VM.OldPassword = oldPass.PasswordBox.SecurePassword;
				this.VM.NewPassword = this.newPass.PasswordBox.SecurePassword;
				this.VM.NewPasswordAgain = this.newPassAgain.PasswordBox.SecurePassword;
				// The two new entries are compared as secure strings; on a mismatch only an error
				// dialog is shown and the command does not run.
				if (!ContextEnvironment.GetPasswordFromPasswordBox(this.newPass).SecureStringEquals(ContextEnvironment.GetPasswordFromPasswordBox(this.newPassAgain)))
				{
					await this.VM.DialogService.ShowMessageAsync(WinGuiV5.Properties.Resources.ChangePassword_NewPasswordsDontMatch, null, WinGuiV5.Properties.Resources.MessageBox_OK, null, default(Error.Types.ErrorCode), false, false, null, null, MessageBoxIconTypes.Error, default(int?), false, default(int?), 550);
				}
				else { 
				
				SecureString newPassword = ContextEnvironment.GetPasswordFromPasswordBox(this.newPass);
				// ConfigureAwait(true) keeps the continuation on the UI thread, which the dialog
				// and the command execution that follow rely on.
				if(!await this.Validator.IsPasswordValidAsync(newPassword).ConfigureAwait(true))
					{
						await this.VM.DialogService.ShowMessageAsync(WinGuiV5.Properties.Resources.ChangePassword_NewPasswordsAreInvalid + WinGuiV5.Properties.Resources.Consts_PaswordHintFull, null, WinGuiV5.Properties.Resources.MessageBox_OK, null, default(Error.Types.ErrorCode), false, false, null, null, MessageBoxIconTypes.Error, default(int?), false, default(int?), 550);
					}
				else
					{
					// The command parameter is a two-element array, old password first and new
					// password second, read again from the boxes.
					this.VM.ChangePasswordCommand.Execute(new SecureString[]
					{
                        ContextEnvironment.GetPasswordFromPasswordBox(this.oldPass),
                        ContextEnvironment.GetPasswordFromPasswordBox(this.newPass)
					});
					}
				}
				
			}
			else
			{
				this.VM.ChangePasswordCommand.Execute(this);
			}
		}

		private async Task UpdatePasswordsAsync()
		{
			// IsLoaded is checked because content-changed events can fire before Loaded; in that
			// case the pass is skipped and nothing on the view model changes.
			if (this.oldPass != null && this.newPass != null && this.newPassAgain != null && this.IsLoaded)
			{
				var validatePasswordResult = await App.Current.Global.Validator.ValidatePasswordAsync(ContextEnvironment.GetPasswordFromPasswordBox(this.newPass));
				// A null response is only logged; the hint and colour state keep their previous
				// values.
				if (validatePasswordResult == null)
				{
					await App.Current.Logger.LogErrorAsync("ValidatePassword returned null");
				}
				else if (validatePasswordResult.Result == null)
				{
					// Only the InvalidCharacter error updates the view; any other error with a
					// null result leaves the view model unchanged.
					if (validatePasswordResult.Error != null && validatePasswordResult.Error.Code == Error.Types.ErrorCode.InvalidCharacter)
					{
						this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_IllegalChars;
						this.VM.PasswordHintForeground = PasswordBoxStateColors.None;
					}
				}
				else
				{
					bool hasWeakness = validatePasswordResult.Result.Weakness != null && validatePasswordResult.Result.Weakness.Count > 0;
					// Bruteforce is the default when no weakness is reported, and the later
					// Bruteforce check treats that default as "no specific pattern".
					PasswordStrength.Types.PasswordPattern pattern = PasswordStrength.Types.PasswordPattern.Bruteforce;
					if (hasWeakness)
					{
						pattern = validatePasswordResult.Result.Weakness[0];
					}
					// An invalid password turns the new-password state orange here; further down
					// only the confirm-field state is erased, so this colour remains.
					if (!validatePasswordResult.Result.IsValid)
					{
						this.VM.PasswordStateColor = PasswordBoxStateColors.Orange;
					}
					this.VM.PasswordHintTextStrengh = "";
					this.VM.PasswordHintForeground = PasswordBoxStateColors.None;
					PasswordStrength.Types.Strength strength = validatePasswordResult.Result.Strength;
					// This branch covers invalid passwords and valid ones rated Weak or VeryWeak;
					// all four criteria flags start as true and are lowered below only when a
					// minimum is missed.
					if (!validatePasswordResult.Result.IsValid || validatePasswordResult.Result.Strength == PasswordStrength.Types.Strength.Weak || validatePasswordResult.Result.Strength == PasswordStrength.Types.Strength.VeryWeak)
					{
						this.VM.ContainsEightChars = true;
						this.VM.ContainsLowercase = true;
						this.VM.ContainsUppercase = true;
						this.VM.ContainsNumeric = true;
						// Only valid passwords get the Weak label as a prefix; for an invalid one
						// the prefix is empty, so a pattern hint comes out as ": " followed by the
						// text.
						string prefix = validatePasswordResult.Result.IsValid ? WinGuiV5.Properties.Resources.Registration_PasswordValidation_Weak : "";
						this.VM.PasswordHintForeground = (validatePasswordResult.Result.IsValid ? PasswordBoxStateColors.Gray : PasswordBoxStateColors.None);
						// When the criteria are not met, the flags are set from counts: with
						// CharacterCount 6 and MinimumCharactersRequired 8, ContainsEightChars
						// becomes false and the hint text stays empty.
						if (!App.Current.Global.Validator.MeetsCriteria(validatePasswordResult))
						{
							this.VM.PasswordHintTextStrengh = "";
							if (validatePasswordResult.Result.CharacterCount < validatePasswordResult.Result.MinimumCharactersRequired)
							{
								this.VM.ContainsEightChars = false;
							}
							else
							{
								this.VM.ContainsEightChars = true;
							}
							if (validatePasswordResult.Result.LowercaseCharacterCount < validatePasswordResult.Result.MinimumLowercaseCharactersRequired)
							{
								this.VM.ContainsLowercase = false;
							}
							else
							{
								this.VM.ContainsLowercase = true;
							}
							if (validatePasswordResult.Result.UppercaseCharacterCount < validatePasswordResult.Result.MinimumUppercaseCharactersRequired)
							{
								this.VM.ContainsUppercase = false;
							}
							else
							{
								this.VM.ContainsUppercase = true;
							}
							if (validatePasswordResult.Result.DigitCount < validatePasswordResult.Result.MinimumDigitsRequired)
							{
								this.VM.ContainsNumeric = false;
							}
							else
							{
								this.VM.ContainsNumeric = true;
							}
						}
						else if (hasWeakness)
						{
							this.VM.ContainsEightChars = true;
							this.VM.ContainsLowercase = true;
							this.VM.ContainsUppercase = true;
							this.VM.ContainsNumeric = true;
							switch (pattern)
							{
							case PasswordStrength.Types.PasswordPattern.Dictionary:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Dictionary;
								break;
							case PasswordStrength.Types.PasswordPattern.Leet:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Leet;
								break;
							case PasswordStrength.Types.PasswordPattern.Spatial:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Spatial;
								break;
							case PasswordStrength.Types.PasswordPattern.Repeat:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Repeat;
								break;
							case PasswordStrength.Types.PasswordPattern.Sequence:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Sequence;
								break;
							case PasswordStrength.Types.PasswordPattern.Digits:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Digits;
								break;
							case PasswordStrength.Types.PasswordPattern.Year:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Year;
								break;
							case PasswordStrength.Types.PasswordPattern.Date:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Date;
								break;
							case PasswordStrength.Types.PasswordPattern.Bruteforce:
								this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Bruteforce;
								break;
							}
						}
						// Example: a valid Weak password whose first weakness is Dictionary gets
						// the Weak label, ": ", then the dictionary message.
						if (!string.IsNullOrEmpty(this.VM.PasswordHintTextStrengh))
						{
							this.VM.PasswordHintTextStrengh = prefix + ": " + this.VM.PasswordHintTextStrengh;
						}
						// In that example the foreground changes from gray to orange, because a
						// specific pattern was found and the password is valid.
						if (pattern != PasswordStrength.Types.PasswordPattern.Bruteforce && validatePasswordResult.Result.IsValid)
						{
							this.VM.PasswordHintForeground = PasswordBoxStateColors.Orange;
						}
					}
					else if (validatePasswordResult.Result.IsValid && validatePasswordResult.Result.Strength != PasswordStrength.Types.Strength.Weak)
					{
						this.VM.ContainsEightChars = true;
						this.VM.ContainsLowercase = true;
						this.VM.ContainsUppercase = true;
						this.VM.ContainsNumeric = true;
						switch (strength)
						{
						case PasswordStrength.Types.Strength.VeryWeak:
						case PasswordStrength.Types.Strength.Weak:
							this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Weak;
							this.VM.PasswordHintForeground = PasswordBoxStateColors.Orange;
							this.VM.PasswordStateColor = PasswordBoxStateColors.Orange;
							break;
						case PasswordStrength.Types.Strength.Medium:
							this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Weak;
							this.VM.PasswordHintForeground = PasswordBoxStateColors.Orange;
							this.VM.PasswordStateColor = PasswordBoxStateColors.Orange;
							break;
						case PasswordStrength.Types.Strength.Good:
							this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Good;
							this.VM.PasswordHintForeground = PasswordBoxStateColors.Gray;
							this.VM.PasswordStateColor = PasswordBoxStateColors.Gray;
							break;
						case PasswordStrength.Types.Strength.Strong:
							this.VM.PasswordHintTextStrengh = WinGuiV5.Properties.Resources.Registration_PasswordValidation_Strong;
							this.VM.PasswordHintForeground = PasswordBoxStateColors.Green;
							this.VM.PasswordStateColor = PasswordBoxStateColors.Green;
							break;
						}
					}
					// An empty new password resets the state of both the new and the confirm
					// field, whatever the validator returned.
					if (this.newPass.PasswordBox.SecurePassword.Length == 0)
					{
						this.EraseFields(false);
						this.EraseFields(true);
					}
					else if (!validatePasswordResult.Result.IsValid)
					{
						this.EraseFields(true);
					}
					else
					{
						// Only a valid new password reaches the confirm-field check.
						this.CheckConfirmPassword();
					}
				}
			}
		}

		private void CheckConfirmPassword()
		{
			// Taken together, the conditions hold only when the confirm box is empty and differs
			// from the new password; a non-empty confirm entry keeps its current state.
			if (!this.newPassAgain.PasswordBox.SecurePassword.SecureStringEquals(this.newPass.PasswordBox.SecurePassword) && !(this.newPassAgain.PasswordBox.Password != "") && this.newPassAgain.PasswordBox.Password == "")
			{
				this.EraseFields(true);
			}
		}	

		/// <summary>
		/// Resets one field's colour to None and its okay state to null; the flag picks the confirm
		/// field or the new-password field.
		/// </summary>
		private void EraseFields(bool isConfirmField)
		{
			if (isConfirmField)
			{
				this.VM.ConfirmPasswordStateColor = PasswordBoxStateColors.None;
				this.VM.ConfirmPasswordStateOkay = null;
				return;
			}
			this.VM.PasswordStateColor = PasswordBoxStateColors.None;
			this.VM.PasswordStateOkay = null;
		}

		private void password_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// The strength popup is shown while a password box has keyboard focus and hidden when
			// focus leaves.
			this.passwordStrenghPopup.IsOpen = true;
		}

		private void password_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			this.passwordStrenghPopup.IsOpen = false;
		}

		private void newPass_PasswordContentChanged(object sender, RoutedEventArgs e)
		{
			// The popup is reopened on every edit, then the new content is validated again without
			// awaiting the result.
			this.passwordStrenghPopup.IsOpen = true;
			TaskUtilities.FireAndForgetQuietAsync(this.UpdatePasswordsAsync(), null);
		}

		private void newPassAgain_PasswordContentChanged(object sender, RoutedEventArgs e)
		{
			// Editing the confirm box runs the full validation again, which ends in the
			// confirm-field check when the new password is valid.
			TaskUtilities.FireAndForgetQuietAsync(this.UpdatePasswordsAsync(), null);
		}
	}
}
