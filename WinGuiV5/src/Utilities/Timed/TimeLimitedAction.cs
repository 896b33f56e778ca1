/*
 * Runs a delegate on a thread-pool thread and waits up to the time limit; EndInvoke returns its
 * result or rethrows its exception. On timeout a TimeoutException is thrown while the delegate
 * keeps running.
 */
using System;

namespace WinGuiV5.Utilities.Timed
{
  static class TimeLimitedAction
  {
    public static T RunTimeLimitedAction<T>(Func<T> function, TimeSpan timeLimit)
    {
      IAsyncResult asyncResult = function.BeginInvoke(null, null);

      if (asyncResult.AsyncWaitHandle.WaitOne(timeLimit))
        return function.EndInvoke(asyncResult);

      throw new TimeoutException("Function<T> reached the specified time limit, aborting.");
    }

    public static void RunTimeLimitedAction(Action action, TimeSpan timeLimit)
    {
      IAsyncResult asyncResult = action.BeginInvoke(null, null);

      if (asyncResult.AsyncWaitHandle.WaitOne(timeLimit))
      {
        action.EndInvoke(asyncResult);
        return;
      }

      throw new TimeoutException("Action reached the specified time limit, aborting.");
    }
  }
}
