/*
 * Sends the userspace's two-factor policy. The enum overload wraps the chosen TwoFactorPolicy in a
 * SetPolicyTwoFactor message and passes it to the message overload. That overload validates the
 * current userspace id and forwards the message to SendMessageAsync, pairing the
 * SetPolicyTwoFactor topic with its Result topic.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicyTwoFactorResult> SetPolicyTwoFactorAsync(Zenlavo.AsyncApi.Messages.SetPolicyTwoFactor message, System.Threading.CancellationToken cancellationToken = default)
        {
            // A snapshot of UserspaceId is taken and used for both the check and the send. An
            // absent outer value, an absent inner value or an inner value of 0 all throw
            // InvalidOperationException synchronously.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetPolicyTwoFactorResult>(
                messageTopic: Topic.Types.Type.SetPolicyTwoFactor,
                resultTopic: Topic.Types.Type.SetPolicyTwoFactorResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The default policy is Disabled, so calling this overload without arguments sends a
        /// disabled policy, not an unset one.
        /// </summary>
        public virtual Task<SetPolicyTwoFactorResult> SetPolicyTwoFactorAsync(Zenlavo.AsyncApi.Messages.SetPolicyTwoFactor.Types.TwoFactorPolicy policy = Zenlavo.AsyncApi.Messages.SetPolicyTwoFactor.Types.TwoFactorPolicy.Disabled, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicyTwoFactor
            {
                Policy = policy,
            };
            return SetPolicyTwoFactorAsync(message, cancellationToken);
        }
    }
}
