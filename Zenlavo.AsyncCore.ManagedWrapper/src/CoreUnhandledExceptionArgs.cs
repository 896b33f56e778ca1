using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Carries an exception raised while a message was handled. A handler sets Handled to stop it
    /// from being rethrown.
    /// </summary>
    public class CoreUnhandledExceptionArgs : EventArgs
    {
        public Exception Exception { get; }

        public bool Handled { get; set; }

        public CoreUnhandledExceptionArgs(Exception exception)
        {
            Exception = exception;
        }
    }
}
