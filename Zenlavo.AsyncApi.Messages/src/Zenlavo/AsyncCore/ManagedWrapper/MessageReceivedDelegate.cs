/*
 * The callback signature for one received MessageResult, which holds topic bytes and message
 * bytes.
 */
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public delegate void MessageReceivedDelegate(MessageResult message);
}
