/*
 * Backs a dialog that asks for a link password: the constructor fetches the dialog service from
 * the default IoC container, builds the header from a resource template and the given path name,
 * and wires every command. The view sends the typed password in through PasswordSetCommand and the
 * invalidation flag through PasswordInvalidateSetCommand. CommandEnter reads the stored password
 * and closes the topmost dialog with true only when it is non-empty, while CommandCancel closes it
 * with false. Each property setter skips the change notification when the new value equals the old
 * one.
 */
using GalaSoft.MvvmLight.Ioc;

using SmartFormat;

using System.Security;
using System.Windows.Input;

using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.Share
{
    public class LinkCreateGetPasswordDialogViewModel : ViewModelBase
    {
        private ICommand commandEnter;
        private ICommand commandCancel;
        private ICommand logPasswordCommand;
        private ICommand passwordInvalidateSetCommand;
        private ICommand passwordSetCommand;
        /// <summary>
        /// Holds whatever SecureString the view last passed in; it becomes null when the command
        /// argument is not a SecureString.
        /// </summary>
        private SecureString password;
        private bool isPasswordForLinkInvalidated;
        private string headerText;
        private readonly IDialogService _dialogService;

        public ICommand CommandEnter
        {
            get => commandEnter;
            set
            {
                if (Equals(commandEnter, value))
                {
                    return;
                }

                commandEnter = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand CommandCancel
        {
            get => commandCancel;
            set
            {
                if (Equals(commandCancel, value))
                {
                    return;
                }

                commandCancel = value;
                NotifyPropertyChanged();
            }
        }
        
        public ICommand LogPasswordCommand
        {
            get
            {
                return logPasswordCommand;
            }
            set
            {
                if (Equals(logPasswordCommand, value))
                {
                    return;
                }

                logPasswordCommand = value;
                NotifyPropertyChanged();
            }
        }
        
        public ICommand PasswordInvalidateSetCommand
        {
            get
            {
                return passwordInvalidateSetCommand;
            }
            set
            {
                if (Equals(passwordInvalidateSetCommand, value))
                {
                    return;
                }

                passwordInvalidateSetCommand = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand PasswordSetCommand
        {
            get
            {
                return passwordSetCommand;
            }
            set
            {
                if (Equals(passwordSetCommand, value))
                {
                    return;
                }

                passwordSetCommand = value;
                NotifyPropertyChanged();
            }
        }   

        public SecureString Password
        {
            get { return password; }
            set
            {
                // SecureString does not override Equals, so this is a reference comparison and any
                // new instance raises a notification.
                if (Equals(password, value))
                {
                    return;
                }

                password = value;
                NotifyPropertyChanged();
            }
        }
        
        public bool IsPasswordForLinkInvalidated
        {
            get => isPasswordForLinkInvalidated;
            // Only PasswordInvalidateSetCommand changes this flag, so the view can read it but not
            // bind a write to it.
            private set
            {
                if (isPasswordForLinkInvalidated == value)
                {
                    return;
                }

                isPasswordForLinkInvalidated = value;
                NotifyPropertyChanged();
            }
        }

        public string HeaderText
        {
            get { return headerText; }
            set
            {
                if (string.Equals(headerText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                headerText = value;
                NotifyPropertyChanged();
            }
        }

        

        public LinkCreateGetPasswordDialogViewModel(string guiPathName = null)
        {
            // The service comes from SimpleIoc.Default rather than being passed in, so
            // IDialogService must be registered before this view model is constructed.
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();

            HeaderText = Smart.Format(Resources.LinkCreation_v2_DialogGetPassword_Title, guiPathName);

            LogPasswordCommand = new DelegateCommand(_ =>
            {
                // The command argument is ignored; each invocation records "modified_password" as
                // true on the live-link flow.
                UserSessionLogger.Helper.UpdateProperty(MetricsFlow.LiveLinkFlow, "modified_password", true.ToMetricsBool());
            });

            // The view must pass a SecureString; any other argument, including null, clears
            // Password.
            PasswordSetCommand = new DelegateCommand(arg => Password = arg as SecureString);
            PasswordInvalidateSetCommand = new DelegateCommand(arg => 
            {
                // Arguments that are not a bool are ignored and leave the flag unchanged.
                if(arg is bool)
                {
                    var value = (bool)arg;
                    IsPasswordForLinkInvalidated = value;
                }
            });

            CommandEnter = new DelegateCommand(_ =>
            {
                // A null or zero-length password leaves the dialog open, so pressing Enter on an
                // empty field does nothing.
                if (Password?.Length > 0)
                {
                    _dialogService.CloseLastDialog(true);
                }
            });

            // Cancel closes the dialog with false whatever the password state.
            CommandCancel = new DelegateCommand(_ => _dialogService.CloseLastDialog(false));
        }
    }
}
