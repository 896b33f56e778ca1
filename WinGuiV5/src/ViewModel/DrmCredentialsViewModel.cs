/*
 * View model that shows a username and a password and offers two commands that copy either value
 * to the clipboard and then show a success toast. Both commands do nothing while IsLoading is
 * true, and it starts true, so copying works only after another caller clears it. The password is
 * kept as a SecureString and turned into a plain string only at the moment it is copied.
 */
#region Using Directives

using System;
using System.Security;
using System.Windows;
using System.Windows.Input;

using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.ViewModel;

#endregion

namespace WinGuiV5.ViewModel
{
    internal class DrmCredentialsViewModel : ViewModelBase
    {
        #region Traits

        #region Special

        /// <summary>
        /// Both values go through their setters; the commands built here read the properties when
        /// executed, so later changes to the username or password are what gets copied.
        /// </summary>
        public DrmCredentialsViewModel(string user, SecureString pass)
        {
            DrmUsername = user;
            DrmPassword = pass;

            CopyUsernameCommand = new DelegateCommand(a =>
                                                      {
                                                          // While loading, the command returns silently,
                                                          // without a toast.
                                                          if (IsLoading)
                                                              return;

                                                          Clipboard.SetDataObject(DrmUsername);
                                                          Utilities.ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_CopiedToClipboard,
                                                                                                                 MessageBoxIconTypes.Success);
                                                      });
            CopyPasswordCommand = new DelegateCommand(a =>
                                                      {
                                                          if (IsLoading)
                                                              return;

                                                          // The password exists as a plain string only for
                                                          // this call before it reaches the clipboard.
                                                          Clipboard.SetDataObject(DrmPassword.ToStringFromSecureString());
                                                          Utilities.ToastManager.Instance.ShowToastNotification(Properties.Resources.Toast_CopiedToClipboard,
                                                                                                                 MessageBoxIconTypes.Success);
                                                      });
        }

        #endregion

        #endregion


        #region Properties

        #region Special

        public string DrmUsername
        {
            get { return _drmUsername; }
            set
            {
                if (string.Equals(_drmUsername, value, StringComparison.Ordinal)) return;

                _drmUsername = value;
                NotifyPropertyChanged(nameof(DrmUsername));
            }
        }

        public SecureString DrmPassword
        {
            get { return _drmPassword; }
            set
            {
                // SecureString does not override Equals, so this compares references, and a new
                // instance with the same characters still counts as a change.
                if (Equals(_drmPassword, value)) return;

                _drmPassword = value;
                NotifyPropertyChanged(nameof(DrmPassword));
            }
        }


        public ICommand CopyPasswordCommand
        {
            get { return _copyPasswordCommand; }
            set
            {
                if (Equals(_copyPasswordCommand, value)) return;

                _copyPasswordCommand = value;
                NotifyPropertyChanged(nameof(CopyPasswordCommand));
            }
        }

        public ICommand CopyUsernameCommand
        {
            get { return _copyUsernameCommand; }
            set
            {
                if (Equals(_copyUsernameCommand, value)) return;

                _copyUsernameCommand = value;
                NotifyPropertyChanged(nameof(CopyUsernameCommand));
            }
        }


        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                if (_isLoading == value) return;

                _isLoading = value;
                NotifyPropertyChanged(nameof(IsLoading));
            }
        }
        /// <summary>
        /// Starts true, so both copy commands stay inactive until something sets this to false.
        /// </summary>
        bool _isLoading = true;

        #endregion

        #endregion


        string _drmUsername;
        SecureString _drmPassword;
        ICommand _copyPasswordCommand;
        ICommand _copyUsernameCommand;
    }
}
