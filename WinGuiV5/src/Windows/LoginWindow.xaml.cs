/*
 * Code-behind for the login view that manages focus on the email and password fields, shows a caps
 * lock warning while the password field has focus, flags the email format when the email field
 * loses focus, and lets the user drag, minimize or hide the main window. Focus requests made
 * before the view has loaded are stored in flags and carried out in the Loaded handler. If
 * DataContext is a LoginViewModel when the constructor runs, the view model receives the focus and
 * clear-password methods as delegates. KeyDown is subscribed on Loaded and removed on Unloaded,
 * and Dispose removes the Loaded and Unloaded handlers.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for LoginWindow.xaml
    /// </summary>
    public partial class LoginWindow : IFocusableWindow, IDisposable
    {
        /// <summary>
        /// Whether caps lock was last seen as on; CheckCapsLock reads and updates it.
        /// </summary>
        private bool previouslyToggled;
        /// <summary>
        /// Focus request stored while the view is not loaded; the Loaded handler acts on it and
        /// clears it.
        /// </summary>
        private bool shouldFocusPasswordBox;
        private bool shouldFocusEmailBox;
        /// <summary>
        /// Set by FocusField and kept until its next call, so later focus calls also select all
        /// text.
        /// </summary>
        private bool shouldSelectAllTextInFocusedField;
        private bool passwordFocus = false; //Added to check if caps lock warning should be displayed

        public LoginViewModel VM
        {
            get { return DataContext as LoginViewModel; }
        }

        public LoginWindow ()
        {
            InitializeComponent();
            Loaded += LoginWindow_Loaded;
            Unloaded += LoginWindow_Unloaded;
            Model = new Model.LoginModel();

            // The delegates are handed over only if DataContext is already a LoginViewModel at
            // construction time.
            if (VM != null)
            {
                VM.FocusToPassword = FocusToPassword;
                VM.FocusToEmail = FocusToEmail;
                VM.ClearPassword = ClearPassword;
            }
        }

        public new void Dispose()
        {
            Loaded -= LoginWindow_Loaded;
            Unloaded -= LoginWindow_Unloaded;
        }

        private void LoginWindow_Unloaded (object sender, RoutedEventArgs e)
        {
            KeyDown -= LoginWindow_KeyDown;
        }

        private void LoginWindow_Loaded (object sender, RoutedEventArgs e)
        {
            // The initial caps lock state is taken when the view loads, before any key has been
            // pressed.
            previouslyToggled = (Keyboard.GetKeyStates(Key.Capital) == KeyStates.Toggled);
            KeyDown += LoginWindow_KeyDown;

            // The email request is checked first and both flags are cleared afterwards, so if both
            // were set only the email field gets focus.
            if (shouldFocusEmailBox)
            {
                FocusEmailBox();
                shouldFocusPasswordBox = false;
                shouldFocusEmailBox = false;
            }
            if (shouldFocusPasswordBox)
            {
                FocusPasswordBox();
                shouldFocusPasswordBox = false;
                shouldFocusEmailBox = false;
            }
        }

        private void LoginWindow_KeyDown (object sender, KeyEventArgs e)
        {
            CheckCapsLock(e.Key);
        }

        public void FocusField(FocusableField focusableField, bool selectAll = false)
        {
            shouldSelectAllTextInFocusedField = selectAll;

            // The switch has no default case, so other field values change only the select-all
            // flag.
            switch (focusableField)
            {
                case FocusableField.Email:
                    FocusToEmail();
                    break;
                case FocusableField.Password:
                    FocusToPassword();
                    break;
            }
        }

        // functions for ViewModel to focus passwordTextBox & email field 
        public void FocusToPassword ()
        {
            if (IsLoaded)
            {
                FocusPasswordBox();
            }
            else
            {
                shouldFocusPasswordBox = true;
            }
        }

        public void FocusToEmail ()
        {
            if (IsLoaded)
            {
                FocusEmailBox();
            }
            else
            {
                shouldFocusEmailBox = true;
            }
            
        }

        private void FocusPasswordBox()
        {
            // The box is made focusable first, because focus calls have no effect on an element
            // that is not focusable.
            passwordTextBox.PasswordBox.Focusable = true;
            passwordTextBox.PasswordBox.Focus();
            Keyboard.Focus(passwordTextBox.PasswordBox);
            if (shouldSelectAllTextInFocusedField)
            {
                passwordTextBox.PasswordBox.SelectAll();
            }

        }

        private void FocusEmailBox()
        {
            // The plain text box is used when visible, otherwise the combo box; when neither is
            // visible nothing is focused.
            if (emailTextBox.Visibility == Visibility.Visible)
            {
                emailTextBox.TextBox.Focusable = true;
                emailTextBox.TextBox.Focus();
                Keyboard.Focus(emailTextBox.TextBox);
                if (shouldSelectAllTextInFocusedField)
                {
                    emailTextBox.TextBox.SelectAll();
                }
            }
            else if (emailComboBox.Visibility == Visibility.Visible)
            {
                emailComboBox.FocusTextBox();
                if (shouldSelectAllTextInFocusedField)
                {
                    emailComboBox.SelectAll();
                }
            }
        }

        private void ClearPassword ()
        {
            passwordTextBox.PasswordBox.Password = string.Empty;
        }

        // function that triggers passwordTextBox data binding after enter key press even if textbox is not focused anymore (Enter PressAndRelease instead of press and hold)
        private void LoginButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a TextBox holding keyboard focus is flushed to its source; if any other element
            // has focus, nothing is pushed.
            TextBox tb = Keyboard.FocusedElement as TextBox; if (tb != null) { tb.GetBindingExpression(TextBox.TextProperty)?.UpdateSource(); };
        }

        private void Grid_MouseDown (object sender, MouseButtonEventArgs e)
        {
            // A press on the password control does not start a window drag.
            if (passwordTextBox.IsPressed)
                return;

            if (e.ChangedButton != MouseButton.Left)
                return;

            try
            {
                // DragMove throws InvalidOperationException when the left button is no longer
                // down; the exception is caught and ignored.
                Application.Current.MainWindow.DragMove();
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void emailTextBox_GotFocus (object sender, RoutedEventArgs e)
        {
            try {
                // Clears the format error as soon as the user returns to the field; any exception
                // is logged instead of raised.
                if (VM != null)
                    VM.WrongEmailFormatError = false;
            }
            catch (Exception ex) {
                App.Current.Logger.LogErrorAsync("LoginWindow emailTextBox_GotFocus", ex);
            } 
        }

        private void emailTextBox_LostFocus (object sender, RoutedEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(emailTextBox_LostFocusAsync(sender));
        }

        private async Task emailTextBox_LostFocusAsync(object sender)
        {
            BorderedRegTextbox emailTextBox = sender as BorderedRegTextbox;
            if (emailTextBox == null)
                return;

            string emailString = emailTextBox.TextBox.Text;
            // An empty or null email counts as valid, so a blank field shows no format error;
            // other text goes through the asynchronous validator.
            bool isEmailValid = string.IsNullOrEmpty(emailString);

            if (!isEmailValid)
                isEmailValid = await App.Current.Global.Validator.ValidateEmailAsync(emailString);

            if (isEmailValid)
            {
                LoginViewModel vm = DataContext as LoginViewModel;
                if (vm != null)
                    vm.WrongEmailFormatError = false;
            }
            else
            {
                LoginViewModel vm = DataContext as LoginViewModel;
                if (vm != null)
                    vm.WrongEmailFormatError = true;
            }
        }

        private void emailTextBox_MouseDoubleClick (object sender, MouseButtonEventArgs e)
        {
            BorderedRegTextbox emailTextBox = sender as BorderedRegTextbox;
            if (emailTextBox != null)
                emailTextBox.TextBox.SelectAll();
        }

        private void GroupBox_IsVisibleChanged (object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focus moves to the password box only when the group becomes visible; hiding it
            // changes nothing.
            if (e.NewValue is Boolean && (Boolean)e.NewValue == true)
                passwordTextBox.PasswordBox.Focus();
        }

        private void passwordTextBox_GotFocus (object sender, RoutedEventArgs e)
        {
            passwordFocus = true;
            // Key.A is passed as a key that is not caps lock, so only the current caps lock state
            // decides the warning.
            CheckCapsLock(Key.A);
        }

        private void CheckCapsLock(Key pressedKey)
        {
            // check if caps lock is on or if the pressed key is caps lock
            if ((Keyboard.GetKeyStates(Key.Capital) == KeyStates.Toggled) 
                || (!previouslyToggled && pressedKey == Key.Capital))
            {
                previouslyToggled = true;
                // Even with caps lock on, the warning is shown only while the password field has
                // focus.
                capsLockWarn.Visibility = (passwordFocus) ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                previouslyToggled = false;
                capsLockWarn.Visibility = Visibility.Hidden;
            }
        }

        private void passwordTextBox_LostFocus (object sender, RoutedEventArgs e)
        {
            passwordFocus = false;
            // Losing focus clears passwordFocus first, so this call always hides the warning.
            CheckCapsLock(Key.A);
        }

        private void WinDarkDown_Click (object sender, RoutedEventArgs e)
        {
            // Minimizes the application's main window, not just this view.
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void WinDarkX_Click (object sender, RoutedEventArgs e)
        {
            // The main window is hidden rather than closed, so it can be shown again.
            App.Current.MainWindow.Hide();
        }
    }
}
