/*
 * Error handler that only logs the exception, at the severity chosen at construction (Warning by
 * default), and shows nothing to the user.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using static Zenlavo.AsyncApi.Messages.Log.Types;
using WinGuiV5.Model.ErrorHandlers;

namespace WinGuiV5.Model.ErrorHandlers
{
    class LoggingErrorHandler : IErrorHandler
    {
        private readonly Severity _severity;

        public LoggingErrorHandler(Severity severity = Severity.Warning)
        {
            _severity = severity;
        }

        public void HandleError(Exception ex)
        {
            // ILogger is resolved on every call, and the logging call is not awaited.
            SimpleIoc.Default.GetInstance<ILogger>().LogAsync("LoggingErrorHandler.HandleError", ex, _severity);
        }
    }
}
