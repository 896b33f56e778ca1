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
        #region DecodeEncryptedEmailReplyAttachments

        /// <summary>
        /// Request to decrypt an encrypted email's attachments from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync with listing attachments.
        /// decryption the encrypted email's attachments.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachmentsResult> DecodeEncryptedEmailReplyAttachmentsAsync(MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachment message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the userspace is validated. Session and attachments are checked by the server,
            // not here.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // The tresor id and the other ids are defaults, as with the other reply requests. Only
            // the userspace routes the call.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachmentsResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyAttachments, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyAttachmentsResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailReplyAttachmentsAsync));
        }

        /// <summary>
        /// Request to decrypt an encrypted email's attachments from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync with listing attachments.
        /// decryption the encrypted email's attachments.
        /// </summary>
        /// <param name="session">Decoded session from CreateFileRequestLinkSession if the download link decrypted with password or CAPTCHA</param>
        /// <param name="downloadPath">Name of the folder that should be created for the decrypted email inside the tresor.</param>
        /// <param name="attachments"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachmentsResult> DecodeEncryptedEmailReplyAttachmentsAsync(MESSAGE_TYPE.FileRequestLinkSession session = null, string downloadPath = null, IEnumerable<MESSAGE_TYPE.DecodeEncryptedEmailResultInner.Types.Attachment> attachments = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The same DecodeEncryptedEmailReplyAttachment message type is shared with the inline
            // attachments request. Only the topic decides which parts are decrypted.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachment
            {
                Session = session,
                DownloadPath = downloadPath.ToProtobufString()
            };
            // A null attachments list becomes an empty repeated field rather than an exception.
            message.Attachment.SafeAddRange(attachments);
            // Userspace validation happens in the overload this calls.
            return DecodeEncryptedEmailReplyAttachmentsAsync(message, cancellationToken);
        }

        #endregion
    }
}
