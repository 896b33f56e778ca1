/*
 * Exceptions raised when a core reply reports a non-Ok error, keeping the raw result and the
 * error. The generic form also wraps the result as type T.
 */
using System;

using Google.Protobuf;

using Zenlavo.AsyncCore.ManagedWrapper.Native;

using Garrimex.Asyncapi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public class CoreException<T> : CoreException where T : class, IMessage, new()
    {
        public ProtoWrapper<T> Result { get; }

        internal CoreException(MessageResult result, Error error) : base(result, error)
        {
            Result = new ProtoWrapper<T>(result);
        }
    }

    public class CoreException : Exception
    {
        public MessageResult Result { get; private set; }

        public Error Error { get; private set; }

        /// <summary>
        /// The message text is the result's string form, not the error's.
        /// </summary>
        public override string Message => ToString();

        internal CoreException(MessageResult result, Error error)
        {
            Result = result;
            Error = error;
        }

        public override string ToString()
        {
            return Result.ToString();
        }
    }
}
