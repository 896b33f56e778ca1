/*
 * Sends a SetVerifiedEmailDomainForTestDomain message already built by the caller, tied to the
 * current userspace. Only the message overload exists here. It checks the userspace id and
 * forwards the message unchanged to SendMessageAsync, pairing the request topic with its Result
 * topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetVerifiedEmailDomainForTestDomainResult> SetVerifiedEmailDomainForTestDomainAsync(Zenlavo.AsyncApi.Messages.SetVerifiedEmailDomainForTestDomain message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // A missing or zero userspace id throws InvalidOperationException synchronously.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // No tresor or item id is sent, and queryId is null.
            return SendMessageAsync<SetVerifiedEmailDomainForTestDomainResult>(
                messageTopic: Topic.Types.Type.SetVerifiedEmailDomainForTestDomain,
                resultTopic: Topic.Types.Type.SetVerifiedEmailDomainForTestDomainResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }
    }
}
