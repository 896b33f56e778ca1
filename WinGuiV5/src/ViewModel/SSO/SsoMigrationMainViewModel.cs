/*
 * Supplies the migration flow's own texts to the step-hosting base class and implements the host
 * methods that switch the current step. Password, send-code, activation and new-password steps are
 * resolved lazily from SimpleIoc and then reused. Two-factor steps are built anew from a cached
 * factory. Errors go through the base class, which keeps the step to return to. Restarting and
 * showing the password step both lead to the same reused elevate-session instance.
 */
using System;
using System.Collections.Generic;
using System.Security;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;


namespace WinGuiV5.ViewModel.SSO
{
    /// <summary>
    /// Concrete migration flow; each host method switches the current step.
    /// </summary>
    internal class SsoMigrationMainViewModel : SsoMainViewModelBase, ISsoMigrationMainHost
    {
        /// <summary>
        /// The first read creates the instance, so a RestartFlow call, even from the first step's
        /// button, is what builds this step.
        /// </summary>
        public SsoMigrationElevateSessionViewModel ViewModelElevateSession => viewModelElevateSession.Value;

        public SsoMigrationSendCodeViewModel ViewModelSendCode => viewModelSendCode.Value;

        public SsoMigrationActivateViewModel ViewModelActivate => viewModelActivate.Value;

        /// <summary>
        /// Only the factory is cached here; every ShowTwoFactor call gets a new step from it.
        /// </summary>
        public SsoMigrationTwoFactorViewModel.Factory ViewModelTwoFactorFactory => viewModelTwoFactorFactory.Value;

        public SsoMigrationNewPasswordViewModel ViewModelNewPassword => viewModelNewPassword.Value;

        /// <summary>
        /// Step view models are created on first use and reused, so returning to a step keeps its
        /// earlier state; two-factor steps come fresh from a factory each time.
        /// </summary>
        private readonly Lazy<SsoMigrationElevateSessionViewModel> viewModelElevateSession = SimpleIoc.Default.GetLazyNewInstance<SsoMigrationElevateSessionViewModel>();
        private readonly Lazy<SsoMigrationActivateViewModel> viewModelActivate = SimpleIoc.Default.GetLazyNewInstance<SsoMigrationActivateViewModel>();
        private readonly Lazy<SsoMigrationSendCodeViewModel> viewModelSendCode = SimpleIoc.Default.GetLazyNewInstance<SsoMigrationSendCodeViewModel>();
        private readonly Lazy<SsoMigrationTwoFactorViewModel.Factory> viewModelTwoFactorFactory = SimpleIoc.Default.GetLazyNewInstance<SsoMigrationTwoFactorViewModel.Factory>();
        private readonly Lazy<SsoMigrationNewPasswordViewModel> viewModelNewPassword = SimpleIoc.Default.GetLazyNewInstance<SsoMigrationNewPasswordViewModel>();

        /// <summary>
        /// The finish message is chosen once, here: if DomainIsAdmin is true at construction, the
        /// admin text is used for the rest of this object's life. The first step has only a
        /// negative button, which calls RestartFlow and so moves to the password step.
        /// </summary>
        public SsoMigrationMainViewModel(ICoreService coreService, ILoginService loginService, IUserSpecificObjectsService userService, IToastManager toastManager, IDialogService dialogService)
            : base
            (
                new SsoDialogParams
                (
                    title: Resources.SSO_MigrationWindow_Logout_Dialog_Title,
                    message: Resources.SSO_MigrationWindow_Logout_Dialog_Message,
                    buttonPositiveText: Resources.SSO_MigrationWindow_Logout_Dialog_ButtonPositive,
                    buttonNegativeText: Resources.SSO_MigrationWindow_Logout_Dialog_ButtonNegative
                ),
                new SsoDialogParams
                (
                    title: Resources.SSO_MigrationWindow_FirstStep_Title,
                    message: Resources.SSO_MigrationWindow_FirstStep_Message,
                    buttonNegativeText: Resources.SSO_MigrationWindow_FirstStep_Button
                ),
                new SsoDialogParams
                (
                    title: Resources.SSO_MigrationWindow_Finish_Title,
                    message: userService.UserSpecificObjects.UserspaceState.DomainIsAdmin
                        ? Resources.SSO_MigrationWindow_Finish_Admin_Message
                        : Resources.SSO_MigrationWindow_Finish_Message,
                    buttonNegativeText: Resources.SSO_MigrationWindow_Finish_Button
                ),
                coreService, loginService, userService, toastManager, dialogService
            )
        {
        }

        /// <summary>
        /// Restarting always returns to the password step, whose attach stops any elevated session.
        /// </summary>
        protected override void RestartFlow()
            => ViewModelCurrent = ViewModelElevateSession;
        
        /// <summary>
        /// FinishFlow also keeps Close disabled, so the success step's button, which closes the
        /// last dialog, is the way out.
        /// </summary>
        public void SsoActivationSucceed()
            => FinishFlow();

        /// <summary>
        /// The activation step is the same reused instance each time, so it keeps any state from an
        /// earlier visit.
        /// </summary>
        public void SsoElevationSucceed()
            => ViewModelCurrent = ViewModelActivate;

        /// <summary>
        /// This is the same as a restart, so it reaches the same reused password step.
        /// </summary>
        public void ShowElevateSession()
            => RestartFlow();

        public void ShowSendCode()
            => ViewModelCurrent = ViewModelSendCode;

        /// <summary>
        /// Like the other reused steps, the new-password step keeps its state between visits.
        /// </summary>
        public void ShowChangePassword()
            => ViewModelCurrent = ViewModelNewPassword;

        /// <summary>
        /// A new two-factor step is built per call, carrying the password and the options from the
        /// elevation result.
        /// </summary>
        public void ShowTwoFactor(SecureString password, List<TwoFactorOption> twoFactorOption)
            => ViewModelCurrent = ViewModelTwoFactorFactory.Create(password, twoFactorOption);

        /// <summary>
        /// With restartFlow true, OK sends the user to the password step and does not restore the
        /// earlier one. In both cases the returned task completes after that switch.
        /// </summary>
        public System.Threading.Tasks.Task ShowError(string title = null, string message = null, Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode errorCode = Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.General, bool restartFlow = false)
            => ShowErrorMessage(title, message, errorCode, restartFlow);
    }
}
