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
        #region DecodeEncryptedEmailInlineAttachmentsFromLink

        /// <summary>
        /// Request to decode an encrypted email (encrypted with an encrypted share link) and create the files of the email in a folder in the userspace.
        /// Use LinkDecode api method to create a shareLinkSession that can be used to decrypt the encrypted email.
        /// Procedure is same as in DecodeEncryptedEmailFromLink with the only one difference: only inline attachments are decrypted from the encrypted email.
        /// When the email was encrypted then inline attachments are encrypted together with email body.
        /// It returns a list of decrypted inline attachment metadata.
        /// </summary>
        /// <param name="tresorId">The target tresor id, where the EML folder should be created. Hint: it could be the current working tresorId</param>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailInlineAttachmentsFromLinkResult> DecodeEncryptedEmailInlineAttachmentsFromLinkAsync(TresorId tresorId, MESSAGE_TYPE.DecodeEncryptedEmailAttachmentFromLink message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This is the same three-level userspace check as in the other requests. A missing
            // outer value, a missing inner value or a zero id all throw InvalidOperationException
            // before the request is sent.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // The tresor id is required because the decoded inline attachments are placed in a
            // folder in that tresor. Zero or unset ids fail here with ArgumentOutOfRangeException.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");
            // The request topic and the expected result topic are paired explicitly. If one of
            // them is changed without the other, the reply will not match the awaited result type.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailInlineAttachmentsFromLinkResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailInlineAttachmentsFromLink, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailInlineAttachmentsFromLinkResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailInlineAttachmentsFromLinkAsync));
        }

        /// <summary>
        /// Request to decode an encrypted email (encrypted with an encrypted share link) and create the files of the email in a folder in the userspace.
        /// Use LinkDecode api method to create a shareLinkSession that can be used to decrypt the encrypted email.
        /// Procedure is same as in DecodeEncryptedEmailFromLink with the only one difference: only inline attachments are decrypted from the encrypted email.
        /// When the email was encrypted then inline attachments are encrypted together with email body.
        /// It returns a list of decrypted inline attachment metadata.
        /// </summary>
        /// <param name="tresorId">The target tresor id, where the EML folder should be created. Hint: it could be the current working tresorId</param>
        /// <param name="downloadPath">Name of the folder that should be created for the decrypted email inside the tresor.</param>
        /// <param name="attachments">List of attachment metadata from DecodeEncryptedEmailFromLink response. It is required when the email was encrypted and only the email body is requested.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailInlineAttachmentsFromLinkResult> DecodeEncryptedEmailInlineAttachmentsFromLinkAsync(TresorId tresorId, string downloadPath = null, IEnumerable<MESSAGE_TYPE.DecodeEncryptedEmailResultInner.Types.Attachment> attachments = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Note that the message type is DecodeEncryptedEmailAttachmentFromLink, not an
            // InlineAttachments message, even though the result is the inline attachments result.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailAttachmentFromLink
            {
                DownloadPath = downloadPath.ToProtobufString()
            };
            // SafeAddRange is used so that a null attachments argument leaves the repeated field
            // empty instead of throwing. The attachments are the metadata returned by
            // DecodeEncryptedEmailFromLink and are needed when only the body of an encrypted email
            // is requested.
            message.Attachment.SafeAddRange(attachments);
            // Validation is left to the message overload.
            return DecodeEncryptedEmailInlineAttachmentsFromLinkAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}
