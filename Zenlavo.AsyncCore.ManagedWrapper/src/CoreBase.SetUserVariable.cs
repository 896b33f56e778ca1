/*
 * Stores a named variable for the user, reusing the SetVariable message from the tresor-level
 * request but with no tresor id. The convenience overload builds the message from the name, the
 * ByteString value and the legacy flag and passes it to the message overload. That overload checks
 * the userspace id and sends the message through SendMessageAsync under the SetUserVariable
 * topics.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Google.Protobuf;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetUserVariableResult> SetUserVariableAsync(Zenlavo.AsyncApi.Messages.SetVariable message, System.Threading.CancellationToken cancellationToken = default)
        {
            // If the userspace id is unset at either level or equal to 0,
            // InvalidOperationException is thrown before the send.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetUserVariableResult>(
                messageTopic: Topic.Types.Type.SetUserVariable,
                resultTopic: Topic.Types.Type.SetUserVariableResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetUserVariableResult> SetUserVariableAsync(string name = default, ByteString value = default, bool useLegacyVersion = default, System.Threading.CancellationToken cancellationToken = default)
        {
            // Only the name is converted with ToProtobufString. The value is assigned directly,
            // and useLegacyVersion defaults to false.
            var message = new SetVariable
            {
                Name = name.ToProtobufString(),
                Value = value,
                UseLegacyVersion = useLegacyVersion,
            };
            return SetUserVariableAsync(message, cancellationToken);
        }
    }
}
