/*
 * Sends a request that turns a named experimental feature on or off, either for the user or for
 * the subscription, depending on forSubscription. The convenience overload builds a
 * SetTestExperimental message from the three values and passes it to the message overload. That
 * overload requires a set, nonzero userspace id and sends the message through SendMessageAsync
 * under the SetTestExperimental and SetTestExperimentalResult topics.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Google.Protobuf;
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetTestExperimentalResult> SetTestExperimentalAsync(Zenlavo.AsyncApi.Messages.SetTestExperimental message, System.Threading.CancellationToken cancellationToken = default)
        {
            var userspaceId = UserspaceId;
            // If either nullable layer of the userspace id is empty or the id is 0,
            // InvalidOperationException is thrown before any message exists.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new System.InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<SetTestExperimentalResult>(
                messageTopic: Topic.Types.Type.SetTestExperimental,
                resultTopic: Topic.Types.Type.SetTestExperimentalResult,
                userspaceId: userspaceId.Value,
                tresorId: default,
                id: default,
                id2: default,
                queryId: null,
                message: message,
                cancellationToken: cancellationToken);
        }

        public virtual Task<SetTestExperimentalResult> SetTestExperimentalAsync(string feature = default, bool forSubscription = default, bool enable = default, System.Threading.CancellationToken cancellationToken = default)
        {
            // The string feature goes through ToProtobufString before being assigned, while the
            // two flags are copied as they are. Both flags default to false.
            var message = new SetTestExperimental
            {
                Feature = feature.ToProtobufString(),
                ForSubscription = forSubscription,
                Enable = enable,
            };
            return SetTestExperimentalAsync(message, cancellationToken);
        }
    }
}
