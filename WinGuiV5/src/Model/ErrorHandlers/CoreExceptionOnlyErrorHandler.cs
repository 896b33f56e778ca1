/*
 * Error handler that shows a dialog only for core and GUI exceptions and only logs everything
 * else.
 */
using System;
using System.Threading.Tasks;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;

namespace WinGuiV5.Model.ErrorHandlers
{
    class CoreExceptionOnlyErrorHandler : CommonErrorHandler
    {
        public override void HandleError(Exception ex)
        {
            if (ex is CoreException ce)
            {
                // This call is not awaited, so HandleError can return while an overriding async
                // handler is still running, and the log entry below is written without waiting for
                // it.
                HandleCoreExceptionAsync(ce);
            }
            else if (ex is GuiException)
            {
                ShowGenericErrorDialogForException(ex);
            }
            else
            {
                // Other exceptions get no dialog and return early, which skips the second log
                // entry below.
                App.Current.Logger.LogErrorAsync("Unhandled error:", ex);

                return;
            }

            // Reached only for core and GUI exceptions, after their dialog has been requested.
            App.Current.Logger.LogAsync("Unhandled exception:", ex, Severity.Error);
        }

        /// <summary>
        /// Shows the dialog for a core exception; handlers with their own message override it.
        /// </summary>
        protected virtual Task HandleCoreExceptionAsync(CoreException ce)
        {
            ShowGenericErrorDialogForException(ce);
            return Task.CompletedTask;
        }

        public static void ShowUnexpectedError()
        {
            // Sends an UnexpectedException through a new handler, so which branch runs depends on
            // which of the two checked exception types it derives from, if any.
            new CoreExceptionOnlyErrorHandler().HandleError(new UnexpectedException());
        }
    }
}
