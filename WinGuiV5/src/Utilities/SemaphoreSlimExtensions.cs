/*
 * Lets a SemaphoreSlim be held with a using block. UseWaitAsync waits for a slot and returns a
 * handle whose Dispose releases the slot once; later Dispose calls are ignored. If the wait is
 * canceled, it throws and no handle exists, so nothing is released.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    internal static class SemaphoreSlimExtensions
    {
        public static async Task<IDisposable> UseWaitAsync(this SemaphoreSlim semaphore, CancellationToken cancelToken = new CancellationToken())
        {
            await semaphore.WaitAsync(cancelToken).ConfigureAwait(false);
            return new ReleaseWrapper(semaphore);
        }

        private class ReleaseWrapper : IDisposable
        {
            private readonly SemaphoreSlim _semaphore;

            private bool _isDisposed = false;

            public ReleaseWrapper(SemaphoreSlim semaphore)
            {
                _semaphore = semaphore;
            }

            public void Dispose()
            {
                if (_isDisposed)
                    return;

                _semaphore.Release();
                _isDisposed = true;
            }
        }

    }
}
