/*
 * Sets whether one tresor is excluded from recents. The bool overload wraps exclude in a
 * SetTresorRecentsExclusion message and delegates to the message overload. That overload checks
 * the userspace id first and the tresor id second, then sends the message through SendMessageAsync
 * with tresorId set and id, id2 and queryId unset.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTresorRecentsExclusionResult> SetTresorRecentsExclusionAsync(TresorId tresorId, Zenlavo.AsyncApi.Messages.SetTresorRecentsExclusion message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // An empty outer or inner userspace id, or a value of 0, throws
            // InvalidOperationException.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // Failing this check throws ArgumentOutOfRangeException, a different exception type
            // from the userspace check, so callers can tell the two cases apart.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new System.ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<SetTresorRecentsExclusionResult>(
                messageTopic: Topic.Types.Type.SetTresorRecentsExclusion,
                resultTopic: Topic.Types.Type.SetTresorRecentsExclusionResult,
                userspaceId: userspaceId.Value,
                tresorId: tresorId,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Omitting exclude sends false, which puts the tresor back into recents instead of leaving
        /// the setting unchanged.
        /// </summary>
        public virtual Task<SetTresorRecentsExclusionResult> SetTresorRecentsExclusionAsync(TresorId tresorId, bool exclude = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetTresorRecentsExclusion
            {
                Exclude = exclude,
            };
            return SetTresorRecentsExclusionAsync(tresorId, message, cancellationToken);
        }
    }
}
