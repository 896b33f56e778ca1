using System;
using System.Linq;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Topic.Types;
using Google.Protobuf;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Base class containing generated Core methods
    /// </summary>
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Remove a previously encrypted email.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the RemoveEncryptedEmail fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveEncryptedEmailResult> RemoveEncryptedEmailAsync(RemoveEncryptedEmail message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The property is read once into a local so that the checks and the send use the same
            // value, even if UserspaceId changes between the two reads.
            var userspaceId = UserspaceId;
            // UserspaceId is a nullable wrapper around a nullable id, so three cases mean "no user
            // space": the outer value is missing, the inner value is missing, or the id is 0. The
            // method is not marked async, so this throws straight to the caller at call time
            // rather than coming back as a faulted Task. InvalidOperationException is used because
            // this is missing object state, not a bad argument.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // Each operation sends its own pair of topic types. Only userspaceId.Value goes on,
            // which is the inner id already checked to be non-zero. The message is passed by name,
            // so the positional tresor and id slots stay at their defaults.
            return SendMessageAsync<RemoveEncryptedEmailResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveEncryptedEmail, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveEncryptedEmailResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a previously encrypted email.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="relPath">The path to previously encrypted email in the user space Tresor.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveEncryptedEmailResult> RemoveEncryptedEmailAsync(
            string relPath = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // The convenience overload only builds the message and hands it to the message
            // overload. That means the user space check runs once, in one place, and anything
            // overriding the message overload also sees calls made through this one.
            var message = new RemoveEncryptedEmail
            {
                RelPath = relPath.ToProtobufString(),
            };
            // No checks run here. Validation happens in the overload being called.
            return RemoveEncryptedEmailAsync(message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Reply to a file request link upload session, that is Remove an encryptd email from session_inbox and move it to to_encryptd_emails folder.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the RemoveEncryptedEmailReply fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveEncryptedEmailReplyResult> RemoveEncryptedEmailReplyAsync(FileRequestLinkSession message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This uses the same snapshot-then-check pattern as the other calls. Passing no user
            // space, a missing inner id or id 0 all throw before anything is sent.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<RemoveEncryptedEmailReplyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveEncryptedEmailReply, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveEncryptedEmailReplyResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Reply to a file request link upload session, that is Remove an encryptd email from session_inbox and move it to to_encryptd_emails folder.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="databaseId">File Request Link database id.</param>
        /// <param name="sessionId">File Request Link upload session id.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveEncryptedEmailReplyResult> RemoveEncryptedEmailReplyAsync(
            string databaseId = null,
            string sessionId = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // Both ids are converted as they are. Neither is checked for null or empty here, so
            // whatever ToProtobufString returns for a null is what gets sent.
            var message = new FileRequestLinkSession
            {
                DatabaseId = databaseId.ToProtobufString(),
                SessionId = sessionId.ToProtobufString(),
            };
            // The FileRequestLinkSession message type is shared. The topic pair chosen by the
            // message overload decides that this is a reply.
            return RemoveEncryptedEmailReplyAsync(message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove an existing file request link.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id">File request link id to remove.</param>
        /// <param name="tresorId">The tresor id of the desired FileRequestLink.. If null: the link will be shared from the personal space or the only tresor space of the user. If non zero: the tresor will be used to find the correct link.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveFileRequestLinkAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // The user space is checked before the id. If both are unset, the caller gets
            // InvalidOperationException, not ArgumentOutOfRangeException.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // An id that is missing or 0 is rejected. tresorId has a default and is never checked
            // here, so a default TresorId is passed through unchanged. The doc comment says that
            // case falls back to the personal or only tresor space.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            // tresorId and id are positional here, in that order. With no payload, the generic
            // result is EmptyResult and the caller just gets a plain Task.
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveFileRequestLink, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveFileRequestLinkResult, userspaceId.Value, tresorId, id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove an existing file request link upload session.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id">File request link upload session id to remove.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveFileRequestLinkUploaderAsync(
            Id id,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // This one has no tresor parameter, so only the user space and the id are validated.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // An upload session id of 0 or missing is refused before sending.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            // id is passed by name because no tresorId is sent, so the positional tresor slot
            // stays at its default.
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveFileRequestLinkUploader, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveFileRequestLinkUploaderResult, userspaceId.Value, id: id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove an existing live link.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id">Live link id to remove.</param>
        /// <param name="tresorId">The tresor id of the desired LiveLink. If null: the link will be shared from the personal space or the only tresor space of the user. If non zero: the tresor will be used to find the correct link.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveLiveLinkAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // This follows the same rules as removing a file request link: the user space and id
            // must be non-zero, and tresorId may be left at its default.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // Only the link id is required. The tresor is optional and is passed through
            // unchecked.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLiveLink, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLiveLinkResult, userspaceId.Value, tresorId, id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a live link from the Linkviewer browser. Pseudonymized mode only.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">The tresor id of the desired LiveLink. Must be a team tresor.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveLiveLinkBrowserAsync(
            TresorId tresorId,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // Unlike the link removals above, tresorId has no default here and is mandatory.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The exception's parameter name is the wire-style "tresor_id", not the C# parameter
            // name. Code that matches on ParamName has to use this spelling.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLiveLinkBrowser, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveLiveLinkBrowserResult, userspaceId.Value, tresorId, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a watch item from the temporary watch list.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">Target tresor</param>
        /// <param name="message">Message including all the RemoveTemporaryDirectoryWatchItem fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveTemporaryDirectoryWatchItemResult> RemoveTemporaryDirectoryWatchItemAsync(TresorId tresorId, TemporaryDirectoryWatchItem message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Both the user space and the target tresor must be set and non-zero before the watch
            // item is sent.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // tresorId goes positionally and the message by name, so the id slot stays at its
            // default.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<RemoveTemporaryDirectoryWatchItemResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTemporaryDirectoryWatchItem, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTemporaryDirectoryWatchItemResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a watch item from the temporary watch list.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">Target tresor</param>
        /// <param name="relPath">The path is a relative path in the tresor, using the Unix directory separator (/), which is affected by the is_trash argument: - The path is relative to the root of the tresor's decrypted version. - All ancestors of the item to remove must exist. - If the path is the empty string, or is just a forward slash, "/", then the root of the tresor is used.   - The item must be a directory.   - The is_directory argument is ignored and assumed to be true. - Maximum file path length should be less than 8K.</param>
        /// <param name="isDirectory">If true, then the item will be removed without consideration of its type (removed if a directory or file). Otherwise, the is_directory of the removed item must match the value of this argument. &gt; **Note** &gt; &gt; The argument should be true iff the path argument is "", "/", or is a reference to a directory.</param>
        /// <param name="isTrash">If true, the path is operated in the trash.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveTemporaryDirectoryWatchItemResult> RemoveTemporaryDirectoryWatchItemAsync(
            TresorId tresorId,
            string relPath = null,
            bool isDirectory = false,
            bool isTrash = false,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // Both booleans are always written, including false. Per the doc comment, an empty or
            // "/" relPath means the tresor root, and then isDirectory is ignored.
            var message = new TemporaryDirectoryWatchItem
            {
                RelPath = relPath.ToProtobufString(),
                IsDirectory = isDirectory,
                IsTrash = isTrash,
            };
            // The tresor check happens in the message overload, so a missing tresorId throws
            // there.
            return RemoveTemporaryDirectoryWatchItemAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a Transfer Group.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id">Transfer Group id to remove.</param>
        /// <param name="tresorId">The tresor id of the desired TransferGroup.. If null: the transfer will be shared from the personal space or the only tresor space of the user. If non zero: the tresor will be used to find the correct transfer.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveTransferGroupAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // A transfer group follows the same rule as links: a non-zero id is required, and a
            // default tresorId is allowed and passed through.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The id is the transfer group id and must be set and non-zero.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTransferGroup, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTransferGroupResult, userspaceId.Value, tresorId, id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Remove a Tresor member.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id">The user id of the Tresor member to be removed.</param>
        /// <param name="tresorId">The target tresor from which the Tresor member on the member list should be removed.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RemoveTresorMemberAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // tresorId is optional in the signature even though it names the tresor to remove the
            // member from. Only the member's user id is checked.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // A member id of 0 or missing throws before anything is sent. The tresor is left for
            // the receiving side to resolve.
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTresorMember, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTresorMemberResult, userspaceId.Value, tresorId, id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Process removed tresor member key fingerprints pointing to a subfolder of a team tresor.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">The tresor id where the fingerprints are located.</param>
        /// <param name="message">Message including all the RemoveTresorMemberByFingerprint fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveTresorMemberByFingerprintResult> RemoveTresorMemberByFingerprintAsync(TresorId tresorId, RemoveTresorMemberByFingerprint message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Fingerprint processing needs an explicit, non-zero tresor.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The same "tresor_id" spelling is used for ParamName here as in the other tresor
            // checks.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<RemoveTresorMemberByFingerprintResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTresorMemberByFingerprint, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveTresorMemberByFingerprintResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Process removed tresor member key fingerprints pointing to a subfolder of a team tresor.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">The tresor id where the fingerprints are located.</param>
        /// <param name="fingerprint">Fingerprint of removed Tresor member. Must be a fingerprint with keys not containing .Profile or .Team suffix.</param>
        /// <param name="relPath">The relative path in the tresor to be modified. The path can either point to a file or directory in which all subfolders are processed recursively.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RemoveTresorMemberByFingerprintResult> RemoveTresorMemberByFingerprintAsync(
            TresorId tresorId,
            string fingerprint = null,
            string relPath = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // Neither the fingerprint nor the path is validated here. Per the doc comment, the
            // fingerprint must not carry the .Profile or .Team suffix, but nothing here enforces
            // that.
            var message = new RemoveTresorMemberByFingerprint
            {
                Fingerprint = fingerprint.ToProtobufString(),
                RelPath = relPath.ToProtobufString(),
            };
            // The tresor is validated in the message overload, not here.
            return RemoveTresorMemberByFingerprintAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Send rename command to the server.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">The id of the existing tresor to be renamed.</param>
        /// <param name="message">Message including all the RenameTresor fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RenameTresorResult> RenameTresorAsync(TresorId tresorId, TresorName message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Renaming needs both an active user space and a non-zero tresor id.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // tresorId has no default, so any call reaching here with a missing or 0 id throws
            // ArgumentOutOfRangeException.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<RenameTresorResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RenameTresor, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RenameTresorResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Send rename command to the server.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">The id of the existing tresor to be renamed.</param>
        /// <param name="tresorName">The desired tresor name. Leading and trailing whitespaces are trimmed automatically.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RenameTresorResult> RenameTresorAsync(
            TresorId tresorId,
            string tresorName = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // The protobuf field is named TresorName_ because it clashes with its containing type
            // TresorName. Per the doc comment, trimming of whitespace happens on the receiving
            // side.
            var message = new TresorName
            {
                TresorName_ = tresorName.ToProtobufString(),
            };
            // Checks run in the message overload.
            return RenameTresorAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Accept or reject a domain invitation received.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the ReplyToDomainInvitation fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<ReplyToDomainInvitationResult> ReplyToDomainInvitationAsync(ReplyToDomainInvitation message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the user space is required. The invitation itself is carried entirely in the
            // message.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<ReplyToDomainInvitationResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.ReplyToDomainInvitation, Zenlavo.AsyncApi.Messages.Topic.Types.Type.ReplyToDomainInvitationResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Accept or reject a domain invitation received.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="accept">Set to true to accept the request. Set to false to reject the request.</param>
        /// <param name="recoveryFingerprint">User of the domain can use a recovery code for a fingerprint.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<ReplyToDomainInvitationResult> ReplyToDomainInvitationAsync(
            bool accept = false,
            string recoveryFingerprint = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // accept defaults to false, so calling with no arguments rejects the invitation.
            var message = new ReplyToDomainInvitation
            {
                Accept = accept,
                RecoveryFingerprint = recoveryFingerprint.ToProtobufString(),
            };
            // This sends through the message overload, which does the user space check.
            return ReplyToDomainInvitationAsync(message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Report a file system change on the given path in the given tresor.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">Specifies the tresor, where the file system change took place.</param>
        /// <param name="message">Message including all the ReportFileSystemChange fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<ReportFileSystemChangeResult> ReportFileSystemChangeAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Both the user space and the tresor in which the change took place must be non-zero.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // A missing tresor throws ArgumentOutOfRangeException named "tresor_id".
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<ReportFileSystemChangeResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.ReportFileSystemChange, Zenlavo.AsyncApi.Messages.Topic.Types.Type.ReportFileSystemChangeResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Report a file system change on the given path in the given tresor.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="tresorId">Specifies the tresor, where the file system change took place.</param>
        /// <param name="path">Specifies a file system path inside the tresor, which was modified. In case of VerifyPoint command, fixes and verifies the given path.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<ReportFileSystemChangeResult> ReportFileSystemChangeAsync(
            TresorId tresorId,
            string path = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // The path is passed unchecked. Per the doc comment, it is a path inside the tresor.
            var message = new RelPath
            {
                Path = path.ToProtobufString(),
            };
            // Validation of tresorId happens in the message overload.
            return ReportFileSystemChangeAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Request sso email for user deactivation
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RequestDeactivateUserSsoEmailAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // This takes no payload and no ids beyond the user space, which is still required.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // EmptyResult makes this a plain Task with no value for the caller.
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestDeactivateUserSsoEmail, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestDeactivateUserSsoEmailResult, userspaceId.Value, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Request a password reset email for the account.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task RequestPasswordRecoveryEmailAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Even this account-level email request is tied to an active user space and throws
            // without one.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // There is no message, so only the user space id is sent with the topic pair.
            return SendMessageAsync<EmptyResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestPasswordRecoveryEmail, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestPasswordRecoveryEmailResult, userspaceId.Value, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Request verification codes for two factor logins not using push notifications.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the RequestTwoFactorCode fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RequestTwoFactorCodeResult> RequestTwoFactorCodeAsync(RequestTwoFactorCode message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the user space is checked. A null Option inside the message is not rejected
            // here.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<RequestTwoFactorCodeResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestTwoFactorCode, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RequestTwoFactorCodeResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Request verification codes for two factor logins not using push notifications.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="option">The 2-step verification option to use.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RequestTwoFactorCodeResult> RequestTwoFactorCodeAsync(
            TwoFactorOption option = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // Option is a message object assigned directly, not converted like the string fields.
            // Its default of null leaves the field unset.
            var message = new RequestTwoFactorCode
            {
                Option = option,
            };
            // The user space check happens in the message overload.
            return RequestTwoFactorCodeAsync(message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke devices from the user space.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the RevokeDevice fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeDeviceResult> RevokeDeviceAsync(RevokeDevice message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the user space is checked. Which device to revoke is identified by UniqueId
            // inside the message.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            return SendMessageAsync<RevokeDeviceResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeDevice, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeDeviceResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke devices from the user space.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="uniqueId">The unique_id of the device to be revoked.</param>
        /// <param name="wipe">Wipe decrypted content from device after revocation.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeDeviceResult> RevokeDeviceAsync(
            string uniqueId = null,
            bool wipe = false,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // wipe defaults to false, so revoking without asking for a wipe leaves decrypted
            // content on the device.
            var message = new RevokeDevice
            {
                UniqueId = uniqueId.ToProtobufString(),
                Wipe = wipe,
            };
            // The unique id is not checked for null or empty before sending.
            return RevokeDeviceAsync(message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke domain device.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id2">The target device id.</param>
        /// <param name="message">Message including all the RevokeDomainDevice fields</param>
        /// <param name="id">Only applicable to managed domains: the target user id.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeDomainDeviceResult> RevokeDomainDeviceAsync(Id2 id2, RevokeDomainDevice message, Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The user space is checked first, then the device id.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // id2, the device, must be set and non-zero. id, the user, is only used for managed
            // domains and is never checked, so a default Id is sent as it is.
            if (!id2.HasValue || id2.Value == 0) throw new ArgumentOutOfRangeException("id2");
            // Both ids are passed by name, and the tresor slot is left at its default.
            return SendMessageAsync<RevokeDomainDeviceResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeDomainDevice, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeDomainDeviceResult, userspaceId.Value, id: id, id2: id2, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke domain device.
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="id2">The target device id.</param>
        /// <param name="id">Only applicable to managed domains: the target user id.</param>
        /// <param name="wipe">Wipe decrypted content from device after revocation.</param>
        /// <param name="validateProfile">If true, the profile will be validated before processing.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeDomainDeviceResult> RevokeDomainDeviceAsync(
            Id2 id2,
            Id id = default(Id),
            bool wipe = false,
            bool validateProfile = false,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // The ids are not part of the message. They go to SendMessageAsync separately, so only
            // the two flags are set here.
            var message = new RevokeDomainDevice
            {
                Wipe = wipe,
                ValidateProfile = validateProfile,
            };
            // id is forwarded by name so that it is not taken as the message or the token.
            return RevokeDomainDeviceAsync(id2, message, id: id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke encrypted_emails
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="message">Message including all the RevokeEncryptedEmail fields</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeEncryptedEmailResult> RevokeEncryptedEmailAsync(RemoveEncryptedEmail message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This reuses the RemoveEncryptedEmail message type. Only the topic pair sent here
            // tells revoke apart from remove.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException("userspaceId");
            // The result type is RevokeEncryptedEmailResult even though the payload type is the
            // one used for removal.
            return SendMessageAsync<RevokeEncryptedEmailResult>(Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeEncryptedEmail, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RevokeEncryptedEmailResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Revoke encrypted_emails
        /// </summary>
        /// <returns>Task for async handling</returns>
        /// <param name="relPath">The path to previously encrypted email in the user space Tresor.</param>
        /// <param name="cancellationToken">Cancellation token for canceling while waiting for the async result</param>
        public virtual Task<RevokeEncryptedEmailResult> RevokeEncryptedEmailAsync(
            string relPath = null,
            CancellationToken cancellationToken = default(CancellationToken)
        )
        {
            // This builds the same message as the remove overload. A maintainer changing either
            // overload should check that the shared type still fits both.
            var message = new RemoveEncryptedEmail
            {
                RelPath = relPath.ToProtobufString(),
            };
            // The user space check happens in the message overload.
            return RevokeEncryptedEmailAsync(message, cancellationToken: cancellationToken);
        }
    }
}
