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
        #region DeleteContact

        /// <summary>
        /// Request to delete a contact between the current userspace and the given recipient.
        /// The recipient id is checked for existence.
        /// </summary>
        /// <param name="id">The recipient's id</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task DeleteContactAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The caller must be logged into a userspace, since the contact removed is the one
            // between that userspace and the recipient.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero or unset recipient id is rejected locally. Whether the recipient exists is
            // checked by the server.
            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException("id");
            // The recipient travels in the Id slot and no message body is sent. The result type is
            // EmptyResult, so the returned Task carries no value.
            return SendMessageAsync<MESSAGE_TYPE.EmptyResult>(MESSAGE_TYPE.Topic.Types.Type.DeleteContact, MESSAGE_TYPE.Topic.Types.Type.DeleteContactResult, UserspaceId.Value, default(TresorId), id, default(Id2), null, null, cancellationToken, nameof(DeleteContactAsync));
        }

        #endregion
    }
}
