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
        #region DestroyUserspace

        /// <summary>
        /// Destroy the userspace that generated the userspace token used to create the core instance.
        /// This request will effectively remove all associated user and administrator accounts,
        /// all associated devices, and ask servers to remove userspace objects.
        /// </summary>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task DestroyUserspaceAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // The userspace removed is the one behind the current login, so a missing or zero id
            // stops the call here.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // Nothing but the userspace id is sent. This destroys the userspace's accounts and
            // devices and asks the servers to remove its objects.
            return SendMessageAsync<MESSAGE_TYPE.EmptyResult>(MESSAGE_TYPE.Topic.Types.Type.DestroyUserspace, MESSAGE_TYPE.Topic.Types.Type.DestroyUserspaceResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, null, cancellationToken, nameof(DestroyUserspaceAsync));
        }

        #endregion
    }
}
