/*
 * Sends the userspace policy that enables or disables the creation of writable live links. The
 * bool overload wraps the flag in a SetPolicyWritableLiveLink message and delegates to the message
 * overload. That overload checks the current userspace id and sends the message through
 * SendMessageAsync under the SetPolicyWritableLiveLink topic, waiting for the matching Result
 * topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicyWritableLiveLinkResult> SetPolicyWritableLiveLinkAsync(Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink message, System.Threading.CancellationToken cancellationToken = default)
        {
            // Reading UserspaceId once keeps the check and the sent value consistent. If either
            // nullable layer is empty or the id is 0, InvalidOperationException is thrown at call
            // time.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetPolicyWritableLiveLinkResult>(
                messageTopic: Topic.Types.Type.SetPolicyWritableLiveLink,
                resultTopic: Topic.Types.Type.SetPolicyWritableLiveLinkResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// A bare call sends false and disables the creation of writable live links.
        /// </summary>
        public virtual Task<SetPolicyWritableLiveLinkResult> SetPolicyWritableLiveLinkAsync(bool isWritableLiveLinkCreationEnabled = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyWritableLiveLink
            {
                IsWritableLiveLinkCreationEnabled = isWritableLiveLinkCreationEnabled,
            };
            return SetPolicyWritableLiveLinkAsync(message, cancellationToken);
        }
    }
}
