using System;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System.Threading;
using Google.Protobuf.Collections;
using MESSAGE_TYPE = Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public partial class CoreBase
    {
        #region DisableDomainRecovery

        /// <summary>
        /// Disable the domain recovery after it was enabled.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task DisableDomainRecoveryAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the logged-in userspace is needed. No further argument identifies the domain.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // The call carries no body, and the result is empty.
            return SendMessageAsync<MESSAGE_TYPE.EmptyResult>(MESSAGE_TYPE.Topic.Types.Type.DisableDomainRecovery, MESSAGE_TYPE.Topic.Types.Type.DisableDomainRecoveryResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, null, cancellationToken, nameof(DisableDomainRecoveryAsync));
        }

        #endregion
    }
}
