namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Protobuf-based delegate for global events.
    /// </summary>
    public delegate void CoreGlobalEventDelegate();

    /// <summary>
    /// Takes a Core rather than a CoreBase, unlike the core-specific delegates.
    /// </summary>
    public delegate void CoreGlobalDelegate(Core core);

    /// <summary>
    /// ProtoBuf-based generic delegate for global events.
    /// </summary>
    public delegate void CoreGlobalEventDelegate<in T>(T arg)
        where T : class, Google.Protobuf.IMessage, new();
}
