/*
 * Wraps an action with progress flags: DoJob sets Started and Working, runs the action, then
 * clears Working and sets Done, so an action that throws leaves Working true and Done false.
 */
using System;

namespace WinGuiV5.ZenlavoModel
{
  public class Job
  {
    private Action action;
    public bool Started { get; set; }
    public bool Done { get; set; }
    public bool Working { get; set; }

    public Job(Action act)
    {
      action = act;
      Started = false;
      Done = false;
      Working = false;
    }

    public void DoJob()
    {
      Started = true;
      Working = true;
      action.Invoke();
      Working = false;
      Done = true;
    }
  }
}
