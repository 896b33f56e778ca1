namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// ProtoBuf wrapper interface.
    /// </summary>
    public interface IProtoWrapper<out T> where T : class, Google.Protobuf.IMessage, new()
    {
        /// <summary>
        /// Reference to the wrapped message.
        /// </summary>
        T Proto { get; }
    }
}
