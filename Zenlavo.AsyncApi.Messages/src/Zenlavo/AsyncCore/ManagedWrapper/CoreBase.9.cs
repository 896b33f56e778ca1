/*
 * Asynchronous request methods on the shared CoreBase partial class query transfer, tresor member,
 * tresor and userspace state, read tresor and user variables, fetch a two-factor key, start live
 * links, invite members and leave a tresor. Every request requires UserspaceId to be set and
 * nonzero, checked either directly or in the overload it delegates to, and then hands topic codes,
 * the userspace id, optional ids and an optional protobuf message to SendMessageAsync. State
 * queries use the two-type-argument form with a request topic, a per-item state topic and a result
 * topic, and get back a list of wrapped items. Single-item variants require a nonzero id and take
 * the only element with Single. Convenience overloads build the protobuf message from plain
 * arguments and pass it to the message-taking overload.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using Google.Protobuf;
using Garrimex.Asyncapi.Messages;

using Topic1 = Garrimex.Asyncapi.Messages.Topic.Types.Type;
using TI1 = Garrimex.Asyncapi.Messages.TopicInfo.Types.ErrorInfo.Types.ErrorCode;
using TI2 = Garrimex.Asyncapi.Messages.TopicInfo.Types.Warning.Types.WarningCode;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        #region GetTransferState

        /// <summary>
        /// Returns exactly one wrapped TransferState for a nonzero id2. LINQ Single throws
        /// InvalidOperationException if the reply list is empty or holds more than one item, so a
        /// missing transfer surfaces as an exception, not null.
        /// </summary>
        public virtual async Task<ProtoWrapper<TransferState>> GetTransferStateAsync(Id2 id2, TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            // The userspace guard comes before anything is sent, so a call made without a usable
            // userspace fails here with the literal message "userspaceId" rather than reaching
            // SendMessageAsync.
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            // Only this single-item overload rejects a zero id2. The list overload below forwards
            // a default id2 unchanged.
            if (id2 == 0) throw new ArgumentOutOfRangeException(nameof(id2));

            return (await SendMessageAsync<TransferState, EmptyResult>(Topic1.GetTransferState, Topic1.TransferState, Topic1.GetTransferStateResult,
                UserspaceId.Value, tresorId, id, id2, cancellationToken: cancellationToken)).Single();
        }

        /// <summary>
        /// List form of the transfer query. All three ids are optional and forwarded as given,
        /// defaults included, and every TransferState item in the reply is returned, so the list
        /// may hold any number of entries.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<TransferState>>> GetTransferStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), Id2 id2 = default(Id2), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            // The ids are passed positionally as tresorId, id, id2 after the userspace id. The
            // single-item overload keeps this order even though its own parameter list starts with
            // id2, so reordering here would change which id the request carries.
            return await SendMessageAsync<TransferState, EmptyResult>(Topic1.GetTransferState, Topic1.TransferState, Topic1.GetTransferStateResult,
                UserspaceId.Value, tresorId, id, id2, cancellationToken: cancellationToken);
        }

        #endregion GetTransferState


        #region GetTresorMemberState

        /// <summary>
        /// Member-state list query, which forwards tresorId and id but no third id. Both may stay
        /// at their defaults.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<TresorMemberState>>> GetTresorMemberStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<TresorMemberState, EmptyResult>(Topic1.GetTresorMemberState, Topic1.TresorMemberState, Topic1.GetTresorMemberStateResult,
                UserspaceId.Value, tresorId, id, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Single member lookup. The member id is mandatory and nonzero, while tresorId may stay at
        /// its default. The result goes through Single, so anything other than exactly one reply
        /// item throws.
        /// </summary>
        public virtual async Task<ProtoWrapper<TresorMemberState>> GetTresorMemberStateAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (id == 0) throw new ArgumentOutOfRangeException(nameof(id));

            return (await SendMessageAsync<TresorMemberState, EmptyResult>(Topic1.GetTresorMemberState, Topic1.TresorMemberState, Topic1.GetTresorMemberStateResult,
                UserspaceId.Value, tresorId, id, cancellationToken: cancellationToken)).Single();
        }

        #endregion GetTresorMemberState


        #region GetTresorState

        public virtual async Task<ProtoWrapper<TresorState>> GetTresorStateAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            // A zero tresor id is rejected with the parameter name reported as "tresor_id", the
            // same string the other tresor-scoped methods in this file use.
            if (tresorId == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return (await SendMessageAsync<TresorState, EmptyResult>(Topic1.GetTresorState, Topic1.TresorState, Topic1.GetTresorStateResult,
                UserspaceId.Value, tresorId, cancellationToken: cancellationToken)).Single();
        }

        /// <summary>
        /// Returns every TresorState in the reply. With the default tresorId the request is sent
        /// without the zero check applied by GetTresorStateAsync.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<TresorState>>> GetTresorStatesAsync(TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<TresorState, EmptyResult>(Topic1.GetTresorState, Topic1.TresorState, Topic1.GetTresorStateResult,
                UserspaceId.Value, tresorId, cancellationToken: cancellationToken);
        }

        #endregion GetTresorState


        #region GetTresorVariable

        /// <summary>
        /// Uses the single-type-argument SendMessageAsync, which takes only a request and a result
        /// topic and returns the result message itself instead of a list of wrapped state items.
        /// The caller's GetVariable message is sent with the tresor id.
        /// </summary>
        public virtual async Task<GetTresorVariableResult> GetTresorVariableAsync(TresorId tresorId, GetVariable message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (tresorId == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<GetTresorVariableResult>(Topic1.GetTresorVariable, Topic1.GetTresorVariableResult,
                UserspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<GetTresorVariableResult> GetTresorVariableAsync(TresorId tresorId, string name = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The request message is built from name, converted by Helpers.ToProtobufString, and
            // the legacy flag. The userspace and tresor id checks run in the overload above, so a
            // zero tresorId still throws from there.
            return await GetTresorVariableAsync(tresorId, new GetVariable() { Name = Helpers.ToProtobufString(name), UseLegacyVersion = useLegacyVersion }, cancellationToken);
        }

        #endregion GetTresorVariable


        #region GetTwoFactorKey

        /// <summary>
        /// Scoped to the userspace only, so no tresor id is sent. The caller's GetTwoFactorKey
        /// message goes out as is.
        /// </summary>
        public virtual async Task<GetTwoFactorKeyResult> GetTwoFactorKeyAsync(GetTwoFactorKey message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<GetTwoFactorKeyResult>(Topic1.GetTwoFactorKey, Topic1.GetTwoFactorKeyResult,
                UserspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<GetTwoFactorKeyResult> GetTwoFactorKeyAsync(TwoFactorOption.Types.Type type = TwoFactorOption.Types.Type.Invalid, CancellationToken cancellationToken = default(CancellationToken))
        {
            // When no type is given, the default TwoFactorOption type Invalid is placed in the
            // message unchanged. No check against it is made here.
            return await GetTwoFactorKeyAsync(new GetTwoFactorKey() { Type = type }, cancellationToken);
        }

        #endregion GetTwoFactorKey

        #region GetUserspaceState

        public virtual async Task<ProtoWrapper<UserspaceState>> GetUserspaceStateAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            // Only the userspace id addresses this request. As with the other single-state
            // getters, Single requires the reply to contain exactly one UserspaceState.
            return (await SendMessageAsync<UserspaceState, EmptyResult>(Topic1.GetUserspaceState, Topic1.UserspaceState, Topic1.GetUserspaceStateResult,
                UserspaceId.Value, cancellationToken: cancellationToken)).Single();
        }

        #endregion GetUserspaceState


        #region GetUserVariable

        /// <summary>
        /// Reuses the same GetVariable message shape as the tresor variable call but sends no
        /// tresor id, so the request is addressed by userspace alone.
        /// </summary>
        public virtual async Task<GetUserVariableResult> GetUserVariableAsync(GetVariable message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<GetUserVariableResult>(Topic1.GetUserVariable, Topic1.GetUserVariableResult,
                UserspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<GetUserVariableResult> GetUserVariableAsync(string name = null, bool useLegacyVersion = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Mirrors the tresor variable convenience overload: name is converted through
            // Helpers.ToProtobufString and the legacy flag is copied into a new GetVariable.
            return await GetUserVariableAsync(new GetVariable() { Name = Helpers.ToProtobufString(name), UseLegacyVersion = useLegacyVersion }, cancellationToken);
        }

        #endregion GetUserVariable


        #region InitLiveLinkFromCloud

        /// <summary>
        /// Starts a live link for a tresor from a relative path carried in a RelPath message. The
        /// tresor id must be nonzero.
        /// </summary>
        public virtual async Task<InitLiveLinkFromCloudResult> InitLiveLinkFromCloudAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (tresorId == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<InitLiveLinkFromCloudResult>(Topic1.InitLiveLinkFromCloud, Topic1.InitLiveLinkFromCloudResult,
                UserspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<InitLiveLinkFromCloudResult> InitLiveLinkFromCloudAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Wraps the optional path string in a RelPath before delegating, so validation happens
            // in the message-taking overload.
            return await InitLiveLinkFromCloudAsync(tresorId, new RelPath() { Path = Helpers.ToProtobufString(path) }, cancellationToken);
        }


        #endregion InitLiveLinkFromCloud


        #region InitLiveLinkFromLocal

        /// <summary>
        /// Unlike the cloud variant, no tresor id is sent. What to link is carried entirely by the
        /// InitLiveLinkFromLocal message.
        /// </summary>
        public virtual async Task<InitLiveLinkFromLocalResult> InitLiveLinkFromLocalAsync(InitLiveLinkFromLocal message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<InitLiveLinkFromLocalResult>(Topic1.InitLiveLinkFromLocal, Topic1.InitLiveLinkFromLocalResult,
                UserspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<InitLiveLinkFromLocalResult> InitLiveLinkFromLocalAsync(IEnumerable<string> paths = null, bool initEvenIfAllSyncedInSameTresor = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The flag is set in the initializer. The paths are added separately because Path is a
            // repeated field that is filled in place, not assigned.
            var message = new InitLiveLinkFromLocal() { InitEvenIfAllSyncedInSameTresor = initEvenIfAllSyncedInSameTresor };
            // SafeAddRange appends the given paths to the repeated Path field in enumeration
            // order.
            message.Path.SafeAddRange(paths);

            return await InitLiveLinkFromLocalAsync(message, cancellationToken);
        }


        #endregion InitLiveLinkFromLocal


        #region InviteDomainMembers

        public virtual async Task<InviteDomainMembersResult> InviteDomainMembersAsync(InviteDomainMembers message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");

            // Addressed by userspace only. The invite list travels in the InviteDomainMembers
            // message.
            return await SendMessageAsync<InviteDomainMembersResult>(Topic1.InviteDomainMembers, Topic1.InviteDomainMembersResult,
                UserspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<InviteDomainMembersResult> InviteDomainMembersAsync(IEnumerable<string> emails = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new InviteDomainMembers();
            // The email addresses are appended to the repeated Email field of a fresh message
            // before it is sent.
            message.Email.SafeAddRange(emails);

            return await InviteDomainMembersAsync(message, cancellationToken);
        }


        #endregion InviteDomainMembers

        #region InviteTresorMembers

        /// <summary>
        /// Tresor-scoped invitation. It requires a nonzero tresor id in addition to a valid
        /// userspace.
        /// </summary>
        public virtual async Task<InviteTresorMembersResult> InviteTresorMembersAsync(TresorId tresorId, InviteTresorMembers message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (tresorId == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<InviteTresorMembersResult>(Topic1.InviteTresorMembers, Topic1.InviteTresorMembersResult,
                UserspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<InviteTresorMembersResult> InviteTresorMembersAsync(TresorId tresorId, IEnumerable<InviteTresorMembers.Types.Member> members = null, string inviteMessage = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The optional invite text is converted with Helpers.ToProtobufString, and the member
            // entries are then appended to the repeated Member field.
            var message = new InviteTresorMembers() { InviteMessage = Helpers.ToProtobufString(inviteMessage) };
            message.Member.SafeAddRange(members);

            return await InviteTresorMembersAsync(tresorId, message, cancellationToken);
        }


        #endregion InviteTresorMembers


        #region LeaveTresor

        /// <summary>
        /// Leaving a tresor is requested with a StopSyncing message, whose contents decide what
        /// happens to the local sync path. The tresor id must be nonzero.
        /// </summary>
        public virtual async Task<LeaveTresorResult> LeaveTresorAsync(TresorId tresorId, StopSyncing message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!UserspaceId.HasValue || UserspaceId.Value == 0) throw new InvalidOperationException("userspaceId");
            if (tresorId == 0) throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<LeaveTresorResult>(Topic1.LeaveTresor, Topic1.LeaveTresorResult,
                UserspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        public virtual async Task<LeaveTresorResult> LeaveTresorAsync(TresorId tresorId, bool deleteSyncPath = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // deleteSyncPath defaults to false, so unless the caller asks otherwise the request is
            // sent with DeleteSyncPath unset to true.
            return await LeaveTresorAsync(tresorId, new StopSyncing() { DeleteSyncPath = deleteSyncPath }, cancellationToken);
        }


        #endregion LeaveTresor
    }
}
