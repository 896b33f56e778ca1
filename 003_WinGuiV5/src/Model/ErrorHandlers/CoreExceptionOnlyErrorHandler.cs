using System;
using Zenlavo.AsyncApi.Messages.Log.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;

namespace WinGuiV5.Model.ErrorHandlers
{
    class CoreExceptionOnlyErrorHandler : CommonErrorHandler
    {
        public override void HandleError(Exception ex)
        {
            // Only GuiException and CoreException reach the user as a dialog; everything else is
            // logged and returns early, skipping the second log below.
            if (ex is GuiException || ex is CoreException)
            {
                ShowGenericErrorDialogForException(ex);
            }
            else
            {
                App.Current.Logger.LogErrorAsync("Unhandled error:", ex);

                return;
            }

            App.Current.Logger.LogAsync("Unhandled exception:", ex, Severity.Error);
        }

        public static void ShowUnexpectedError()
        {
            new CoreExceptionOnlyErrorHandler().HandleError(new UnexpectedException());
        }
    }
}
