/*
 * Runs a change-password dialog through four exclusive modes: the normal old/new password form, a
 * mode that asks for a code by email, a mode that changes the password with that code, and a
 * finished state. The single ChangePasswordCommand checks which mode flag is set and runs the
 * matching delegate given to the parameterized constructor on a background task, raising
 * ChangingPassword while it works. Results come back through RunOnGuiAction, which shows message
 * boxes, switches modes through changeModeGui or closes the dialog through CloseDialog. After
 * construction, every mode switch and result message is skipped while RunOnGuiAction is null, so
 * the view has to set it and the other callback properties before the commands are used.
 */
using System;
using System.Windows.Input;
using System.Security;

using WinGuiV5.Utilities;
using System.Threading.Tasks;
using Zenlavo.Core.Exceptions;
using Zenlavo.Events.Api;
using Zenlavo.Core.Core;
using WinGuiV5.Model;
using Zenlavo.Events.Api.Controller;
using Zenlavo.CrossPlatform;
using System.Security.Cryptography;
using Zenlavo.Logger;
using Zenlavo.Core.Dal;
using Zenlavo.Windows.Logger;
using Zenlavo.MVVM.ViewModelBase;
using WinGuiV5.Model.Impl;
using WinGuiV5;
using static WinGuiV5.Utilities.MessageBoxShows;
using WinGuiV5.Properties;
using Garrimex.Asyncapi.Messages.Error.Types;

namespace WinGuiV5.ViewModel
{
	/// <summary>
	/// State is kept in bindable properties whose setters return early on an unchanged value and
	/// otherwise raise a change notification; the computed EditMode and CanChangeToCodeMode are
	/// notified from the setters they read.
	/// </summary>
	public class ChangePasswordViewModel : ViewModelBase
	{
        /// <summary>
        /// Bound from the password boxes; in code mode the current-password box is cleared and its
        /// new content is sent as the second argument of the code-based change.
        /// </summary>
        SecureString oldPassword;
        SecureString newPassword;
        SecureString newPasswordAgain;
        ICommand changePasswordCommand;
        ICommand forgotPasswordCommand;
        ICommand learnMoreAboutCodeCommand;
        ICommand learnMoreAboutUnlinkCommand;
        PasswordBoxStateColors passwordStateColor;
        string passwordStateInfo;
        bool? passwordStateOkay;
        PasswordBoxStateColors confirmPasswordStateColor;
        string confirmPasswordStateInfo;
        bool? confirmPasswordStateOkay;
        string passwordChangeButtonText;
        string passwordChangeButtonCancelText;
        bool wrongOldPassword;
        string currentPwdEmptyState;
        bool defaultMode;
        /// <summary>
        /// Set while the dialog offers to send a code by email, entered through
        /// ForgotPasswordCommand; changeModeGui keeps this and the other three mode flags mutually
        /// exclusive.
        /// </summary>
        bool bullshtMode;
        bool codeMode;
        bool finishedMode;
        /// <summary>
        /// Supplied by the view and used to run mode switches and message boxes; background work
        /// never touches those directly but always goes through this callback.
        /// </summary>
        Action<Action> runOnGuiAction;
        Action<bool> closeDialog;
        /// <summary>
        /// Busy flag raised for the length of each command's background work and lowered on every
        /// handled result.
        /// </summary>
        bool changingPassword;
        Action clearOldPassword;
        Action preValidateAsync;

        #region Commmands
        public SecureString OldPassword
        {
            get { return oldPassword; }
            // Object.Equals on SecureString compares references, so assigning a different instance
            // with the same characters still raises the notification.
            set { if (Object.Equals(oldPassword, value)) return; oldPassword = value; NotifyPropertyChanged("OldPassword"); }
        }

        public SecureString NewPassword
        {
            get { return newPassword; }
            set { if (Object.Equals(newPassword, value)) return; newPassword = value; NotifyPropertyChanged("NewPassword"); }
        }

        public SecureString NewPasswordAgain
        {
            get { return newPasswordAgain; }
            set { if (Object.Equals(newPasswordAgain, value)) return; newPasswordAgain = value; NotifyPropertyChanged("NewPasswordAgain"); }
        }

        public ICommand ChangePasswordCommand
        {
            get { return changePasswordCommand; }
            set { if (Object.Equals(changePasswordCommand, value)) return; changePasswordCommand = value; NotifyPropertyChanged("ChangePasswordCommand"); }
        }

        public ICommand ForgotPasswordCommand
        {
            get { return forgotPasswordCommand; }
            set { if (Object.Equals(forgotPasswordCommand, value)) return; forgotPasswordCommand = value; NotifyPropertyChanged("ForgotPasswordCommand"); }
        }

        public ICommand LearnMoreAboutCodeCommand
        {
            get { return learnMoreAboutCodeCommand; }
            set { if (Object.Equals(learnMoreAboutCodeCommand, value)) return; learnMoreAboutCodeCommand = value; NotifyPropertyChanged("LearnMoreAboutCodeCommand"); }
        }
        public ICommand LearnMoreAboutUnlinkCommand
        {
            get { return learnMoreAboutUnlinkCommand; }
            set { if (Object.Equals(learnMoreAboutUnlinkCommand, value)) return; learnMoreAboutUnlinkCommand = value; NotifyPropertyChanged("LearnMoreAboutUnlinkCommand"); }
        }
        #endregion

        #region Bindable properties

        public PasswordBoxStateColors PasswordStateColor
        {
            get { return passwordStateColor; }
            set
            {
                if (passwordStateColor == value) return;
                passwordStateColor = value;
                NotifyPropertyChanged("PasswordStateColor");
            }
        }
        public string PasswordStateInfo
        {
            get { return passwordStateInfo; }
            set { if (string.Equals(passwordStateInfo, value, StringComparison.Ordinal)) return; passwordStateInfo = value; NotifyPropertyChanged("PasswordStateInfo"); }
        }
        public bool? PasswordStateOkay
        {
            get { return passwordStateOkay; }
            // Nullable.Equals treats two nulls as equal but null and false as different, so all
            // three states (unset, okay, not okay) are notified as distinct values.
            set { if (Nullable.Equals(passwordStateOkay, value)) return; passwordStateOkay = value; NotifyPropertyChanged("PasswordStateOkay"); }
        }
        public PasswordBoxStateColors ConfirmPasswordStateColor
        {
            get { return confirmPasswordStateColor; }
            set { if (confirmPasswordStateColor == value) return; confirmPasswordStateColor = value; NotifyPropertyChanged("ConfirmPasswordStateColor"); }
        }
        public string ConfirmPasswordStateInfo
        {
            get { return confirmPasswordStateInfo; }
            set { if (string.Equals(confirmPasswordStateInfo, value, StringComparison.Ordinal)) return; confirmPasswordStateInfo = value; NotifyPropertyChanged("ConfirmPasswordStateInfo"); }
        }
        public bool? ConfirmPasswordStateOkay
        {
            get { return confirmPasswordStateOkay; }
            set { if (Nullable.Equals(confirmPasswordStateOkay, value)) return; confirmPasswordStateOkay = value; NotifyPropertyChanged("ConfirmPasswordStateOkay"); }
        }
        public string PasswordChangeButtonText
        {
            get { return passwordChangeButtonText; }
            set { if (string.Equals(passwordChangeButtonText, value, StringComparison.Ordinal)) return; passwordChangeButtonText = value; NotifyPropertyChanged("PasswordChangeButtonText"); }
        }
        public string PasswordChangeButtonCancelText
        {
            get { return passwordChangeButtonCancelText; }
            set { if (string.Equals(passwordChangeButtonCancelText, value, StringComparison.Ordinal)) return; passwordChangeButtonCancelText = value; NotifyPropertyChanged("PasswordChangeButtonCancelText"); }
        }

        public bool WrongOldPassword
        {
            get { return wrongOldPassword; }
            set { if (wrongOldPassword == value) return; wrongOldPassword = value; NotifyPropertyChanged("WrongOldPassword"); }
        }

        public string CurrentPwdEmptyState
        {
            get { return currentPwdEmptyState; }
            set { if (string.Equals(currentPwdEmptyState, value, StringComparison.Ordinal)) return; currentPwdEmptyState = value; NotifyPropertyChanged("CurrentPwdEmptyState"); }
        }


        public bool DefaultMode
        {
            get { return defaultMode; }
            set {
                if (defaultMode == value) return;

                // EditMode is computed from DefaultMode, so its notification is raised here as
                // well; otherwise bindings to EditMode would not refresh.
                defaultMode = value; NotifyPropertyChanged("EditMode"); NotifyPropertyChanged("DefaultMode");
            }
        }

        public bool BullshtMode
        {
            get { return bullshtMode; }
            set { if (bullshtMode == value) return; bullshtMode = value; NotifyPropertyChanged("BullshtMode"); }
        }

        public bool CodeMode
        {
            get { return codeMode; }
            set {
                if (codeMode == value) return;

                // EditMode and CanChangeToCodeMode both read CodeMode, so both are notified
                // alongside it.
                codeMode = value; NotifyPropertyChanged("EditMode"); NotifyPropertyChanged("CanChangeToCodeMode"); NotifyPropertyChanged("CodeMode");
            }
        }

        public bool FinishedMode
        {
            get { return finishedMode; }
            set { if (finishedMode == value) return; finishedMode = value; NotifyPropertyChanged("FinishedMode"); }
        }

        /// <summary>
        /// True in the password form and in code mode, false while offering to send a code and once
        /// finished.
        /// </summary>
        public bool EditMode => CodeMode || DefaultMode;

        public Action<Action> RunOnGuiAction
        {
            get { return runOnGuiAction; }
            set { if (Object.Equals(runOnGuiAction, value)) return; runOnGuiAction = value; NotifyPropertyChanged("RunOnGuiAction"); }
        }

        public Action<bool> CloseDialog
        {
            get { return closeDialog; }
            set { if (Object.Equals(closeDialog, value)) return; closeDialog = value; NotifyPropertyChanged("CloseDialog"); }
        }

        public bool ChangingPassword
        {
            get { return changingPassword; }
            set { if (changingPassword == value) return; changingPassword = value; NotifyPropertyChanged("ChangingPassword"); }
        }
        public Action ClearOldPassword
        {
            get { return clearOldPassword; }
            set { if (Object.Equals(clearOldPassword, value)) return; clearOldPassword = value; NotifyPropertyChanged("ClearOldPassword"); }
        }


        /// <summary>
        /// Only the first true flag counts, in the order default, send code, code, finished; for
        /// example (false, true, true, false) selects the send-code mode, and all four false
        /// changes nothing. It is called directly only from the constructors, and later switches go
        /// through changeMode.
        /// </summary>
        void changeModeGui(bool isDef,bool isBulsht,bool isCod,bool isFin)
        {
            if (isDef)
            {
                CurrentPwdEmptyState = Resources.ChangePassword_CurrentEmptyState;
                PasswordChangeButtonText = Resources.ChangePassword_ChangeButton;
                PasswordChangeButtonCancelText = Resources.MessageBox_Cancel;
                DefaultMode = true; BullshtMode = false; CodeMode = false; FinishedMode = false;
            }
            else if (isBulsht)
            {
                // Unlike the other branches, this one leaves CurrentPwdEmptyState as it was.
                PasswordChangeButtonText = Resources.ChangePassword_ChangeButton_SendCode;
                PasswordChangeButtonCancelText = Resources.MessageBox_Cancel;
                DefaultMode = false; BullshtMode = true; CodeMode = false; FinishedMode = false;
            }
            else if (isCod)
            {
                CurrentPwdEmptyState = Resources.ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState;
                // The current-password box is emptied through the view's callback, so text typed
                // in the normal form is not sent as the second argument of the code-based change.
                ClearOldPassword?.Invoke();
                PasswordChangeButtonText = Resources.ChangePassword_ChangeButton;
                PasswordChangeButtonCancelText = Resources.MessageBox_Cancel;
                DefaultMode = false; BullshtMode = false; CodeMode = true; FinishedMode = false;
            }
            else if (isFin)
            {
                // Finished mode turns the main button into the step that leads on to
                // gotoSecurityPortal and relabels the cancel button as close.
                PasswordChangeButtonText = Resources.ChangePassword_ChangeButtonWhenDone;
                PasswordChangeButtonCancelText = Resources.MessageBox_Close;
                DefaultMode = false; BullshtMode = false; CodeMode = false; FinishedMode = true;
            }
        }
        void changeMode(bool isDef, bool isBulsht, bool isCod, bool isFin)
        {
            // Mode switches from background work are marshalled through RunOnGuiAction; when it is
            // null the mode stays unchanged.
            RunOnGuiAction?.Invoke(() => changeModeGui(isDef, isBulsht, isCod, isFin));
        }


        public Action PreValidateAsync
        {
            get { return preValidateAsync; }
            set { if (Object.Equals(preValidateAsync, value)) return; preValidateAsync = value; NotifyPropertyChanged("PreValidateAsync"); }
        }

        #endregion

        /// <summary>
        /// Leaves every command null and IsRecoveryAdmin false; only the initial mode and its texts
        /// are set.
        /// </summary>
        [Obsolete("Use the parametered constructor")]
        public ChangePasswordViewModel()
        {
            changeModeGui(true, false, false, false);
        }

        bool isRecAdmin;
        public bool IsRecoveryAdmin
        {
            get { return isRecAdmin; }
            set {
                if (isRecAdmin == value) return;

                isRecAdmin = value;
                NotifyPropertyChanged("CanChangeToCodeMode");
                NotifyPropertyChanged("IsRecoveryAdmin");
            }
        }

        /// <summary>
        /// The switch to code mode is offered neither to recovery admins nor while code mode is
        /// already active; both setters it depends on notify it.
        /// </summary>
        public bool CanChangeToCodeMode => !IsRecoveryAdmin && !CodeMode;

        public ChangePasswordViewModel(
            bool isRecoveryAdmin,
            Func<SecureString, SecureString, Task<ErrorCode?>> changePassword,
            Func<Task<ErrorCode>> sendCodeViaEmail,
            Func<SecureString,SecureString,Task<ErrorCode>> changePasswordWithCode,
            Action gotoSecurityPortal)
        {
            // Stored first because the wrong-password branch of ChangePasswordCommand picks its
            // message from it.
            IsRecoveryAdmin = isRecoveryAdmin;
            PasswordChangeButtonText = Consts.DefaultChangePasswordText;
            // Enters the normal form directly rather than through changeMode, because
            // RunOnGuiAction is not yet set at this point; this also replaces the button text
            // assigned just above with the resource text.
            changeModeGui(true, false, false, false);

            // Switches to the send-code mode whatever mode is current, through the GUI callback.
            ForgotPasswordCommand = new DelegateCommand(arg =>
            {
                changeMode(false, true, false, false);
            });

            // Both help commands only open a web page; they do not change the dialog state.
            LearnMoreAboutCodeCommand = new DelegateCommand(arg =>
            {
                CommonUtils.NavigateToWebsite("https://zenlavo.com/faq/change-password-with-code");
            });

            LearnMoreAboutUnlinkCommand = new DelegateCommand(arg =>
            {
                CommonUtils.NavigateToWebsite("https://zenlavo.com/faq/how-to-unlink-a-device");
            });

            // One command serves all modes: the checks below run in the order default, send code,
            // code, finished, and each branch returns after starting its work, so exactly one runs
            // per click.
            ChangePasswordCommand = new DelegateCommand(arg =>
            {
                if (DefaultMode)
                {
                    // Raised on the calling thread before the task starts, so the busy state shows
                    // at once.
                    ChangingPassword = true;
                    // The work runs on a thread-pool task; an exception from changePassword is
                    // caught below, logged and shown as an unknown error, and the dialog stays
                    // open.
                    new Task(async () =>
                    {
                        ErrorCode? ret;
                        try
                        {
                            ret = await changePassword(OldPassword, NewPassword);
                        }
                        catch (Exception ex)
                        {
                            App.Current.Logger.LogError("Failed to change password! " + ex);
                            ChangingPassword = false;
                            RunOnGuiAction?.Invoke(() => ShowUnknownErrorDialog(Resources.ChangePassword_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error));
                            return;
                        }
                        // A null result counts as success: the dialog is closed with true and no
                        // message is shown.
                        if (ret == null)
                        {
                            RunOnGuiAction?.Invoke(() => CloseDialog?.SafeInvoke(true));
                            return;
                        }
                        ChangingPassword = false;
                        // Result handling is sent to the GUI callback as a whole, since it closes
                        // the dialog and shows message boxes.
                        RunOnGuiAction?.Invoke(async () =>
                        {
                            // A non-null code that is not an error also counts as success, but
                            // here a success message follows the close.
                            if (ret.HasValue && !ret.Value.IsError())
                            {
                                CloseDialog?.SafeInvoke(true);
                                // The 250 ms wait gives the dialog time to close before the
                                // message box appears; the same pause is used before each message
                                // that follows a close.
                                await Task.Delay(250);
                                ShowUnknownErrorDialog(Resources.ChangePassword_Successful, Resources.MessageBox_OK, MessageBoxIconTypes.Success);
                            }
                            else
                            {
                                switch (ret)
                                {
                                    // A wrong old password keeps the dialog open for another try;
                                    // recovery admins get their own text, and PreValidateAsync
                                    // then runs the view's pre-validation again.
                                    case ErrorCode.WrongPwd:
                                        if (IsRecoveryAdmin)
                                        {
                                            ShowUnknownErrorDialog(Resources.ChangePwd_oldPwdIsInvalid_Recovery, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                                        }
                                        else
                                        {
                                            ShowUnknownErrorDialog(Resources.ChangePwd_oldPwdIsInvalid, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                                        }
                                        PreValidateAsync?.SafeInvoke();
                                        break;
                                    // Insufficient rights closes the dialog with false and reports
                                    // a network failure.
                                    case ErrorCode.InsufficientRights:
                                        CloseDialog?.SafeInvoke(false);
                                        await Task.Delay(250);
                                        ShowUnknownErrorDialog(Resources.ChangePassword_FailedNetwork, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                                        PreValidateAsync?.SafeInvoke();
                                        break;
                                    // Any other error code closes the dialog with false, shows the
                                    // generic error and logs the code value.
                                    default:
                                        CloseDialog?.SafeInvoke(false);
                                        await Task.Delay(250);
                                        ShowUnknownErrorDialog(Resources.ChangePassword_UnknownError, Resources.MessageBox_OK, MessageBoxIconTypes.Error, true);
                                        App.Current.Logger.LogError("Failed to change password! " + ret);
                                        PreValidateAsync?.SafeInvoke();
                                        break;
                                }
                            }
                        });
                    }).Start();
                    return;
                }

                if (BullshtMode)
                {
                    // The request is handed to CallALongRunningProcess, and the busy flag is
                    // raised inside the delegate rather than before the hand-off.
                    AsyncExtension.CallALongRunningProcess<Task>(async () =>
                    {
                        ChangingPassword = true;
                        try
                        {
                            var result = await sendCodeViaEmail();
                            // On a failed send the message is shown and the mode stays unchanged,
                            // so the user can request the code again.
                            if (result.IsError())
                            {
                                RunOnGuiAction?.Invoke(() =>
                                {
                                    ShowUnknownErrorDialog(Resources.ChangePassword_SendCodeFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                                });
                                ChangingPassword = false;
                            }
                            else
                            {
                                ChangingPassword = false;
                                // A successful send moves to code mode, which clears the
                                // current-password box and changes its empty-state text.
                                changeMode(false, false, true, false);
                            }
                        }
                        finally
                        {
                            // Only matters when sendCodeViaEmail throws: the exception is not
                            // caught here, but the busy flag is still lowered before it leaves the
                            // delegate.
                            if (ChangingPassword)
                                ChangingPassword = false;
                        }
                    });
                    return;
                }

                if (CodeMode)
                {
                    // A local async void function, so it can be passed to the Task constructor as
                    // a plain Action.
                    async void Execute()
                    {
                        try
                        {
                            ChangingPassword = true;
                            // The new password goes first and the current-password box's content,
                            // re-entered after the box was cleared, goes second.
                            var ret = await changePasswordWithCode(NewPassword,OldPassword);
                            if (ret.IsError())
                            {
                                RunOnGuiAction?.Invoke(() =>
                                {
                                    // In this mode a wrong-password code is reported as an invalid
                                    // change code rather than as a wrong old password.
                                    if (ret==ErrorCode.WrongPwd)
                                    {
                                        ShowUnknownErrorDialog(Resources.PasswordChange_InvalidPasswordChangeCode, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                                        return;
                                    }

                                    ShowUnknownErrorDialog(Resources.ChangePassword_UnknownErrorViaCode, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                                });
                                ChangingPassword = false;
                            }
                            else
                            {
                                ChangingPassword = false;
                                // Success moves to finished mode; on an error code the mode stays
                                // unchanged so the input can be corrected and sent again.
                                changeMode(false, false, false, true);
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception is logged and shown as the code-mode unknown error, and
                            // the finally block lowers the busy flag that the try block left
                            // raised.
                            App.Current.Logger.LogError("Failed to change password with code! " + ex);
                            RunOnGuiAction?.Invoke(() => ShowUnknownErrorDialog(Resources.ChangePassword_UnknownErrorViaCode, Resources.MessageBox_OK, MessageBoxIconTypes.Error));
                        }
                        finally
                        {
                            if (ChangingPassword)
                                ChangingPassword = false;
                        }
                    }
                    new Task(Execute).Start();
                    return;
                }
                
                if (FinishedMode)
                {
                    // In finished mode the button opens the security portal through the
                    // constructor's delegate and then closes the dialog with true.
                    gotoSecurityPortal?.Invoke();
                    CloseDialog?.SafeInvoke(true);
                }
            });
        }
    }
}
