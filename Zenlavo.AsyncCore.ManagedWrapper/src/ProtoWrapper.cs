using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// One message from the engine as callers see it: the payload typed as T together with the ids
    /// and the type of the Topic it came with.
    /// </summary>
    public sealed class ProtoWrapper<T> : IProtoWrapper<T>, IIdWrapper, ITopicWrapper where T : class, IMessage, new()
    {
        public MessageResult MessageResult { get; }

        /// <summary>
        /// Null when the payload is not a T.
        /// </summary>
        public T Proto => MessageResult.Message as T;

        public Topic Topic => MessageResult.Topic;

        public Topic.Types.Type TopicType => Topic.Type;

        public UserspaceId UserspaceId => Topic.UserspaceId;

        public TresorId TresorId => Topic.TresorId;

        public Id Id => Topic.Id;

        public Id2 Id2 => Topic.Id2;

        public QueryId QueryId => Topic.QueryId;

        public ProtoWrapper(MessageResult messageResult)
        {
            MessageResult = messageResult;
        }

        public override string ToString() => MessageResult.ToString();

        /// <summary>
        /// The tresor of the Topic; no value for a null wrapper.
        /// </summary>
        public static implicit operator TresorId(ProtoWrapper<T> wrapper) => wrapper?.TresorId ?? default;
    }
}
