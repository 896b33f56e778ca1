/*
 * Wraps one asynchronous delegate and records, through three flags, whether it has begun, is
 * running and has finished.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.ZenlavoModel
{
    public class Job
    {
        private Func<Task> action;
        #region Properties

        public bool Started { get; set; }
        public bool Done { get; set; }
        public bool Working { get; set; }
        #endregion // Properties

        public Job(Func<Task> act)
        {
            action = act;
            Started = false;
            Done = false;
            Working = false;
        }

        /// <summary>
        /// Started and Working are set before the delegate runs. The finally block clears Working
        /// and sets Done even when the delegate throws, and the exception still reaches the caller.
        /// </summary>
        public async Task DoJobAsync()
        {
            Started = true;
            Working = true;
            try
            {
                await action.Invoke();
            }
            finally
            {
                Working = false;
                Done = true;
            }
        }
    }
}
