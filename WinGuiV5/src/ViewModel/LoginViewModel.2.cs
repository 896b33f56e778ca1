/*
 * Holds the bindable state of the login screen: title, email, remember-me flag, profile list, two
 * error flags, busy indicators, a loading caption, and the commands and focus delegate the view
 * binds to. Every setter returns early when the new value equals the current one, and otherwise
 * stores it and raises a change notification for that property name through the base class. Busy
 * state is split in two flags: IsBusy reads true when either flag is set, so both setters keep the
 * IsBusy notification in step. The constructor resets all state through InitializeLoginViewModel
 * before loading profiles, and that method can be called again to restore the starting state.
 */
using System;
using System.Windows.Input;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// ViewModel class for Login View
    /// </summary>
    internal class LoginViewModel : ViewModelBase
    {
        /// <summary>
        /// Debug
        /// </summary>
        private ICommand _openDebugConsoleCommand;

        private string _strViewTitle;
        private bool _isBusy;
        private bool _isAutologinBusy;
        private bool _rememberMeOnThisComputer;
        private string _email;
        private string[] _availableProfiles;
        private bool _wrongEmailFormatError;
        private bool _wrongEmailOrPasswordError;
        private Action _focusToPassword;
        private ICommand _loginCommand;
        private ICommand _signUpCommand;
        private string _loggingInText;

        public ICommand OpenDebugConsoleCommand
        {
            get { return _openDebugConsoleCommand; }
            set
            {
                // Equals compares command instances by reference unless the command type overrides
                // Equals, so a new but equivalent command still notifies.
                if (Equals(_openDebugConsoleCommand, value)) return;
                _openDebugConsoleCommand = value;
                NotifyPropertyChanged("OpenDebugConsoleCommand");
            }
        }

        public string Title
        {
            get { return this._strViewTitle; }
            set
            {
                // Ordinal comparison means a value that differs only in letter case still counts
                // as a change and raises a notification.
                if (string.Equals(this._strViewTitle, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._strViewTitle = value;
                this.NotifyPropertyChanged("Title");
            }
        }

        public bool IsBusy
        {
            // Reports busy while either flag is set, e.g. _isBusy false with _isAutologinBusy true
            // reads as true.
            get => this._isBusy || IsAutologinBusy;
            set
            {
                if (this._isBusy == value)
                {
                    return;
                }
                this._isBusy = value;
                this.NotifyPropertyChanged("IsBusy");
                // Ending the busy state also ends autologin, so IsBusy cannot keep reading true
                // through the autologin flag alone. This only runs when _isBusy actually changed
                // from true to false.
                if (!this._isBusy)
                {
                    IsAutologinBusy = false;
                }
            }
        }

        public bool IsAutologinBusy
        {
            get => _isAutologinBusy;
            set
            {
                if (this._isAutologinBusy == value)
                {
                    return;
                }
                this._isAutologinBusy = value;
                // IsBusy is derived from this flag, so bindings on IsBusy need their own
                // notification whenever it changes, not just bindings on IsAutologinBusy.
                this.NotifyPropertyChanged("IsBusy");
                this.NotifyPropertyChanged("IsAutologinBusy");
            }
        }

        public bool RememberMeOnThisComputer
        {
            get => this._rememberMeOnThisComputer;
            set
            {
                if (this._rememberMeOnThisComputer == value)
                {
                    return;
                }

                this._rememberMeOnThisComputer = value;
                this.NotifyPropertyChanged("RememberMeOnThisComputer");
            }
        }

        public string Email
        {
            get { return this._email; }
            set
            {
                if (string.Equals(this._email, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._email = value;
                this.NotifyPropertyChanged("Email");
            }
        }

        public string[] AvailableProfiles
        {
            get { return this._availableProfiles; }
            set
            {
                // For arrays Equals is reference equality: assigning a new array with the same
                // profiles still notifies, while changing elements of the current array in place
                // does not.
                if (Equals(this._availableProfiles, value))
                {
                    return;
                }

                this._availableProfiles = value;
                this.NotifyPropertyChanged("AvailableProfiles");
            }
        }

        public bool WrongEmailFormatError
        {
            get { return this._wrongEmailFormatError; }
            set
            {
                if (this._wrongEmailFormatError == value)
                {
                    return;
                }
                this._wrongEmailFormatError = value;
                this.NotifyPropertyChanged("WrongEmailFormatError");
            }
        }

        public bool WrongEmailOrPasswordError
        {
            get { return this._wrongEmailOrPasswordError; }
            set
            {
                if (this._wrongEmailOrPasswordError == value)
                {
                    return;
                }
                this._wrongEmailOrPasswordError = value;
                this.NotifyPropertyChanged("WrongEmailOrPasswordError");
            }
        }

        public Action FocusToPassword
        {
            get { return this._focusToPassword; }
            set
            {
                if (Equals(this._focusToPassword, value))
                {
                    return;
                }

                this._focusToPassword = value;
                this.NotifyPropertyChanged("FocusToPassword");
            }
        }

        public ICommand LoginCommand
        {
            get { return this._loginCommand; }
            set
            {
                if (Equals(this._loginCommand, value))
                {
                    return;
                }

                this._loginCommand = value;
                this.NotifyPropertyChanged("LoginCommand");
            }
        }

        public ICommand SignUpCommand
        {
            get { return this._signUpCommand; }
            set
            {
                if (Equals(this._signUpCommand, value))
                {
                    return;
                }

                this._signUpCommand = value;
                this.NotifyPropertyChanged("SignUpCommand");
            }
        }

        public string LoggingInText
        {
            get { return this._loggingInText; }
            set
            {
                if (string.Equals(this._loggingInText, value, StringComparison.Ordinal))
                {
                    return;
                }

                this._loggingInText = value;
                this.NotifyPropertyChanged("LoggingInText");
            }
        }

        public LoginViewModel()
        {
            // Starts from an empty array so AvailableProfiles is not null, including at design
            // time, when the profile list is never loaded.
            AvailableProfiles = new string[] { };
            this.InitializeLoginViewModel();
            if (!App.IsDesignTime)
            {
                // Profiles are fetched only outside design time and only after initialization has
                // finished, replacing the empty array set above.
                this.AvailableProfiles = ContextEnvironment.GetAvailableProfileList();
            }
        }

        public void InitializeLoginViewModel()
        {
            this.Title = "Zenlavo";
            LoggingInText = Properties.Resources.Login_LoggingInText;
            this.EmptyErrors();
            // Setting IsBusy to false resets autologin only if _isBusy was true. When it was
            // already false the setter returns early, so the next line is still needed: with
            // _isBusy false and _isAutologinBusy true, skipping it would leave IsBusy reading
            // true.
            this.IsBusy = false;
            this.IsAutologinBusy = false;
            // Remember-me starts checked each time the screen is reset, overriding any earlier
            // choice.
            this.RememberMeOnThisComputer = true;
        }

        public void EmptyErrors()
        {
            // Hides both error messages; each setter notifies only if its flag was actually set.
            this.WrongEmailFormatError = false;
            this.WrongEmailOrPasswordError = false;
        }
    }
}
