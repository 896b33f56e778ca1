/*
 * Sends a phone number to be set up and verified for the current user. The string overload wraps
 * the number in a SetupAndVerifyPhoneNumber message and delegates to the message overload. That
 * overload checks the userspace id and sends the message through SendMessageAsync under the
 * SetupAndVerifyPhoneNumber topic, waiting for the SetupAndVerifyPhoneNumberResult reply.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetupAndVerifyPhoneNumberResult> SetupAndVerifyPhoneNumberAsync(Zenlavo.AsyncApi.Messages.SetupAndVerifyPhoneNumber message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // The userspace id must be present at both nullable levels and nonzero; otherwise
            // InvalidOperationException is thrown before sending.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetupAndVerifyPhoneNumberResult>(
                messageTopic: Topic.Types.Type.SetupAndVerifyPhoneNumber,
                resultTopic: Topic.Types.Type.SetupAndVerifyPhoneNumberResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetupAndVerifyPhoneNumberResult> SetupAndVerifyPhoneNumberAsync(string phoneNumber = default, System.Threading.CancellationToken cancellationToken = default)
        {
            // The phone number passes through ToProtobufString as it goes into the message. Its
            // default is null, which is passed straight to that conversion.
            var message = new SetupAndVerifyPhoneNumber
            {
                PhoneNumber = phoneNumber.ToProtobufString(),
            };
            return SetupAndVerifyPhoneNumberAsync(message, cancellationToken);
        }
    }
}
