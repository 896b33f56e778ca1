/*
 * Hosts the SSO deactivation flow on top of SsoMainViewModelBase, which receives three dialog
 * parameter sets built from the logout, first-step and success resources. RestartFlow makes the
 * authentication view model current. When that view model reports a recovery code through
 * SsoRecoveryCodeGet, a new-password view model is created for that code. SsoDeactivationSucceed
 * ends the flow through FinishFlow, and ShowError forwards to the base ShowErrorMessage.
 */
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using GalaSoft.MvvmLight.Ioc;
using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Properties;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.ViewModel.SSO
{
    internal class SsoDeactivationMainViewModel : SsoMainViewModelBase,
        ISsoDeactivationMainHost
    {
        #region Properties

        public SsoDeactivationAuthenticationViewModel ViewModelAuthentication => viewModelAuthentication.Value;

        public SsoDeactivationNewPasswordViewModel.Factory ViewModelNewPasswordFactory =>
            viewModelNewPasswordFactory.Value;

        #endregion

        #region FactoryPattern

        /// <summary>
        /// Lazy creates the authentication view model on first access and then keeps it, so every
        /// RestartFlow returns to the same instance.
        /// </summary>
        private readonly Lazy<SsoDeactivationAuthenticationViewModel> viewModelAuthentication =
            SimpleIoc.Default.GetLazyNewInstance<SsoDeactivationAuthenticationViewModel>();

        private readonly Lazy<SsoDeactivationNewPasswordViewModel.Factory> viewModelNewPasswordFactory =
            SimpleIoc.Default.GetLazyNewInstance<SsoDeactivationNewPasswordViewModel.Factory>();

        #endregion

        public SsoDeactivationMainViewModel(
            ICoreService coreService,
            ILoginService loginService,
            IUserSpecificObjectsService userService,
            IToastManager toastManager,
            IDialogService dialogService) : base(
            new SsoDialogParams(
                Resources.SSO_DeactivationWindow_Logout_Dialog_Title,
                Resources.SSO_DeactivationWindow_Logout_Dialog_Message,
                Resources.SSO_DeactivationWindow_Logout_Dialog_ButtonPositive,
                Resources.SSO_DeactivationWindow_Logout_Dialog_ButtonNegative),
            new SsoDialogParams(
                Resources.SSO_DeactivationWindow_FirstStep_Title,
                Resources.SSO_DeactivationWindow_FirstStep_Message,
                null,
                Resources.SSO_DeactivationWindow_FirstStep_Button),
            new SsoDialogParams(
                Resources.SSO_DeactivationWindow_Success_Title,
                Resources.SSO_DeactivationWindow_Success_Message,
                null,
                Resources.SSO_DeactivationWindow_Success_Button),
            coreService,
            loginService,
            userService,
            toastManager,
            dialogService)
        {
        }

        protected override void RestartFlow()
        {
            ViewModelCurrent = ViewModelAuthentication;
        }

        #region IsSsHost implementations

        /// <summary>
        /// Each received code produces a fresh new-password view model, and the secure code is
        /// converted to a plain string at this point.
        /// </summary>
        public void SsoRecoveryCodeGet(System.Security.SecureString code) =>
            ViewModelCurrent = ViewModelNewPasswordFactory.Create(code.ToStringFromSecureString());

        public void SsoDeactivationSucceed()
        {
            FinishFlow();
        }

        /// <summary>
        /// With the defaults, a call that gives only a title shows that title with no message and
        /// NoError. A restartFlow of true, as passed for a misspelled recovery code, is forwarded
        /// unchanged.
        /// </summary>
        public System.Threading.Tasks.Task ShowError(string title = null, string message = null,
            ErrorCode errorCode = ErrorCode.NoError, bool restartFlow = false)
        {
            return ShowErrorMessage(title, message, errorCode, restartFlow);
        }

        #endregion
    }
}
