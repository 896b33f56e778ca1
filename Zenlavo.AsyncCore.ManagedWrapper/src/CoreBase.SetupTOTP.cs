/*
 * Starts TOTP setup for the current userspace. The request takes no parameters, so after checking
 * the userspace id it calls SendMessageAsync with a null message.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetupTOTPResult> SetupTOTPAsync(System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // A missing or zero userspace id throws InvalidOperationException at call time.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            // Only the topic pair and the userspace id make up the request, since message is null.
            return SendMessageAsync<SetupTOTPResult>(
                messageTopic: Topic.Types.Type.SetupTOTP,
                resultTopic: Topic.Types.Type.SetupTOTPResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: null,
                cancellationToken: cancellationToken);
        }
    }
}
