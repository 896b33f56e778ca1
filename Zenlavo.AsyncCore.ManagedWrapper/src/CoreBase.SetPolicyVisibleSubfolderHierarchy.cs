/*
 * Sends the userspace policy on sharing encrypted relative paths for the visible subfolder
 * hierarchy. The bool overload wraps isEncryptedRelPathSharingEnabled in a
 * SetPolicyVisibleSubfolderHierarchy message and calls the message overload. That overload
 * requires a set, nonzero userspace id and then calls SendMessageAsync with the request and result
 * topics of the same name.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicyVisibleSubfolderHierarchyResult> SetPolicyVisibleSubfolderHierarchyAsync(Zenlavo.AsyncApi.Messages.SetPolicyVisibleSubfolderHierarchy message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The id is checked on a local copy: missing at either nullable level or equal to 0
            // throws InvalidOperationException before any message is sent.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // No tresor or item is involved, so tresorId, id and id2 are default and queryId is
            // null.
            return SendMessageAsync<SetPolicyVisibleSubfolderHierarchyResult>(
                messageTopic: Topic.Types.Type.SetPolicyVisibleSubfolderHierarchy,
                resultTopic: Topic.Types.Type.SetPolicyVisibleSubfolderHierarchyResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Omitting the argument sends false, which turns the setting off rather than leaving it
        /// unchanged.
        /// </summary>
        public virtual Task<SetPolicyVisibleSubfolderHierarchyResult> SetPolicyVisibleSubfolderHierarchyAsync(bool isEncryptedRelPathSharingEnabled = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyVisibleSubfolderHierarchy
            {
                IsEncryptedRelPathSharingEnabled = isEncryptedRelPathSharingEnabled,
            };
            return SetPolicyVisibleSubfolderHierarchyAsync(message, cancellationToken);
        }
    }
}
