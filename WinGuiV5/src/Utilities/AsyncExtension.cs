/*
 * Runs work on a task and chains a continuation that calls either a completion callback or a fault
 * callback. Both overloads create the work task unstarted, attach the continuation, then start the
 * work. They return the continuation, so callers wait for the callback stage and not only the
 * work.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public class AsyncExtension
    {
        public static Task<TRes> CallALongRunningProcess<TRes>(Func<TRes> longRunningAction,
                                     Action<TRes> runAfterFinished = null, Action faultedHandler = null)
        {
            var firstTask = new Task<TRes>(() => longRunningAction());
            var secondTask = firstTask.ContinueWith(param =>
            {
                // IsFaulted is read here, so a thrown exception counts as observed and does not
                // surface to the caller.
                if (param.IsFaulted)
                {
                    if (faultedHandler != null)
                        faultedHandler();

                    // A faulted run yields default(TRes), e.g. null or 0, so the returned task
                    // still completes successfully.
                    return default(TRes);
                }

                if (runAfterFinished != null)
                    runAfterFinished(param.Result);

                // The result is passed to runAfterFinished and also becomes the returned task's
                // value.
                return param.Result;

            });
            firstTask.Start();
            return secondTask;

            
        }

        public static Task CallALongRunningProcess(Action longRunningAction,
                                    Action runAfterFinished = null, Action faultedHandler = null)
        {
            var firstTask = new Task(longRunningAction);
            var secondTask = firstTask.ContinueWith(param =>
            {
                if (param.IsFaulted)
                {
                    if (faultedHandler != null)
                        faultedHandler();

                    // As above, the returned task completes normally after a fault; only
                    // faultedHandler learns of it.
                    return;
                }

                if (runAfterFinished != null)
                    runAfterFinished();

            });
            firstTask.Start();
            return secondTask;


        }
    }
}
