/*
 * Timed task for an asynchronous function, run off the scheduler thread through Task.Run.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.Timed
{
  public class TimedLongAsyncTask : ATimedTask {
    private Func<Task> timedFunc;

    public TimedLongAsyncTask(Func<Task> timedFunc, int runInterval, string name, bool startNow = true, bool isEnabled = true) : base(runInterval, startNow, isEnabled, name) {
      this.timedFunc = timedFunc;
    }

    protected override void Run() {
      // The task stays disabled until the awaited function finishes, so runs never overlap; the
      // next run comes one interval after completion.
      Disable();

      Task.Run(async () => {
        try
        {
          await timedFunc.Invoke();
        }
        catch (Exception e)
        {
          await App.Current.Logger.LogErrorAsync("Error scheduling task " + Name + "!", e);
        }
        Enable();
      }).FireAndForgetQuietAsync();
    }
  }
}
