/*
 * Wraps a set of request/response operations on CoreBase. Each one builds a protobuf request and
 * hands it to SendMessageAsync with a request topic and its matching Result topic. Every operation
 * comes as a pair of overloads: one takes a ready-made message, checks the current UserspaceId
 * (and a tresor or item id where the operation needs one), then sends; the other builds that
 * message from plain parameters and delegates to the first. UserspaceId must hold a non-zero value
 * before any call. These methods are not async, so a failed check throws at the call itself rather
 * than inside the returned task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        #region CreateFileRequestLink

        /// <summary>
        /// Sends a prebuilt CreateFileRequestLink message; it requires both a valid userspace and a
        /// non-zero tresor id.
        /// </summary>
        public virtual Task<CreateFileRequestLinkResult> CreateFileRequestLinkAsync(TresorId tresorId, CreateFileRequestLink message, CancellationToken cancellationToken = default)
        {
            // Reads the UserspaceId property once, so the checks and the send below use the same
            // value.
            UserspaceId? userspaceId = UserspaceId;
            // Rejects three cases: the outer nullable is empty, the inner id has no value, or the
            // id is 0. For example, a session whose UserspaceId holds 0 fails here with
            // InvalidOperationException, whose message is the text "userspaceId".
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            // A tresor id with no value or with value 0 throws ArgumentOutOfRangeException, and
            // the reported parameter name is "tresor_id", not the C# parameter name.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            // Passes the request topic, the result topic, the userspace id and the tresor id in
            // that order; the generic argument fixes the result type of the returned task.
            return SendMessageAsync<CreateFileRequestLinkResult>(Topic.Types.Type.CreateFileRequestLink, Topic.Types.Type.CreateFileRequestLinkResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Convenience overload whose defaults leave strings null, flags false, the expiration at 0
        /// and usage at NormalLink. ExpirationDate is copied as given even when isExpirationDateSet
        /// is false; the flag travels beside it.
        /// </summary>
        public virtual Task<CreateFileRequestLinkResult> CreateFileRequestLinkAsync(TresorId tresorId, string path = default, string title = default, bool isExpirationDateSet = default, long expirationDate = default, bool isVerified = default, LiveLinkState.Types.LinkUsage usage = LiveLinkState.Types.LinkUsage.NormalLink, CancellationToken cancellationToken = default)
        {
            // Strings go through ToProtobufString, while booleans, numbers and the enum are
            // assigned directly.
            CreateFileRequestLink message = new CreateFileRequestLink
            {
                Path = path.ToProtobufString(),
                Title = title.ToProtobufString(),
                IsExpirationDateSet = isExpirationDateSet,
                ExpirationDate = expirationDate,
                IsVerified = isVerified,
                Usage = usage
            };

            // Delegating here keeps validation in one place. Because the message overload is
            // virtual, overriding it also changes what this overload does.
            return CreateFileRequestLinkAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        #endregion

        #region CreateFileRequestLinkUploader

        /// <summary>
        /// Operates on a URL only, so only the userspace is checked and no tresor id is sent.
        /// </summary>
        public virtual Task<CreateFileRequestLinkUploaderResult> CreateFileRequestLinkUploaderAsync(Url message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<CreateFileRequestLinkUploaderResult>(Topic.Types.Type.CreateFileRequestLinkUploader, Topic.Types.Type.CreateFileRequestLinkUploaderResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Wraps a single URL string into a Url message.
        /// </summary>
        public virtual Task<CreateFileRequestLinkUploaderResult> CreateFileRequestLinkUploaderAsync(string url = default, CancellationToken cancellationToken = default)
        {
            // The generated field is named Url_ because C# protobuf code appends an underscore
            // when a field would share its enclosing type's name.
            Url message = new Url
            {
                Url_ = url.ToProtobufString()
            };

            return CreateFileRequestLinkUploaderAsync(message, cancellationToken);
        }

        #endregion

        #region CreateHalfDeletedDirectoryChild

        /// <summary>
        /// Uses the same CreateSpecialDirectoryChild message type as the half-uploaded variant
        /// below; only the request and result topics tell the two operations apart.
        /// </summary>
        public virtual Task<CreateHalfDeletedDirectoryChildResult> CreateHalfDeletedDirectoryChildAsync(TresorId tresorId, CreateSpecialDirectoryChild message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<CreateHalfDeletedDirectoryChildResult>(Topic.Types.Type.CreateHalfDeletedDirectoryChild, Topic.Types.Type.CreateHalfDeletedDirectoryChildResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// relPath, isDirectory and isTrash map one-to-one onto the shared message; all three
        /// default to null or false.
        /// </summary>
        public virtual Task<CreateHalfDeletedDirectoryChildResult> CreateHalfDeletedDirectoryChildAsync(TresorId tresorId, string relPath = default, bool isDirectory = default, bool isTrash = default, CancellationToken cancellationToken = default)
        {
            CreateSpecialDirectoryChild message = new CreateSpecialDirectoryChild
            {
                RelPath = relPath.ToProtobufString(),
                IsDirectory = isDirectory,
                IsTrash = isTrash
            };

            return CreateHalfDeletedDirectoryChildAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        #endregion

        #region CreateHalfUploadedDirectoryChild

        /// <summary>
        /// Same checks as every tresor-scoped call: a non-zero userspace id first, then a non-zero
        /// tresor id.
        /// </summary>
        public virtual Task<CreateHalfUploadedDirectoryChildResult> CreateHalfUploadedDirectoryChildAsync(TresorId tresorId, CreateSpecialDirectoryChild message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<CreateHalfUploadedDirectoryChildResult>(Topic.Types.Type.CreateHalfUploadedDirectoryChild, Topic.Types.Type.CreateHalfUploadedDirectoryChildResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Builds the same message shape as CreateHalfDeletedDirectoryChildAsync; only the topic it
        /// is later sent under differs.
        /// </summary>
        public virtual Task<CreateHalfUploadedDirectoryChildResult> CreateHalfUploadedDirectoryChildAsync(TresorId tresorId, string relPath = default, bool isDirectory = default, bool isTrash = default, CancellationToken cancellationToken = default)
        {
            CreateSpecialDirectoryChild message = new CreateSpecialDirectoryChild
            {
                RelPath = relPath.ToProtobufString(),
                IsDirectory = isDirectory,
                IsTrash = isTrash
            };

            return CreateHalfUploadedDirectoryChildAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        #endregion

        #region CreateInvitationLink

        /// <summary>
        /// Requires both a userspace and a tresor; the invitation data travels in the message.
        /// </summary>
        public virtual Task<CreateInvitationLinkResult> CreateInvitationLinkAsync(TresorId tresorId, CreateInvitationLink message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<CreateInvitationLinkResult>(Topic.Types.Type.CreateInvitationLink, Topic.Types.Type.CreateInvitationLinkResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// invitedUsers defaults to null, and the strings default to null before conversion.
        /// </summary>
        public virtual Task<CreateInvitationLinkResult> CreateInvitationLinkAsync(TresorId tresorId, System.Collections.Generic.IEnumerable<InviteTresorMembers.Types.Member> invitedUsers = default, string inviteMessage = default, string password = default, long expirationDate = default, bool hasDomainInvite = default, string relPath = default, CancellationToken cancellationToken = default)
        {
            // The invited-user list is left out of the initializer because repeated protobuf
            // fields are get-only collections in C#.
            CreateInvitationLink message = new CreateInvitationLink
            {
                InviteMessage = inviteMessage.ToProtobufString(),
                Password = password.ToProtobufString(),
                ExpirationDate = expirationDate,
                HasDomainInvite = hasDomainInvite,
                RelPath = relPath.ToProtobufString()
            };

            // Appends the caller's members to the message's InvitedUser collection after
            // construction.
            message.InvitedUser.SafeAddRange(invitedUsers);

            return CreateInvitationLinkAsync(tresorId, message, cancellationToken: cancellationToken);
        }

        #endregion

        #region CreateLiveLink

        /// <summary>
        /// Unlike the other tresor calls, this one validates the item id instead of the tresor id.
        /// A default tresorId is passed on without any check, and the send takes userspace, tresor
        /// and then id.
        /// </summary>
        public virtual Task<CreateLiveLinkResult> CreateLiveLinkAsync(Id id, CreateLiveLink message, TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            // An id with no value or equal to 0 throws ArgumentOutOfRangeException named "id".
            if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");
            return SendMessageAsync<CreateLiveLinkResult>(Topic.Types.Type.CreateLiveLink, Topic.Types.Type.CreateLiveLinkResult, userspaceId.Value, tresorId, id, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// The widest builder in this group. Open-limit and expiration each pair a flag with a
        /// value that is copied regardless of the flag. trackingState defaults to NoTracking, and
        /// watermarkSettings and emailWhitelist are message objects passed through as supplied.
        /// </summary>
        public virtual Task<CreateLiveLinkResult> CreateLiveLinkAsync(Id id, TresorId tresorId = default, string password = default, bool isOpenLimitSet = default, uint openLimit = default, bool isExpirationDateSet = default, long expirationDate = default, LiveLinkState.Types.TrackingState trackingState = LiveLinkState.Types.TrackingState.NoTracking, bool pageviewTracking = default, bool isDownloadProtected = default, bool emailNotification = default, LiveLinkState.Types.WatermarkSettings watermarkSettings = default, bool doNotSaveWatermarkSettings = default, LiveLinkState.Types.EmailWhitelist emailWhitelist = default, string alternativeFilename = default, CancellationToken cancellationToken = default)
        {
            // Only password and alternativeFilename are strings needing ToProtobufString; every
            // other field is assigned unchanged.
            CreateLiveLink message = new CreateLiveLink
            {
                Password = password.ToProtobufString(),
                IsOpenLimitSet = isOpenLimitSet,
                OpenLimit = openLimit,
                IsExpirationDateSet = isExpirationDateSet,
                ExpirationDate = expirationDate,
                TrackingState = trackingState,
                PageviewTracking = pageviewTracking,
                IsDownloadProtected = isDownloadProtected,
                EmailNotification = emailNotification,
                WatermarkSettings = watermarkSettings,
                DoNotSaveWatermarkSettings = doNotSaveWatermarkSettings,
                EmailWhitelist = emailWhitelist,
                AlternativeFilename = alternativeFilename.ToProtobufString()
            };

            // tresorId is passed as the third positional argument, matching the message overload's
            // parameter order, which differs from this overload's.
            return CreateLiveLinkAsync(id, message, tresorId, cancellationToken: cancellationToken);
        }

        #endregion

        #region CreateLiveLinkBrowser

        /// <summary>
        /// URL-only operation, so as with the uploader link, only the userspace is checked.
        /// </summary>
        public virtual Task<CreateLiveLinkBrowserResult> CreateLiveLinkBrowserAsync(Url message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<CreateLiveLinkBrowserResult>(Topic.Types.Type.CreateLiveLinkBrowser, Topic.Types.Type.CreateLiveLinkBrowserResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Builds the Url message the same way as CreateFileRequestLinkUploaderAsync, but it is
        /// sent under the live-link browser topics.
        /// </summary>
        public virtual Task<CreateLiveLinkBrowserResult> CreateLiveLinkBrowserAsync(string url = default, CancellationToken cancellationToken = default)
        {
            Url message = new Url
            {
                Url_ = url.ToProtobufString()
            };

            return CreateLiveLinkBrowserAsync(message, cancellationToken);
        }

        #endregion

        #region CreateOrGetSpecialTresor

        /// <summary>
        /// Not tied to a tresor id; the special tresor type and data-center id inside the message
        /// select the target.
        /// </summary>
        public virtual Task<CreateOrGetSpecialTresorResult> CreateOrGetSpecialTresorAsync(CreateOrGetSpecialTresor message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<CreateOrGetSpecialTresorResult>(Topic.Types.Type.CreateOrGetSpecialTresor, Topic.Types.Type.CreateOrGetSpecialTresorResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// specialTresorType defaults to NotSpecial, so a call with no arguments sends NotSpecial
        /// with a null data-center string converted by ToProtobufString.
        /// </summary>
        public virtual Task<CreateOrGetSpecialTresorResult> CreateOrGetSpecialTresorAsync(TresorState.Types.SpecialTresorType specialTresorType = TresorState.Types.SpecialTresorType.NotSpecial, string dataCenterId = default, CancellationToken cancellationToken = default)
        {
            CreateOrGetSpecialTresor message = new CreateOrGetSpecialTresor
            {
                SpecialTresorType = specialTresorType,
                DataCenterId = dataCenterId.ToProtobufString()
            };

            return CreateOrGetSpecialTresorAsync(message, cancellationToken);
        }

        #endregion

        #region CreateTresor

        /// <summary>
        /// Creating a tresor needs only a userspace, since no tresor id exists yet.
        /// </summary>
        public virtual Task<CreateTresorResult> CreateTresorAsync(CreateTresor message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<CreateTresorResult>(Topic.Types.Type.CreateTresor, Topic.Types.Type.CreateTresorResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// isV3 is the only nullable parameter in this group and goes through ToOptionalBool
        /// instead of being assigned directly; source defaults to CloudBrowser.
        /// </summary>
        public virtual Task<CreateTresorResult> CreateTresorAsync(string name = default, string dataCenterId = default, bool? isV3 = default, bool isDataRoom = default, RelPathChanged.Types.Source source = RelPathChanged.Types.Source.CloudBrowser, bool useContainerIdAsName = default, CancellationToken cancellationToken = default)
        {
            // Name and DataCenterId are converted from strings; the remaining flags and the source
            // enum are copied as they are.
            CreateTresor message = new CreateTresor
            {
                Name = name.ToProtobufString(),
                DataCenterId = dataCenterId.ToProtobufString(),
                IsV3 = isV3.ToOptionalBool(),
                IsDataRoom = isDataRoom,
                Source = source,
                UseContainerIdAsName = useContainerIdAsName
            };

            return CreateTresorAsync(message, cancellationToken);
        }

        #endregion

        #region CreateZenlavoPath

        /// <summary>
        /// The path to create travels in a RelPath message scoped to the given tresor.
        /// </summary>
        public virtual Task<CreateZenlavoPathResult> CreateZenlavoPathAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<CreateZenlavoPathResult>(Topic.Types.Type.CreateZenlavoPath, Topic.Types.Type.CreateZenlavoPathResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Wraps one path string into RelPath; a call with only tresorId sends the converted
        /// default (null) path.
        /// </summary>
        public virtual Task<CreateZenlavoPathResult> CreateZenlavoPathAsync(TresorId tresorId, string path = default, CancellationToken cancellationToken = default)
        {
            RelPath message = new RelPath
            {
                Path = path.ToProtobufString()
            };

            return CreateZenlavoPathAsync(tresorId, message, cancellationToken);
        }

        #endregion

        #region DeactivateUserSso

        /// <summary>
        /// The request type is RecoverPassword even though the topics are DeactivateUserSso; it is
        /// sent with only the userspace id.
        /// </summary>
        public virtual Task<DeactivateUserSsoResult> DeactivateUserSsoAsync(RecoverPassword message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<DeactivateUserSsoResult>(Topic.Types.Type.DeactivateUserSso, Topic.Types.Type.DeactivateUserSsoResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// recoveryCode is converted from a string, while newPassword is an already-built Password
        /// message assigned as given.
        /// </summary>
        public virtual Task<DeactivateUserSsoResult> DeactivateUserSsoAsync(string recoveryCode = default, Password newPassword = default, CancellationToken cancellationToken = default)
        {
            RecoverPassword message = new RecoverPassword
            {
                RecoveryCode = recoveryCode.ToProtobufString(),
                NewPassword = newPassword
            };

            return DeactivateUserSsoAsync(message, cancellationToken);
        }

        #endregion

        #region DecodeEncryptedEmail

        /// <summary>
        /// Not tresor-scoped; the message itself carries the relative path and download path.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailResult> DecodeEncryptedEmailAsync(DecodeEncryptedEmail message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            return SendMessageAsync<DecodeEncryptedEmailResult>(Topic.Types.Type.DecodeEncryptedEmail, Topic.Types.Type.DecodeEncryptedEmailResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Both relPath and downloadPath pass through ToProtobufString before the message is sent.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailResult> DecodeEncryptedEmailAsync(string relPath = default, string downloadPath = default, CancellationToken cancellationToken = default)
        {
            DecodeEncryptedEmail message = new DecodeEncryptedEmail
            {
                RelPath = relPath.ToProtobufString(),
                DownloadPath = downloadPath.ToProtobufString()
            };

            return DecodeEncryptedEmailAsync(message, cancellationToken);
        }

        #endregion

        #region DecodeEncryptedEmailAttachmentsFromLink

        /// <summary>
        /// Takes a message of type DecodeEncryptedEmailAttachmentFromLink and returns a
        /// DecodeEncryptedEmailAttachmentsFromLinkResult; a non-zero tresor id is required as well
        /// as the userspace.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailAttachmentsFromLinkResult> DecodeEncryptedEmailAttachmentsFromLinkAsync(TresorId tresorId, DecodeEncryptedEmailAttachmentFromLink message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<DecodeEncryptedEmailAttachmentsFromLinkResult>(Topic.Types.Type.DecodeEncryptedEmailAttachmentsFromLink, Topic.Types.Type.DecodeEncryptedEmailAttachmentsFromLinkResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// attachments are items of DecodeEncryptedEmailResultInner's Attachment type and default
        /// to null.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailAttachmentsFromLinkResult> DecodeEncryptedEmailAttachmentsFromLinkAsync(TresorId tresorId, string downloadPath = default, System.Collections.Generic.IEnumerable<DecodeEncryptedEmailResultInner.Types.Attachment> attachments = default, CancellationToken cancellationToken = default)
        {
            DecodeEncryptedEmailAttachmentFromLink message = new DecodeEncryptedEmailAttachmentFromLink
            {
                DownloadPath = downloadPath.ToProtobufString()
            };

            // The Attachment field is a get-only repeated collection, so the given attachments are
            // appended after the message is built.
            message.Attachment.SafeAddRange(attachments);

            return DecodeEncryptedEmailAttachmentsFromLinkAsync(tresorId, message, cancellationToken);
        }

        #endregion

        #region DecodeEncryptedEmailBodyFromLink

        /// <summary>
        /// Same validation as the attachment variant; only the message type and the topics differ.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailBodyFromLinkResult> DecodeEncryptedEmailBodyFromLinkAsync(TresorId tresorId, DecodeEncryptedEmailFromLink message, CancellationToken cancellationToken = default)
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
            if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");
            return SendMessageAsync<DecodeEncryptedEmailBodyFromLinkResult>(Topic.Types.Type.DecodeEncryptedEmailBodyFromLink, Topic.Types.Type.DecodeEncryptedEmailBodyFromLinkResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Builds a DecodeEncryptedEmailFromLink carrying just the download path and sends it under
        /// the body-decoding topics.
        /// </summary>
        public virtual Task<DecodeEncryptedEmailBodyFromLinkResult> DecodeEncryptedEmailBodyFromLinkAsync(TresorId tresorId, string downloadPath = default, CancellationToken cancellationToken = default)
        {
            DecodeEncryptedEmailFromLink message = new DecodeEncryptedEmailFromLink
            {
                DownloadPath = downloadPath.ToProtobufString()
            };

            return DecodeEncryptedEmailBodyFromLinkAsync(tresorId, message, cancellationToken);
        }

        #endregion
    }
}
