/*
 * Runs requested asynchronous jobs on thread-pool threads, with no more than a fixed number
 * running at once. RequestDoJob pushes a Job onto a shared stack and signals an event. A
 * background loop started by the constructor waits on that event, takes a semaphore slot and
 * queues a pool work item. That work item pops the top job, runs it and releases the slot. Because
 * the store is a stack, the most recently requested job is taken first. Dispose cancels the shared
 * token, which makes new requests fail and ends the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable ERP022

namespace WinGuiV5.ZenlavoModel
{
    public class JobWorker : IDisposable
    {
        /// <summary>
        /// Guards the count check and push in RequestDoJob, the count read in the loop and the pop
        /// in each work item, so a count and the push that follows it stay consistent.
        /// </summary>
        private readonly object jobsLock = new object();

        /// <summary>
        /// Starts with maxThreads free slots. Each queued work item holds one until its finally
        /// releases it, which caps how many jobs run at once.
        /// </summary>
        private SemaphoreSlim semaphor;
        /// <summary>
        /// Set by RequestDoJob and Dispose; the loop waits on it only when the stack is empty.
        /// </summary>
        private ManualResetEventSlim checkOnTasks;
        private int maximumThreads;
        private readonly ConcurrentStack<Job> jobs = new ConcurrentStack<Job>();
        private CancellationTokenSource cancellationTokenSource;
        private CancellationToken cancellationToken;

        public JobWorker(int maxThreads = 4)
        {
            maximumThreads = maxThreads;
            semaphor = new SemaphoreSlim(maxThreads, maxThreads);
            checkOnTasks = new ManualResetEventSlim();
            cancellationTokenSource = new CancellationTokenSource();
            cancellationToken = cancellationTokenSource.Token;

            // The dispatch loop runs on this task for the worker's whole lifetime, so jobs can be
            // requested as soon as construction returns.
            Task.Factory.StartNew(WaitForJobs);
        }

        public void Clear()
        {
            lock (jobsLock)
            {
                jobs?.Clear();
            }
        }

        public bool RequestDoJob(Func<Task> act)
        {
            // After Dispose, requests return false instead of being queued.
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            lock (jobsLock)
            {
                int maxLimit = 15000;

                // The check runs before the push, so with 15000 jobs waiting the push still
                // happens and the stack reaches 15001; the next request then returns false.
                if (jobs.Count > maxLimit)
                {
                    return false;
                }
                jobs.Push(new Job(act));
            }

            // Set after the lock is released, to wake the loop if it is waiting on an empty stack.
            checkOnTasks.Set();
            return true;
        }

        private void WaitForJobs()
        {
            while (true)
            {
                try
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    bool isEmpty;
                    lock (jobsLock)
                    {
                        isEmpty = jobs.Count == 0;
                    }

                    if (isEmpty)
                    {
                        checkOnTasks.Wait(cancellationToken);
                    }

                    // Each pass dispatches one work item. The event is reset here and the next
                    // pass reads the count again, so jobs pushed in the meantime are still found.
                    checkOnTasks.Reset();

                    cancellationToken.ThrowIfCancellationRequested();

                    // Blocks while every slot is busy, so no more work items are queued than there
                    // are free slots; cancellation interrupts the wait.
                    semaphor.Wait(cancellationToken);

                    ThreadPool.QueueUserWorkItem(async (x) =>
                    {
                        try
                        {
                            Job selectedTask;
                            bool success = false;
                            lock (jobsLock)
                            {
                                // The pop happens on the pool thread, so the job taken is
                                // whichever is on top when the item runs. If the stack is already
                                // empty, nothing runs but the slot is still released.
                                success = jobs.TryPop(out selectedTask);
                            }

                            if(success)
                            { 
                                // Thread pool thread is not ready yet if we can't do a job immediately (if nobody pushed a job to the stack yet)
                                // So we check this after atomically pulling out a job from the stack
                                await selectedTask.DoJobAsync();
                            }
                        }
                        catch (Exception e)
                        {
                            // Job failures are logged here so they do not escape the pool thread;
                            // Job's own finally has already set Done.
                            await App.Current.Logger.LogErrorAsync("SERIOUS! Job.DoJobAsync exception", e);
                        }
                        finally
                        {
                            // Returns the slot whether the job ran, threw or was never found.
                            semaphor.Release();
                        }
                    });
                }
                catch(OperationCanceledException)
                {
                    // expected no need to log this
                    break;
                }
                catch(Exception e)
                {
                    // Any other error is logged and the loop goes on to its next pass.
                    App.Current.Logger.LogErrorAsync("JobWorker.WaitForJobs threw an exception.", e);
                }
            }
        }
        public void Dispose()
        {
            // Cancelling makes the loop throw OperationCanceledException and exit, and makes
            // RequestDoJob refuse work. Set wakes the loop if it is waiting.
            cancellationTokenSource.Cancel();
            checkOnTasks.Set();
        }
    }
}
