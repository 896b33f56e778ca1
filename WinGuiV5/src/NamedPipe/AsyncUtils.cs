/*
 * Turns callback-style operations into waits on a ManualResetEvent that starts unset. Each helper
 * passes the operation a callback that sets the event. The first overload blocks until the event
 * is set; the others return it as a WaitHandle for the caller to wait on.
 */
using System;
using System.Threading;

namespace WinGuiV5.NamedPipe
{
    public static class AsyncUtils
    {
        /// <summary>
        /// If the action calls back before returning, the event is already set and WaitOne returns
        /// at once; if no callback comes within timeoutMsec, a TimeoutException is thrown and any
        /// later result is discarded.
        /// </summary>
        public static TResult WaitForResult<TResult>(Action<Action<TResult>> action, int timeoutMsec)
            where TResult: class
        {
            var done = new ManualResetEvent(false);
            TResult result = null;

            action(res =>
            {
                result = res;
                done.Set();
            });

            if (!done.WaitOne(timeoutMsec))
                throw new TimeoutException();

            return result;
        }

        // Make sure not to block on UI threads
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
            action(() => done.Set());
            return done;
        }

        /// <summary>
        /// The handle is set only after end completes without throwing; if end throws, the
        /// exception is swallowed and the handle stays unset.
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
