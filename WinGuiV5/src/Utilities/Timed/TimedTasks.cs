/*
 * Timed work items that a caller polls through RunIfNeeded, all timed in Time.GetTime ticks.
 * ATimedTask runs Run once runInterval ms have passed since lastRunTime and returns how long until
 * the next run; the methods that move the timing raise RunRequest so a listener can recompute its
 * wait. TimedQuickAction runs its action inline and logs failures. TimedLongAction and
 * TimedTaskfactoryLongAction disable themselves, run the action on a Task and then re-enable, so
 * the scheduler does not start another run while one is in progress.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace WinGuiV5.Utilities.Timed
{
    public abstract class ATimedTask : ITimedTask
    {
        public string Name { get; protected set; }

        /// <summary>
        /// lastRunTime marks when the current interval started; the task is due when currentTime -
        /// lastRunTime reaches runInterval, a subtraction that tolerates TickCount wraparound.
        /// </summary>
        private volatile int runInterval;
        private volatile int lastRunTime;
        private volatile bool isEnabled;

        protected void setLastRunTime(int lastRunTime)
        {
            this.lastRunTime = lastRunTime;
            if (RunRequest != null)
            {
                RunRequest(this);
            }
        }

        protected abstract void Run();
        public bool RunOnlyOnce { get; set; }

        /// <summary>
        /// If we need this task to be executed faster (eg. to update display etc.)
        /// </summary>
        /// <param name="nextRunms"></param>
        public void BringForwardNextRun(int nextRunms)
        {
            // Setting lastRunTime to now - runInterval + nextRunms makes the task due nextRunms
            // from now. Example: interval 5000, now 100000 and nextRunms 1000 give 96000; a
            // lastRunTime of 99000 (due at 104000) becomes 96000 (due at 101000), while a due time
            // already sooner is left alone.
            int wantedNextRunTime = Time.GetTime() - runInterval + nextRunms;
            int oldNextRunTime = lastRunTime;
            if ((wantedNextRunTime - oldNextRunTime) < 0)
            {
                setLastRunTime(wantedNextRunTime);
            }
        }

        public void DelayNextRun(int nextRunMs)
        {
            // Unlike BringForwardNextRun this always overwrites, so it can move the next run later
            // as well as earlier.
            int wantedNextRunTime = Time.GetTime() - runInterval + nextRunMs;
            setLastRunTime(wantedNextRunTime);
        }

        public void ChangeRunInterval(int newRunInterval)
        {
            this.runInterval = newRunInterval;
            // With the new interval the wanted time equals now, so lastRunTime is reset only when
            // it lies after now, as after DelayNextRun; otherwise the new interval counts from the
            // previous run.
            this.BringForwardNextRun(newRunInterval);
        }

        protected void Enable(bool runNow = false)
        {
            if (runNow)
            {
                lastRunTime = Time.GetTime() - runInterval;
            }
            else
            {
                lastRunTime = Time.GetTime();
            }
            isEnabled = true;
            if(RunRequest != null)
            {
                RunRequest(this);
            }
        }

        protected void Disable()
        {
            isEnabled = false;
        }

        public int RunInterval
        {
            get
            {
                return runInterval;
            }
        }

        public int RunIfNeeded(int currentTime, out bool ran)
        {
            ran = false;
            if (isEnabled && ((currentTime - lastRunTime) >= runInterval))
            {
                // Stamped before Run so that Run can change the timing itself, as the long actions
                // do by disabling.
                lastRunTime = currentTime;
                Run();
                ran = true;
            }
            if (isEnabled)
            {
                // Milliseconds until due: right after a run this equals runInterval; a disabled
                // task reports int.MaxValue.
                return runInterval - currentTime + lastRunTime;
            }
            else
            {
                return int.MaxValue;
            }
        }


        public event TaskChangedEventHandler RunRequest;

        public ATimedTask(int runInterval, bool startNow, bool isEnabled, string name)
        {
            this.runInterval = runInterval;
            this.isEnabled = isEnabled;
            if (startNow)
            {
                lastRunTime = Time.GetTime() - runInterval;
            }
            else
            {
                lastRunTime = Time.GetTime();
            }
            this.Name = name;
        }
    }

    public class TimedQuickAction : ATimedTask
    {
        private Action timedAction;

        public TimedQuickAction(Action timedAction, int runInterval, string name, bool startNow = true, bool isEnabled = true)
            : base(runInterval, startNow, isEnabled, name)
        {
            this.timedAction = timedAction;
        }

        protected override void Run()
        {
            try
            {
                timedAction();
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Error scheduling task" + Name + "!", ex);
            }
        }
    }

    public class TimedLongAction : ATimedTask
    {
        private Action timedAction;
        
        public TimedLongAction(Action timedAction, int runInterval, string name, bool startNow = true, bool isEnabled = true)
            : base(runInterval, startNow, isEnabled, name)
        {
            this.timedAction = timedAction;
        }

        protected override void Run()
        {
            // Disabling first keeps the scheduler from starting a second copy while the action
            // runs; Enable without runNow stamps the finish time, so the next run comes a full
            // interval after completion.
            this.Disable();
            new Task(()=>
            {
                try
                {
                    this.timedAction();
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Error scheduling task "+Name+"!", ex);
                }

                this.Enable();
            }).Start();
        }
    }

    public class TimedTaskfactoryLongAction : ATimedTask
    {
        private readonly Action timedAction;
        private readonly CancellationToken cancellationToken;
        private Task task = null;

        public TimedTaskfactoryLongAction(Action timedAction, int runInterval, string name, CancellationToken token, bool startNow = true, bool isEnabled = true)
            : base(runInterval, startNow, isEnabled, name)
        {
            this.timedAction = timedAction;
            this.cancellationToken = token;
        }

        protected override void Run()
        {
            this.Disable();

            // A cancelled token leaves the task disabled, so it stops being scheduled.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            this.task = new Task(() =>
            {
                try
                {
                    this.timedAction();
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError("Error scheduling task " + Name + "!", ex);
                }
                finally
                {
                    this.Enable();
                }

            }, this.cancellationToken, TaskCreationOptions.LongRunning);

            this.task.Start();
        }

        public bool Wait(TimeSpan timeout)
        {
            // Reports true when nothing is in progress: no task yet, one that finished, was
            // cancelled or faulted, or one created but not started.
            if (this.task == null || this.task.Status == TaskStatus.RanToCompletion || this.task.Status == TaskStatus.Canceled || this.task.Status == TaskStatus.Created || this.task.Status == TaskStatus.Faulted)
            {
                return true;
            }

            return this.task.Wait(timeout);
        }


        internal void DisableTask()
        {
            this.Disable();
        }

        internal void EnableTask()
        {
            this.Enable();
        }
    }
}
