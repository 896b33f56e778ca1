/*
 * Sends a protobuf message to the native core and awaits the reply on a result topic, matching the
 * two by one query id. It subscribes first, then builds the outgoing topic, sends, and awaits the
 * subscription. If the reply carries an Error whose code is not Ok, it throws; otherwise it casts
 * the reply to T.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Google.Protobuf;

using Zenlavo.AsyncCore.ManagedWrapper.Native;

using Garrimex.Asyncapi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        private static async Task<T> ExecuteInternalAsync<T>(
            Topic.Types.Type resultTopic,
            Topic.Types.Type messageTopic,
            IMessage message,
            QueryId? queryId = null,
            UserspaceId userspaceId = null,
            TresorId tresorId = null,
            Id id = null,
            Id2 id2 = null,
            CancellationToken cancellationToken = default(CancellationToken))
            where T : class, IMessage, new()
        {
            if (!CoreBase.Initialized)
            {
                throw new InvalidOperationException("Core is not initialized properly.");
            }

            // A fresh id is used when the caller gives none, so each call can tell its own reply
            // apart.
            queryId = queryId ?? QueryId.Next();

            // The subscription is started before the send, so it is already in place when the
            // message goes out.
            var resultTask = CoreBase.SubscribeAsync(
                resultTopic,
                queryId.Value,
                userspaceId,
                tresorId,
                id,
                id2,
                cancellationToken
            );

            var topic = new Topic
            {
                Type = messageTopic,

                QueryId = queryId.Value.Value
            };
            // Only the scope ids that were supplied are set on the topic; unset fields keep their
            // protobuf defaults.
            if (userspaceId != null) topic.UserspaceId = userspaceId.Value;
            if (tresorId != null) topic.TresorId = tresorId.Value;
            if (id != null) topic.Id = id.Value;
            if (id2 != null) topic.Id2 = id2.Value;

            Zenlavo.AsyncCore.ManagedWrapper.Native.NativeCore.SendMessage(topic, message);

            var response = await resultTask;

            // Makes the rest of the method run as a separately scheduled continuation, not inline
            // with whatever completed resultTask.
            await Task.Yield();

            // Looks up a property named Error of type Error by reflection; messages without one
            // give null here and count as success.
            var error = response?.Message?.GetType().GetProperty("Error", typeof(Error))?.GetValue(response.Message) as Error;

            if (error != null && error.Code != Error.Types.Code.Ok)
            {
                throw new CoreException<T>(response, error);
            }

            // A missing response or message gives null rather than an exception.
            return response?.Message == null ? null : Helpers.Cast<T>(response.Message);
        }
    }
}
