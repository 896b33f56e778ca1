using System.Threading;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// The shared id source of the dialog user controls: each call gives the next id, so every
    /// dialog instance has its own Id.
    /// </summary>
    public static class DialogHelpers
    {
        private static int _lastId;

        public static int GetId()
        {
            return Interlocked.Increment(ref _lastId);
        }
    }
}
