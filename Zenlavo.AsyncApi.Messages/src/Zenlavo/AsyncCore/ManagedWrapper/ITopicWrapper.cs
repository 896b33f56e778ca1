/*
 * Lets an object report which Topic.Types.Type its topic has.
 */
using Garrimex.Asyncapi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public interface ITopicWrapper
    {
        Topic.Types.Type TopicType { get; }
    }
}
