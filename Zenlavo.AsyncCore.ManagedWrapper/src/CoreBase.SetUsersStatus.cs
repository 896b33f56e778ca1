/*
 * Enables or disables a set of members, optionally with the forced flag. The convenience overload
 * puts the flags in a SetUsersStatus message, appends the member ids and passes the message to the
 * message overload. That overload checks the userspace id and sends the message through
 * SendMessageAsync under the SetUsersStatus and SetUsersStatusResult topics.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetUsersStatusResult> SetUsersStatusAsync(Zenlavo.AsyncApi.Messages.SetUsersStatus message, System.Threading.CancellationToken cancellationToken = default)
        {
            // Missing or zero userspace ids throw InvalidOperationException at call time.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetUsersStatusResult>(
                messageTopic: Topic.Types.Type.SetUsersStatus,
                resultTopic: Topic.Types.Type.SetUsersStatusResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetUsersStatusResult> SetUsersStatusAsync(IEnumerable<ulong> memberIds = default, bool enabled = default, bool forced = default, System.Threading.CancellationToken cancellationToken = default)
        {
            // enabled and forced are both false by default, so a call that gives only member ids
            // asks for those members to be disabled.
            var message = new SetUsersStatus
            {
                Enabled = enabled,
                Forced = forced,
            };
            // MemberId is a collection, so the ids are appended through SafeAddRange after the
            // initializer.
            message.MemberId.SafeAddRange(memberIds);
            return SetUsersStatusAsync(message, cancellationToken);
        }
    }
}
