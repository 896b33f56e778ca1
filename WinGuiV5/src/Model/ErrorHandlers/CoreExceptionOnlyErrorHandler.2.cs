/*
 * Shows dialogs only for GuiException and CoreException, then logs them. Any other exception is
 * logged as an error with no dialog. Base logging is bypassed.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;

namespace WinGuiV5.Model.ErrorHandlers
{
    class CoreExceptionOnlyErrorHandler : CommonErrorHandler
    {
        public override void HandleError(Exception ex)
        {
            if (ex is GuiException || ex is CoreException)
            {
                ShowGenericErrorDialogForException(ex);
            }
            else
            {
                App.Current.Logger.LogErrorAsync("Unhandled error:", ex);
                return;
            }

            App.Current.Logger.LogAsync("Unhandled exception:", ex);
        }

        public static void ShowUnexpectedError()
        {
            // Routes a new UnexpectedException through HandleError on a fresh handler.
            new CoreExceptionOnlyErrorHandler().HandleError(new UnexpectedException());
        }
    }
}
