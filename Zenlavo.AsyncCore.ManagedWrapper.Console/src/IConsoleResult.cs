using System;
using System.Collections.Generic;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    /// <summary>
    /// The lines a console command produces. A command that waits on the core yields its lines
    /// as messages arrive; disposing it stops the waiting.
    /// </summary>
    public interface IConsoleResult : IEnumerable<ILine>, IDisposable
    {
    }
}
