/*
 * An ArgumentException subtype that only passes its message to the base constructor.
 */
using System;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    class PropertySetUnsuccessfulException : ArgumentException
    {
        public PropertySetUnsuccessfulException(string message): base(message)
        {
        }
    }
}
