/*
 * Collapses bursts of Handle calls into a single OnChanged event. Handle sets a flag atomically
 * and, only on the first call of a burst, stamps the time and raises RunRequest. RunIfNeeded
 * raises OnChanged once the interval has passed since that stamp, then clears the flag.
 */
using System;

namespace WinGuiV5.Utilities.Timed
{
    public class EventAggregator : ITimedTask
    {
        public string Name { get; protected set; }
        public bool RunOnlyOnce { get; set; }
        public EventAggregator(string name, int aggregationIntervalMs)
        {
            interval = aggregationIntervalMs;
            Name = name;
            RunOnlyOnce = false;
            this.needToChange = 0;
            IsEnabled = true;
        }
        public event Action OnChanged;
        public event TaskChangedEventHandler RunRequest;
        public bool IsEnabled { get; set; }
        public void Handle()
        {
            new System.Threading.Tasks.Task(() =>
            {
                // Later calls made before the flush find the flag already at 1 and do nothing, so
                // the delay counts from the first call of the burst, not the last.
                if (System.Threading.Interlocked.Exchange(ref needToChange, 1) == 0)
                {
                    this.lastRunTime = Time.GetTime();
                    if (RunRequest != null)
                        RunRequest(this);
                }
            }).Start();
        }

        public int RunIfNeeded(int currentTime, out bool ran)
        {
            ran = false;
            if (!IsEnabled)
            {
                return int.MaxValue;
            }

            if (needToChange == 1)
            {
                // Example: interval 10000, stamp 1000 and currentTime 4000 return 7000 ms still to
                // wait; at 11000 the event fires.
                if (currentTime - lastRunTime >= interval)
                {
                    if (System.Threading.Interlocked.Exchange(ref needToChange, 0) == 1)
                    {
                        if (OnChanged != null)
                            OnChanged();
                        ran = true;
                    }
                }
                else
                {
                    // returns next interval.
                    return (interval - currentTime + lastRunTime);
                }
            }
            return int.MaxValue;
        }

        private int lastRunTime;
        private int needToChange;
        private readonly int interval;
    }
}
