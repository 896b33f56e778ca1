using Garrimex.Asyncapi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Protobuf-based delegate for core-specific events.
    /// </summary>
    public delegate void CoreEventDelegate(CoreBase core, ProtoWrapper<Empty> arg);

    /// <summary>
    /// Protobuf-based generic delegate for core-specific events.
    /// </summary>
    public delegate void CoreEventDelegate<T>(CoreBase core, ProtoWrapper<T> arg)
        where T : class, Google.Protobuf.IMessage, new();
}
