using System.Collections.Generic;
using System.Linq;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// The live Core instances, looked up by userspace: every Core from its creation (CoreCreated)
    /// until it is destroyed (OnDestroyInstance). The indexer gives null when no live instance holds
    /// the userspace.
    /// </summary>
    public sealed class CoreInstanceManager
    {
        private readonly object _lock = new object();
        private readonly List<Core> _instances = new List<Core>();

        internal CoreInstanceManager()
        {
            Core.CoreCreated += Add;
        }

        public Core this[UserspaceId userspaceId]
        {
            get
            {
                if (!userspaceId.HasValue)
                {
                    return null;
                }
                lock (_lock)
                {
                    return _instances.FirstOrDefault(core => core.UserspaceId?.Value == userspaceId.Value);
                }
            }
        }

        private void Add(Core core)
        {
            lock (_lock)
            {
                _instances.Add(core);
            }
            core.OnDestroyInstance += Remove;
        }

        private void Remove(Core core)
        {
            core.OnDestroyInstance -= Remove;
            lock (_lock)
            {
                _instances.Remove(core);
            }
        }
    }
}
