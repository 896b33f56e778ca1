/*
 * Sends a request that sets the current user's blocked status. The bool overload wraps isBlocked
 * in a SetTestUserBlockStatus message and passes it to the message overload. That overload checks
 * the userspace id and sends the message through SendMessageAsync under the SetTestUserBlockStatus
 * topic, waiting for the matching Result topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Google.Protobuf;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTestUserBlockStatusResult> SetTestUserBlockStatusAsync(Zenlavo.AsyncApi.Messages.SetTestUserBlockStatus message, System.Threading.CancellationToken cancellationToken = default)
        {
            // Both layers of the userspace id must be present and nonzero; otherwise
            // InvalidOperationException is thrown synchronously.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetTestUserBlockStatusResult>(
                messageTopic: Topic.Types.Type.SetTestUserBlockStatus,
                resultTopic: Topic.Types.Type.SetTestUserBlockStatusResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Calling without arguments sends false, which is an unblock request.
        /// </summary>
        public virtual Task<SetTestUserBlockStatusResult> SetTestUserBlockStatusAsync(bool isBlocked = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetTestUserBlockStatus
            {
                IsBlocked = isBlocked,
            };
            return SetTestUserBlockStatusAsync(message, cancellationToken);
        }
    }
}
