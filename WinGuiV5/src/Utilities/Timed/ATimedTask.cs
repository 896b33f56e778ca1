
/*
 * Base for periodically run tasks polled by a scheduler. It keeps the interval, the tick of the
 * last run and an enabled flag. RunIfNeeded runs the task when the interval has passed and reports
 * how long until it is due again. Schedule changes raise RunRequest, so a listening scheduler
 * re-evaluates its wait.
 */
namespace WinGuiV5.Utilities.Timed
{
  public abstract class ATimedTask : ITimedTask
  {
    private volatile int runInterval;
    private volatile int lastRunTime;
    private volatile bool isEnabled;

    protected abstract void Run();

    public string Name { get; protected set; }

    protected void SetLastRunTime(int lastRunTime)
    {
      this.lastRunTime = lastRunTime;
      RunRequest?.Invoke(this);
    }

    public bool RunOnlyOnce { get; set; }

    public void BringForwardNextRun(int nextRunms) {
      // Stores a last-run tick that makes the task due nextRunms from now; comparing by
      // subtraction keeps this correct across tick-count wraparound, and only an earlier due time
      // is applied.
      int lastRunTime = Time.GetTime() - runInterval + nextRunms;
      if(lastRunTime - this.lastRunTime < 0)
        SetLastRunTime(lastRunTime);
    }

    public void DelayNextRun(int nextRunMs)
    {
      int lastRunTime = Time.GetTime() - runInterval + nextRunMs;
      SetLastRunTime(lastRunTime);
    }

    public void ChangeRunInterval(int newRunInterval) {
      runInterval = newRunInterval;
      BringForwardNextRun(newRunInterval);
    }

    protected void Enable(bool runNow = false)
    {
      if (runNow)
        lastRunTime = Time.GetTime() - runInterval;
      else
        lastRunTime = Time.GetTime();
      isEnabled = true;
      RunRequest?.Invoke(this);
    }

    protected void Disable() 
    {
      isEnabled = false;
    }

    public int RunInterval { get { return runInterval; } }

    public int RunIfNeeded(int currentTime, out bool ran)
    {
      ran = false;
      if (isEnabled && currentTime - lastRunTime >= runInterval) {
        lastRunTime = currentTime;
        Run();
        ran = true;
      }
      if (isEnabled)
        return runInterval - currentTime + lastRunTime; 
      else
        return int.MaxValue;
    }

    public event TaskChangedEventHandler RunRequest;

    protected ATimedTask(int runInterval, bool startNow, bool isEnabled, string name) {
      this.runInterval = runInterval;
      this.isEnabled = isEnabled;
      if (startNow)
        lastRunTime = Time.GetTime() - runInterval;
      else
        lastRunTime = Time.GetTime();
      Name = name;
    }
  }
}
