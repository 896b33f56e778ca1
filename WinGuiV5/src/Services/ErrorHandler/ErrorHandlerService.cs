/*
 * Hands out three error handlers, each created on first request and then reused, so repeated calls
 * return the same instance.
 */
using WinGuiV5.Model.ErrorHandlers;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services.ErrorHandler
{
    public class ErrorHandlerService : IErrorHandlerService
    {
        private CommonErrorHandler _commonErrorHandler;
        private LoggingErrorHandler _loggingErrorHandler;
        private CoreExceptionOnlyErrorHandler _coreExceptionOnlyErrorHandler;

        public IErrorHandler GetCommonErrorHandler()
        {
            return _commonErrorHandler ?? (_commonErrorHandler = new CommonErrorHandler());
        }

        public IErrorHandler GetLoggingErrorHandler()
        {
            // The logging handler is built with Info severity.
            return _loggingErrorHandler ?? (_loggingErrorHandler = new LoggingErrorHandler(Log.Types.Severity.Info));
        }

        public IErrorHandler GetCoreExceptionOnlyErrorHandler()
        {
            return _coreExceptionOnlyErrorHandler ?? (_coreExceptionOnlyErrorHandler = new CoreExceptionOnlyErrorHandler());
        }
    }
}
