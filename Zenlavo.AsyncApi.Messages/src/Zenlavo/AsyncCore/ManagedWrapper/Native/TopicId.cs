/*
 * Holds the id that zenlavo_subscribe returned, which Unsubscribe takes back later.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    public struct TopicId
    {
        public ulong Value {get;}

        internal TopicId(ulong value)
        {
            Value = value;
        }
    }
}
