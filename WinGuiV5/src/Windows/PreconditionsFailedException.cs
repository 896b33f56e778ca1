using System;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Carries only a message, with no inner exception.
    /// </summary>
    public class PreconditionsFailedException : Exception
    {
        public PreconditionsFailedException(string message)
            : base(message)
        {
        }
    }
}
