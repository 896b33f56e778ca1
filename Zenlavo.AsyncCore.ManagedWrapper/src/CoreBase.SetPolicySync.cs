/*
 * Builds a SetPolicySync message from isAllowed and passes it to the message-taking
 * SetPolicySyncAsync overload. Calling without arguments sends false.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using System.Threading.Tasks;
    using Zenlavo.AsyncApi.Messages;

    public abstract partial class CoreBase
    {
        public virtual Task<SetPolicySyncResult> SetPolicySyncAsync(bool isAllowed = default, System.Threading.CancellationToken cancellationToken = default)
        {
            var message = new SetPolicySync
            {
                IsAllowed = isAllowed,
            };
            return SetPolicySyncAsync(message, cancellationToken);
        }
    }
}
