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
        #region DownloadFile

        /// <summary>
        /// Download a decrypted copy of a file to a specific location
        /// </summary>
        /// <param name="tresorId">The id of the tresor, which contains the file</param>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DownloadFileResult> DownloadFileAsync(TresorId tresorId, MESSAGE_TYPE.DownloadFile message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Downloading requires both a userspace login and the tresor that holds the file.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero or unset tresor id is rejected before sending.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");
            // The file itself is identified by the message fields, not by the id slots.
            return SendMessageAsync<MESSAGE_TYPE.DownloadFileResult>(MESSAGE_TYPE.Topic.Types.Type.DownloadFile, MESSAGE_TYPE.Topic.Types.Type.DownloadFileResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(DownloadFileAsync));
        }

        /// <summary>
        /// Download a decrypted copy of a file to a specific location
        /// </summary>
        /// <param name="tresorId">The id of the tresor, which contains the file</param>
        /// <param name="relPath">The workspace relative path of the file, which needs to be opened. In case of folder synchronized tresor's, this needs to be an absolute path.</param>
        /// <param name="isTrash">False if rel path is normal path True if deleting from trash.</param>
        /// <param name="targetPath">Absolute path of the folder in which the downloaded file should be saved.</param>
        /// <param name="fileVersion">The version of the file that needs to be opened. 0, only if fileId != 0.</param>
        /// <param name="fileId">The FileId of the file that needs to be opened. Empty if fileVersion != 0.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DownloadFileResult> DownloadFileAsync(TresorId tresorId, string relPath = null, bool isTrash = default(bool), string targetPath = null, ulong fileVersion = default(ulong), string fileId = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // fileVersion and fileId are alternatives: fileVersion is 0 only when fileId is given,
            // and fileId is empty when fileVersion is nonzero. This overload does not enforce that
            // pairing. For folder-synchronized tresors, relPath must be an absolute path.
            var message = new MESSAGE_TYPE.DownloadFile
            {
                RelPath = relPath.ToProtobufString(),
                IsTrash = isTrash,
                TargetPath = targetPath.ToProtobufString(),
                FileVersion = fileVersion,
                FileId = fileId.ToProtobufString()
            };
            // The tresor id is validated in the message overload.
            return DownloadFileAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}
