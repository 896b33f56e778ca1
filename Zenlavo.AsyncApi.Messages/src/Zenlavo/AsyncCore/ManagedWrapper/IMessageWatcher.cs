using System;
using System.Threading.Tasks;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// An object that internally monitors some event and returns the result of the previously specified task on its Result property.
    /// </summary>
    public interface IMessageWatcher<T> : IDisposable
    {
        /// <summary>
        /// The task completes with the outcome of the monitored event; disposing ends the
        /// monitoring.
        /// </summary>
        Task<T> Result { get; }
    }
}
