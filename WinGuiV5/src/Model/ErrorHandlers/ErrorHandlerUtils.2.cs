/*
 * Static wrappers that run an action or delegate and keep its exceptions from reaching the caller.
 * Some overloads send failures to an IErrorHandler, defaulting to a LoggingErrorHandler at Error
 * severity. Others log a message and, where a value is expected, return a fallback.
 */
using System;
using System.Threading.Tasks;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.ErrorHandlers
{
    public static class ErrorHandlerUtils
    {
        public static void HandleExceptions(Action act, IErrorHandler handler = null)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                (handler ?? new LoggingErrorHandler()).HandleError(e);
            }
        }

        /// <summary>
        /// Logs with the given message, or with the method name when the message is null or empty.
        /// The log call is fire-and-forget.
        /// </summary>
        public static void HandleExceptions(Action act, string message)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync(message.IsNotNullOrEmpty() ? message : nameof(HandleExceptions), e).FireAndForgetQuietAsync();
            }
        }

        /// <summary>
        /// On failure the caller gets defaultValue. For example, HandleExceptions(() =&gt;
        /// int.Parse("x"), -1) logs the error and returns -1.
        /// </summary>
        public static T HandleExceptions<T>(Func<T> act, T defaultValue = default(T), string message = null)
        {
            try
            {
                return act();
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync(message.IsNotNullOrEmpty() ? message : nameof(HandleExceptions), e).FireAndForgetQuietAsync();
                return defaultValue;
            }
        }

        /// <summary>
        /// Exceptions thrown synchronously by act, or from the awaited task, both land in the
        /// handler.
        /// </summary>
        public static async Task HandleExceptionsAsync(Func<Task> act, IErrorHandler handler = null)
        {
            try
            {
                await act();
            }
            catch (Exception e)
            {
                (handler ?? new LoggingErrorHandler()).HandleError(e);
            }
        }

        public static async Task<T> HandleExceptionsAsync<T>(Func<Task<T>> act, IErrorHandler handler = null)
        {
            try
            {
                return await act();
            }
            catch (Exception e)
            {
                (handler ?? new LoggingErrorHandler()).HandleError(e);
                // default(T) on failure: null for reference types, 0 for int.
                return default;
            }
        }

        public static void HandleExceptions(Action act, Type dropExceptionsOfType, IErrorHandler handler = null)
        {
            try
            {
                act();
            }
            catch (Exception e)
            {
                // Exact type match only, so derived types are not dropped. For example, dropping
                // typeof(OperationCanceledException) still reports a TaskCanceledException.
                if (e.GetType() == dropExceptionsOfType)
                {
                    return;
                }

                (handler ?? new LoggingErrorHandler()).HandleError(e);
            }
        }
    }
}
