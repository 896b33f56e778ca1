/*
 * Runs queued actions on the thread pool with at most maxThreads of them running at once.
 * RequestDoJob pushes a Job onto a stack and signals an event. A background loop, started by the
 * constructor, waits on that event while the stack is empty, takes a semaphore slot and queues a
 * work item that pops the most recently pushed job, runs it and frees the slot. Dispose sets the
 * end flag and signals the event so the loop can exit.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.ZenlavoModel
{
  public class JobWorker : IDisposable
  {
    readonly private object jobsLock = new object();
    readonly private ConcurrentStack<Job> jobs = new ConcurrentStack<Job>();
    private SemaphoreSlim semaphor;
    private ManualResetEventSlim checkOnTasks;
    private int maximumThreads;

    private bool end;

    public JobWorker(int maxThreads = 4)
    {
      maximumThreads = maxThreads;
      semaphor = new SemaphoreSlim(maxThreads, maxThreads);
      checkOnTasks = new ManualResetEventSlim();
      new Task(waitForJobs).Start();
    }

    public void Clear()
    {
      lock (jobsLock)
      {
        if (jobs == null)
          return;
        jobs.Clear();
      }
    }

    public bool RequestDoJob(Action act)
    {
      // Requests are refused with false once more than 15000 jobs are waiting, and nothing is
      // queued.
      if (jobs.Count > 15000) return false;
      lock (jobsLock)
      {
        jobs.Push(new Job(act));
      }
      checkOnTasks.Set();
      return true;
    }

    private void waitForJobs()
    {
      do
      {
        if (end) break;
        bool empty = false;
        lock (jobsLock)
        {
          if (jobs.Count == 0) empty = true;
        }

        if (empty)
          checkOnTasks.Wait();
        checkOnTasks.Reset();

        if (end) break;
        // The loop blocks here until a slot is free, so no more than maxThreads work items are
        // outstanding at a time.
        semaphor.Wait();
        ThreadPool.QueueUserWorkItem(x =>
        {
          try
          {
            Job job;
            lock (jobsLock)
            {
              // A work item can find the stack already emptied by an earlier one; it then returns,
              // and the finally block still frees its slot.
              if (!jobs.TryPop(out job)) return;
            }

            job.DoJob();
          }
          catch (Exception)
          {
            // Exceptions from a job are discarded so the worker keeps running.
            return; //do nothing
          }
          finally
          {
            semaphor.Release();
          }
        });
      } while (!end);
    }

    public void Dispose()
    {
      end = true;
      checkOnTasks.Set();
    }
  }
}
