/*
 * Timed task that runs its action on a separate task instead of on the scheduler thread.
 */
using System;

namespace WinGuiV5.Utilities.Timed
{
  public class TimedLongAction : ATimedTask {
    private Action timedAction;

    public TimedLongAction(Action timedAction, int runInterval, string name, bool startNow = true, bool isEnabled = true) : base(runInterval, startNow, isEnabled, name) {
      this.timedAction = timedAction;
    }

    protected override void Run() {
      // Disabling first keeps the scheduler from starting a second run; Enable afterwards restarts
      // the interval from completion and raises RunRequest.
      Disable();

      new System.Threading.Tasks.Task(() => {
        try
        {
          timedAction();
        }
        catch (Exception e)
        {
          App.Current.Logger.LogErrorAsync("Error scheduling task " + Name + "!", e);
        }
        Enable();
      }
        ).Start();
    }
  }
}
