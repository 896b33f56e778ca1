/*
 * Turns callback-style asynchronous operations into blocking waits or wait handles. Each helper
 * passes a completion callback into the supplied action and sets a ManualResetEvent when that
 * callback runs. The event stays set once signaled, so a callback that runs before anyone waits is
 * not missed.
 */
using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace WinGuiV5.NamedPipe
{
    public static class AsyncUtils
    {
        /// <summary>
        /// Blocks the calling thread for up to timeoutMsec milliseconds, where -1 waits
        /// indefinitely, and throws TimeoutException if the callback has not run by then. If action
        /// invokes the callback synchronously, WaitOne returns at once.
        /// </summary>
        public static TResult WaitForResult<TResult>(Action<Action<TResult>> action, int timeoutMsec)
            where TResult : class
        {
            TResult result = default(TResult);
            var done = new ManualResetEvent(false);
            action(res =>
            {
                result = res;
                done.Set();
            });
            if (!done.WaitOne(timeoutMsec))
            {
                throw new TimeoutException();
            }
            return result;
        }
        /// <summary>
        /// Non-blocking form: the value goes to resultSetter, which runs before the returned handle
        /// is signaled.
        /// </summary>
        public static WaitHandle WaitForResult<TResult>(Action<Action<TResult>> action, Action<TResult> resultSetter)
            where TResult : class
        {
            var done = new ManualResetEvent(false);
            action(res =>
            {
                resultSetter(res);
                done.Set();
            });
            return done;
        }
        public static WaitHandle WaitForIt(Action<Action> action)
        {
            var done = new ManualResetEvent(false);
            action(() =>
            {
                done.Set();
            });
            return done;
        }
        /// <summary>
        /// The handle is signaled only if end returns normally; if end throws, the exception is
        /// swallowed and the handle stays unsignaled.
        /// </summary>
        public static WaitHandle StartWaiting(Func<AsyncCallback, IAsyncResult> begin, Action<IAsyncResult> end)
        {
            var result = new ManualResetEvent(false);
            begin(ar =>
            {
                try
                {
                    end(ar);
                    result.Set();
                }
                catch { }
            });
            return result;
        }
    }
}
