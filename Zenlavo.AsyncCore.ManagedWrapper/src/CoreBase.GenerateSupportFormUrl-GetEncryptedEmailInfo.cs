/*
 * Builds typed requests for account, contact, domain, tresor, directory and email data and hands
 * each one to SendMessageAsync, tagged with a message topic and a result topic. State getters also
 * pass an event topic and receive a list of wrapped state records. Each method here that calls
 * SendMessageAsync first gets the current userspace through GetValidUserspaceId, which throws when
 * none is set. It then fills the other routing fields (tresorId, id, id2, queryId) with caller
 * values or defaults. Keyed singular getters reject a missing or zero key and reduce the list to
 * one record with SingleAsync, while plural getters return the list unchanged. Convenience
 * overloads build the protobuf message from plain arguments and delegate to the overload that
 * takes the message, so any checks live in that overload.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Returns the current userspace or throws InvalidOperationException. UserspaceId is a
        /// nullable holding a wrapper with its own HasValue, so three states fail: no wrapper, a
        /// wrapper without a value, and a value of 0. None of the public methods here is async, so
        /// this exception reaches the caller synchronously instead of arriving as a faulted task.
        /// </summary>
        private UserspaceId GetValidUserspaceId()
        {
            // Read once into a local so that all three checks and the return see the same value.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Returns the inner UserspaceId wrapper, not its raw number, because that wrapper is
            // what every caller passes as the userspaceId routing argument.
            return userspaceId.Value;
        }

        /// <summary>
        /// By default this sends an Inquiry with no subject or description. Subject and description
        /// go through ToProtobufString before they are set on the message. The send itself happens
        /// in the overload taking a GenerateSupportFormUrl, so this overload does no userspace
        /// check of its own.
        /// </summary>
        public virtual Task<GenerateSupportFormUrlResult> GenerateSupportFormUrlAsync(
            GenerateSupportFormUrl.Types.HelpType helpType = GenerateSupportFormUrl.Types.HelpType.Inquiry,
            string subject = null,
            string description = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Generated Google.Protobuf string properties throw on null, and both strings default
            // to null, so they are passed through ToProtobufString instead of being assigned
            // directly.
            var message = new GenerateSupportFormUrl
            {
                HelpType = helpType,
                Subject = subject.ToProtobufString(),
                Description = description.ToProtobufString()
            };

            return GenerateSupportFormUrlAsync(message, cancellationToken);
        }



        /// <summary>
        /// Uses the single-type form of SendMessageAsync, which has no event topic and yields one
        /// GetAccountPortalUrlResult. Only the userspace is set for routing. tresorId, id, id2 and
        /// queryId stay at their defaults, and the message is forwarded as given.
        /// </summary>
        public virtual Task<GetAccountPortalUrlResult> GetAccountPortalUrlAsync(
            GetAccountPortalUrl message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // GetValidUserspaceId runs while the arguments are evaluated, so a missing userspace
            // throws before SendMessageAsync is entered.
            return SendMessageAsync<GetAccountPortalUrlResult>(
                messageTopic: Topic.Types.Type.GetAccountPortalUrl,
                resultTopic:          Topic.Types.Type.GetAccountPortalUrlResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              message,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Wraps subpage (Main by default) in a GetAccountPortalUrl and delegates. Because both
        /// overloads are virtual, an override of the message overload also changes what this one
        /// does.
        /// </summary>
        public virtual Task<GetAccountPortalUrlResult> GetAccountPortalUrlAsync(
          GetAccountPortalUrl.Types.Subpage subpage = GetAccountPortalUrl.Types.Subpage.Main,
          CancellationToken cancellationToken       = default(CancellationToken))
        {
            var message = new GetAccountPortalUrl
            {
                Subpage = subpage,
            };

            return GetAccountPortalUrlAsync(message, cancellationToken);
        }



        /// <summary>
        /// Takes no key and sends no body, since message is null. The state comes back through the
        /// two-type SendMessageAsync as a list, and SingleAsync turns that list task into a task of
        /// one wrapped ActiveNotificationState.
        /// </summary>
        public virtual Task<ProtoWrapper<ActiveNotificationState>> GetActiveNotificationStateAsync(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The two-type form adds an event topic next to the request and result topics. Every
            // state getter in this file uses EmptyResult as its second type argument.
            return SendMessageAsync<ActiveNotificationState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetActiveNotificationState,
                eventTopic:          Topic.Types.Type.ActiveNotificationStateChanged,
                resultTopic:          Topic.Types.Type.GetActiveNotificationStateResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }



        /// <summary>
        /// Both tresorId and id are passed through unchecked, so default values reach the request
        /// unchanged. The list is returned as received. GetActivityGroupStateAsync, by contrast,
        /// demands a nonzero id and reduces the list to one entry.
        /// </summary>
        public virtual Task<List<ProtoWrapper<ActivityGroup>>> GetActivityGroupStatesAsync(
            TresorId tresorId = default(TresorId),
            Id id             = default(Id),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<ActivityGroup, EmptyResult>(
                messageTopic: Topic.Types.Type.GetActivityGroup,
                eventTopic:          Topic.Types.Type.ActivityGroupChanged,
                resultTopic:          Topic.Types.Type.GetActivityGroupResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             tresorId,
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// id is required and tresorId is optional. The userspace check runs first, so with no
        /// userspace set the caller gets InvalidOperationException even when id is 0. With a valid
        /// userspace and id 0, ArgumentOutOfRangeException("id") is thrown and no message is sent.
        /// </summary>
        public virtual Task<ProtoWrapper<ActivityGroup>> GetActivityGroupStateAsync(
            Id id,
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            // An Id without a value and an Id holding 0 are both rejected here. The same two-part
            // test guards every keyed getter in this file.
            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<ActivityGroup, EmptyResult>(
                messageTopic: Topic.Types.Type.GetActivityGroup,
                eventTopic:          Topic.Types.Type.ActivityGroupChanged,
                resultTopic:          Topic.Types.Type.GetActivityGroupResult,
                userspaceId:          userspaceId,
                tresorId:             tresorId,
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }



        /// <summary>
        /// Sends no body and only userspace routing. The reply is one GetApiKeyResult taken from
        /// the GetApiKeyResult topic.
        /// </summary>
        public virtual Task<GetApiKeyResult> GetApiKeyAsync(
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<GetApiKeyResult>(
                messageTopic: Topic.Types.Type.GetApiKey,
                resultTopic:          Topic.Types.Type.GetApiKeyResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }



        /// <summary>
        /// Checks run in the same order as in the other keyed getters: userspace first, then a
        /// nonzero id. tresorId is always left at its default for contacts.
        /// </summary>
        public virtual Task<ProtoWrapper<ContactState>> GetContactStateAsync(
            Id id,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            // The topics match GetContactStatesAsync. Only the id check and the SingleAsync
            // reduction set this call apart.
            return SendMessageAsync<ContactState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetContact,
                eventTopic:          Topic.Types.Type.ContactChanged,
                resultTopic:          Topic.Types.Type.GetContactResult,
                userspaceId:          userspaceId,
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }

        /// <summary>
        /// Uses the same topics as GetContactStateAsync, but id is optional and unchecked, and the
        /// states come back as a list instead of one record.
        /// </summary>
        public virtual Task<List<ProtoWrapper<ContactState>>> GetContactStatesAsync(
            Id id = default(Id),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<ContactState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetContact,
                eventTopic:          Topic.Types.Type.ContactChanged,
                resultTopic:          Topic.Types.Type.GetContactResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }



        /// <summary>
        /// tresorId is mandatory here. It is validated after the userspace, and a missing or zero
        /// tresor throws ArgumentOutOfRangeException with the name "tresor_id". The request carries
        /// no body.
        /// </summary>
        public virtual Task<GetCustomSubdomainResult> GetCustomSubdomainAsync(
            TresorId tresorId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // id, id2 and queryId stay at their defaults. Only the userspace and the tresor route
            // this request.
            return SendMessageAsync<GetCustomSubdomainResult>(
                messageTopic: Topic.Types.Type.GetCustomSubdomain,
                resultTopic:          Topic.Types.Type.GetCustomSubdomainResult,
                userspaceId:          userspaceId,
                tresorId:             tresorId,
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }



        /// <summary>
        /// Routes by tresorId and carries the path inside the RelPath body. Only the tresor is
        /// validated, so the message is forwarded as given.
        /// </summary>
        public virtual Task<GetDirectFileOpenPathResult> GetDirectFileOpenPathAsync(
            TresorId tresorId,
            RelPath message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<GetDirectFileOpenPathResult>(
                messageTopic: Topic.Types.Type.GetDirectFileOpenPath,
                resultTopic:          Topic.Types.Type.GetDirectFileOpenPathResult,
                userspaceId:          userspaceId,
                tresorId:             tresorId,
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              message,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Builds a RelPath from path and delegates, so the tresorId check happens in the message
        /// overload. path defaults to null and goes through ToProtobufString before it is assigned.
        /// </summary>
        public virtual Task<GetDirectFileOpenPathResult> GetDirectFileOpenPathAsync(
           TresorId tresorId,
           string path    = null,
           CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new RelPath
            {
                Path = path.ToProtobufString(),
            };

            return GetDirectFileOpenPathAsync(tresorId, message, cancellationToken);
        }



        /// <summary>
        /// Same shape as GetDirectFileOpenPathAsync: the userspace and tresor are validated, and
        /// the GetDirectoryChildren body is forwarded unchanged.
        /// </summary>
        public virtual Task<GetDirectoryChildrenResult> GetDirectoryChildrenAsync(
            TresorId tresorId,
            GetDirectoryChildren message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<GetDirectoryChildrenResult>(
                messageTopic: Topic.Types.Type.GetDirectoryChildren,
                resultTopic:          Topic.Types.Type.GetDirectoryChildrenResult,
                userspaceId:          userspaceId,
                tresorId:             tresorId,
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              message,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Sets RelPath from relPath through ToProtobufString and copies includeTrash (false by
        /// default) into IncludeTrash. It then delegates, so tresor validation stays in the message
        /// overload.
        /// </summary>
        public virtual Task<GetDirectoryChildrenResult> GetDirectoryChildrenAsync(
            TresorId tresorId,
            string relPath = null,
            bool includeTrash = false,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new GetDirectoryChildren
            {
                RelPath      = relPath.ToProtobufString(),
                IncludeTrash = includeTrash,
            };

            return GetDirectoryChildrenAsync(tresorId, message, cancellationToken);
        }



        /// <summary>
        /// Passes both id and id2 unchecked, so either one may reach the request as its default.
        /// The list is returned without reduction.
        /// </summary>
        public virtual Task<List<ProtoWrapper<DomainDeviceState>>> GetDomainDeviceStatesAsync(
            Id id   = default(Id),
            Id2 id2 = default(Id2),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<DomainDeviceState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainDevice,
                eventTopic:          Topic.Types.Type.DomainDeviceChanged,
                resultTopic:          Topic.Types.Type.GetDomainDeviceResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  id2,
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Here id2 is the required key and id is the optional one, the reverse of the other keyed
        /// getters. An id2 of 0 or without a value throws ArgumentOutOfRangeException("id2"), while
        /// id is forwarded as given.
        /// </summary>
        public virtual Task<ProtoWrapper<DomainDeviceState>> GetDomainDeviceStateAsync(
            Id2 id2,
            Id id = default(Id),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!id2.HasValue || id2.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id2");
            }

            return SendMessageAsync<DomainDeviceState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainDevice,
                eventTopic:          Topic.Types.Type.DomainDeviceChanged,
                resultTopic:          Topic.Types.Type.GetDomainDeviceResult,
                userspaceId:          userspaceId,
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  id2,
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }



        /// <summary>
        /// Keyed single-state lookup on the GetDomainGroup topic. A nonzero id is required after
        /// the userspace check.
        /// </summary>
        public virtual Task<ProtoWrapper<DomainGroupState>> GetDomainGroupStateAsync(
            Id id,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<DomainGroupState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainGroup,
                eventTopic:          Topic.Types.Type.DomainGroupChanged,
                resultTopic:          Topic.Types.Type.GetDomainGroupResult,
                userspaceId:          userspaceId,
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }

        /// <summary>
        /// List form of GetDomainGroupStateAsync. id is optional and forwarded unchecked.
        /// </summary>
        public virtual Task<List<ProtoWrapper<DomainGroupState>>> GetDomainGroupStatesAsync(
            Id id = default(Id),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<DomainGroupState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainGroup,
                eventTopic:          Topic.Types.Type.DomainGroupChanged,
                resultTopic:          Topic.Types.Type.GetDomainGroupResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }



        /// <summary>
        /// Keyed single-state lookup on the GetDomainMember topic. It uses the same
        /// userspace-then-id check and the same SingleAsync reduction as the other keyed getters.
        /// </summary>
        public virtual Task<ProtoWrapper<DomainMemberState>> GetDomainMemberStateAsync(
            Id id,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<DomainMemberState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainMember,
                eventTopic:          Topic.Types.Type.DomainMemberChanged,
                resultTopic:          Topic.Types.Type.GetDomainMemberResult,
                userspaceId:          userspaceId,
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }

        /// <summary>
        /// List form of GetDomainMemberStateAsync. id is optional, unchecked and possibly default.
        /// </summary>
        public virtual Task<List<ProtoWrapper<DomainMemberState>>> GetDomainMemberStatesAsync(
            Id id = default(Id),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<DomainMemberState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainMember,
                eventTopic:          Topic.Types.Type.DomainMemberChanged,
                resultTopic:          Topic.Types.Type.GetDomainMemberResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }



        /// <summary>
        /// The target tresor travels inside the message body as a
        /// GetDomainMemberTresorPermission, not in the tresorId routing field, which is left at
        /// its default. Only the member id is validated.
        /// </summary>
        public virtual Task<GetDomainMemberTresorPermissionResult> GetDomainMemberTresorPermissionAsync(
            Id id,
            GetDomainMemberTresorPermission message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The userspace is checked before the member id, as in the other keyed methods.
            var userspaceId = GetValidUserspaceId();

            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<GetDomainMemberTresorPermissionResult>(
                messageTopic: Topic.Types.Type.GetDomainMemberTresorPermission,
                resultTopic:          Topic.Types.Type.GetDomainMemberTresorPermissionResult,
                userspaceId:          userspaceId,
                tresorId:             default(TresorId),
                id:                   id,
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              message,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// tresorId is a plain ulong here, not a TresorId wrapper. It is copied into the
        /// GetDomainMemberTresorPermission body, and the default 0 is accepted and sent as written.
        /// </summary>
        public virtual Task<GetDomainMemberTresorPermissionResult> GetDomainMemberTresorPermissionAsync(
            Id id,
            ulong tresorId = 0,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new GetDomainMemberTresorPermission
            {
                TresorId = tresorId,
            };

            return GetDomainMemberTresorPermissionAsync(id, message, cancellationToken);
        }



        /// <summary>
        /// tresorId is optional and forwarded unchecked. The states come back as a list.
        /// </summary>
        public virtual Task<List<ProtoWrapper<DomainTresorState>>> GetDomainTresorStatesAsync(
            TresorId tresorId = default(TresorId),
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<DomainTresorState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainTresor,
                eventTopic:          Topic.Types.Type.DomainTresorChanged,
                resultTopic:          Topic.Types.Type.GetDomainTresorResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             tresorId,
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Single-state form keyed by tresor. The userspace is validated first, then a nonzero
        /// tresorId, and the list is reduced with SingleAsync.
        /// </summary>
        public virtual Task<ProtoWrapper<DomainTresorState>> GetDomainTresorStateAsync(
            TresorId tresorId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = GetValidUserspaceId();

            // Uses the same two-part test as for ids: no value or a value of 0 throws with the
            // name "tresor_id".
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<DomainTresorState, EmptyResult>(
                messageTopic: Topic.Types.Type.GetDomainTresor,
                eventTopic:          Topic.Types.Type.DomainTresorChanged,
                resultTopic:          Topic.Types.Type.GetDomainTresorResult,
                userspaceId:          userspaceId,
                tresorId:             tresorId,
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              null,
                cancellationToken:    cancellationToken).SingleAsync();
        }



        /// <summary>
        /// The request body has type RemoveEncryptedEmail and is sent on the GetEncryptedEmailInfo
        /// topic. Only the userspace is set for routing, and the reply is one
        /// GetEncryptedEmailInfoResult.
        /// </summary>
        public virtual Task<GetEncryptedEmailInfoResult> GetEncryptedEmailInfoAsync(
            RemoveEncryptedEmail message,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            return SendMessageAsync<GetEncryptedEmailInfoResult>(
                messageTopic: Topic.Types.Type.GetEncryptedEmailInfo,
                resultTopic:          Topic.Types.Type.GetEncryptedEmailInfoResult,
                userspaceId:          GetValidUserspaceId(),
                tresorId:             default(TresorId),
                id:                   default(Id),
                id2:                  default(Id2),
                queryId:              default(QueryId?),
                message:              message,
                cancellationToken:    cancellationToken);
        }

        /// <summary>
        /// Builds the body from relPath and delegates, so the userspace check still happens in the
        /// message overload.
        /// </summary>
        public virtual Task<GetEncryptedEmailInfoResult> GetEncryptedEmailInfoAsync(
            string relPath = null,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // RelPath is set through ToProtobufString because relPath defaults to null and
            // protobuf string properties reject null.
            var message = new RemoveEncryptedEmail
            {
                RelPath = relPath.ToProtobufString(),
            };

            return GetEncryptedEmailInfoAsync(message, cancellationToken);
        }
    }
}
