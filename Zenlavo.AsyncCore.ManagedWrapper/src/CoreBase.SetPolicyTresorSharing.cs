/*
 * Sends the userspace's tresor-sharing policy, together with an optional list of email addresses
 * or domains. The convenience overload fills a SetPolicyTresorSharing message and passes it to the
 * message overload. That overload rejects a missing or zero userspace id and then sends the
 * request through SendMessageAsync under the SetPolicyTresorSharing and
 * SetPolicyTresorSharingResult topics.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicyTresorSharingResult> SetPolicyTresorSharingAsync(Zenlavo.AsyncApi.Messages.SetPolicyTresorSharing message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The id is a nullable whose value itself has HasValue. Both levels must be set and
            // the inner value must be nonzero, otherwise InvalidOperationException is thrown
            // before anything is sent.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetPolicyTresorSharingResult>(
                messageTopic: Topic.Types.Type.SetPolicyTresorSharing,
                resultTopic: Topic.Types.Type.SetPolicyTresorSharingResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// With no arguments, sharingPolicy is NoRestriction and emailOrDomains is null.
        /// </summary>
        public virtual Task<SetPolicyTresorSharingResult> SetPolicyTresorSharingAsync(Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy sharingPolicy = Zenlavo.AsyncApi.Messages.UserspaceState.Types.SharingPolicy.NoRestriction, IEnumerable<string> emailOrDomains = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyTresorSharing
            {
                SharingPolicy = sharingPolicy,
            };
            // EmailOrDomain is a collection, so the entries are appended through SafeAddRange
            // rather than assigned in the initializer.
            message.EmailOrDomain.SafeAddRange(emailOrDomains);
            return SetPolicyTresorSharingAsync(message, cancellationToken);
        }
    }
}
