/*
 * Timed task whose action runs inline on the scheduler thread, delaying every other task while it
 * runs, so it suits short actions.
 */
using System;

namespace WinGuiV5.Utilities.Timed
{
  public class TimedQuickAction : ATimedTask {
    private Action timedAction;

    public TimedQuickAction(Action timedAction, int runInterval, string name, bool startNow = true, bool isEnabled = true)
      : base(runInterval, startNow, isEnabled, name) {
      this.timedAction = timedAction;
    }

    protected override void Run() {
      try
      {
        timedAction();
      }
      catch (Exception e)
      {
        // Errors are logged and swallowed, so the task stays scheduled.
        App.Current.Logger.LogErrorAsync("Error scheduling task" + Name + "!", e);
      }
    }
  }
}
