using System;

namespace WinGuiV5.Utilities
{
    public static class DisposableExtensions
    {
        /// <summary>
        /// Disposes an object that is being thrown away: null is ignored, and a failure while
        /// disposing (e.g. an icon whose handle was already destroyed) is swallowed.
        /// </summary>
        public static void SafeDispose(this IDisposable self)
        {
            try
            {
                self?.Dispose();
            }
            catch
            {
            }
        }
    }
}
