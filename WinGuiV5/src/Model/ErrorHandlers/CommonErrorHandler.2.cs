/*
 * Turns an exception into a log entry and a user-facing dialog. HandleError starts logging without
 * waiting for it, then picks a dialog by exception kind and error code, in a fixed order. Every
 * branch ends in the virtual ShowErrorDialog, except the not-implemented case while a modal is
 * open, which shows a toast. Subclasses can therefore reroute display, or call
 * ShowGenericErrorDialogForException directly.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Exceptions;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Model.ErrorHandlers
{
    public class CommonErrorHandler : IErrorHandler
    {
        public virtual void ShowErrorDialog(
            string title,
            string message = null,
            string okText = null,
            MessageBoxIconTypes icon = MessageBoxIconTypes.Error,
            Error.Types.ErrorCode errorCode = Error.Types.ErrorCode.ClientError,
            bool showSupport = true)
        {
            // A null okText falls back to the localized OK label.
            MessageBoxShows.ShowUnknownErrorDialog(title, okText ?? Properties.Resources.MessageBox_OK, icon, errorCode, showSupport, message);
        }

        protected void ShowGenericErrorDialogForException(Exception ex)
        {
            CoreException coreEx = ex as CoreException;

            // Checked before the generic core-error branch, so NetworkUnavailable gets its own
            // title instead of UnknownError.
            if (coreEx != null && coreEx.Error.Code == Error.Types.ErrorCode.NetworkUnavailable)
            {
                this.ShowErrorDialog(
                    Properties.Resources.NetworkError,
                    icon: MessageBoxIconTypes.Error,
                    errorCode: coreEx.Error.Code);
                return;
            }

            // A ClientError core exception whose cause message lacks the MethodNotImplemented
            // marker skips this branch and falls through to the UnknownError dialog with code
            // ClientError.
            if (ex is NotImplementedException || (coreEx != null && coreEx.Error.Code == Error.Types.ErrorCode.ClientError && coreEx.Error.Cause.Message.Contains("MethodNotImplemented")))
            {
                IDialogService _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();

                // Opening another dialog over an open modal is avoided here by showing a toast
                // instead.
                if (_dialogService.IsModalDialogShowing())
                {
                    ToastManager.Instance.ShowNotYetImplementedWarning();
                    return;
                }

                // Warning icon and no support option, since this is not a failure report.
                this.ShowErrorDialog("The feature will be available soon.", null, null, MessageBoxIconTypes.Warning, Error.Types.ErrorCode.ClientError, false);
                return;
            }

            if (coreEx != null)
            {
                this.ShowErrorDialog(Properties.Resources.UnknownError, icon: MessageBoxIconTypes.Error, errorCode: coreEx.Error.Code);
                return;
            }

            // GuiException supplies its own title, message, icon and support flag.
            if (ex is GuiException guiEx)
            {
                this.ShowErrorDialog(guiEx.ErrorTitle, guiEx.ErrorMessage, null, guiEx.Icon, Error.Types.ErrorCode.ClientError, guiEx.ShowContactSupport);
            }
            else
            {
                this.ShowErrorDialog(Properties.Resources.UnknownError, null, null, MessageBoxIconTypes.Error, Error.Types.ErrorCode.ClientError);
            }
        }

        /// <summary>
        /// async void, so HandleError continues to the dialog without awaiting the log write.
        /// GuiException is logged with its recorded file, member and line.
        /// </summary>
        private async void LogAsync(Exception ex)
        {
            if (ex is GuiException guiEx)
            {
                await App.Current.Logger.LogAsync(guiEx.ToString(), guiEx.File, guiEx.Member, guiEx.Line);
            }
            else
            {
                await App.Current.Logger.LogAsync("Unhandled exception:", ex);
            }
        }

        public virtual void HandleError(Exception ex)
        {
            LogAsync(ex);
            ShowGenericErrorDialogForException(ex);
        }
    }
}
