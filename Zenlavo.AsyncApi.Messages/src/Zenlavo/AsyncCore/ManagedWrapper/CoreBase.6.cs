/*
 * Each public method here sends one request topic through SendMessageAsync and awaits the paired
 * result topic. The requests cover directory-child creation, invitation and live links, tresor
 * creation and deletion, contacts, recovery, userspace teardown and file download. Most requests
 * come as a pair of overloads. One takes a prebuilt message, reads UserspaceId, checks it and any
 * required id, then sends. The other builds that message from loose parameters and calls the
 * first, so validation and sending stay in one place.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Garrimex.Asyncapi.Messages.Core.Messages;
using Garrimex.Asyncapi.Messages.Desktop.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Exceptions;
using Garrimex.Asyncapi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        #region underlying methods

        #region Communication

        /// <summary>
        /// Sends the CreateHalfDeletedDirectoryChild topic and awaits its result topic. It shares
        /// the CreateSpecialDirectoryChild payload type with the half-uploaded variant below, so
        /// only the topic pair tells the two requests apart.
        /// </summary>
        public virtual async Task<CreateHalfDeletedDirectoryChildResult> CreateHalfDeletedDirectoryChildAsync(TresorId tresorId, CreateSpecialDirectoryChild message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Copying the property to a local means the checks and the value passed to
            // SendMessageAsync come from a single read of UserspaceId.
            var userspaceId = UserspaceId;

            // UserspaceId is a nullable wrapper whose value has its own HasValue. The request is
            // rejected if either layer is empty or the number is 0: null, an empty inner value or
            // 0 all throw, while 42 passes. The exception message is the text "userspaceId".
            // Because the method is async, this and the next throw fault the returned Task rather
            // than escaping the call synchronously.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            // This is checked after the userspace, so with both unset the caller sees
            // InvalidOperationException. The parameter name reported is the literal "tresor_id",
            // not the C# parameter name.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            // The arguments run: request topic, expected result topic, userspace id and tresor id.
            // Next come the Id, Id2 and QueryId slots, left at default because this request
            // addresses the tresor alone. The payload and the token come last.
            return await SendMessageAsync<CreateHalfDeletedDirectoryChildResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateHalfDeletedDirectoryChild, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateHalfDeletedDirectoryChildResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Every parameter after tresorId is optional. A call with just a tresor id therefore sends
        /// a payload whose flags are false and whose path is whatever Helpers.ToProtobufString
        /// yields for a null string.
        /// </summary>
        public virtual async Task<CreateHalfDeletedDirectoryChildResult> CreateHalfDeletedDirectoryChildAsync(TresorId tresorId, string relPath = default(string), bool isDirectory = default(bool), bool isTrash = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateSpecialDirectoryChild
                      {
                          RelPath = Helpers.ToProtobufString(relPath),
                          IsDirectory = isDirectory,
                          IsTrash = isTrash
                      };

            // Delegating means the userspace and tresor checks live only in the message overload.
            return await CreateHalfDeletedDirectoryChildAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Uses the same checks and slot layout as the half-deleted variant; only the request and
        /// result topics differ.
        /// </summary>
        public virtual async Task<CreateHalfUploadedDirectoryChildResult> CreateHalfUploadedDirectoryChildAsync(TresorId tresorId, CreateSpecialDirectoryChild message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<CreateHalfUploadedDirectoryChildResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateHalfUploadedDirectoryChild, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateHalfUploadedDirectoryChildResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Builds the same CreateSpecialDirectoryChild shape as the half-deleted convenience
        /// overload, but routes it to the half-uploaded topic pair.
        /// </summary>
        public virtual async Task<CreateHalfUploadedDirectoryChildResult> CreateHalfUploadedDirectoryChildAsync(TresorId tresorId, string relPath = default(string), bool isDirectory = default(bool), bool isTrash = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateSpecialDirectoryChild
                      {
                          RelPath = Helpers.ToProtobufString(relPath),
                          IsDirectory = isDirectory,
                          IsTrash = isTrash
                      };

            return await CreateHalfUploadedDirectoryChildAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Requires a valid tresor. The invitation details travel in the payload, and no Id slot is
        /// used.
        /// </summary>
        public virtual async Task<CreateInvitationLinkResult> CreateInvitationLinkAsync(TresorId tresorId, CreateInvitationLink message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<CreateInvitationLinkResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateInvitationLink, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateInvitationLinkResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// invitedUsers, inviteMessage, password and expirationDate are all optional.
        /// expirationDate defaults to 0 and is copied into the message unchanged, with no check
        /// here.
        /// </summary>
        public virtual async Task<CreateInvitationLinkResult> CreateInvitationLinkAsync(TresorId tresorId, System.Collections.Generic.IEnumerable<Garrimex.Asyncapi.Messages.InviteTresorMembers.Types.Member> invitedUsers = default(System.Collections.Generic.IEnumerable<Garrimex.Asyncapi.Messages.InviteTresorMembers.Types.Member>), string inviteMessage = default(string), string password = default(string), Int64 expirationDate = default(Int64), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateInvitationLink
                      {
                          InviteMessage = Helpers.ToProtobufString(inviteMessage),
                          Password = Helpers.ToProtobufString(password),
                          ExpirationDate = expirationDate
                      };
            // The repeated InvitedUser collection is filled after the initializer, through
            // Helpers.SafeAddRange, rather than assigned inside it.
            Helpers.SafeAddRange(message.InvitedUser, invitedUsers);

            return await CreateInvitationLinkAsync(tresorId, message, cancellationToken);
        }

        /// <summary>
        /// Unlike the tresor-scoped methods, the required target here is id, which goes in the Id
        /// slot. tresorId is optional and is forwarded as given, default included, without any
        /// check.
        /// </summary>
        public virtual async Task<CreateLiveLinkResult> CreateLiveLinkAsync(Id id, CreateLiveLink message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            // ArgumentOutOfRangeException names the parameter via nameof, so it reports "id".
            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException(nameof(id));

            return await SendMessageAsync<CreateLiveLinkResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLiveLink, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateLiveLinkResult, userspaceId.Value, tresorId, id, default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Each Is...Set flag is passed separately from the value it pairs with. For example,
        /// openLimit 5 with isOpenLimitSet false still copies 5 into OpenLimit, since both fields
        /// are set exactly as given.
        /// </summary>
        public virtual async Task<CreateLiveLinkResult> CreateLiveLinkAsync(Id id, TresorId tresorId = default(TresorId), string password = default(string), bool isOpenLimitSet = default(bool), uint openLimit = default(uint), bool isExpirationDateSet = default(bool), Int64 expirationDate = default(Int64), Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState trackingState = default(Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateLiveLink
                      {
                          Password = Helpers.ToProtobufString(password),
                          IsOpenLimitSet = isOpenLimitSet,
                          OpenLimit = openLimit,
                          IsExpirationDateSet = isExpirationDateSet,
                          ExpirationDate = expirationDate,
                          TrackingState = trackingState
                      };

            // The message overload takes its arguments in the order id, message, then tresorId,
            // which differs from this overload's order.
            return await CreateLiveLinkAsync(id, message, tresorId, cancellationToken);
        }
        /// <summary>
        /// Needs only a valid userspace. Every other id slot is default because the request does
        /// not target an existing tresor or item.
        /// </summary>
        public virtual async Task<CreateOrGetSpecialTresorResult> CreateOrGetSpecialTresorAsync(CreateOrGetSpecialTresor message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            return await SendMessageAsync<CreateOrGetSpecialTresorResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateOrGetSpecialTresor, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateOrGetSpecialTresorResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// Called with no arguments, SpecialTresorType takes the enum's default member.
        /// </summary>
        public virtual async Task<CreateOrGetSpecialTresorResult> CreateOrGetSpecialTresorAsync(Garrimex.Asyncapi.Messages.TresorState.Types.SpecialTresorType specialTresorType = default(Garrimex.Asyncapi.Messages.TresorState.Types.SpecialTresorType), string dataCenterId = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateOrGetSpecialTresor
                      {
                          SpecialTresorType = specialTresorType,
                          DataCenterId = Helpers.ToProtobufString(dataCenterId)
                      };

            return await CreateOrGetSpecialTresorAsync(message, cancellationToken);
        }
        /// <summary>
        /// Carries no payload and no result body. null is sent as the message and the EmptyResult
        /// reply is awaited and discarded, so completion of the Task is the only sign of success.
        /// </summary>
        public virtual async Task CreateTestDomainAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateTestDomain, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateTestDomainResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }
        /// <summary>
        /// Creates a tresor, so no tresor id exists yet to pass. Only the userspace is checked
        /// before sending.
        /// </summary>
        public virtual async Task<CreateTresorResult> CreateTresorAsync(CreateTresor message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            return await SendMessageAsync<CreateTresorResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateTresor, Garrimex.Asyncapi.Messages.Topic.Types.Type.CreateTresorResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// name and dataCenterId pass through Helpers.ToProtobufString, and isDrm defaults to
        /// false.
        /// </summary>
        public virtual async Task<CreateTresorResult> CreateTresorAsync(string name = default(string), string dataCenterId = default(string), bool isDrm = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new CreateTresor
                      {
                          Name = Helpers.ToProtobufString(name),
                          DataCenterId = Helpers.ToProtobufString(dataCenterId),
                          IsDrm = isDrm
                      };

            return await CreateTresorAsync(message, cancellationToken);
        }
        /// <summary>
        /// The contact to delete is carried in the Id slot. An empty id or 0 is rejected before
        /// anything is sent.
        /// </summary>
        public virtual async Task DeleteContactAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException(nameof(id));

            await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DeleteContact, Garrimex.Asyncapi.Messages.Topic.Types.Type.DeleteContactResult, userspaceId.Value, default(TresorId), id, default(Id2), default(QueryId?), null, cancellationToken);
        }
        /// <summary>
        /// The payload type is DeleteChildren, and the tresor must be set; the children themselves
        /// are named inside the message, not in an id slot.
        /// </summary>
        public virtual async Task<DeletePermanentlyResult> DeletePermanentlyAsync(TresorId tresorId, DeleteChildren message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<DeletePermanentlyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DeletePermanently, Garrimex.Asyncapi.Messages.Topic.Types.Type.DeletePermanentlyResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// dirPath and isTrash go into the message directly, while children are appended to the
        /// repeated Child field afterwards by Helpers.SafeAddRange. For example, children {"a","b"}
        /// with dirPath "docs" builds one request naming both entries.
        /// </summary>
        public virtual async Task<DeletePermanentlyResult> DeletePermanentlyAsync(TresorId tresorId, string dirPath = default(string), bool isTrash = default(bool), System.Collections.Generic.IEnumerable<string> children = default(System.Collections.Generic.IEnumerable<string>), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new DeleteChildren
                      {
                          DirPath = Helpers.ToProtobufString(dirPath),
                          IsTrash = isTrash
                      };
            Helpers.SafeAddRange(message.Child, children);

            return await DeletePermanentlyAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// The payload is a StopSyncing message, and a valid tresor is required.
        /// </summary>
        public virtual async Task<DeleteTresorResult> DeleteTresorAsync(TresorId tresorId, StopSyncing message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<DeleteTresorResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DeleteTresor, Garrimex.Asyncapi.Messages.Topic.Types.Type.DeleteTresorResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// deleteSyncPath defaults to false and is the only field this overload sets on
        /// StopSyncing.
        /// </summary>
        public virtual async Task<DeleteTresorResult> DeleteTresorAsync(TresorId tresorId, bool deleteSyncPath = default(bool), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new StopSyncing
                      {
                          DeleteSyncPath = deleteSyncPath
                      };

            return await DeleteTresorAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// The admin to demote travels in the Id slot. As with the other payload-free requests,
        /// null is sent and the EmptyResult is discarded.
        /// </summary>
        public virtual async Task DemoteRecoveryAdminAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!id.HasValue || id.Value == 0)
                throw new ArgumentOutOfRangeException(nameof(id));

            await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DemoteRecoveryAdmin, Garrimex.Asyncapi.Messages.Topic.Types.Type.DemoteRecoveryAdminResult, userspaceId.Value, default(TresorId), id, default(Id2), default(QueryId?), null, cancellationToken);
        }
        /// <summary>
        /// Sends no payload; the only target is the userspace read from UserspaceId, which must be
        /// set and non-zero.
        /// </summary>
        public virtual async Task DestroyUserspaceAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DestroyUserspace, Garrimex.Asyncapi.Messages.Topic.Types.Type.DestroyUserspaceResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }
        /// <summary>
        /// Like DestroyUserspaceAsync, this fills every slot except the userspace with its default
        /// and sends a null message.
        /// </summary>
        public virtual async Task DisableDomainRecoveryAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            await SendMessageAsync<EmptyResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DisableDomainRecovery, Garrimex.Asyncapi.Messages.Topic.Types.Type.DisableDomainRecoveryResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken);
        }
        /// <summary>
        /// Requires a valid tresor. The file path, version and handling details travel in the
        /// DownloadFile payload.
        /// </summary>
        public virtual async Task<DownloadFileResult> DownloadFileAsync(TresorId tresorId, DownloadFile message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
                throw new InvalidOperationException(nameof(userspaceId));

            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<DownloadFileResult>(Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadFile, Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadFileResult, userspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);
        }

        /// <summary>
        /// fileVersion defaults to 0 and drmHandling to the enum's default member. Neither is
        /// checked here or in the message overload, so both are forwarded as given.
        /// </summary>
        public virtual async Task<DownloadFileResult> DownloadFileAsync(TresorId tresorId, string relPath = default(string), bool isTrash = default(bool), string targetPath = default(string), UInt64 fileVersion = default(UInt64), Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling drmHandling = default(Garrimex.Asyncapi.Messages.DownloadFile.Types.DrmHandling), string fileId = default(string), CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new DownloadFile
                      {
                          RelPath = Helpers.ToProtobufString(relPath),
                          IsTrash = isTrash,
                          TargetPath = Helpers.ToProtobufString(targetPath),
                          FileVersion = fileVersion,
                          DrmHandling = drmHandling,
                          FileId = Helpers.ToProtobufString(fileId)
                      };

            return await DownloadFileAsync(tresorId, message, cancellationToken);
        }
        #endregion
        #endregion

    }
}
