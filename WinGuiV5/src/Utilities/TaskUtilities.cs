/*
 * Awaits tasks and core calls with their exceptions or errors logged, starts tasks without
 * awaiting them, and retries work. The async void FireAndForget methods cannot be awaited, so the
 * caller sees neither their completion nor their exceptions. Instead, each one handles a failure
 * itself by logging it, passing it to an error handler or ignoring it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

using static Zenlavo.AsyncApi.Messages.Log.Types;

using WinGuiV5.Model.ErrorHandlers;

namespace WinGuiV5.Utilities
{
    public static class TaskUtilities
    {
        /// <summary>
        /// Blocks on the result. An AggregateException with one inner exception is rethrown as that
        /// inner exception with its original stack trace, while one with several inner exceptions
        /// propagates unchanged.
        /// </summary>
        public static T ResultUnwrap<T>(this Task<T> getter)
        {
            try
            {
                return getter.Result;
            }
            catch (AggregateException ex) when (ex.InnerExceptions.Count == 1)
            {
                ExceptionDispatchInfo.Capture(ex.InnerExceptions[0]).Throw();
                // unreachable code because ExceptionDispatchInfo.Capture().Throw() does not return
                throw;
            }
        }

        /// <summary>
        /// Awaits a core call and returns the code of its Error (NoError when it has none); an error is logged with
        /// errorMessage.
        /// </summary>
        public static async Task<Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode> SafeCoreAsync<TResult>(Task<TResult> task, string errorMessage = null)
        {
            var error = await AsyncApiExtensions.CoreBaseExtensions.CallAsync(task);
            var errorCode = error?.Code ?? Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode.NoError;
            if (errorCode.IsError())
            {
                await App.Current.Logger.LogErrorAsync(errorMessage ?? $"Error in {nameof(SafeCoreAsync)}", error);
            }

            return errorCode;
        }

        public static async Task SafeAsync(this Task task, string exceptionMessage = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync(exceptionMessage ?? $"Exception in {nameof(SafeAsync)}", ex);
            }
        }

        /// <summary>
        /// Returns default(T) when the task faults or is canceled, after logging the exception.
        /// </summary>
        public static async Task<T> SafeAsync<T>(this Task<T> task, string exceptionMessage = null)
        {
            try
            {
                return await task;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync(exceptionMessage ?? $"Exception in {nameof(SafeAsync)}", ex);
            }

            return default(T);
        }

        /// <summary>
        /// Exceptions go to the given handler, or to a new CoreExceptionOnlyErrorHandler when none
        /// is passed.
        /// </summary>
        public static async void FireAndForgetSafeAsync(this Task task, IErrorHandler handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception e)
            {
                (handler ?? new CoreExceptionOnlyErrorHandler()).HandleError(e);
            }
        }

        public static async void FireAndForgetQuietAsync(this Task task, string exceptionMessage = null)
        {
            try
            {
                await task;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync(exceptionMessage ?? $"Exception in {nameof(FireAndForgetQuietAsync)}", ex);
            }
        }
        public static async void FireAndForgetBackgroundAsync(this Task task, string exceptionMessage = null)
        {
            try
            {
                // Only the await moves to a thread-pool thread; the task itself runs wherever it
                // was started.
                await Task.Run(async () => await task);
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync(exceptionMessage ?? $"Exception in {nameof(FireAndForgetQuietAsync)}", ex);
            }
        }

        /// <summary>
        /// Every exception is discarded without logging.
        /// </summary>
        public static async void FireAndForgetUnsafeAsync(this Task task)
        {
            try
            {
                await task;
            }
            catch
            { }
        }

        /// <summary>
        /// taskFactory is called anew for each try, so each try starts the work again. With tries 0
        /// the method returns at once.
        /// </summary>
        public static async Task RetryAsync(this Func<Task> taskFactory, uint tries = 2, uint delay = 0, bool throwOnLastError = true)
        {
            for (int i = 0; i < tries; i++)
            {
                try
                {
                    await taskFactory();
                    break;
                }
                catch (Exception ex)
                {
                    // With tries 2 and a failing first call, try 1 is logged as a warning, the
                    // delay passes and the factory is called again; if that second call also
                    // fails, its exception is rethrown. With throwOnLastError false, the last
                    // failure is logged and delayed like the others, and the method completes
                    // normally.
                    if (throwOnLastError && i == (tries - 1))
                        throw;

                    await App.Current.Logger.LogAsync($"RetryAsync try {i + 1} failed.", ex, Severity.Warning);
                    await Task.Delay(TimeSpan.FromMilliseconds(delay));
                }
            }
        }
    }
}
