/*
 * Holds the native subscriber id from CreateSubscriber; only this assembly can build it or read
 * it.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    public struct Subscriber
    {
        internal ulong Id {get;}

        internal Subscriber(ulong id)
        {
            Id = id;
        }
    }
}
