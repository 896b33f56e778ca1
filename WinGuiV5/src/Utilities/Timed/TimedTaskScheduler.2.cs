/*
 * Runs a background loop over registered timed tasks. Each pass calls RunIfNeeded on every task
 * with the same current time, then sleeps for the smallest returned offset, capped at one hour.
 * Adding a task, or a task's RunRequest, sets an event that ends the sleep early. Stopping is
 * driven by the caller's token, after which Clean wakes the loop, waits for it and drops its
 * state. TimeLimitedAction runs a delegate asynchronously and waits for it up to a limit.
 */
namespace WinGuiV5.Utilities.Timed
{
    using System;

    using System.Collections.Concurrent;

    using System.Collections.Generic;

    using System.Threading.Tasks;

    using System.Threading;    

    public class TimedTaskScheduler
    {
        #region Variables

        /// <summary>
        /// Carries no data; the dictionary is used as a thread-safe set of tasks.
        /// </summary>
        private class TaskInfo
        {
        }

        /// <summary>
        /// Contains all ITimedtasks
        /// </summary>
        private ConcurrentDictionary<ITimedTask, TaskInfo> scheduledTasksDict;
        
        /// <summary>
        /// Manages tasks, if a task need to run, it executes it
        /// </summary>
        private Task scheduler;

        /// <summary>
        /// Cancellation is manages by outer caller
        /// </summary>
        private CancellationToken token;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// The event and dictionary are assigned before the loop starts, so RunTasks never sees
        /// them unset.
        /// </summary>
        public TimedTaskScheduler(CancellationToken token)
        {
            this.waitForTaskSchedulingEvent = new ManualResetEventSlim(false);
            this.scheduledTasksDict = new ConcurrentDictionary<ITimedTask, TaskInfo>();
            this.token = token;

            this.scheduler = Task.Factory.StartNew(() =>
            {
                this.RunTasks(token);
            });
        }

        #endregion Constructors

        #region Properties

        private ManualResetEventSlim waitForTaskSchedulingEvent { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Requires the token to be cancelled already. Setting the event wakes the loop from its
        /// wait so it can observe cancellation; the method returns false if the loop does not
        /// finish within stopTime. After this, TryAddTask fails on the null dictionary and
        /// TryRemoveTask returns false.
        /// </summary>
        public bool Clean(TimeSpan stopTime)
        {
            if (!this.token.IsCancellationRequested)
            {
                throw new Exception("token not canceled, cannot clean");
            }

            this.scheduledTasksDict.Clear();
            this.waitForTaskSchedulingEvent.Set();

            bool ret = this.scheduler.Wait(stopTime);

            if (!ret)
            {
                App.Current.Logger.LogError("Repetitive task scheduler cannot be stopped using time: " + stopTime.TotalMilliseconds + " [ms]");
            }

            this.scheduler = null;
            this.scheduledTasksDict = null;

            this.waitForTaskSchedulingEvent.Dispose();

            return ret;
        }

        /// <summary>
        /// The argument is ignored; any change just forces a fresh pass, so every task's next run
        /// time is recomputed.
        /// </summary>
        public void TaskModified(ITimedTask t)
        {
            this.waitForTaskSchedulingEvent.Set();
        }

        public bool TryRemoveTask(ITimedTask t)
        {
            TaskInfo nullObject;
            var ret = this.scheduledTasksDict?.TryRemove(t, out nullObject) ?? false;

            if (ret)
            {
                // Unsubscribes only when this call actually removed the task.
                t.RunRequest -= this.TaskModified;
            }

            return ret;
        }

        public bool TryAddTask(ITimedTask t)
        {
            if (t == null)
            {
                throw new ArgumentNullException(nameof(t), "Cannot add null task to scheduler!");
            }

            var ret = this.scheduledTasksDict.TryAdd(t, new TaskInfo());
            t.RunRequest += this.TaskModified;
            // Wakes the loop so the new task gets its first RunIfNeeded without waiting out the
            // current sleep.
            this.waitForTaskSchedulingEvent.Set();

            return ret;
        }

        private void RunTasks(CancellationToken currToken)
        {
            do
            {
                // 1 hour
                int minTimeOffset = 1000 * 3600;

                int now = Time.GetTime();
                // Reset comes before the pass, so a Set that arrives during the pass wakes the
                // wait below.
                this.waitForTaskSchedulingEvent.Reset();

                // A snapshot, so adds and removes during the pass do not disturb enumeration; they
                // take effect on the next pass.
                var currIter = this.scheduledTasksDict.ToArray();
                foreach (var cTask in currIter)
                {
                    if (currToken.IsCancellationRequested)
                    {
                        return;
                    }

                    try
                    {
                        bool dummy;
                        // A task that throws contributes no offset. Example: offsets of 500 and
                        // 2000 ms lead to a 500 ms wait; with no tasks the wait is the full hour.
                        minTimeOffset = Math.Min(cTask.Key.RunIfNeeded(now, out dummy), minTimeOffset);
                    }
                    catch (Exception e)
                    {
                        App.Current.Logger.LogError("[TaskScheduler] Task " + cTask.Key + "(" + cTask.Key.Name + ") failed. Exception message: ", e);
                    }
                }

                // Negative offsets are clamped to 0 to mean run again at once.
                this.waitForTaskSchedulingEvent.Wait(Math.Max(0, minTimeOffset));
            }
            while (!currToken.IsCancellationRequested);
        }

        #endregion Methods
    }

    internal static class TimeLimitedAction
    {
        #region Public Methods

        /// <summary>
        /// The delegate runs through BeginInvoke on a pool thread. On timeout a TimeoutException is
        /// thrown but the delegate keeps running; EndInvoke rethrows any exception the delegate
        /// raised.
        /// </summary>
        public static T RunTimeLimitedAction<T>(Func<T> function, TimeSpan timeLimit)
        {
            var result = function.BeginInvoke(null, null);
            if (result.AsyncWaitHandle.WaitOne(timeLimit))
            {
                return function.EndInvoke(result);
            }
            else
            {
                throw new TimeoutException("Function<T> reached the specified time limit, aborting.");
            }
        }

        public static void RunTimeLimitedAction(Action action, TimeSpan timeLimit)
        {
            var result = action.BeginInvoke(null, null);
            if (result.AsyncWaitHandle.WaitOne(timeLimit))
            {
                action.EndInvoke(result);
            }
            else
            {
                throw new TimeoutException("Action reached the specified time limit, aborting.");
            }
        }

        #endregion Public Methods
    }
}
