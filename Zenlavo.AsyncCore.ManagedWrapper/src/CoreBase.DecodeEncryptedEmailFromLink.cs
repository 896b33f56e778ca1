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
        #region DecodeEncryptedEmailFromLink

        /// <summary>
        /// Request to decode an encrypted email (encrypted with an encrypted share-link) and create the files of the email in a folder in the userspace.
        /// Use LinkDecode api method to create a shareLinkSession that can be used to decrypt the encrypted email.
        /// The email can be encrypted with content key encryption or symmetric encryption.
        /// The email contains two parts:
        /// 1. email content (body and inline attachment) are encrypted together and linked to the email with the EmailKey property.
        /// 2. attachments and eml files. attachments are encrypted separately. Metadata is in the attachments property of the decrypted email metadata.
        /// Either use content key encryption or symmetric encryption for an email.
        /// </summary>
        /// <param name="tresorId">The target tresor id, where the EML folder should be created. Hint: it could be the current working tresorId</param>
        /// <param name="message"></param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailFromLinkResult> DecodeEncryptedEmailFromLinkAsync(TresorId tresorId, MESSAGE_TYPE.DecodeEncryptedEmailFromLink message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // UserspaceId is a nullable wrapper around a nullable id, so all three checks are
            // needed: no value at the outer level, no value inside, or a zero id. Any of them
            // means the core was not created by a userspace login, and the call fails here before
            // anything is sent.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
                throw new InvalidOperationException("userspaceId");
            // The target tresor must be a real id, because the EML folder is created inside it. An
            // unset or zero id is rejected locally as out of range rather than passed to the core.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");
            // The userspace id and the tresor id are sent as routing fields beside the message.
            // The unused id slots go as defaults, and the method name is passed so the request can
            // be matched to its caller.
            return SendMessageAsync<MESSAGE_TYPE.DecodeEncryptedEmailFromLinkResult>(MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailFromLink, MESSAGE_TYPE.Topic.Types.Type.DecodeEncryptedEmailFromLinkResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(DecodeEncryptedEmailFromLinkAsync));
        }

        /// <summary>
        /// Request to decode an encrypted email (encrypted with an encrypted share-link) and create the files of the email in a folder in the userspace.
        /// Use LinkDecode api method to create a shareLinkSession that can be used to decrypt the encrypted email.
        /// The email can be encrypted with content key encryption or symmetric encryption.
        /// The email contains two parts:
        /// 1. email content (body and inline attachment) are encrypted together and linked to the email with the EmailKey property.
        /// 2. attachments and eml files. attachments are encrypted separately. Metadata is in the attachments property of the decrypted email metadata.
        /// Either use content key encryption or symmetric encryption for an email.
        /// </summary>
        /// <param name="tresorId">The target tresor id, where the EML folder should be created. Hint: it could be the current working tresorId</param>
        /// <param name="downloadPath">Name of the folder that should be created for the decrypted email inside the tresor.</param>
        /// <param name="cancellationToken">A cancellation token object, to cancel the async task before finishing.</param>
        /// <returns>A task object, to await the result.</returns>
        /// <exception cref="AsyncApi.Messages.ApiException">The request failed with an error code.</exception>
        /// <exception cref="System.InvalidOperationException">Throws if the core was not created by a userspace login.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Throws if some parameters are out or range.</exception>
        /// <exception cref="System.Threading.Tasks.TaskCanceledException">The task was cancelled.</exception>
        public virtual Task<MESSAGE_TYPE.DecodeEncryptedEmailFromLinkResult> DecodeEncryptedEmailFromLinkAsync(TresorId tresorId, string downloadPath = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null downloadPath is converted through ToProtobufString before assignment.
            // Protobuf string fields do not accept null, so the raw parameter must never be set on
            // the message directly.
            var message = new MESSAGE_TYPE.DecodeEncryptedEmailFromLink
            {
                DownloadPath = downloadPath.ToProtobufString()
            };
            // This overload delegates to the message-based one, so the userspace and tresor checks
            // run there and are kept in one place.
            return DecodeEncryptedEmailFromLinkAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}
