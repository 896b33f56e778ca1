/*
 * Serializes asynchronous work through a SemaphoreSlim. Each call takes a slot, runs its delegate
 * and frees the slot in a finally block, so with the default counts of 1 only one delegate runs at
 * a time. The Action and value-returning overloads wrap their delegate and funnel into the
 * Func<Task> overload. After Dispose the semaphore is null, and every call then only logs and
 * returns without running anything.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public class AsyncQueue : IDisposable
    {
        private SemaphoreSlim semaphore;

        public AsyncQueue(int initialCount = 1, int maxCount = 1)
        {
            semaphore = new SemaphoreSlim(initialCount, maxCount);
        }

        public async Task QueueAsync(Func<Task> func, QueuePolicy policy = QueuePolicy.Wait)
        {
            if (semaphore == null)
            {
                await App.Current.Logger.LogAsync("AsyncQueue.semaphore was null");
                return;
            }

            switch (policy)
            {
                case QueuePolicy.SkipIfBusy:
                    // WaitAsync(0) does not wait; when no slot is free the work is dropped and the
                    // call completes without running it.
                    if (!await semaphore.WaitAsync(0))
                        return;
                    break;
                case QueuePolicy.Wait:
                default:
                    await semaphore.WaitAsync();
                    break;
            }

            try
            {
                await func();
            }
            catch
            {
                throw;
            }
            finally
            {
                semaphore?.Release();
            }
        }

        public async Task QueueAsync(Action action, QueuePolicy policy = QueuePolicy.Wait)
        {
            await QueueAsync(async () =>
            {
                await Task.Delay(0);
                action();
            }, policy);
        }

        public async Task<T> QueueAsync<T>(Func<Task<T>> genericFunc, QueuePolicy policy = QueuePolicy.Wait)
        {
            // Stays default(T) when the work is skipped by SkipIfBusy or by a disposed queue.
            var ret = default(T);
            await this.QueueAsync(async () =>
            {
                ret = await genericFunc();
            }, policy);
            return ret;
        }

        public async Task<T> QueueAsync<T>(Func<T> genericFunc, QueuePolicy policy = QueuePolicy.Wait)
        {
            var ret = default(T);
            await this.QueueAsync(() =>
            {
                ret = genericFunc();
            }, policy);
            return ret;
        }
        public void Dispose()
        {
            using (semaphore)
            {
                semaphore = null;
            }
        }
    }
}
