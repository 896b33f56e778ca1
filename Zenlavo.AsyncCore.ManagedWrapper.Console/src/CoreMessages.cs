/*
 * Sends a message under a new query id and yields its replies, or every message when listen is
 * set, until a reply of the result topic type arrives, unless continue is set.
 */
using System;
using System.Collections.Concurrent;
using Google.Protobuf;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    internal class CoreMessages: SimpleCoreMessages
    {
        public CoreMessages(Topic topic, Topic.Types.Type resultTopic, IMessage message, bool listen, bool @continue) : base(
            messageResult =>
                topic.QueryId != 0 &&
                messageResult.Topic.Type == resultTopic &&
                messageResult.Topic.QueryId == topic.QueryId &&
                !@continue,
            messageResult => listen || (topic.QueryId != 0 && messageResult.Topic.QueryId == topic.QueryId)
            )
        {
            // The predicates read topic.QueryId as messages arrive, so they see this new id; the
            // base constructor has already subscribed, so an early reply is not missed.
            topic.QueryId = QueryId.Next().Value;
            NativeCore.SendMessage(topic, message);
        }
    }
}
