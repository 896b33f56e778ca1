/*
 * Replaces the selective-sync rules of one tresor. The rules overload collects the rules into a
 * SelectiveSyncRules message and passes it with the tresor id to the message overload. That
 * overload checks the userspace id first, then the tresor id, and sends the message through
 * SendMessageAsync scoped to both ids.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetSelectiveSyncRulesResult> SetSelectiveSyncRulesAsync(TresorId tresorId, Zenlavo.AsyncApi.Messages.SelectiveSyncRules message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The userspace check runs first, so with no userspace the caller gets
            // InvalidOperationException even if the tresor id is also invalid.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // An empty tresor id or a value of 0 throws ArgumentOutOfRangeException whose
            // parameter name is tresor_id.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new System.ArgumentOutOfRangeException("tresor_id");
            }

            // Unlike the userspace-wide requests, this one passes tresorId to SendMessageAsync,
            // while id, id2 and queryId stay unset.
            return SendMessageAsync<SetSelectiveSyncRulesResult>(
                messageTopic: Topic.Types.Type.SetSelectiveSyncRules,
                resultTopic: Topic.Types.Type.SetSelectiveSyncRulesResult,
                userspaceId: userspaceId.Value,
                tresorId: tresorId,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetSelectiveSyncRulesResult> SetSelectiveSyncRulesAsync(TresorId tresorId, IEnumerable<SelectiveSyncRules.Types.Rule> rules = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SelectiveSyncRules();
            // Rule is a collection, so the rules are appended through SafeAddRange.
            message.Rule.SafeAddRange(rules);
            return SetSelectiveSyncRulesAsync(tresorId, message, cancellationToken);
        }
    }
}
