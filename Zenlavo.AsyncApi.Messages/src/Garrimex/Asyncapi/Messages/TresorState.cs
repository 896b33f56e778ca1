/*
 * Adds two read-only properties that return LiveLinkId and SyncTransferGroupId cast from ulong to
 * the Id type.
 */
using Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace Garrimex.Asyncapi.Messages
{
    public sealed partial class TresorState
    {
        public Id LiveLinkIdWrapper { get { return (Id) LiveLinkId; } }

        public Id SyncTransferGroupIdWrapper { get { return (Id) SyncTransferGroupId; } }
    }
}
