/*
 * Code-behind for a modal change-password control: it reads three password boxes, shows live
 * strength and match hints, and passes the old and new passwords to ChangePasswordViewModel's
 * command. On load it focuses the old-password box and gives the view model callbacks to close the
 * dialog, rerun pre-validation and clear the old password. It then starts pre-validation on a
 * worker task whose continuation runs updatePasswords on the dispatcher. Every content change in
 * either new-password box also reruns updatePasswords, which maps the global validator's result to
 * hint texts, brushes and view-model state colours. The change button checks that the two new
 * passwords match, validates the new one off the UI thread, and executes the command.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.ViewModel;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using System.Security;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Garrimex.Asyncapi.Messages;
using System.Windows.Media.Animation;


using Newtonsoft.Json;

namespace WinGuiV5.Windows.SettingsWindow
{
    public partial class ChangePasswordWindow : UserControl, IQuestionDialogUserControl
    {
        public int Id { get; } = DialogHelpers.GetId();

        /// <summary>
        /// Used without a null check by CloseTheDialog and by Close, so it must be set before
        /// either runs.
        /// </summary>
        public IModalDialogHandler HostWindow { get; set; }

        public ChangePasswordWindow()
        {
            InitializeComponent();

            // Focus and view-model wiring wait until the control has loaded.
            Loaded += ChangePasswordWindow_Loaded;
        }

        IValidator validator => App.Current.Global.Validator;

        public event Action<bool> Closed;

        public void Close(ModalDialogResult result)
        {
            CloseTheDialog(result);
        }

        void ChangePasswordWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus sets logical focus and Keyboard.Focus gives the box keyboard input; both are
            // called.
            oldPass.ContentPasswordBox.Focus();
            Keyboard.Focus(oldPass.ContentPasswordBox);

            if (DataContext is ChangePasswordViewModel)
            {
                (DataContext as ChangePasswordViewModel).CloseDialog = val =>
                {
                    // True closes with Ok; false or null closes with Exit.
                    CloseTheDialog(val == true ? ModalDialogResult.Ok : ModalDialogResult.Exit);
                };

                (DataContext as ChangePasswordViewModel).PreValidateAsync = preValidateAsync;
                (DataContext as ChangePasswordViewModel).ClearOldPassword = () => oldPass.ContentPasswordBox.Password = string.Empty; 
            }
            // Runs even when DataContext isn't the view model, in which case updatePasswords
            // returns early.
            preValidateAsync();
        }

        void preValidateAsync()
        {
            // PreValidatePassword runs on a pool thread. The continuation runs whether that
            // succeeded or faulted, and posts updatePasswords back to the dispatcher because it
            // touches controls; with no Dispatcher nothing is posted.
            var validateTask = new Task(App.Current.Global.Validator.PreValidatePassword);
            validateTask.ContinueWith(oldTsk =>
            {
                Dispatcher?.BeginInvoke(new Action(async () =>
                {
                    await updatePasswords();
                }));
            });
            validateTask.Start();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes with Exit and is marked handled so it goes no further.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                CloseTheDialog(ModalDialogResult.Exit);
            }
        }

        private void changePassword_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is ChangePasswordViewModel)) return;
            var dc = DataContext as ChangePasswordViewModel;
            // In either of these modes the command runs with the control itself as parameter, and
            // the password checks below are skipped.
            if (dc.BullshtMode || dc.FinishedMode)
            {
                dc.ChangePasswordCommand.Execute(this);
                return;
            }

            // Copied to the view model before the match check, so they are set even when the check
            // fails.
            dc.OldPassword = oldPass.ContentPasswordBox.SecurePassword;
            dc.NewPassword = newPass.ContentPasswordBox.SecurePassword;
            dc.NewPasswordAgain = newPassAgain.ContentPasswordBox.SecurePassword;

            // A mismatch shows an error and stops before validation or the command.
            if (!ExtensionMethods.SecureStringEquals(newPass.GetPasswordFromPasswordBox(), newPassAgain.GetPasswordFromPasswordBox()))
            {
                MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.ChangePassword_NewPasswordsDontMatch,
                                                       Properties.Resources.MessageBox_OK,
                                                       MessageBoxIconTypes.Error);
                return;
            }

            var newPassword = newPass.GetPasswordFromPasswordBox();
            var oldPassword = oldPass.GetPasswordFromPasswordBox();
            // Validation and the command run off the UI thread. The error dialog is marshalled
            // back through App.Current.Dispatcher, and any exception is logged, not rethrown.
            var passValForChangeTask = new Task(async () =>
            {
              try
              {
                // An invalid new password shows the rules hint and returns without executing the
                // command.
                if (!await validator.IsPasswordValid(newPassword))
                {
                    App.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.ChangePassword_NewPasswordsAreInvalid + Consts.PasswordHintDefaultText,
                                                               Properties.Resources.MessageBox_OK,
                                                               MessageBoxIconTypes.Error);
                    }));
                    return;
                }

                // Parameter order: old password first, then new.
                dc.ChangePasswordCommand.Execute(new SecureString[]
                {
                    oldPassword,
                    newPassword
                });
              }
              catch (Exception ex)
              {
                  await App.Current.Logger.LogError(ex.ToString());
              }
            });

            passValForChangeTask.Start();
        }

        /// <summary>
        /// Recomputes every hint and state colour from the current box contents. Both the
        /// pre-validation continuation and each change in either new-password box call it.
        /// </summary>
        async Task updatePasswords()
        {
            ChangePasswordViewModel settVm = DataContext as ChangePasswordViewModel;
            if (settVm == null) return;

            if (newPass == null || newPassAgain == null || oldPass == null)
                return;

            // Only the first new-password box is validated; the confirmation box is just compared
            // with it further down.
            var res = await App.Current.Global.Validator.ValidatePassword(newPass.GetPasswordFromPasswordBox());

            if (res == null)
            {
                await App.Current.Logger.LogError("ValidatePassword returned null");
                return;
            }

            // Without a result, only an InvalidPassword error marks the password not okay and
            // shows the illegal-characters hint. Any other error leaves the display as it was.
            if (res.Result == null)
            {
                if (res.Error != null && res.Error.Code == Error.Types.ErrorCode.InvalidPassword)
                {
                    settVm.PasswordStateOkay = false;
                    newPass.HintText = Properties.Resources.Registration_PasswordValidation_IllegalChars;
                    newPass.HintTextSecondary = string.Empty;
                    newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoRed"];
                }
                return;
            }

            var weaknessExists = res.Result.Weakness != null && res.Result.Weakness.Count > 0;

            var passwordPattern = PasswordStrength.Types.PasswordPattern.Bruteforce;

            // Only the first reported pattern drives the hint.
            if (weaknessExists)
                passwordPattern = res.Result.Weakness[0];

            // An invalid password is marked red and not okay here; the hint text is set below.
            if (!res.Result.IsValid)
            {
                settVm.PasswordStateColor = PasswordBoxStateColors.Red;
                settVm.PasswordStateOkay = false;
            }

            // Neutral defaults, which the branches below override.
            newPass.HintText = Consts.PasswordHintDefaultText;
            newPass.HintTextSecondary = string.Empty;
            newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoDarkGray_opacity"];

            var strength = res.Result.Strength;

            // Weak
            if (!res.Result.IsValid || strength == PasswordStrength.Types.Strength.Weak)
            {
                // Invalid takes precedence over Weak for the main text; both use the red brush.
                newPass.HintText = !res.Result.IsValid ? Properties.Resources.Registration_PasswordValidation_Invalid : Properties.Resources.Registration_PasswordValidation_Weak;
                newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoRed"];

                // missing x characters
                if (!validator.MeetsCriteria(res))
                {
                    // Builds a list of unmet minimums, and first decides whether a separator is
                    // needed. Example: too short and no digits gives the min-chars text, then " "
                    // plus the short numbers text.
                    bool first = true;
                    newPass.HintTextSecondary = string.Empty;

                    // The colon introduces the secondary text.
                    newPass.HintText += ":";

                    // minimum characters
                    if (res.Result.CharacterCount < res.Result.MinimumCharactersRequired)
                    {
                        newPass.HintTextSecondary += Properties.Resources.Registration_PasswordValidation_MinChars;
                        first = false;
                    }

                    if (res.Result.LowercaseCharacterCount < res.Result.MinimumLowercaseCharactersRequired)
                    {
                        // When listed first, the lowercase text has its first letter capitalised;
                        // otherwise it follows ", ".
                        newPass.HintTextSecondary += first
                                           ? Properties.Resources.Registration_PasswordValidation_LowercaseChars.CapitalizeFirstCharacter()
                                           : ", " + Properties.Resources.Registration_PasswordValidation_LowercaseChars;

                        first = false;
                    }

                    if (res.Result.UppercaseCharacterCount < res.Result.MinimumUppercaseCharactersRequired)
                    {
                        // Uppercase uses its full text when first, and the short form after ", ".
                        newPass.HintTextSecondary += first
                                           ? Properties.Resources.Registration_PasswordValidation_UppercaseChars
                                           : ", " + Properties.Resources.Registration_PasswordValidation_UppercaseChars_Short;
                        first = false;
                    }

                    if (res.Result.DigitCount < res.Result.MinimumDigitsRequired)
                    {
                        // Digits are joined with a plain space, not a comma.
                        newPass.HintTextSecondary += first
                                           ? Properties.Resources.Registration_PasswordValidation_Numbers
                                           : " " + Properties.Resources.Registration_PasswordValidation_Numbers_Short;
                        first = false;
                    }
                }
                // well missing pattern
                else if (weaknessExists)
                {
                    // Reached only when the criteria are met but a pattern was reported. Each
                    // listed pattern sets its own secondary text and appends a colon; any other
                    // value keeps the texts set above.
                    switch (passwordPattern)
                    {
                        case PasswordStrength.Types.PasswordPattern.Dictionary:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Dictionary;
                            newPass.HintText += ":";
                            break;

                        case PasswordStrength.Types.PasswordPattern.Leet:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Leet;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Spatial:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Spatial;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Repeat:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Repeat;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Sequence:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Sequence;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Digits:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Digits;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Year:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Year;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Date:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Date;
                            newPass.HintText += ":";
                            break;
                        case PasswordStrength.Types.PasswordPattern.Bruteforce:
                            newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_Bruteforce;
                            newPass.HintText += ":";
                            break;
                    }
                }
            }
            else
            {
                if (!res.Result.IsValid)
                {
                    newPass.HintText = Properties.Resources.Registration_PasswordValidation_Invalid;
                    newPass.HintTextSecondary = Properties.Resources.Registration_PasswordValidation_IllegalChars;
                    newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoRed"];
                }
                else if (res.Result.IsValid && res.Result.Strength != PasswordStrength.Types.Strength.Weak)
                {
                    // Only valid, non-weak results get here. Fair shows orange, Good and Great
                    // show green, and the matching state colour is pushed to the view model.
                    switch (strength)
                    {
                        case PasswordStrength.Types.Strength.Fair:
                            newPass.HintText = Properties.Resources.Registration_PasswordValidation_Fair;
                            newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoOrange"];
                            settVm.PasswordStateColor = PasswordBoxStateColors.Orange;
                            break;

                        case PasswordStrength.Types.Strength.Good:
                            newPass.HintText = Properties.Resources.Registration_PasswordValidation_Good;
                            newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoGreen"];
                            settVm.PasswordStateColor = PasswordBoxStateColors.Green;
                            break;

                        case PasswordStrength.Types.Strength.Great:
                            newPass.HintText = Properties.Resources.Registration_PasswordValidation_Great;
                            newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoGreen"];
                            settVm.PasswordStateColor = PasswordBoxStateColors.Green;
                            break;
                    }

                    newPass.HintTextSecondary = string.Empty;
                }
            }

            // An empty new password resets both fields to neutral and skips the match check.
            if (newPass.GetPasswordFromPasswordBox() == null || newPass.GetPasswordFromPasswordBox().Length == 0)
            {
                EraseFields(settVm, false);
                EraseFields(settVm, true);

                return;
            }

            // Match state is shown only for a valid new password; otherwise the confirmation state
            // is cleared.
            if (res.Result.IsValid)
            {
                // Equal passwords mark the confirmation green and okay, a non-empty different one
                // marks it red, and an empty one resets it.
                if (ExtensionMethods.SecureStringEquals(newPass.GetPasswordFromPasswordBox(), newPassAgain.GetPasswordFromPasswordBox()))
                {
                    settVm.ConfirmPasswordStateColor = PasswordBoxStateColors.Green;
                    settVm.ConfirmPasswordStateOkay = true;
                    newPassAgain.HintText = Properties.Resources.Registration_PasswordValidation_Match;
                    newPassAgain.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoGreen"];
                }
                else if (newPassAgain.GetPasswordFromPasswordBox() != null && newPassAgain.GetPasswordFromPasswordBox().Length > 0)
                {
                    settVm.ConfirmPasswordStateColor = PasswordBoxStateColors.Red;
                    settVm.ConfirmPasswordStateOkay = false;
                    newPassAgain.HintText = Properties.Resources.Registration_PasswordValidation_DoesNotMatch;
                    newPassAgain.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoRed"];
                }
                else if (newPassAgain.GetPasswordFromPasswordBox() == null || newPassAgain.GetPasswordFromPasswordBox().Length == 0)
                {
                    EraseFields(settVm, true);
                }
            }
            else
            {
                EraseFields(settVm, true);
            }
        }

        /// <summary>
        /// With false, resets the new-password state to None/null and restores the default hint
        /// only while that box is empty. With true, resets the confirmation state and clears its
        /// hint.
        /// </summary>
        void EraseFields(ChangePasswordViewModel settVm, bool isConfirmField)
        {
            if (!isConfirmField)
            {
                settVm.PasswordStateColor = PasswordBoxStateColors.None;
                settVm.PasswordStateOkay = null;
                if (newPass.ContentPasswordBox.SecurePassword.Length == 0)
                {
                    newPass.HintText = Consts.PasswordHintDefaultText;
                    newPass.HintTextSecondary = string.Empty;
                    newPass.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoDarkGray_opacity"];
                }
            }
            else
            {
                settVm.ConfirmPasswordStateColor = PasswordBoxStateColors.None;
                settVm.ConfirmPasswordStateOkay = null;
                newPassAgain.HintText = string.Empty;
                newPassAgain.HintForeground = (SolidColorBrush)App.Current.Resources["ZenlavoGreen"];
            }
        }

        void CloseTheDialog(ModalDialogResult res)
        {
            // Reports the result to the host, which closes the dialog.
            HostWindow.ReportBlockingDialogResultAndClose(res, this);
        }

        async void newPass_PasswordContentChanged(object sender, RoutedEventArgs e)
        {
            // Both boxes trigger the full recompute, since a change in either can flip the match
            // state.
            await updatePasswords();
        }

        async void newPassAgain_PasswordContentChanged(object sender, RoutedEventArgs e)
        {
            await updatePasswords();
        }

        public void Close(bool blockingClose)
        {
            // Closes without reporting a result, then raises Closed with true.
            HostWindow.CloseWithoutReportingNonblockingDialogResult(this);
            Closed?.Invoke(true);
        }

        public void ForceClose(bool blockingClose)
        {
            Close(blockingClose);
        }

        public bool CanClose()
        {
            return false;
        }

        public int IsTopAligned()
        {
            return -1;
        }

        private void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close(true);
        }

        private void CanceWinButton_Click(object sender, RoutedEventArgs e)
        {
            Close(true);
        }

    }
}
