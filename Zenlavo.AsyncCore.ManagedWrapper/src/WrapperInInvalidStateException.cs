using System;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Thrown when the wrapper cannot serve requests any more, e.g. its message reader has stopped.
    /// </summary>
    public class WrapperInInvalidStateException : InvalidOperationException
    {
        public WrapperInInvalidStateException(string message) : base(message)
        {
        }
    }
}
