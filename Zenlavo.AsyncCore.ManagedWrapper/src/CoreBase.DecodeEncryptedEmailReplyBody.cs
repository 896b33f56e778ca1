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
        #region DecodeEncryptedEmailReplyBody

        /// <summary>
        /// Request to decrypt an encrypted email's inline attachments and body from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync without decryption of email attachments. It requires Email attachment metadatas, therefore first call DecodeEncryptedEmailReplyAsync (or its attachments shorthand).
        /// Returns the decrypted inline attachments with body only if the email is encrypted, otherwise returns an empty response.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyBodyResult> DecodeEncryptedEmailReplyBodyAsync(MESSAGE_TYPE.DecodeEncryptedEmailReply message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the userspace is required. Callers must first obtain the attachment metadata
            // from DecodeEncryptedEmailReplyAsync, but that order is not enforced in this method.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // This reuses the DecodeEncryptedEmailReply message but sends it on the Body topic, so
            // the server decrypts only the body and inline attachments. For an email that is not
            // encrypted, the result is empty.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailReplyBodyResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyBody, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyBodyResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailReplyBodyAsync));
        }

        /// <summary>
        /// Request to decrypt an encrypted email's inline attachments and body from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// It's a shorthand of DecodeEncryptedEmailReplyAsync without decryption of email attachments. It requires Email attachment metadatas, therefore first call DecodeEncryptedEmailReplyAsync (or its attachments shorthand).
        /// Returns the decrypted inline attachments with body only if the email is encrypted, otherwise returns an empty response.
        /// </summary>
        /// <param name="session">Decoded session from CreateFileRequestLinkSession if the download link decrypted with password or CAPTCHA</param>
        /// <param name="downloadPath">Name of the folder that should be created for the decrypted email inside the tresor.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyBodyResult> DecodeEncryptedEmailReplyBodyAsync(MESSAGE_TYPE.FileRequestLinkSession session = null, string downloadPath = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The message shape is identical to the full reply request. The difference lies only
            // in the topic chosen by the overload this calls.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailReply
            {
                Session = session,
                DownloadPath = downloadPath.ToProtobufString()
            };
            // Delegation keeps the validation in one overload.
            return DecodeEncryptedEmailReplyBodyAsync(message, cancellationToken);
        }

        #endregion
    }
}
