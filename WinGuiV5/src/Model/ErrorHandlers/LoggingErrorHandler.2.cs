/*
 * Logs any exception, tagged "LoggingErrorHandler.HandleError", at a chosen severity that defaults
 * to Error; no dialog is shown.
 */
using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Model.ErrorHandlers
{
    class LoggingErrorHandler : IErrorHandler
    {
        private readonly Log.Types.Severity _severity;

        public LoggingErrorHandler(Log.Types.Severity severity = Log.Types.Severity.Error)
        {
            _severity = severity;
        }

        public void HandleError(Exception ex)
        {
            // The log call's task is not awaited.
            App.Current.Logger.LogAsync(nameof(LoggingErrorHandler) + '.' + nameof(HandleError), ex, _severity);
        }
    }
}
