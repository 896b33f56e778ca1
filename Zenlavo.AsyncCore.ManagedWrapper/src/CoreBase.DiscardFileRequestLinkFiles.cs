using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using System.Threading;
using Google.Protobuf.Collections;
using MESSAGE_TYPE = Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public partial class CoreBase
    {
        #region DiscardFileRequestLinkFiles

        /// <summary>
        /// Marks the given files or all files of the download session as discarded. New edits will be created by the server with new versions for each actually discarded files.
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
        public virtual Task<MESSAGE_TYPE.DiscardFileRequestLinkFilesResult> DiscardFileRequestLinkFilesAsync(Id id, MESSAGE_TYPE.DiscardFileRequestLinkFiles message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the owner id is validated. tresorId may stay at its default, in which case the
            // main tresor is used.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero owner tresor id, passed as Id, is rejected.
            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException("id");
            // tresorId is forwarded even when it is the default, so that the server falls back to
            // the main tresor.
            return SendMessageAsync<MESSAGE_TYPE.DiscardFileRequestLinkFilesResult>(MESSAGE_TYPE.Topic.Types.Type.DiscardFileRequestLinkFiles, MESSAGE_TYPE.Topic.Types.Type.DiscardFileRequestLinkFilesResult, UserspaceId.Value, tresorId, id, default(Id2), null, message, cancellationToken, nameof(DiscardFileRequestLinkFilesAsync));
        }

        /// <summary>
        /// Marks the given files or all files of the download session as discarded. New edits will be created by the server with new versions for each actually discarded files.
        /// </summary>
        /// <param name="id">The owner's tresor id</param>
        /// <param name="tresorId">The target tresor id. If it's empty, the main tresor will be used.</param>
        /// <param name="fileIds">File ids to be discarded. If empty, all files will be discarded.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DiscardFileRequestLinkFilesResult> DiscardFileRequestLinkFilesAsync(Id id, TresorId tresorId = default(TresorId), IEnumerable<ulong> fileIds = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This message has no scalar fields, so only the file id list is filled in.
            var message = new MESSAGE_TYPE.DiscardFileRequestLinkFiles();
            // A null or empty fileIds list means all files of the session are discarded, not none.
            message.FileId.SafeAddRange(fileIds);
            // Note the argument order: id comes first, then message, then tresorId.
            return DiscardFileRequestLinkFilesAsync(id, message, tresorId, cancellationToken);
        }

        #endregion
    }
}
