using System;
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    /// <summary>
    /// The core's messages as they arrive; disposing it unsubscribes from the core.
    /// </summary>
    internal interface ICoreMessageEnumerable : IEnumerable<MessageResult>, IDisposable
    {
    }
}
