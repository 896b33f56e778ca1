/*
 * Wraps each core request as a protobuf message and passes it to SendMessageAsync, along with the
 * request topic and the result topic it expects back. The three static methods at the top send
 * with every routing id left at default, so they never read UserspaceId. The instance methods read
 * the UserspaceId property and throw InvalidOperationException when it is absent, unset or zero;
 * some also require a non-zero tresor or id argument before sending. Many operations come as a
 * pair: one overload takes a ready message, and the other takes plain values, builds the message
 * and delegates to the first, so validation and dispatch stay in one place.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;

using Zenlavo.AsyncApi.Messages;

using static Zenlavo.AsyncCore.ManagedWrapper.ProtoBufExtensions;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {

        /// <summary>
        /// Static convenience overload that wraps the string in a TresorName message and forwards
        /// it to the ValidateTresorNameAsync overload taking that message. The string is converted
        /// with ToProtobufString because the parameter defaults to null.
        /// </summary>
        public static Task<ValidateTresorNameResult> ValidateTresorNameAsync(string tresorName = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return ValidateTresorNameAsync(new TresorName
            {
                TresorName_ = tresorName.ToProtobufString(),
            }, cancellationToken);
        }

        public static Task<ValidateUserNameResult> ValidateUserNameAsync(ValidateUserName message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Every routing slot (userspace, tresor, id, id2, query id) is passed as default, so
            // this validation can run before any userspace is known. The method's own name is
            // passed as the last argument, as in every send in this class.
            return SendMessageAsync<ValidateUserNameResult>(Topic.Types.Type.ValidateUserName, Topic.Types.Type.ValidateUserNameResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(ValidateUserNameAsync));
        }

        public static Task<ValidateUserNameResult> ValidateUserNameAsync(string firstName = default,
            string lastName = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // First and last name are converted separately, so either one may be left at its
            // default while the other is set.
            return ValidateUserNameAsync(new ValidateUserName
            {
                FirstName = firstName.ToProtobufString(),
                LastName = lastName.ToProtobufString(),
            }, cancellationToken);
        }

        public static Task<VerifyCodeSignatureResult> VerifyCodeSignatureAsync(VerifyCodeSignature message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Like the user name check, this is sent with all routing ids at default and needs no
            // userspace.
            return SendMessageAsync<VerifyCodeSignatureResult>(Topic.Types.Type.VerifyCodeSignature, Topic.Types.Type.VerifyCodeSignatureResult, default(UserspaceId), default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(VerifyCodeSignatureAsync));
        }

        public static Task<VerifyCodeSignatureResult> VerifyCodeSignatureAsync(string path = default,
            ulong skipBytes = default(ulong),
            string signatureHex = default,
            string certChainPem = default,
            string rootCertPem = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // skipBytes is copied unchanged, so the default of 0 sends zero. The four string
            // parameters go through ToProtobufString because each may be null.
            return VerifyCodeSignatureAsync(new VerifyCodeSignature
            {
                Path = path.ToProtobufString(),
                SkipBytes = skipBytes,
                SignatureHex = signatureHex.ToProtobufString(),
                CertChainPem = certChainPem.ToProtobufString(),
                RootCertPem = rootCertPem.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Sends the given AcceptFileRequestLinkFiles message after two checks: a usable userspace
        /// and a non-zero id. tresorId is passed through unchecked, so its default value is sent as
        /// is.
        /// </summary>
        public virtual Task<AcceptFileRequestLinkFilesResult> AcceptFileRequestLinkFilesAsync(Id id,
            AcceptFileRequestLinkFiles message,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // UserspaceId is read once into a local, so the check and the send below both use the
            // same value even if the property changes in between.
            UserspaceId? userspaceId = UserspaceId;
            // Three cases fail: the nullable wrapper is empty, the inner UserspaceId reports no
            // value, or the value is 0. For example, a UserspaceId holding 0 throws here, and
            // nothing is sent.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // The id must carry a value and be non-zero. Unlike the userspace case, a bad id is
            // reported as ArgumentOutOfRangeException because it is a caller argument.
            if (!id.HasValue || id.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            // Routes the request by userspace, tresor and id together, with id2 and query id left
            // at default.
            return SendMessageAsync<AcceptFileRequestLinkFilesResult>(Topic.Types.Type.AcceptFileRequestLinkFiles, Topic.Types.Type.AcceptFileRequestLinkFilesResult, userspaceId.Value, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken, nameof(AcceptFileRequestLinkFilesAsync));
        }

        public virtual Task<AcceptFileRequestLinkFilesResult> AcceptFileRequestLinkFilesAsync(Id id,
            TresorId tresorId = default(TresorId),
            IEnumerable<DownloadFileRequestLinkFiles.Types.Item> items = default(IEnumerable<DownloadFileRequestLinkFiles.Types.Item>),
            Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision,
            AcceptFileRequestLinkFiles.Types.TargetDirPathChangeMode targetDirPathChangeMode = AcceptFileRequestLinkFiles.Types.TargetDirPathChangeMode.NoChange,
            string targetDirPath = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // When the caller names only the id, the defaults are ErrorOnFileCollision and
            // NoChange for the target directory mode.
            var message = new AcceptFileRequestLinkFiles
            {
                FileCollisionHandling = fileCollisionHandling,
                TargetDirPathChangeMode = targetDirPathChangeMode,
                TargetDirPath = targetDirPath.ToProtobufString(),
            };
            // Repeated protobuf fields have no setter, so the items are appended to the message's
            // Item collection after it is built rather than set in the initializer.
            message.Item.SafeAddRange(items);
            // Delegates to the message overload, so the userspace and id checks run there rather
            // than being repeated here.
            return AcceptFileRequestLinkFilesAsync(id, message, tresorId, cancellationToken);
        }

        /// <summary>
        /// Requires a usable userspace and a non-zero tresor. The exception names "tresor_id", not
        /// the C# parameter name tresorId, as the other tresor checks in this class do.
        /// </summary>
        public virtual Task<AcceptInvitationResult> AcceptInvitationAsync(TresorId tresorId,
            AcceptInvitation message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<AcceptInvitationResult>(Topic.Types.Type.AcceptInvitation, Topic.Types.Type.AcceptInvitationResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(AcceptInvitationAsync));
        }

        public virtual Task<AcceptInvitationResult> AcceptInvitationAsync(TresorId tresorId,
            string fingerprint = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only the fingerprint is set. A null fingerprint becomes whatever ToProtobufString
            // returns for null.
            return AcceptInvitationAsync(tresorId, new AcceptInvitation
            {
                Fingerprint = fingerprint.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Checks only the userspace. No tresor or id is needed, because the link itself identifies
        /// what is accepted.
        /// </summary>
        public virtual Task<AcceptInvitationLinkResult> AcceptInvitationLinkAsync(AcceptInvitationLink message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<AcceptInvitationLinkResult>(Topic.Types.Type.AcceptInvitationLink, Topic.Types.Type.AcceptInvitationLinkResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(AcceptInvitationLinkAsync));
        }

        public virtual Task<AcceptInvitationLinkResult> AcceptInvitationLinkAsync(string url = default,
            string password = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Wraps the URL and password of an invitation link. Both may be left at default, and
            // both go through ToProtobufString.
            return AcceptInvitationLinkAsync(new AcceptInvitationLink
            {
                Url = url.ToProtobufString(),
                Password = password.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Carries no payload: it sends default(IMessage) and expects EmptyResult. The
        /// Task&lt;EmptyResult&gt; is returned as a plain Task, so callers can only await
        /// completion or failure.
        /// </summary>
        public virtual Task AckTresorTransferAsync(TresorId tresorId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<EmptyResult>(Topic.Types.Type.AckTresorTransfer, Topic.Types.Type.AckTresorTransferResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), default(IMessage), cancellationToken, nameof(AckTresorTransferAsync));
        }

        /// <summary>
        /// Sends the SSO activation message after the userspace check only.
        /// </summary>
        public virtual Task<ActivateUserSsoResult> ActivateUserSsoAsync(ActivateUserSso message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<ActivateUserSsoResult>(Topic.Types.Type.ActivateUserSso, Topic.Types.Type.ActivateUserSsoResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(ActivateUserSsoAsync));
        }

        public virtual Task<ActivateUserSsoResult> ActivateUserSsoAsync(bool ssoForceAuthentication = default(bool),
            string ssoLandingPageMode = default,
            string ssoLandingPageRedirectUrl = default,
            string ssoResponse = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The boolean defaults to false. The three strings are converted individually, so any
            // of them may be null.
            return ActivateUserSsoAsync(new ActivateUserSso
            {
                SsoForceAuthentication = ssoForceAuthentication,
                SsoLandingPageMode = ssoLandingPageMode.ToProtobufString(),
                SsoLandingPageRedirectUrl = ssoLandingPageRedirectUrl.ToProtobufString(),
                SsoResponse = ssoResponse.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Sends under the tresor named by tresorId. The owner and target user ids inside the
        /// message are not checked here.
        /// </summary>
        public virtual Task<AddDomainUserToTresorResult> AddDomainUserToTresorAsync(TresorId tresorId,
            AddDomainUserToTresor message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<AddDomainUserToTresorResult>(Topic.Types.Type.AddDomainUserToTresor, Topic.Types.Type.AddDomainUserToTresorResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(AddDomainUserToTresorAsync));
        }

        public virtual Task<AddDomainUserToTresorResult> AddDomainUserToTresorAsync(TresorId tresorId,
            ulong tresorOwnerId = default(ulong),
            ulong targetUserId = default(ulong),
            TresorMemberState.Types.Permission permission = TresorMemberState.Types.Permission.No,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // With only tresorId given, both user ids are 0 and permission is No, and the message
            // is sent with those values unchanged.
            return AddDomainUserToTresorAsync(tresorId, new AddDomainUserToTresor
            {
                TresorOwnerId = tresorOwnerId,
                TargetUserId = targetUserId,
                Permission = permission,
            }, cancellationToken);
        }

        /// <summary>
        /// Needs a usable userspace and a non-zero tresor; the watch item itself is not checked
        /// before sending.
        /// </summary>
        public virtual Task<AddTemporaryDirectoryWatchItemResult> AddTemporaryDirectoryWatchItemAsync(TresorId tresorId,
            TemporaryDirectoryWatchItem message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<AddTemporaryDirectoryWatchItemResult>(Topic.Types.Type.AddTemporaryDirectoryWatchItem, Topic.Types.Type.AddTemporaryDirectoryWatchItemResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(AddTemporaryDirectoryWatchItemAsync));
        }

        public virtual Task<AddTemporaryDirectoryWatchItemResult> AddTemporaryDirectoryWatchItemAsync(TresorId tresorId,
            string relPath = default,
            bool isDirectory = default(bool),
            bool isTrash = default(bool),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Builds a TemporaryDirectoryWatchItem from a relative path and two flags, both of
            // which default to false.
            return AddTemporaryDirectoryWatchItemAsync(tresorId, new TemporaryDirectoryWatchItem
            {
                RelPath = relPath.ToProtobufString(),
                IsDirectory = isDirectory,
                IsTrash = isTrash,
            }, cancellationToken);
        }

        /// <summary>
        /// The group is addressed through the id slot while the tresor stays at default, so the id
        /// must be non-zero.
        /// </summary>
        public virtual Task<AddUsersToGroupResult> AddUsersToGroupAsync(Id id,
            AddUsersToGroup message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!id.HasValue || id.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<AddUsersToGroupResult>(Topic.Types.Type.AddUsersToGroup, Topic.Types.Type.AddUsersToGroupResult, userspaceId.Value, default(TresorId), id, default(Id2), default(QueryId?), message, cancellationToken, nameof(AddUsersToGroupAsync));
        }

        public virtual Task<AddUsersToGroupResult> AddUsersToGroupAsync(Id id,
            IEnumerable<ulong> memberIds = default(IEnumerable<ulong>),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The message starts empty because MemberId is a repeated field that can only be
            // filled after construction.
            var message = new AddUsersToGroup();
            // Member ids are appended in the order the sequence yields them; nothing here removes
            // duplicates.
            message.MemberId.SafeAddRange(memberIds);
            return AddUsersToGroupAsync(id, message, cancellationToken);
        }

        /// <summary>
        /// Reuses the TresorName message type from the name validation at the top. Here it is sent
        /// under the AliasTresor topic and routed to a specific tresor, so a non-zero tresorId is
        /// required.
        /// </summary>
        public virtual Task<AliasTresorResult> AliasTresorAsync(TresorId tresorId,
            TresorName message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<AliasTresorResult>(Topic.Types.Type.AliasTresor, Topic.Types.Type.AliasTresorResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(AliasTresorAsync));
        }

        public virtual Task<AliasTresorResult> AliasTresorAsync(TresorId tresorId,
            string tresorName = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Converts the alias string and delegates, so the userspace and tresor checks run in
            // the message overload.
            return AliasTresorAsync(tresorId, new TresorName
            {
                TresorName_ = tresorName.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Has no parameters besides cancellation. It needs only a usable userspace and sends no
        /// payload, expecting EmptyResult.
        /// </summary>
        public virtual Task CancelTestUserSubscriptionAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<EmptyResult>(Topic.Types.Type.CancelTestUserSubscription, Topic.Types.Type.CancelTestUserSubscriptionResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), default(IMessage), cancellationToken, nameof(CancelTestUserSubscriptionAsync));
        }

        /// <summary>
        /// Asks whether a member may be invited to the given tresor. The tresor must be non-zero;
        /// the email and path in the message are passed through as they are.
        /// </summary>
        public virtual Task<CanInviteTresorMemberResult> CanInviteTresorMemberAsync(TresorId tresorId,
            CanInviteTresorMember message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!tresorId.HasValue || tresorId.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<CanInviteTresorMemberResult>(Topic.Types.Type.CanInviteTresorMember, Topic.Types.Type.CanInviteTresorMemberResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(CanInviteTresorMemberAsync));
        }

        public virtual Task<CanInviteTresorMemberResult> CanInviteTresorMemberAsync(TresorId tresorId,
            string email = default,
            TresorMemberState.Types.Permission permission = TresorMemberState.Types.Permission.No,
            string relPath = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Permission defaults to No. Email and relPath are converted separately, so relPath
            // can stay unset when no sub-path is meant.
            return CanInviteTresorMemberAsync(tresorId, new CanInviteTresorMember
            {
                Email = email.ToProtobufString(),
                Permission = permission,
                RelPath = relPath.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// Checks only the userspace; the email or domain in the message is not checked here.
        /// </summary>
        public virtual Task<CanSetEmailWhitelistResult> CanSetEmailWhitelistAsync(CanSetEmailWhitelist message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<CanSetEmailWhitelistResult>(Topic.Types.Type.CanSetEmailWhitelist, Topic.Types.Type.CanSetEmailWhitelistResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(CanSetEmailWhitelistAsync));
        }

        public virtual Task<CanSetEmailWhitelistResult> CanSetEmailWhitelistAsync(string emailOrDomain = default,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // A single string field carries either an email address or a domain, and the wrapper
            // does not tell them apart.
            return CanSetEmailWhitelistAsync(new CanSetEmailWhitelist
            {
                EmailOrDomain = emailOrDomain.ToProtobufString(),
            }, cancellationToken);
        }

        /// <summary>
        /// The target is identified solely by id and no message is sent, so a zero id is rejected
        /// before anything is sent.
        /// </summary>
        public virtual Task ChangeDomainAdminAsync(Id id,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!id.HasValue || id.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<EmptyResult>(Topic.Types.Type.ChangeDomainAdmin, Topic.Types.Type.ChangeDomainAdminResult, userspaceId.Value, default(TresorId), id, default(Id2), default(QueryId?), default(IMessage), cancellationToken, nameof(ChangeDomainAdminAsync));
        }

        /// <summary>
        /// Addresses the domain member through the id slot with a non-zero id. The new password
        /// travels inside the message.
        /// </summary>
        public virtual Task<ChangeDomainMemberPasswordResult> ChangeDomainMemberPasswordAsync(Id id,
            ChangeDomainMemberPassword message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!id.HasValue || id.Value == 0UL)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<ChangeDomainMemberPasswordResult>(Topic.Types.Type.ChangeDomainMemberPassword, Topic.Types.Type.ChangeDomainMemberPasswordResult, userspaceId.Value, default(TresorId), id, default(Id2), default(QueryId?), message, cancellationToken, nameof(ChangeDomainMemberPasswordAsync));
        }

        public virtual Task<ChangeDomainMemberPasswordResult> ChangeDomainMemberPasswordAsync(Id id,
            Password newPassword = default,
            bool validateProfile = default(bool),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // newPassword is a Password message assigned by reference, not a string, so no
            // ToProtobufString conversion applies. validateProfile defaults to false.
            return ChangeDomainMemberPasswordAsync(id, new ChangeDomainMemberPassword
            {
                NewPassword = newPassword,
                ValidateProfile = validateProfile,
            }, cancellationToken);
        }

        /// <summary>
        /// The Password message is sent directly as the payload, with only the userspace check. No
        /// tresor or id is involved, since it changes the password of the current userspace.
        /// </summary>
        public virtual Task<ChangePasswordResult> ChangePasswordAsync(Password message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            UserspaceId? userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0UL)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<ChangePasswordResult>(Topic.Types.Type.ChangePassword, Topic.Types.Type.ChangePasswordResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, nameof(ChangePasswordAsync));
        }
    }
}
