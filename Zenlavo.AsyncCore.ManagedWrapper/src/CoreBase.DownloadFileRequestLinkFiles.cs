using System;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System.Threading;
using Google.Protobuf.Collections;
using MESSAGE_TYPE = Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public partial class CoreBase
    {
        #region DownloadFileRequestLinkFiles

        /// <summary>
        /// Downloads the given files - or all files - from the temporary normal tresor of the file request link session.
        /// The users can provide their own decryption key, if this download link is encrypted (this is verified by the server).
        /// </summary>
        /// <param name="id">The owner's tresor id</param>
        /// <param name="message"></param>
        /// <param name="tresorId">The target tresor id. If it's empty, the main tresor will be used.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DownloadFileRequestLinkFilesResult> DownloadFileRequestLinkFilesAsync(Id id, MESSAGE_TYPE.DownloadFileRequestLinkFiles message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the userspace and the owner id are checked. A default tresorId means the main
            // tresor is used.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero owner id is rejected.
            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException("id");
            // A caller-provided decryption key in the message is verified by the server, not here.
            return SendMessageAsync<MESSAGE_TYPE.DownloadFileRequestLinkFilesResult>(MESSAGE_TYPE.Topic.Types.Type.DownloadFileRequestLinkFiles, MESSAGE_TYPE.Topic.Types.Type.DownloadFileRequestLinkFilesResult, UserspaceId.Value, tresorId, id, default(Id2), null, message, cancellationToken, nameof(DownloadFileRequestLinkFilesAsync));
        }

        #endregion
    }
}
