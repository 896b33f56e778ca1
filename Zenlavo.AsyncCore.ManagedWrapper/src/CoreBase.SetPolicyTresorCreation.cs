/*
 * Sends a change to the userspace's tresor-creation policy. The bool overload puts canCreate into
 * a SetPolicyTresorCreation message and passes it to the message overload. That overload checks
 * the current userspace id and hands the message to SendMessageAsync under the
 * SetPolicyTresorCreation topic, expecting a reply under the matching Result topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicyTresorCreationResult> SetPolicyTresorCreationAsync(Zenlavo.AsyncApi.Messages.SetPolicyTresorCreation message, System.Threading.CancellationToken cancellationToken = default)
        {
            // UserspaceId is read once, so the value that is checked is the value that is sent.
            // The method is not async, so a missing or zero id throws when the method is called
            // rather than faulting the returned task.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // The request is addressed only by userspace, so tresorId, id and id2 stay at default
            // and queryId is null.
            return SendMessageAsync<SetPolicyTresorCreationResult>(
                messageTopic: Topic.Types.Type.SetPolicyTresorCreation,
                resultTopic: Topic.Types.Type.SetPolicyTresorCreationResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetPolicyTresorCreationResult> SetPolicyTresorCreationAsync(bool canCreate = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyTresorCreation
            {
                CanCreate = canCreate,
            };
            // The call is virtual, so a subclass that overrides the message overload also handles
            // calls made through this one.
            return SetPolicyTresorCreationAsync(message, cancellationToken);
        }
    }
}
