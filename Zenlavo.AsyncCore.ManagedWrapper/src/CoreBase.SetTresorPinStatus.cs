/*
 * Pins or unpins one tresor. The bool overload wraps pin in a SetTresorPinStatus message and
 * passes it with the tresor id to the message overload. That overload checks the userspace id,
 * then the tresor id, and sends the message through SendMessageAsync addressed to that tresor
 * within the userspace.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTresorPinStatusResult> SetTresorPinStatusAsync(TresorId tresorId, Zenlavo.AsyncApi.Messages.SetTresorPinStatus message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // Checked only after the userspace. A missing tresor id or a value of 0 throws
            // ArgumentOutOfRangeException, named tresor_id.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new System.ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<SetTresorPinStatusResult>(
                messageTopic: Topic.Types.Type.SetTresorPinStatus,
                resultTopic: Topic.Types.Type.SetTresorPinStatusResult,
                userspaceId: userspaceId.Value,
                tresorId: tresorId,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The tresor id has no default and must always be given. Omitting pin sends false, which
        /// unpins the tresor.
        /// </summary>
        public virtual Task<SetTresorPinStatusResult> SetTresorPinStatusAsync(TresorId tresorId, bool pin = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetTresorPinStatus
            {
                Pin = pin,
            };
            return SetTresorPinStatusAsync(tresorId, message, cancellationToken);
        }
    }
}
