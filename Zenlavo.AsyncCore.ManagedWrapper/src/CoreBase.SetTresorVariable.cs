/*
 * Stores a named variable on one tresor. The convenience overload fills a SetVariable message with
 * the name, the raw ByteString value and the useLegacyVersion flag, and passes it with the tresor
 * id to the message overload. That overload validates the userspace and tresor ids in that order
 * and sends the message through SendMessageAsync under the SetTresorVariable topics. It uses the
 * same SetVariable message type as the user-level variable request, but a different topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Google.Protobuf;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTresorVariableResult> SetTresorVariableAsync(TresorId tresorId, Zenlavo.AsyncApi.Messages.SetVariable message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // A tresor id that is missing or 0 throws ArgumentOutOfRangeException (tresor_id)
            // before anything is sent.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new System.ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<SetTresorVariableResult>(
                messageTopic: Topic.Types.Type.SetTresorVariable,
                resultTopic: Topic.Types.Type.SetTresorVariableResult,
                userspaceId: userspaceId.Value,
                tresorId: tresorId,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetTresorVariableResult> SetTresorVariableAsync(TresorId tresorId, string name = default, ByteString value = default, bool useLegacyVersion = default, System.Threading.CancellationToken cancellationToken = default)
        {
            // The name passes through ToProtobufString, while the value is assigned as given.
            // Defaults are a null name, a null value and a false legacy flag.
            var message = new SetVariable
            {
                Name = name.ToProtobufString(),
                Value = value,
                UseLegacyVersion = useLegacyVersion,
            };
            return SetTresorVariableAsync(tresorId, message, cancellationToken);
        }
    }
}
