using System;
using System.Collections.Generic;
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
        #region DeletePermanently

        /// <summary>
        /// Request to permanently delete the children of a folder.
        /// This action can only be executed locally on the device. It deletes the all selected children in the specified folder.
        /// If children parameter is empty, all children will be deleted.
        /// Trash is cleaned with this method as well, by setting the is_trash parameter to true.
        /// </summary>
        /// <param name="tresorId">The id of the tresor</param>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DeletePermanentlyResult> DeletePermanentlyAsync(TresorId tresorId, MESSAGE_TYPE.DeleteChildren message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Permanent deletion needs both a logged-in userspace and a real tresor.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // A zero tresor id is rejected before anything is sent, because this request cannot be
            // undone.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");
            // The request runs locally on the device only, and the result type is
            // DeletePermanentlyResult.
            return SendMessageAsync<MESSAGE_TYPE.DeletePermanentlyResult>(MESSAGE_TYPE.Topic.Types.Type.DeletePermanently, MESSAGE_TYPE.Topic.Types.Type.DeletePermanentlyResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(DeletePermanentlyAsync));
        }

        /// <summary>
        /// Request to permanently delete the children of a folder.
        /// This action can only be executed locally on the device. It deletes the all selected children in the specified folder.
        /// If children parameter is empty, all children will be deleted.
        /// Trash is cleaned with this method as well, by setting the is_trash parameter to true.
        /// </summary>
        /// <param name="tresorId">The id of the tresor</param>
        /// <param name="dirPath">The path of the containing folder.</param>
        /// <param name="isTrash">False if dir path is normal path True if deleting from trash.</param>
        /// <param name="children">Child files or folders to be deleted. If empty the dir path is to be deleted instead.</param>
        /// <param name="source">The place where the delete happened.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DeletePermanentlyResult> DeletePermanentlyAsync(TresorId tresorId, string dirPath = null, bool isTrash = default(bool), IEnumerable<string> children = null, MESSAGE_TYPE.RelPathChanged.Types.Source source = MESSAGE_TYPE.RelPathChanged.Types.Source.CloudBrowser, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Source defaults to CloudBrowser in this overload, and isTrash defaults to false.
            var message = new MESSAGE_TYPE.DeleteChildren
            {
                DirPath = dirPath.ToProtobufString(),
                IsTrash = isTrash,
                Source = source
            };
            // A null or empty children list leaves Child empty. An empty list means the whole
            // dirPath is deleted, or all of its children, so omitting the list widens what gets
            // deleted.
            message.Child.SafeAddRange(children);
            // Validation lives in the message overload.
            return DeletePermanentlyAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}
