/*
 * Exception type that code outside this assembly can catch but only this assembly can create.
 */
using System;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
	public class NativeCoreException : Exception
	{
        /// <summary>
        /// Both arguments default to null and pass unchanged to Exception.
        /// </summary>
        internal NativeCoreException(string message = null, Exception innerException = null)
            : base(message, innerException)
        {
        }
	}
}
