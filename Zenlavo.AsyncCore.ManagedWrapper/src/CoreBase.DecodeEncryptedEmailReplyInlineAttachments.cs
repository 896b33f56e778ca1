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
        #region DecodeEncryptedEmailReplyInlineAttachments

        /// <summary>
        /// Request to decrypt an encrypted email's inline attachments from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync with listing inline attachments.
        /// Returns the decrypted inline attachments only if the email is encrypted, otherwise returns an empty response.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyInlineAttachmentsResult> DecodeEncryptedEmailReplyInlineAttachmentsAsync(MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachment message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The userspace must be a logged-in, nonzero id. There is no tresor check, because
            // routing uses the session in the message.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // For an email that is not encrypted, the result is empty rather than an error.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailReplyInlineAttachmentsResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyInlineAttachments, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyInlineAttachmentsResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailReplyInlineAttachmentsAsync));
        }

        /// <summary>
        /// Request to decrypt an encrypted email's inline attachments from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync with listing inline attachments.
        /// Returns the decrypted inline attachments only if the email is encrypted, otherwise returns an empty response.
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
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyInlineAttachmentsResult> DecodeEncryptedEmailReplyInlineAttachmentsAsync(MESSAGE_TYPE.FileRequestLinkSession session = null, string downloadPath = null, IEnumerable<MESSAGE_TYPE.DecodeEncryptedEmailResultInner.Types.Attachment> attachments = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This shares its message type with the reply attachments request. Only the topic
            // differs.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailReplyAttachment
            {
                Session = session,
                DownloadPath = downloadPath.ToProtobufString()
            };
            // A null attachments argument leaves the list empty.
            message.Attachment.SafeAddRange(attachments);
            // Validation is done by the message overload.
            return DecodeEncryptedEmailReplyInlineAttachmentsAsync(message, cancellationToken);
        }

        #endregion
    }
}
