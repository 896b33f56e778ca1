/*
 * Wrappers that run a delegate and send any exception it throws either to an IErrorHandler or
 * straight to the logger. Overloads that take a handler fall back to the logging handler from
 * IErrorHandlerService, which is resolved only when an exception occurs. Overloads that take a
 * message log at error level through ILogger. None of them rethrows, so callers carry on after a
 * failure.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.ErrorHandler;

namespace WinGuiV5.Model.ErrorHandlers
{
    public static class ErrorHandlerUtils
    {
        /// <summary>
        /// A supplied handler replaces the default logging handler entirely.
        /// </summary>
        public static void HandleExceptions(Action act, IErrorHandler handler = null)
        {
            try
            {
                act();
            }
            catch (Exception ex)
            {

                (handler ?? GetLoggingErrorHandler()).HandleError(ex);
            }
        }

        public static void HandleExceptions(Action act, string message)
        {
            try
            {
                act();
            }
            catch (Exception ex)
            {
                // A null or empty message is replaced by "HandleExceptions" as the log text.
                SimpleIoc.Default.GetInstance<ILogger>().LogErrorAsync(string.IsNullOrEmpty(message) ? "HandleExceptions" : message, ex);
            }
        }

        public static T HandleExceptions<T>(Func<T> act, T defaultValue = default(T), string message = null)
        {
            try
            {
                return act();
            }
            catch (Exception ex)
            {
                SimpleIoc.Default.GetInstance<ILogger>().LogErrorAsync(string.IsNullOrEmpty(message) ? "HandleExceptions" : message, ex);
                // Callers cannot tell a failure apart from a call that itself returned
                // defaultValue.
                return defaultValue;
            }
        }

        public static async Task HandleExceptionsAsync(Func<Task> act, IErrorHandler handler = null)
        {
            try
            {
                // Awaiting inside the try catches both a synchronous throw from act and a fault of
                // the returned task.
                await act();
            }
            catch (Exception ex)
            {
                (handler ?? GetLoggingErrorHandler()).HandleError(ex);
            }            
        }

        public static async Task<T> HandleExceptionsAsync<T>(Func<Task<T>> act, IErrorHandler handler = null)
        {
            try
            {
                return await act();
            }
            catch (Exception ex)
            {
                (handler ?? GetLoggingErrorHandler()).HandleError(ex);
            }

            // Reached only after an exception has been caught, and gives null or zero for T.
            return default(T);
        }

        public static void HandleExceptions(Action act, Type dropExceptionsOfType, IErrorHandler handler = null)
        {
            try
            {
                act();
            }
            catch (Exception ex)
            {
                // The comparison is on the exact type, so subclasses of dropExceptionsOfType are
                // still handled, and a null type drops nothing.
                if (ex.GetType() != dropExceptionsOfType)
                {
                    (handler ?? GetLoggingErrorHandler()).HandleError(ex);
                }
            }
        }

        private static IErrorHandler GetLoggingErrorHandler()
        {
            return SimpleIoc.Default.GetInstance<IErrorHandlerService>().GetLoggingErrorHandler();
        }
    }
}
