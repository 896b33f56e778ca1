using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Thrown by TaskExtensions.WithTimeoutAsync when the awaited task did not end in time.
    /// </summary>
    public class TaskTimeoutException : TimeoutException
    {
        public TaskTimeoutException(string message) : base(message)
        {
        }
    }
}
