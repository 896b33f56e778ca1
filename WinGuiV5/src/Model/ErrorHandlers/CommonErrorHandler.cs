/*
 * Defines two error handlers. ParseZenlavoPathErrorHandler reacts only to core exceptions, through
 * its base class: it brings the window forward and shows a message whose title includes ItemName.
 * CommonErrorHandler is the default handler. HandleError starts logging without waiting for it and
 * then maps the exception kind to a dialog. Network and other core errors get fixed resource
 * titles, unimplemented features get a warning or a toast, and GuiException supplies its own
 * title, message, icon and support flag. ShowErrorDialog is virtual and always runs on the GUI
 * thread.
 */
using System;
using System.Threading.Tasks;
using WinGuiV5.Exceptions;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Model.ErrorHandlers;
using Error = Zenlavo.AsyncApi.Messages.Error;
using WinGuiV5.Properties;
using GalaSoft.MvvmLight.Ioc;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using SmartFormat;

namespace WinGuiV5.Model.ErrorHandlers
{
    internal class ParseZenlavoPathErrorHandler : CoreExceptionOnlyErrorHandler
    {
        private readonly IDialogService _dialogService;
        private readonly IWindowService _windowService;

        /// <summary>
        /// Must be set before handling; SmartFormat substitutes it into the error title.
        /// </summary>
        public string ItemName { get; set; }

        public ParseZenlavoPathErrorHandler(IDialogService dialogService, IWindowService windowService)
        {
            this._dialogService = dialogService;
            this._windowService = windowService;
        }

        protected override async Task HandleCoreExceptionAsync(CoreException ce)
        {
            // The window is activated first so the dialog appears over a visible application.
            _windowService.ShowAndActivate();

            await _dialogService.ShowMessageAsync(
                Resources.OpenZenlavoPath_ErrorTitle.FormatSmart(ItemName),
                Resources.OpenZenlavoPath_ErrorMessage,
                Resources.MessageBox_OK,
                errorCode: ce.Error.Code,
                iconType: MessageBoxIconTypes.Error);
        }
    }

    public class CommonErrorHandler : IErrorHandler
    {
        public virtual void ShowErrorDialog(string title, string message = null, string okText = null, MessageBoxIconTypes icon = MessageBoxIconTypes.Error, Error.Types.ErrorCode errorCode = Error.Types.ErrorCode.Unknown, bool showSupport = true)
        {
            // Marshalled onto the GUI thread because HandleError can be reached from task
            // continuations running on any thread.
            DispatcherExtensions.RunOnGui(() =>
                MessageBoxShows.ShowUnknownErrorDialog(title, okText ?? Resources.MessageBox_OK, icon, errorCode, showSupport, message));
        }

        protected void ShowGenericErrorDialogForException(Exception exception)
        {
            // The first matching case wins. The network case and the not-implemented core case
            // must therefore stay above the general CoreException case, which would otherwise
            // absorb them.
            switch (exception)
            {
                case CoreException ce when ce.Error.Code == ErrorCode.Network:
                    // Keep it simple and identical for all features
                    ShowErrorDialog(Resources.NetworkError, null, null, MessageBoxIconTypes.Error, ce.Error.Code);
                    break;
                // A core error with code Unknown whose cause message contains
                // "MethodNotImplemented" is treated the same as a NotImplementedException.
                case CoreException ce when ce.Error.Code == ErrorCode.Unknown && ce.Error.Cause.Message.Contains("MethodNotImplemented"):
                case NotImplementedException _:
                    // When a modal dialog is already open, a toast is shown instead of stacking
                    // another dialog. Otherwise a warning dialog appears with the support option
                    // turned off.
                    if (SimpleIoc.Default.GetInstance<IDialogService>().IsModalDialogShowing())
                    {
                        ToastManager.Instance.ShowNotYetImplementedWarning();
                    }
                    else
                    {
                        ShowErrorDialog("The feature will be available soon.", null, null, MessageBoxIconTypes.Warning, ErrorCode.Unknown, false);
                    }
                    break;
                case CoreException ce:
                    ShowErrorDialog(Resources.UnknownError, null, null, MessageBoxIconTypes.Error, ce.Error.Code);
                    break;
                case GuiException ge:
                    ShowErrorDialog(ge.ErrorTitle, ge.ErrorMessage, null, ge.Icon, ErrorCode.Unknown, ge.ShowContactSupport);
                    break;
                default:
                    ShowErrorDialog(Resources.UnknownError);
                    break;
            }
        }

        /// <summary>
        /// Declared async void, so HandleError does not wait for logging and the dialog appears
        /// immediately. A GuiException is logged with its own file, member and line; any other
        /// exception is logged with Error severity.
        /// </summary>
        private async void LogAsync(Exception ex)
        {
            if (ex is GuiException ge)
            {
                await App.Current.Logger.LogAsync(ge.ToString(), ge.File, ge.Member, ge.Line);
                return;
            }

            await App.Current.Logger.LogAsync("Unhandled exception:", ex, Severity.Error);
        }

        /// <summary>
        /// Virtual, so subclasses can replace both the logging and the dialog behaviour.
        /// </summary>
        public virtual void HandleError(Exception ex)
        {
            LogAsync(ex);
            ShowGenericErrorDialogForException(ex);
        }
    }
}
