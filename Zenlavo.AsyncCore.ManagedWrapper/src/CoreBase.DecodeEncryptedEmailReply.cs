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
        #region DecodeEncryptedEmailReply

        /// <summary>
        /// Request to decrypt an encrypted email from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// Note: In encrypted public download just send here the previously received DecodeEncryptedEmailReplyResult. In secured public download use CreateFileRequestLinkSession + EncryptedFileRequestLinkKeyAccess.
        /// EncryptedFileRequestLinkKeyAccess param is required only if the encrypted download link has no access code encryption and the file request link session was decrypted with password or CAPTCHA.
        /// If it has access code encryption, the server will gather the required info from the link session cookie.
        /// The email relayed by a reply to the file request, therefore the email can be encrypted with content key encryption or symmetric encryption.
        /// The email contains two parts:
        /// 1. email content (body and inline attachment) are encrypted together and linked to the email with the EmailKey property.
        /// 2. attachments and eml files. attachments are encrypted separately. Metadata is in the attachments property of the decrypted email metadata.
        /// Either use content key encryption or symmetric encryption for an email.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyResult> DecodeEncryptedEmailReplyAsync(MESSAGE_TYPE.DecodeEncryptedEmailReply message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // No tresor id is checked here. The reply request is routed only by userspace, and the
            // server resolves the target from the session.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // TresorId is sent as its default value because the reply section is addressed through
            // the file request link session in the message, not through a tresor.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailReplyResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReply, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailReplyResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailReplyAsync));
        }

        /// <summary>
        /// Request to decrypt an encrypted email from the reply section of encrypted download session and create the files of the email in a folder in the userspace.
        /// Note: In encrypted public download just send here the previously received DecodeEncryptedEmailReplyResult. In secured public download use CreateFileRequestLinkSession + EncryptedFileRequestLinkKeyAccess.
        /// EncryptedFileRequestLinkKeyAccess param is required only if the encrypted download link has no access code encryption and the file request link session was decrypted with password or CAPTCHA.
        /// If it has access code encryption, the server will gather the required info from the link session cookie.
        /// The email relayed by a reply to the file request, therefore the email can be encrypted with content key encryption or symmetric encryption.
        /// The email contains two parts:
        /// 1. email content (body and inline attachment) are encrypted together and linked to the email with the EmailKey property.
        /// 2. attachments and eml files. attachments are encrypted separately. Metadata is in the attachments property of the decrypted email metadata.
        /// Either use content key encryption or symmetric encryption for an email.
        /// </summary>
        /// <param name="session">Decoded session from CreateFileRequestLinkSession if the download link decrypted with password or CAPTCHA</param>
        /// <param name="downloadPath">Name of the folder that should be created for the decrypted email inside the tresor.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailReplyResult> DecodeEncryptedEmailReplyAsync(MESSAGE_TYPE.FileRequestLinkSession session = null, string downloadPath = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Session may be null. It is required only when the download link has no access code
            // encryption and the session was decrypted with a password or CAPTCHA. Otherwise the
            // server reads what it needs from the link session cookie.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailReply
            {
                Session = session,
                DownloadPath = downloadPath.ToProtobufString()
            };
            // This delegates so that the userspace check stays in one overload.
            return DecodeEncryptedEmailReplyAsync(message, cancellationToken);
        }

        #endregion
    }
}
