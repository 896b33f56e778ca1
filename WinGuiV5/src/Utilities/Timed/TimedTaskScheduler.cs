/*
 * Runs timed tasks on a single background loop started by the constructor. Each pass polls a
 * snapshot of the tasks with RunIfNeeded and then sleeps for the shortest returned delay, at most
 * one hour. An added task or a task's RunRequest sets the wake event and ends the sleep early.
 * After the cancellation token fires, Clean clears the tasks, wakes the loop and waits for it to
 * end.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities.Timed
{
  public static class Time
  {
    public static int GetTime()
    {
      // Milliseconds since system start as an int, which wraps around, so callers compare ticks
      // only by subtraction.
      return Environment.TickCount;
    }
  }

  public class TimedTaskScheduler
  {
    private ConcurrentDictionary<ITimedTask, TaskInfo> scheduledTasksDict;
    private Task scheduler;
    private CancellationToken token;

    public TimedTaskScheduler(CancellationToken token)
    {
      WaitForTaskSchedulingEvent = new ManualResetEventSlim(false);
      scheduledTasksDict = new ConcurrentDictionary<ITimedTask, TaskInfo>();
      this.token = token;

      scheduler = Task.Factory.StartNew(() => RunTasks(token));
    }

    private ManualResetEventSlim WaitForTaskSchedulingEvent { get; set; }

    public bool Clean(TimeSpan stopTime)
    {
      // The loop only exits on cancellation, so waiting on it below requires the token to be
      // cancelled first.
      if (!token.IsCancellationRequested)
        throw new Exception("token not canceled, cannot clean");
      scheduledTasksDict.Clear();
      WaitForTaskSchedulingEvent.Set();

      bool result = scheduler.Wait(stopTime);
      if (!result)
        App.Current.Logger.LogErrorAsync("Repetitive task scheduler cannot be stopped using time: " + stopTime.TotalMilliseconds.ToString() + " [ms]");

      scheduler = null;
      scheduledTasksDict = null;
      WaitForTaskSchedulingEvent.Dispose();
      return result;
    }

    public void TaskModified(ITimedTask t)
    {
      WaitForTaskSchedulingEvent.Set();
    }

    public bool TryRemoveTask(ITimedTask t)
    {
      // After Clean the dictionary is null, and removal just returns false.
      bool result = scheduledTasksDict?.TryRemove(t, out TaskInfo ti) ?? false;
      if (result)
        t.RunRequest -= TaskModified;
      return result;
    }

    public bool TryAddTask(ITimedTask t)
    {
      if (t == null)
        throw new ArgumentNullException("t", "Cannot add null task to scheduler!");

      bool result = scheduledTasksDict.TryAdd(t, new TaskInfo());
      t.RunRequest += TaskModified;
      WaitForTaskSchedulingEvent.Set();
      return result;
    }

    private class TaskInfo
    {
      public TaskInfo()
      {
      }
    }

    private void RunTasks(CancellationToken currToken)
    {
      do
      {
        int nextTaskInterval = 1*60*60*1000; // 1 hour
        int startTime = Time.GetTime();
        // Reset before the pass, so a Set that arrives during it wakes the wait below.
        WaitForTaskSchedulingEvent.Reset();

        // A snapshot lets tasks be added or removed while the pass runs.
        foreach (var pair in scheduledTasksDict.ToArray())
        {
          if (currToken.IsCancellationRequested)
            return;
          try
          {
            nextTaskInterval = Math.Min(pair.Key.RunIfNeeded(startTime, out bool ran), nextTaskInterval);
          }
          catch (Exception e)
          {
            App.Current.Logger.LogErrorAsync("[TaskScheduler] Task " + pair.Key?.ToString() + "(" + pair.Key.Name + ") failed. Exception message: ", e);
          }
        }

        // Clamped because a negative timeout other than -1 makes Wait throw.
        WaitForTaskSchedulingEvent.Wait(Math.Max(0, nextTaskInterval));
      }
      while (!currToken.IsCancellationRequested);
    }
  }
}
