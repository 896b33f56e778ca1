/*
 * Code-behind for a registration view that connects the email, name, password and confirmation
 * controls to a RegisterViewModel. The constructor creates the model, gives the view model
 * delegates for moving focus and clearing passwords, and closes the strength popup when the main
 * window moves or loses focus. Focus requests that arrive before the view is loaded are stored in
 * flags, and the Loaded handler replays them. Each password edit starts an asynchronous
 * validation, and its result is mapped onto view-model hint text, colors and per-criterion flags.
 * Email edits are debounced for one second before validation and a suggested correction are
 * fetched, and the sign-up button checks its fields before executing the SignUp command.
 */
#region

using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ViewBase = WinGuiV5.View.ViewBase;
using Error = Zenlavo.AsyncApi.Messages.Error;

#endregion

namespace WinGuiV5.Windows
{
    public partial class RegisterWindow : ViewBase, IFocusableWindow
    {
        /// <summary>
        /// Pending-focus flags. Each is set when a focus request arrives while IsLoaded is false,
        /// and RegisterWindow_Loaded reads and clears it.
        /// </summary>
        private bool shouldFocusEmailBox;
        private bool shouldFocusPasswordBox;
        private bool shouldFocusFirstNameBox;
        private bool shouldFocusLastNameBox;
        /// <summary>
        /// Records whether CheckCaps last reported Caps Lock as on, so a Caps Lock key press counts
        /// as turning it on only when it was not already reported.
        /// </summary>
        private bool previouslyToggled;
        /// <summary>
        /// Read by the three Focus*Box helpers. FocusField always overwrites it, and FocusToEmail
        /// can only set it to true, so a true value persists until the next FocusField call.
        /// </summary>
        private bool shouldSelectAllTextInFocusedField;
        /// <summary>
        /// Source for the pending one-second email debounce delay. Each email edit cancels it and
        /// replaces it with a new one.
        /// </summary>
        private CancellationTokenSource cancellationToken;

        /// <summary>
        /// Returns null when DataContext is not a RegisterViewModel, so callers must check the
        /// result first.
        /// </summary>
        public RegisterViewModel VM
        {
            get { return DataContext as RegisterViewModel; }
        }

        public RegisterWindow()
        {
            InitializeComponent();
            // These handlers are attached before the design-time and main-window checks, so they
            // are in place even when the constructor returns early.
            Loaded += RegisterWindow_Loaded;
            KeyDown += RegisterWindow_KeyDown;

            if (App.IsDesignTime)
            {
                return;
            }

            // Without a main window there is nothing to hook for closing the popup, and the model
            // and view-model delegates are also left unset.
            if (App.Current == null || App.Current.MainWindow == null)
            {
                return;
            }

            // The password strength popup is closed whenever the main window moves or loses focus,
            // so it does not stay open detached from the fields.
            App.Current.MainWindow.LocationChanged += ClosePopup;
            App.Current.MainWindow.LostFocus += ClosePopup;

            // ReSharper disable once VirtualMemberCallInContructor
            Model = new RegisterModel();

            // The delegates are assigned only if DataContext is already a RegisterViewModel at
            // this point. Otherwise the view model has no way to move focus or clear the password
            // boxes.
            if (VM != null)
            {
                VM.FocusToEmail = FocusToEmail;
                VM.FocusToPassword = FocusToPassword;
                VM.FocusToFirstName = FocusToFirstName;
                VM.FocusToLastName = FocusToLastName;
                VM.ClearPassword = ClearPassword;
            }
        }

        /// <summary>
        /// The select-all flag is stored before dispatching so the helper reads the new value. Only
        /// Email and Password are handled, and any other value changes nothing except that flag.
        /// </summary>
        public void FocusField(FocusableField focusableField, bool selectAll = false)
        {
            shouldSelectAllTextInFocusedField = selectAll;

            switch (focusableField)
            {
                case FocusableField.Email:
                {
                    FocusToEmail();
                    break;
                }
                case FocusableField.Password:
                {
                    FocusToPassword();
                    break;
                }
                default:
                    break;
            }
        }

        /// <summary>
        /// Before load, the request is deferred to RegisterWindow_Loaded. That replay calls Focus
        /// on the password box directly, without select-all.
        /// </summary>
        public void FocusToPassword()
        {
            if (IsLoaded)
            {
                password.PasswordBox.Focus();
            }
            else
            {
                shouldFocusPasswordBox = true;
            }
        }

        /// <summary>
        /// Passing true forces select-all, while false keeps whatever FocusField last stored.
        /// </summary>
        public void FocusToEmail(bool shouldForceSelectAll = false)
        {
            if (shouldForceSelectAll)
            {
                shouldSelectAllTextInFocusedField = true;
            }

            if (IsLoaded)
            {
                FocusEmailBox();
            }
            else
            {
                shouldFocusEmailBox = true;
            }
        }

        public void FocusToFirstName()
        {
            if (IsLoaded)
            {
                FocusFirstNameBox();
            }
            else
            {
                shouldFocusFirstNameBox = true;
            }
        }

        public void FocusToLastName()
        {
            if (IsLoaded)
            {
                FocusLastNameBox();
            }
            else
            {
                shouldFocusLastNameBox = true;
            }
        }

        /// <summary>
        /// Focusable is set first because Focus has no effect on a non-focusable element.
        /// Keyboard.Focus then moves keyboard focus explicitly, and the text is selected only when
        /// the shared select-all flag is set.
        /// </summary>
        private void FocusEmailBox()
        {
            emailTextBox.TextBox.Focusable = true;
            emailTextBox.TextBox.Focus();
            Keyboard.Focus(emailTextBox.TextBox);
            if (shouldSelectAllTextInFocusedField)
            {
                emailTextBox.TextBox.SelectAll();
            }
        }

        /// <summary>
        /// Same steps as FocusEmailBox, applied to the first-name text box.
        /// </summary>
        private void FocusFirstNameBox()
        {
            firstName.TextBox.Focusable = true;
            firstName.TextBox.Focus();
            Keyboard.Focus(firstName.TextBox);
            if (shouldSelectAllTextInFocusedField)
            {
                firstName.TextBox.SelectAll();
            }
        }

        /// <summary>
        /// Same steps as FocusEmailBox, applied to the last-name text box.
        /// </summary>
        private void FocusLastNameBox()
        {
            lastName.TextBox.Focusable = true;
            lastName.TextBox.Focus();
            Keyboard.Focus(lastName.TextBox);
            if (shouldSelectAllTextInFocusedField)
            {
                lastName.TextBox.SelectAll();
            }
        }

        /// <summary>
        /// Empties both password boxes. The view model reaches this through its ClearPassword
        /// delegate.
        /// </summary>
        private void ClearPassword()
        {
            password.PasswordBox.Password = string.Empty;
            confirmPassword.PasswordBox.Password = string.Empty;
        }

        /// <summary>
        /// The Caps Lock state is refreshed on every key press in the view, but only while the
        /// password field reports focus. password_LostKeyboardFocus resets it to false.
        /// </summary>
        private void RegisterWindow_KeyDown(object sender, KeyEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null && regVm.PasswordFieldIsFocused)
            {
                regVm.IsCapsLockOn = Keyboard.IsKeyToggled(Key.Capital);
            }
        }

        /// <summary>
        /// Shared handler for the main window's LocationChanged and LostFocus events.
        /// </summary>
        private void ClosePopup(object sender, EventArgs e)
        {
            passwordStrenghPopup.IsOpen = false;
        }

        /// <summary>
        /// Logs that the registration screen appeared and starts the timer metric that measures
        /// time until the wizard finishes.
        /// </summary>
        private void RegisterWindow_Loaded(object sender, RoutedEventArgs e)
        {
            UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_RegistrationAppeared);
            UserSessionLogger.Instance.StartTimerForMetric(TRGUIMetricsType.TR_GUI_METRICS_Time_RegToWizardFinish);

            var model = DataContext as RegisterViewModel;
            if (model == null)
            {
                return;
            }

            // With isFirstTime true, only the state color is cleared, plus the hint and criterion
            // flags when the password box is empty. The OK and match flags are left as they are.
            EraseFieldAndTooltip(model, false, true);
            EraseFieldAndTooltip(model, true, true);

            // The view model calls this to sync the combo box with SelectedLanguage. The index
            // counts every item up to the first one whose Language matches. For example, with
            // items en, de and fr and de selected, the loop breaks at index 1.
            model.DrotSetLanguage = () =>
            {
                var list = languageBox.ItemsSource;
                var index = 0;

                foreach (var item in list)
                {
                    var lang = item as ZenlavoLanguage;
                    if (lang != null && lang.Language == model.SelectedLanguage.Language)
                    {
                        break;
                    }

                    index += 1;
                }

                languageBox.SelectedIndex = index;
            };

            // Only one deferred focus is replayed, in the order email, password, first name, last
            // name. Any other flags that are set stay set.
            if (shouldFocusEmailBox)
            {
                FocusEmailBox();
                shouldFocusEmailBox = false;
            }
            else if (shouldFocusPasswordBox)
            {
                password.PasswordBox.Focus();
                shouldFocusPasswordBox = false;
            }
            else if (shouldFocusFirstNameBox)
            {
                FocusFirstNameBox();
                shouldFocusFirstNameBox = false;
            }
            else if (shouldFocusLastNameBox)
            {
                FocusLastNameBox();
                shouldFocusLastNameBox = false;
            }
        }

        /// <summary>
        /// Reports the confirmation length from SecurePassword, so the text is not read as a plain
        /// string, then rechecks whether the passwords match.
        /// </summary>
        private void confirmPasswordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm == null)
            {
                return;
            }

            regVm.ConfirmPasswordLength = confirmPassword.PasswordBox.SecurePassword.Length;
            CheckConfirmPassword();
        }

        /// <summary>
        /// A match sets IsPasswordsMatch to true, and a non-empty mismatch sets it to false. A
        /// mismatch with an empty confirmation goes through EraseFieldAndTooltip, which also clears
        /// the match flag.
        /// </summary>
        private void CheckConfirmPassword()
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm == null)
            {
                return;
            }

            if (confirmPassword.PasswordBox.SecurePassword.SecureStringEquals(password.PasswordBox.SecurePassword))
            {
                regVm.IsPasswordsMatch = true;
            }
            else if (confirmPassword.PasswordBox.Password != "")
            {
                regVm.IsPasswordsMatch = false;
            }
            else if (confirmPassword.PasswordBox.Password == "")
            {
                EraseFieldAndTooltip(regVm, true);
            }
        }

        /// <summary>
        /// Started without being awaited after every password edit, so several runs can overlap.
        /// The snapshot comparison after the validator call keeps an older run from overwriting a
        /// newer one.
        /// </summary>
        private async Task UpdatePasswordsAsync()
        {
            // Returns quietly if any named control is missing or the view is not loaded, since the
            // code below reads the boxes and EraseFieldAndTooltip needs IsLoaded.
            if (password == null || confirmPassword == null || emailTextBox == null || firstName == null || lastName == null)
            {
                return;
            }

            if (!IsLoaded)
            {
                return;
            }

            var regVm = DataContext as RegisterViewModel;
            if (regVm == null)
            {
                return;
            }

            // Takes a snapshot of the password before awaiting, so it can be compared once
            // validation returns.
            var pass = ContextEnvironment.GetPasswordFromPasswordBox(password);

            var valResult = await App.Current.Global.Validator.ValidatePasswordAsync(pass);

            // If the box changed during validation, this result belongs to an older password and
            // is dropped. For example, typing "ab" and then "abc" leaves only the "abc" run to
            // update the view.
            if (!pass.SecureStringEquals(ContextEnvironment.GetPasswordFromPasswordBox(password)))
            {
                return;
            }

            if (valResult == null)
            {
                await App.Current.Logger.LogErrorAsync("ValidatePassword returned null");
                return;
            }

            // Without a Result, only a BadPassword error changes the view: the password is marked
            // not OK and the illegal-characters hint is shown with no color. Any other error
            // leaves the previous state in place.
            if (valResult.Result == null)
            {
                if (valResult.Error == null)
                {
                    return;
                }

                if (valResult.Error.Code != Error.Types.ErrorCode.BadPassword)
                {
                    return;
                }

                regVm.IsPasswordOk = false;
                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_IllegalChars;
                regVm.PasswordHintForeground = PasswordBoxStateColors.None;
                return;
            }
            else
            {
                // The first detected pattern decides the hint. When the list is null or empty, the
                // pattern stays at Bruteforce, which also keeps the later orange-foreground step
                // from running.
                var isPenalized = valResult.Result.Weakness != null && valResult.Result.Weakness.Count > 0;
                var mainPenaltyPattern = Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Bruteforce;
                if (isPenalized)
                {
                    mainPenaltyPattern = valResult.Result.Weakness[0];
                }

                // An invalid password turns the field orange and drops the match flag before the
                // hint logic runs.
                if (!valResult.Result.IsValid)
                {
                    regVm.PasswordStateColor = PasswordBoxStateColors.Orange;
                    regVm.IsPasswordsMatch = false;
                }

                // Hint text and foreground are reset here so each run starts clean before the
                // branches below set them again.
                regVm.PasswordHintTextStrengh = "";
                regVm.PasswordHintForeground = PasswordBoxStateColors.None;
                var passwordStrength = valResult.Result.Strength;

                // This branch covers invalid passwords and valid ones rated Weak or VeryWeak. All
                // criterion flags start as true and are set to false below only when MeetsCriteria
                // fails.
                if (!valResult.Result.IsValid || valResult.Result.Strength == Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Weak || valResult.Result.Strength == Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.VeryWeak)
                {
                    regVm.IsPasswordOk = true;
                    regVm.ContainsEightChars = true;
                    regVm.ContainsLowercase = true;
                    regVm.ContainsUppercase = true;
                    regVm.ContainsNumeric = true;

                    // For a valid weak password the prefix is the Weak resource, shown in orange.
                    // A Dictionary pattern then produces the Weak text, ": ", and the Dictionary
                    // text.
                    var beforeWeakMsg = "";
                    if (!valResult.Result.IsValid)
                    {
                        regVm.PasswordHintForeground = PasswordBoxStateColors.None;
                    }
                    else
                    {
                        beforeWeakMsg = Properties.Resources.Registration_PasswordValidation_Weak;
                        regVm.PasswordHintForeground = PasswordBoxStateColors.Orange;
                    }

                    // Each criterion compares a count with its required minimum. For example,
                    // CharacterCount 6 against MinimumCharactersRequired 8 clears
                    // ContainsEightChars, while the other flags follow their own counts.
                    if (!App.Current.Global.Validator.MeetsCriteria(valResult))
                    {
                        regVm.IsPasswordOk = false;
                        regVm.PasswordHintTextStrengh = "";
                        if (valResult.Result.CharacterCount < valResult.Result.MinimumCharactersRequired)
                        {
                            regVm.ContainsEightChars = false;
                        }
                        else
                        {
                            regVm.ContainsEightChars = true;
                        }

                        if (valResult.Result.LowercaseCharacterCount < valResult.Result.MinimumLowercaseCharactersRequired)
                        {
                            regVm.ContainsLowercase = false;
                        }
                        else
                        {
                            regVm.ContainsLowercase = true;
                        }

                        if (valResult.Result.UppercaseCharacterCount < valResult.Result.MinimumUppercaseCharactersRequired)
                        {
                            regVm.ContainsUppercase = false;
                        }
                        else
                        {
                            regVm.ContainsUppercase = true;
                        }

                        if (valResult.Result.DigitCount < valResult.Result.MinimumDigitsRequired)
                        {
                            regVm.ContainsNumeric = false;
                        }
                        else
                        {
                            regVm.ContainsNumeric = true;
                        }
                    }
                    else if (isPenalized)
                    {
                        // Here the criteria are met but a pattern was detected, so the hint names
                        // that pattern. A pattern that is not listed leaves the hint empty.
                        regVm.IsPasswordOk = true;
                        regVm.ContainsEightChars = true;
                        regVm.ContainsLowercase = true;
                        regVm.ContainsUppercase = true;
                        regVm.ContainsNumeric = true;

                        switch (mainPenaltyPattern)
                        {
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Dictionary:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Dictionary;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Leet:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Leet;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Spatial:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Spatial;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Repeat:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Repeat;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Sequence:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Sequence;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Digits:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Digits;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Year:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Year;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Date:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Date;
                                break;
                            case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Bruteforce:
                                regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Bruteforce;
                                break;
                        }
                    }

                    // The prefix is added only when a pattern hint was set, so a failed-criteria
                    // run keeps its empty hint.
                    if (!string.IsNullOrEmpty(regVm.PasswordHintTextStrengh))
                    {
                        regVm.PasswordHintTextStrengh = beforeWeakMsg + ": " + regVm.PasswordHintTextStrengh;
                    }

                    // Valid passwords with a detected pattern other than Bruteforce get an orange
                    // hint.
                    if (mainPenaltyPattern != Zenlavo.AsyncApi.Messages.PasswordStrength.Types.PasswordPattern.Bruteforce && valResult.Result.IsValid)
                    {
                        regVm.PasswordHintForeground = PasswordBoxStateColors.Orange;
                    }
                }
                else if (valResult.Result.IsValid && valResult.Result.Strength != Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Weak)
                {
                    // Valid passwords rated above Weak reach here. Reasonable shows the Good hint
                    // in gray, Strong shows the Strong hint in green, and Sufficient shows the
                    // Weak hint in orange.
                    regVm.ContainsEightChars = true;
                    regVm.ContainsLowercase = true;
                    regVm.ContainsUppercase = true;
                    regVm.ContainsNumeric = true;

                    regVm.IsPasswordOk = true;

                    switch (passwordStrength)
                    {
                        case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.VeryWeak:
                        case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Weak:
                            regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Weak;
                            regVm.PasswordHintForeground = PasswordBoxStateColors.Orange;
                            regVm.PasswordStateColor = PasswordBoxStateColors.Orange;
                            break;
                        case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Sufficient:
                            regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Weak;
                            regVm.PasswordHintForeground = PasswordBoxStateColors.Orange;
                            regVm.PasswordStateColor = PasswordBoxStateColors.Orange;
                            break;
                        case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Reasonable:
                            regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Good;
                            regVm.PasswordHintForeground = PasswordBoxStateColors.Gray;
                            regVm.PasswordStateColor = PasswordBoxStateColors.Gray;
                            break;
                        case Zenlavo.AsyncApi.Messages.PasswordStrength.Types.Strength.Strong:
                            regVm.PasswordHintTextStrengh = Properties.Resources.Registration_PasswordValidation_Strong;
                            regVm.PasswordHintForeground = PasswordBoxStateColors.Green;
                            regVm.PasswordStateColor = PasswordBoxStateColors.Green;
                            break;
                    }
                }
            }

            // An empty password box overrides everything set above. Both areas are reset with
            // isFirstTime false, which clears the OK and match flags, the hint and all criteria.
            if (password.PasswordBox.SecurePassword.Length == 0)
            {
                EraseFieldAndTooltip(regVm, false);
                EraseFieldAndTooltip(regVm, true);
                return;
            }

            // The final verdict follows IsValid alone, so a valid but weak password still counts
            // as OK. A valid password is rechecked against the confirmation, while an invalid one
            // clears the match flag.
            if (valResult.Result.IsValid)
            {
                regVm.IsPasswordOk = true;
                CheckConfirmPassword();
            }
            else
            {
                regVm.IsPasswordOk = false;
                EraseFieldAndTooltip(regVm, true);
            }
        }

        /// <summary>
        /// Returns true when Caps Lock is toggled, or when the pressed key is Caps Lock and the
        /// previous call had not already reported it on. The answer is stored in previouslyToggled.
        /// </summary>
        private bool CheckCaps(Key pressedKey)
        {
            if (Keyboard.GetKeyStates(Key.Capital) == KeyStates.Toggled || (!previouslyToggled && pressedKey == Key.Capital))
            {
                previouslyToggled = true;
                return true;
            }

            previouslyToggled = false;
            return false;
        }

        /// <summary>
        /// Resets password UI state on the view model, and does nothing until the view is loaded.
        /// For the main field it clears the state color, and also the hint and all criterion flags
        /// if the box is empty. For the confirmation field it only clears the match flag. With
        /// isFirstTime set, the OK and match flags are not touched.
        /// </summary>
        private void EraseFieldAndTooltip(RegisterViewModel regVm, bool isConfirmField, bool isFirstTime = false)
        {
            if (!IsLoaded)
            {
                return;
            }

            if (!isConfirmField)
            {
                regVm.PasswordStateColor = PasswordBoxStateColors.None;

                if (!isFirstTime)
                {
                    regVm.IsPasswordOk = false;
                    regVm.IsPasswordsMatch = false;
                }

                if (password.PasswordBox.SecurePassword.Length == 0)
                {
                    regVm.PasswordHintTextStrengh = "";
                    regVm.PasswordHintForeground = PasswordBoxStateColors.None;
                    regVm.ContainsEightChars = false;
                    regVm.ContainsLowercase = false;
                    regVm.ContainsUppercase = false;
                    regVm.ContainsNumeric = false;
                }
            }
            else
            {
                if (!isFirstTime)
                {
                    regVm.IsPasswordsMatch = false;
                }
            }
        }

        /// <summary>
        /// Records the new length and opens the strength popup on every edit, then starts
        /// validation without waiting so typing is not held up.
        /// </summary>
        private void passwordTextBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm == null)
            {
                return;
            }

            regVm.PasswordLength = password.PasswordBox.SecurePassword.Length;
            passwordStrenghPopup.IsOpen = true;
            TaskUtilities.FireAndForgetQuietAsync(UpdatePasswordsAsync());
        }

        private void email_TextChanged(object sender, TextChangedEventArgs e)
        {
            TaskUtilities.FireAndForgetBackgroundAsync(email_TextChangedAsync(sender));
        }

        /// <summary>
        /// Each edit cancels the pending delay and starts a new one-second wait, so validation runs
        /// only after typing pauses. For example, edits at 0 ms and 400 ms cancel the first wait
        /// and validate at about 1400 ms.
        /// </summary>
        private async Task email_TextChangedAsync(object sender)
        {
            cancellationToken?.Cancel();
            cancellationToken = new CancellationTokenSource();
            try
            {
                // A cancelled delay throws TaskCanceledException, which is swallowed because a
                // newer edit has taken over.
                await Task.Delay(1000, cancellationToken.Token);

                TaskUtilities.FireAndForgetQuietAsync(emailTextBox_TextChangedAsync(sender));
            }
            catch (TaskCanceledException)
            {
            }
        }

        /// <summary>
        /// Here sender is the TextBox raised by TextChanged, unlike the lost-focus path, which
        /// receives the BorderedRegTextbox wrapper.
        /// </summary>
        private async Task emailTextBox_TextChangedAsync(object sender)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm == null)
            {
                return;
            }

            // Any email edit clears ShouldDeleteAccount, even when validation is skipped below.
            regVm.ShouldDeleteAccount = false;

            var box = sender as TextBox;
            if (box == null)
            {
                return;
            }

            // Leading or trailing whitespace marks the email invalid, and the box is set to the
            // trimmed value. Setting Text raises TextChanged again, so the trimmed text is
            // validated by a later debounced run.
            var email = box.Text;
            var trimmedMail = email.Trim();
            if (!email.Equals(trimmedMail))
            {
                if (IsLoaded)
                {
                    regVm.IsInvalidEmail = true;
                }

                box.Text = trimmedMail;
                return;
            }

            var validationResult = await App.Current.Global.Validator.ValidateEmailAsync(email);
            if (validationResult)
            {
                if (IsLoaded)
                {
                    regVm.IsInvalidEmail = false;
                }
            }
            else
            {
                if (IsLoaded)
                {
                    regVm.IsInvalidEmail = true;
                }
            }

            // An empty box is never shown as invalid, whatever the validator returned.
            if (email.Length == 0 && IsLoaded)
            {
                regVm.IsInvalidEmail = false;
            }

            // The suggestion is fetched only for a valid or empty email. The DidYouMean_Show
            // metric is logged only when the suggestion changes to a non-empty value.
            if (!regVm.IsInvalidEmail)
            {
                var emailSuggestion = await App.Current.Global.Validator.GetSuggestedEmailFixAsync(email);
                if (regVm.SuggestedEmailFix != emailSuggestion.Email_)
                {
                    regVm.SuggestedEmailFix = emailSuggestion.Email_;
                    if (!regVm.SuggestedEmailFix.IsNullOrEmpty())
                    {
                        UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DidYouMean_Show);
                    }
                }
            }
        }

        /// <summary>
        /// Hides the wrong-format error while the user is editing the email.
        /// </summary>
        private void emailTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.WrongEmailFormatError = false;
            }
        }

        private void emailTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(emailTextBox_LostFocusAsync(sender));
        }

        /// <summary>
        /// On leaving the field, the format error follows the validator. For a valid email the
        /// suggestion is refreshed the same way as in the debounced path, and for an invalid one
        /// the current suggestion is left in place.
        /// </summary>
        private async Task emailTextBox_LostFocusAsync(object sender)
        {
            var emailBoxBindable = sender as BorderedRegTextbox;
            if (emailBoxBindable == null)
            {
                return;
            }

            var email = emailBoxBindable.TextBox.Text;
            var validationResult = await App.Current.Global.Validator.ValidateEmailAsync(email);
            if (validationResult)
            {
                var regVm = DataContext as RegisterViewModel;
                if (regVm != null)
                {
                    regVm.WrongEmailFormatError = false;
                    var emailSuggestion = await App.Current.Global.Validator.GetSuggestedEmailFixAsync(email);
                    if (regVm.SuggestedEmailFix != emailSuggestion.Email_)
                    {
                        regVm.SuggestedEmailFix = emailSuggestion.Email_;
                        if (!regVm.SuggestedEmailFix.IsNullOrEmpty())
                        {
                            UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DidYouMean_Show);
                        }
                    }
                }
            }
            else
            {
                var regVm = DataContext as RegisterViewModel;
                if (regVm != null)
                {
                    regVm.WrongEmailFormatError = true;
                }
            }
        }

        /// <summary>
        /// Left-button presses on the grid drag the main window, except while either password
        /// control reports being pressed. DragMove throws InvalidOperationException when the left
        /// button is no longer down, and that exception is ignored.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (password.IsPressed || confirmPassword.IsPressed)
            {
                return;
            }

            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            try
            {
                Application.Current.MainWindow?.DragMove();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Checks run in this order: empty email, empty first or last name, password match. Each
        /// failure shows an error dialog and stops, and the SignUp command receives the password
        /// control itself.
        /// </summary>
        private void SignUpButton_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Logger.LogAsync("SignUp button click handling...");

            UserSessionLogger.Instance.LogMetric(TRGUIMetricsType.TR_GUI_METRICS_RegScreen_RegButton);

            // force a binding update
            var focusedTextBox = Keyboard.FocusedElement as TextBox;
            // Some bindings push text to the view model only when focus is lost, so the focused
            // box is updated explicitly before the command reads the view model.
            if (focusedTextBox != null)
            {
                var be = focusedTextBox.GetBindingExpression(TextBox.TextProperty);
                be?.UpdateSource();
            }

            if (DataContext is RegisterViewModel)
            {
                App.Current.Logger.LogAsync("Register datacontext found");

                // These checks read the controls directly and reject only empty strings, so
                // whitespace-only values pass.
                if (emailTextBox.TextBox.Text == "")
                {
                    App.Current.Logger.LogAsync("Empty email, error");
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Registration_Error_EmailNotSet,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                    return;
                }

                if (firstName.TextBox.Text == "" || lastName.TextBox.Text == "")
                {
                    App.Current.Logger.LogAsync("Empty user names, error");
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Registration_Error_MissingFirstOrLastName,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                    return;
                }

                App.Current.Logger.LogAsync("Checking password");

                if (confirmPassword.PasswordBox.SecurePassword.SecureStringEquals(password.PasswordBox.SecurePassword))
                {
                    App.Current.Logger.LogAsync("Passwords ok, match, signup command call");
                    (DataContext as RegisterViewModel).SignUp.Execute(password);
                }
                else
                {
                    App.Current.Logger.LogAsync("Passwords mismatch, error");
                    MessageBoxShows.ShowUnknownErrorDialog(Properties.Resources.Registration_Error_PasswordsDiffer,
                        Properties.Resources.MessageBox_OK,
                        MessageBoxIconTypes.Error);
                }
            }

            App.Current.Logger.LogAsync("Signup button click handled.");
        }

        /// <summary>
        /// Opens the strength popup and reads the current Caps Lock state so the warning is correct
        /// as soon as the field gains focus.
        /// </summary>
        private void password_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            passwordStrenghPopup.IsOpen = true;
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.PasswordFieldIsFocused = true;
                regVm.IsCapsLockOn = Keyboard.IsKeyToggled(Key.Capital);
            }
        }

        /// <summary>
        /// Closes the popup and resets Caps Lock to false, so the warning is not shown outside the
        /// password field.
        /// </summary>
        private void password_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            passwordStrenghPopup.IsOpen = false;
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.PasswordFieldIsFocused = false;
                regVm.IsCapsLockOn = false;
            }
        }

        /// <summary>
        /// Tracks confirmation-field focus on the view model, which has its own flag separate from
        /// the password field.
        /// </summary>
        private void confirmPassword_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.ConfirmPasswordFieldIsFocused = true;
            }
        }

        private void confirmPassword_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.ConfirmPasswordFieldIsFocused = false;
            }
        }

        /// <summary>
        /// Minimizes the main window, not this view.
        /// </summary>
        private void WinDown_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
            return;
        }

        /// <summary>
        /// Calls HideWindow on the main window instead of closing it.
        /// </summary>
        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.HideWindow();
        }

        /// <summary>
        /// Copies the suggested email into the view model and clears the suggestion so the prompt
        /// disappears, then logs the click metric.
        /// </summary>
        private void SuggestedEmailFix_OnMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            var regVm = DataContext as RegisterViewModel;
            if (regVm != null)
            {
                regVm.Email = regVm.SuggestedEmailFix;
                regVm.SuggestedEmailFix = "";
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.DidYouMean_Click);
            }
        }

        /// <summary>
        /// The button opens the language combo box's drop-down, and the selection itself is handled
        /// by the combo box.
        /// </summary>
        private void languageButton_Click(object sender, RoutedEventArgs e)
        {
            languageBox.IsDropDownOpen = true;
        }

        /// <summary>
        /// Enter or Space opens the drop-down and marks the key as handled. Other keys are left
        /// unhandled so they continue to route normally.
        /// </summary>
        private void languageButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Space)
            {
                languageBox.IsDropDownOpen = true;
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
