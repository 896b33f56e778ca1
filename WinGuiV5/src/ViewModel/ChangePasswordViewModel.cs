/*
 * Drives a password change dialog through four modes: default (old and new password), the Bullsht
 * panel that asks for a recovery code by email, code entry, and finished. OnNavigatedToAsync has
 * to run first, because it reads the recovery-admin flag, takes the email from the navigation
 * parameter, resets to default mode and builds the commands; until then ChangePasswordCommand and
 * ForgotPasswordCommand are null. ChangePasswordCommand branches on the current mode flag, runs
 * the matching core call inside Task.Run, and moves to the next mode through ChangeModeAsync,
 * which hands ChangeModeGui to DispatcherExtensions.RunOnGuiAsync. ChangingPassword is raised
 * around each core call, and ClearOldPassword is a callback assigned from outside that code mode
 * uses to blank the old password field.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel
{
    public class ChangePasswordViewModel : PasswordValidatorViewModel
    {
        private readonly ICoreService _coreService;
        public IDialogService DialogService { get; }
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        /// <summary>
        /// In code mode this field holds the recovery code rather than the current password,
        /// because the code branch of ChangePasswordCommand passes OldPassword as the code
        /// argument.
        /// </summary>
        private SecureString _oldPassword;
        private SecureString _newPassword;
        private SecureString _newPasswordAgain;
        private ICommand _changePwdCommand;
        private ICommand _forgotPwdCommand;
        private ICommand _learnMoreAboutCodeCommnad;
        private ICommand _learnMoreAboutUnlinkCommand;
        private readonly INavigationService _navigationService;
        private PasswordBoxStateColors _passwordStateColor;
        private string _passwordStateInfo;
        /// <summary>
        /// Flips together with CodeMode, and the CodeMode setter raises its notification: the
        /// remember label shows in code mode, the forgot label in every other mode.
        /// </summary>
        public string ForgotRememberText => CodeMode ? Properties.Resources.ChangePassword_RememberButton : Properties.Resources.ChangePassword_ForgotButton;
        private bool? _passwordStateOkay;
        private PasswordBoxStateColors _confirmPasswordStateColor;
        private string _confirmPasswordStateInfo;
        private bool? _confirmPasswordStateOkay;
        private string _passwordChangeButtonText;
        private string _passwordChangeButtonCancelText;
        private bool _wrongOldPassword;
        private string _currentPwdEmptyState;
        private bool _changingPassword;
        /// <summary>
        /// Backing store for a callback that ChangeModeGui invokes when entering code mode; it may
        /// be null, and the call is null-conditional.
        /// </summary>
        private Action _clearOldPassword;

        /// <summary>
        /// Parameterless constructor made for designer support
        /// </summary>
        [Obsolete("Use the parametered constructor")]
        public ChangePasswordViewModel()
        {
            // Only sets default mode; no services are stored and InitCommands is not called, so
            // the commands stay null on this path.
            ChangeModeGui(true, false, false, false); //default init
        }

        private bool _isRecoveryAdmin;

        public bool IsRecoveryAdmin
        {
            get { return _isRecoveryAdmin; }
            set
            {
                // CanChangeToCodeMode and CanChangeMode are computed from this flag, so their
                // notifications are raised here as well.
                if (_isRecoveryAdmin == value) return;
                _isRecoveryAdmin = value;
                NotifyPropertyChanged(nameof(CanChangeToCodeMode));
                NotifyPropertyChanged(nameof(CanChangeMode));
                NotifyPropertyChanged(nameof(IsRecoveryAdmin));
            }
        }

        private string _email;

        public string Email
        {
            get { return _email; }
            set
            {
                if (string.Equals(_email, value, StringComparison.Ordinal)) return;
                _email = value;
                NotifyPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// Example: IsRecoveryAdmin false and CodeMode true gives false; both false gives true. The
        /// CodeMode setter also notifies this property.
        /// </summary>
        public bool CanChangeToCodeMode => !IsRecoveryAdmin && !CodeMode;
        public bool CanChangeMode => !IsRecoveryAdmin;

        [PreferredConstructor()]
        public ChangePasswordViewModel(ICoreService coreService, IDialogService dialogService, IUserSpecificObjectsService userSpecificObjectsService, INavigationService navigationService)
        {
            _coreService = coreService;
            DialogService = dialogService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _navigationService = navigationService;
        }
        public override Task OnNavigatedToAsync(object parameter)
        {
            // A null or differently typed parameter returns immediately, leaving the email, the
            // mode and the commands untouched.
            var nav = parameter as ChangePasswordViewModelNavigationParameter;
            if (nav == null) return CompletedTask;

            // Read from the core cache on every navigation, so the recovery-admin wording and the
            // mode switch rules follow the current domain state.
            IsRecoveryAdmin = _coreService.Cache.UserspaceState.DomainIsRecoveryadmin;
            Email = nav.Email;
            PasswordChangeButtonText = Properties.Resources.ChangePassword_ChangeButton;
            // Every navigation starts again in default mode, even after an earlier visit ended in
            // the finished mode.
            ChangeModeGui(true, false, false, false); //default
            // Builds fresh command instances on each navigation; each new instance differs from
            // the old one, so its setter raises a change notification.
            InitCommands();
            return CompletedTask;
        }
        
        public SecureString OldPassword
        {
            get { return _oldPassword; }
            set
            {
                // SecureString does not override Equals, so this compares references: assigning
                // the same instance does nothing, while a new instance always notifies.
                if (Equals(_oldPassword, value)) return;
                _oldPassword = value;
                NotifyPropertyChanged(nameof(OldPassword));
            }
        }

        public SecureString NewPassword
        {
            get { return _newPassword; }
            set
            {
                if (Equals(_newPassword, value)) return;
                _newPassword = value;
                NotifyPropertyChanged(nameof(NewPassword));
            }
        }

        public SecureString NewPasswordAgain
        {
            get { return _newPasswordAgain; }
            set
            {
                if (Equals(_newPasswordAgain, value)) return;
                _newPasswordAgain = value;
                NotifyPropertyChanged(nameof(NewPasswordAgain));
            }
        }

        public ICommand ChangePasswordCommand
        {
            get { return _changePwdCommand; }
            set
            {
                if (Equals(_changePwdCommand, value)) return;
                _changePwdCommand = value;
                NotifyPropertyChanged(nameof(ChangePasswordCommand));
            }
        }

        public ICommand ForgotPasswordCommand
        {
            get { return _forgotPwdCommand; }
            set
            {
                if (Equals(_forgotPwdCommand, value)) return;
                _forgotPwdCommand = value;
                NotifyPropertyChanged(nameof(ForgotPasswordCommand));
            }
        }

        public ICommand LearnMoreAboutCodeCommand
        {
            get { return _learnMoreAboutCodeCommnad; }
            set
            {
                if (Equals(_learnMoreAboutCodeCommnad, value)) return;
                _learnMoreAboutCodeCommnad = value;
                NotifyPropertyChanged(nameof(LearnMoreAboutCodeCommand));
            }
        }
        public ICommand LearnMoreAboutUnlinkCommand
        {
            get { return _learnMoreAboutUnlinkCommand; }
            set
            {
                if (Equals(_learnMoreAboutUnlinkCommand, value)) return;
                _learnMoreAboutUnlinkCommand = value;
                NotifyPropertyChanged(nameof(LearnMoreAboutUnlinkCommand));
            }
        }
        public PasswordBoxStateColors PasswordStateColor
        {
            get { return _passwordStateColor; }
            set
            {
                if (_passwordStateColor == value) return;
                _passwordStateColor = value;
                NotifyPropertyChanged(nameof(PasswordStateColor));
            }
        }

        public string PasswordStateInfo
        {
            get { return _passwordStateInfo; }
            set
            {
                if (string.Equals(_passwordStateInfo, value, StringComparison.Ordinal)) return;
                _passwordStateInfo = value;
                NotifyPropertyChanged(nameof(PasswordStateInfo));
            }
        }

        public bool? PasswordStateOkay
        {
            get { return _passwordStateOkay; }
            set
            {
                if (_passwordStateOkay == value) return;
                _passwordStateOkay = value;
                NotifyPropertyChanged(nameof(PasswordStateOkay));
            }
        }


        public PasswordBoxStateColors ConfirmPasswordStateColor
        {
            get { return _confirmPasswordStateColor; }
            set
            {
                if (_confirmPasswordStateColor == value) return;
                _confirmPasswordStateColor = value;
                NotifyPropertyChanged(nameof(ConfirmPasswordStateColor));
            }
        }

        public string ConfirmPasswordStateInfo
        {
            get { return _confirmPasswordStateInfo; }
            set
            {
                if (string.Equals(_confirmPasswordStateInfo, value, StringComparison.Ordinal)) return;
                _confirmPasswordStateInfo = value;
                NotifyPropertyChanged(nameof(ConfirmPasswordStateInfo));
            }
        }

        public bool? ConfirmPasswordStateOkay
        {
            get { return _confirmPasswordStateOkay; }
            set
            {
                if (_confirmPasswordStateOkay == value) return;
                _confirmPasswordStateOkay = value;
                NotifyPropertyChanged(nameof(ConfirmPasswordStateOkay));
            }
        }

        public string PasswordChangeButtonText
        {
            get { return _passwordChangeButtonText; }
            set
            {
                if (string.Equals(_passwordChangeButtonText, value, StringComparison.Ordinal)) return;
                _passwordChangeButtonText = value;
                NotifyPropertyChanged("PasswordChangeButtonText");
            }
        }
        public string PasswordChangeButtonCancelText
        {
            get { return _passwordChangeButtonCancelText; }
            set
            {
                if (string.Equals(_passwordChangeButtonCancelText, value, StringComparison.Ordinal)) return;
                _passwordChangeButtonCancelText = value;
                NotifyPropertyChanged("PasswordChangeButtonCancelText");
            }
        }

        public bool WrongOldPassword
        {
            get { return _wrongOldPassword; }
            set
            {
                if (_wrongOldPassword == value) return;
                _wrongOldPassword = value;
                NotifyPropertyChanged(nameof(WrongOldPassword));
            }
        }
        private void InitCommands()
        {
            // In code mode this returns to the default panel; from any other mode, the finished
            // mode included, it opens the Bullsht panel.
            ForgotPasswordCommand = new AsyncDelegateCommand(async (arg) =>
            {
                if (CodeMode)
                {
                    await ChangeModeAsync(true, false, false, false); //go back to default
                    return;
                }
                await ChangeModeAsync(false, true, false, false); //go to bullsht panel
            });

            // Both link commands open a fixed page tagged with UTMsource.App and do not touch
            // dialog state.
            LearnMoreAboutCodeCommand = new DelegateCommand((arg) =>
            {
                CommonUtils.NavigateToWebsite($"https://zenlavo.example/faq/change-password-with-code", UTMsource.App);
            });
            
            LearnMoreAboutUnlinkCommand = new DelegateCommand((arg) =>
            {
                CommonUtils.NavigateToWebsite($"https://zenlavo.example/faq/how-to-unlink-a-device", UTMsource.App);
            });

            ChangePasswordCommand = new AsyncDelegateCommand(async (arg) =>
            {
                // Default branch: ChangingPassword is set before Task.Run and cleared as soon as
                // ChangePasswordAsync returns, before any message is shown. A null result means
                // the two-factor dialog closed without its handler reporting back, and then
                // nothing is shown.
                if (DefaultMode)
                {
                    ChangingPassword = true;
                    await Task.Run(async () =>
                    {
                        var ret = await ChangePasswordAsync(OldPassword, NewPassword, Email);
                        ChangingPassword = false;
                        if (ret == null) return;
                        await DispatcherExtensions.RunOnGuiAsync(async () =>
                        {
                            if(ret == null)
                                return;

                            // On success the change dialog is closed with a true result before the
                            // success message is shown.
                            if(!ret.Value.IsError())
                            {
                                DialogService.CloseLastDialog(true);
                                await Task.Delay(250); // give chance to close

                                await this.DialogService.ShowMessageAsync(Properties.Resources.ChangePassword_Successful, null, Properties.Resources.MessageBox_OK, null,
                                    ErrorCode.Success, iconType: MessageBoxIconTypes.Success, maxWidth: 550);
                                return;
                            }
                            // Switches on the nullable result. InvalidUserEmail comes from the
                            // elevated session started with the old password; it gets a
                            // recovery-admin-specific text and leaves the dialog open so the user
                            // can retry. BadFormat is reported as a network failure. Every other
                            // code closes the dialog with false, shows a generic error and is
                            // logged.
                            switch (ret)
                            {
                                case ErrorCode.InvalidUserEmail:
                                    if (!IsRecoveryAdmin)
                                    {
                                        await this.DialogService.ShowMessageAsync(Properties.Resources.ChangePwd_oldPwdIsInvalid, null, Properties.Resources.MessageBox_OK, null, ret.Value, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                    }
                                    else
                                    {
                                        await DialogService.ShowMessageAsync(Properties.Resources.ChangePwd_oldPwdIsInvalid_Recovery, null,
                                            Properties.Resources.MessageBox_OK, null,
                                            ret.Value, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                    }
                                    break;

                                case ErrorCode.BadFormat:
                                    DialogService.CloseLastDialog(false);
                                    await Task.Delay(250);
                                    await this.DialogService.ShowMessageAsync(Properties.Resources.ChangePassword_FailedNetwork, null, Properties.Resources.MessageBox_OK, null,
                                        ret.Value, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                    break;

                                default:
                                    DialogService.CloseLastDialog(false);
                                    await Task.Delay(250);
                                    await this.DialogService.ShowMessageAsync(Properties.Resources.ChangePassword_UnknownError, null, Properties.Resources.MessageBox_OK, null,
                                        ret.Value, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                    await App.Current.Logger.LogErrorAsync($"Failed to change password! {ret}");
                                    break;
                            }
                        });
                    });
                }
                else if(BullshtMode)
                {
                    // Bullsht branch: the flag is set inside Task.Run. An error shows the
                    // send-failed message and stays in this mode; success moves to code mode. The
                    // finally clears ChangingPassword even if a call throws.
                    await Task.Run(async () =>
                    {
                        ChangingPassword = true;
                        try
                        {
                            var ret = await SendCodeViaEmailAsync();
                            if (ret.IsError())
                            {
                                await this.DialogService.ShowMessageAsync(Properties.Resources.ChangePassword_SendCodeFailed, null, Properties.Resources.MessageBox_OK, null,
                                    ret, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                ChangingPassword = false;
                                return;
                            }

                            ChangingPassword = false;
                            await ChangeModeAsync(false, false, true, false); //go to code insert
                        }
                        finally
                        {
                            ChangingPassword = false;
                        }
                    });
                }
                else if(CodeMode)
                {
                    await Task.Run(async () =>
                    {
                        try
                        {
                            ChangingPassword = true;
                            // The new password goes first and OldPassword second, so the value
                            // typed into the old password box is sent as the code.
                            var ret = await ChangePasswordWithCodeAsync(NewPassword, OldPassword); //using oldPass field as Code.
                            if (ret.IsError())
                            {
                                // In code mode InvalidUserEmail is reported as an invalid change
                                // code; any other error gets the generic code-path message. The
                                // mode stays unchanged so the code can be re-entered.
                                await this.DialogService.ShowMessageAsync(ret == ErrorCode.InvalidUserEmail ? Properties.Resources.PasswordChange_InvalidPasswordChangeCode : Properties.Resources.ChangePassword_UnknownErrorViaCode,
                                    null, Properties.Resources.MessageBox_OK, null, ret, maxWidth: 550, iconType: MessageBoxIconTypes.Error);
                                ChangingPassword = false;
                                return;
                            }

                            ChangingPassword = false;
                            //success
                            await ChangeModeAsync(false, false, false, true); //go to finished 
                        }
                        finally
                        {
                            ChangingPassword = false;
                        }
                    });
                }
                else if(FinishedMode)
                {
                    // In finished mode the main button opens the security page of the account
                    // portal and then closes the dialog with a true result.
                    await GotoSecurityPortalAsync();
                    DialogService.CloseLastDialog(true);
                }
            });

        }

        #region modes:

        /*
        modes:
                normal:
                    o change email pass
                    o or pwd forgot
                        show bullsht
                             later send code >close change pwd dialog
                             send code >code insert panel:
                                change pwd:
                                    if ok message
                                    if fail message
                code:
                    change pwd:
                        if ok message
                        if fail message
             */

        private bool _defaultMode;
        /// <summary>
        /// Mode flags. ChangeModeGui writes all four, so after it runs exactly one is true; the
        /// public setters can still change them one at a time.
        /// </summary>
        private bool _bullshtMode;
        private bool _codeMode;
        private bool _finishedMode;


        /// <summary>
        /// changing to default now, or cancel forgot when in bullsht mode, this view shows super default screen.
        /// </summary>
        public bool DefaultMode
        {
            get { return _defaultMode; }
            set
            {
                if (_defaultMode == value) return;
                _defaultMode = value;
                // EditMode is computed from DefaultMode, so its notification is raised here too.
                NotifyPropertyChanged(nameof(EditMode));
                NotifyPropertyChanged(nameof(DefaultMode));
            }
        }
        /// <summary>
        /// send code please
        /// </summary>
        public bool BullshtMode
        {
            get { return _bullshtMode; }
            set
            {
                if (_bullshtMode == value) return;
                _bullshtMode = value;
                NotifyPropertyChanged(nameof(BullshtMode));
            }
        }
        /// <summary>
        /// input code 
        /// </summary>
        public bool CodeMode
        {
            get { return _codeMode; }
            set
            {
                if (_codeMode == value) return;
                _codeMode = value;
                // ForgotRememberText, EditMode and CanChangeToCodeMode all read CodeMode, so each
                // is notified when it changes.
                NotifyPropertyChanged(nameof(ForgotRememberText));
                NotifyPropertyChanged(nameof(EditMode));
                NotifyPropertyChanged(nameof(CanChangeToCodeMode));
                NotifyPropertyChanged(nameof(CodeMode));
            }
        }
        /// <summary>
        /// done message
        /// </summary>
        public bool FinishedMode
        {
            get { return _finishedMode; }
            set
            {
                if (_finishedMode == value) return;
                _finishedMode = value;
                NotifyPropertyChanged(nameof(FinishedMode));
            }
        }

        /// <summary>
        /// True in default and code modes and false in Bullsht and finished; for example, after
        /// ChangeModeGui(false, true, false, false) it is false.
        /// </summary>
        public bool EditMode => CodeMode || DefaultMode;

        public string CurrentPwdEmptyState
        {
            get { return _currentPwdEmptyState; }
            set
            {
                if (string.Equals(_currentPwdEmptyState, value, StringComparison.Ordinal)) return;
                _currentPwdEmptyState = value;
                NotifyPropertyChanged(nameof(CurrentPwdEmptyState));
            }
        }

        /// <summary>
        /// The first true argument wins, in the order default, Bullsht, code, finished: (false,
        /// true, true, false) ends in Bullsht mode, and all false changes nothing. Texts are set
        /// before the flags. The Bullsht and finished branches leave CurrentPwdEmptyState as it
        /// was, so it keeps the text from the previous mode.
        /// </summary>
        private void ChangeModeGui(bool isDef, bool isBulsht, bool isCod, bool isFin)
        {
            if (isDef)
            {
                CurrentPwdEmptyState = Properties.Resources.ChangePassword_CurrentEmptyState;
                PasswordChangeButtonText = Properties.Resources.ChangePassword_ChangeButton;
                PasswordChangeButtonCancelText = Properties.Resources.MessageBox_Cancel;
                DefaultMode = true;
                BullshtMode = false;
                CodeMode = false;
                FinishedMode = false;
                return;
            }
            if (isBulsht)
            {
                PasswordChangeButtonText = Properties.Resources.ChangePassword_ChangeButton_SendCode;
                PasswordChangeButtonCancelText = Properties.Resources.MessageBox_Cancel;
                DefaultMode = false;
                BullshtMode = true;
                CodeMode = false;
                FinishedMode = false;
                return;
            }
            if (isCod) // code mode
            {
                CurrentPwdEmptyState = Properties.Resources.ChangePassword_CurrentPasswordWhenSecurityCodeModeEmptyState;
                // Clears the old password field on entry to code mode, so the field starts empty
                // before it is reused for the code.
                ClearOldPassword?.Invoke();
                PasswordChangeButtonText = Properties.Resources.ChangePassword_ChangeButton;
                PasswordChangeButtonCancelText = Properties.Resources.MessageBox_Cancel;
                DefaultMode = false;
                BullshtMode = false;
                CodeMode = true;
                FinishedMode = false;
                return;
            }
            if (isFin)
            {
                PasswordChangeButtonText = Properties.Resources.ChangePassword_ChangeButtonWhenDone;
                PasswordChangeButtonCancelText = Properties.Resources.MessageBox_Close;
                DefaultMode = false;
                BullshtMode = false;
                CodeMode = false;
                FinishedMode = true;
                return;
            }
        }
        /// <summary>
        /// Used by command bodies that run inside Task.Run, so the mode flags and texts are changed
        /// through RunOnGuiAsync instead of on the worker thread.
        /// </summary>
        private async Task ChangeModeAsync(bool isDef, bool isBulsht, bool isCod, bool isFin)
        {
            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                ChangeModeGui(isDef, isBulsht, isCod, isFin);
            });
        }
        #endregion

        /// <summary>
        /// Starts an elevated session with the old password and returns that session's error code
        /// if it fails. If the session reports two-factor options, the change is handed to
        /// TwoFactorAuthModel and its result handler. Otherwise ChangePasswordAsync is called on
        /// the core directly. A null return means no result was reported.
        /// </summary>
        private async Task<ErrorCode?> ChangePasswordAsync(SecureString oldPass, SecureString newPass, string email)
        {
            // Holder for the error written by the two-factor handler closure. Its anonymous-type
            // instance cannot be changed, so the handler replaces the whole object instead of
            // setting a field.
            var act = new
            {
                error = (Error)null,
            };

            {
                var (ret, e) = await _coreService.Core.StartElevatedSessionAsync(oldPass.ToStringFromSecureString()).CallAsync();
                if (e.IsNotError())
                {
                    // A null response or a null option list counts as zero options and takes the
                    // direct change path.
                    if ((ret?.TwoFactorOption?.Count ?? 0) > 0)
                    {
                        var twoFactorAuthModel = SimpleIoc.Default.GetInstance<TwoFactorAuthModel>(true, false);
                        var twoFactorModelInputParameters = new TwoFactorModelInputParameters();
                        twoFactorModelInputParameters.AvaliableTwoFactorOptions = ret.TwoFactorOption?.ToList();
                        twoFactorModelInputParameters.Credentials = new RegisterCredentials() { UserEmail = email, Password = oldPass };
                        twoFactorModelInputParameters.NewPassword = newPass;
                        // The handler maps a null error to Success. For example, a handler call
                        // with err null leads ChangePasswordAsync to return ErrorCode.Success.
                        twoFactorModelInputParameters.ChangePasswordResultHandler = (a, err) => { act = new { error = err ?? new Error() { Code = ErrorCode.Success } }; };
                        twoFactorAuthModel.Initialize(twoFactorModelInputParameters);
                        twoFactorAuthModel.TwoFactorAuthVm.IsEmbedded = true;
                        // Cleared before the dialog opens, so if the handler never runs, the
                        // return below yields null and the caller shows no message.
                        act = null;
                        await DispatcherExtensions.RunOnGuiAsync(() =>
                        {
                            return DialogService.ShowDialogAsync(new TwoFactorAuthViewModelPlaceHolder()); //fake view model!
                        });
                        return act?.error?.Code;
                    }
                    else
                    {
                        var changeError = await _coreService.Core.ChangePasswordAsync(newPass.ToStringFromSecureString(), false).CallAsync();
                        // A null error object from the core call is treated as success.
                        return changeError?.Code ?? ErrorCode.Success;
                    }
                }
                // Error from starting the elevated session; a wrong old password surfaces here,
                // for example as InvalidUserEmail, which the caller handles.
                return e.Code;
            }
        }
        /// <summary>
        /// Returns Success if the recovery email request completes. A CoreException is logged and
        /// its code returned. Any other exception falls through to Unknown without being logged.
        /// </summary>
        private async Task<ErrorCode> SendCodeViaEmailAsync()
        {
            try
            {
                await _coreService.Core.RequestPasswordRecoveryEmailAsync();
                return ErrorCode.Success;
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogErrorAsync("Error while RequestPasswordRecoveryEmailAsync", e);
                return e.Error.Code;
            }
            catch
            {

            }
            return ErrorCode.Unknown;
        }

        private async Task<ErrorCode> ChangePasswordWithCodeAsync(SecureString newPass, SecureString code)
        {
            try
            {
                // The code is converted with ToStringFromSecureString and the new password with
                // ToPasswordFromSecureString. A null response or a null error yields Success.
                return (await _coreService.Core.RecoverPasswordAsync(code.ToStringFromSecureString(), newPass.ToPasswordFromSecureString()))?.Error?.Code ?? ErrorCode.Success;
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogErrorAsync("Error while RequestPasswordRecoveryEmailAsync", e);
                // A CoreException without an Error object yields Unknown; other exceptions are
                // caught below and also give Unknown.
                return e.Error?.Code ?? ErrorCode.Unknown;
            }
            catch
            {

            }
            return ErrorCode.Unknown;
        }

        private async Task GotoSecurityPortalAsync()
        {
            // ILoginService is resolved from SimpleIoc.Default when this is called rather than
            // injected through the constructor.
            var vl = SimpleIoc.Default.GetInstance<ILoginService>();
            await vl.NavigateToAccountPortalAsync(GetAccountPortalUrl.Types.Subpage.Security);
        }

        /// <summary>
        /// Assigned both from command bodies and from inside Task.Run, so its change notification
        /// can be raised off the GUI thread, as in the Bullsht branch, where it is set first thing
        /// inside Task.Run.
        /// </summary>
        public bool ChangingPassword
        {
            get { return _changingPassword; }
            set
            {
                if (_changingPassword == value) return;
                _changingPassword = value;
                NotifyPropertyChanged(nameof(ChangingPassword));
            }
        }

        /// <summary>
        /// Assigned from outside this class; ChangeModeGui calls it only when switching to code
        /// mode, and a null value is skipped.
        /// </summary>
        public Action ClearOldPassword
        {
            get { return _clearOldPassword; }
            set
            {
                if (Equals(_clearOldPassword, value)) return;
                _clearOldPassword = value;
                NotifyPropertyChanged(nameof(ClearOldPassword));
            }
        }
    }
}
