/*
 * Runs an async function on a timer without overlapping runs, by disabling the timer until the
 * work has finished.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.Timed
{
    public class TimedLongAsyncTask : ATimedTask
    {
        private Func<Task> timedFunc;

        public TimedLongAsyncTask(Func<Task> timedFunc, int runInterval, string name, bool startNow = true, bool isEnabled = true) : base(
            runInterval, startNow, isEnabled, name)
        {
            this.timedFunc = timedFunc;
        }

        protected override void Run()
        {
            // Turning the timer off first means a run that outlasts runInterval cannot start a
            // second copy.
            Disable();
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
            {
                try
                {
                    await timedFunc();
                }
                catch (Exception e)
                {
                    // A failure is logged by task name and is not rethrown.
                    await App.Current.Logger.LogErrorAsync("Error scheduling task " + Name + "!", e);
                }
                // This is reached after success or a logged failure, so one failed run does not
                // stop the schedule.
                Enable(false);
            }));
        }
    }
}
