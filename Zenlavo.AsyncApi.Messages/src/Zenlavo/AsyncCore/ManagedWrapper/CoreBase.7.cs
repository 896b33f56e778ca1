/*
 * Exposes typed asynchronous queries on CoreBase that each check the current userspace, choose the
 * request kinds and hand everything to SendMessageAsync, returning what it yields. State queries
 * come in pairs: a list form that accepts optional ids, and a single form that demands a nonzero
 * id and reduces the list with Single. The other queries come as a message form, which does all
 * validation and the send, and a convenience form that builds the protobuf message from plain
 * arguments and delegates to it. The only shared state read is UserspaceId, which must hold a
 * nonzero value before any call.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using System.Threading;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Garrimex.Asyncapi.Messages;
    using Garrimex.Asyncapi.Messages.Topic;
    using Garrimex.Asyncapi.Messages.Topic.Types;

    public partial class CoreBase
    {
        /// <summary>
        /// Returns the contact states as a list. The id is forwarded without a check, so an unset
        /// id is sent as it is, and an empty list comes back as an empty list rather than an
        /// exception.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<ContactState>>> GetContactStatesAsync(Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            // UserspaceId is nullable around a type with its own HasValue, so three tests run in
            // order: outer value set, inner value set, number not 0. Short-circuiting means Value
            // is read only after the earlier tests pass. The string is the exception message, not
            // a parameter name.
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            // No tresor or second id applies here. The cast gives the null body a definite
            // IMessage type for overload resolution.
            var result = await SendMessageAsync<ContactState, EmptyResult>(Type.GetContactState, Type.ContactState, Type.GetContactStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            return result;
        }

        /// <summary>
        /// Single-item form of the contact state query: it sends the same request, but the id is
        /// mandatory.
        /// </summary>
        public virtual async Task<ProtoWrapper<ContactState>> GetContactStateAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            // An id whose HasValue is false or whose Value is 0 is rejected before any message is
            // sent, with ArgumentOutOfRangeException naming "id".
            if (!id.HasValue || id.Value == 0) throw new System.ArgumentOutOfRangeException("id");
            var result = await SendMessageAsync<ContactState, EmptyResult>(Type.GetContactState, Type.ContactState, Type.GetContactStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            // Single throws InvalidOperationException when the list is empty or holds more than
            // one entry, so a missing state surfaces as an exception rather than null.
            return result.Single();
        }
        /// <summary>
        /// Message form of the direct open path query: it validates the userspace and tresor, then
        /// sends the given RelPath unchanged.
        /// </summary>
        public virtual async Task<GetDirectFileOpenPathResult> GetDirectFileOpenPathAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            // The exception names "tresor_id", not the C# parameter name tresorId, so callers
            // matching on ParamName must use that spelling.
            if (!tresorId.HasValue || tresorId.Value == 0) throw new System.ArgumentOutOfRangeException("tresor_id");

            // This single-result overload fills an explicit null QueryId slot and one result Type,
            // and returns the result message itself instead of a list of wrappers.
            var result = await SendMessageAsync<GetDirectFileOpenPathResult>(Type.GetDirectFileOpenPath, Type.GetDirectFileOpenPathResult, this.UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// Convenience form: it wraps the path in a RelPath and delegates, so the userspace and
        /// tresor checks run only after the message is built.
        /// </summary>
        public virtual async Task<GetDirectFileOpenPathResult> GetDirectFileOpenPathAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new RelPath
                {
                    Path = Helpers.ToProtobufString(path)
                };

            // Validation and the send both happen in the message overload. Because that overload
            // is virtual, overriding it also changes this path.
            var result = await GetDirectFileOpenPathAsync(tresorId, message, cancellationToken);
            return result;
        }
        /// <summary>
        /// Tresor-scoped directory listing; the caller's GetDirectoryChildren message is passed
        /// through as given.
        /// </summary>
        public virtual async Task<GetDirectoryChildrenResult> GetDirectoryChildrenAsync(TresorId tresorId, GetDirectoryChildren message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new System.ArgumentOutOfRangeException("tresor_id");

            var result = await SendMessageAsync<GetDirectoryChildrenResult>(Type.GetDirectoryChildren, Type.GetDirectoryChildrenResult, this.UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// IncludeTrash is true only when the caller passes includeTrash = true; by default false
        /// is sent.
        /// </summary>
        public virtual async Task<GetDirectoryChildrenResult> GetDirectoryChildrenAsync(TresorId tresorId, string relPath = null, bool includeTrash = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The fields receive the value returned by Helpers.ToProtobufString, not the raw
            // string.
            var message = new GetDirectoryChildren
                {
                    RelPath = Helpers.ToProtobufString(relPath),
                    IncludeTrash = includeTrash
                };

            var result = await GetDirectoryChildrenAsync(tresorId, message, cancellationToken);
            return result;
        }
        /// <summary>
        /// Device state lookup keyed by id2, which is mandatory; id is optional and forwarded
        /// unchecked. The parameter order (id2 first) is the reverse of the list form's.
        /// </summary>
        public virtual async Task<ProtoWrapper<DomainDeviceState>> GetDomainDeviceStateAsync(Id2 id2, Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            // An unset or zero id2 throws before sending. id is not checked, so id2 = 5 with a
            // default id still sends.
            if (!id2.HasValue || id2.Value == 0) throw new System.ArgumentOutOfRangeException("id2");

            var result = await SendMessageAsync<DomainDeviceState, EmptyResult>(Type.GetDomainDeviceState, Type.DomainDeviceState, Type.GetDomainDeviceStateResult, this.UserspaceId.Value, default(TresorId), id, id2, (Google.Protobuf.IMessage)null, cancellationToken);
            // Single throws unless exactly one device state comes back.
            return result.Single();
        }
        /// <summary>
        /// List form with both ids optional. Neither is validated, so any combination, including
        /// two defaults, is sent.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<DomainDeviceState>>> GetDomainDeviceStatesAsync(Id id = default(Id), Id2 id2 = default(Id2), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");

            // It sends the same request kinds as GetDomainDeviceStateAsync, but returns the result
            // list whole.
            var result = await SendMessageAsync<DomainDeviceState, EmptyResult>(Type.GetDomainDeviceState, Type.DomainDeviceState, Type.GetDomainDeviceStateResult, this.UserspaceId.Value, default(TresorId), id, id2, (Google.Protobuf.IMessage)null, cancellationToken);
            return result;
        }

        /// <summary>
        /// Group states as a list; id is optional and sent unchecked.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<DomainGroupState>>> GetDomainGroupStatesAsync(Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            var result = await SendMessageAsync<DomainGroupState, EmptyResult>(Type.GetDomainGroupState, Type.DomainGroupState, Type.GetDomainGroupStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            return result;
        }

        /// <summary>
        /// A single group state: it requires a nonzero id and reduces the list with Single.
        /// </summary>
        public virtual async Task<ProtoWrapper<DomainGroupState>> GetDomainGroupStateAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0) throw new System.ArgumentOutOfRangeException("id");
            var result = await SendMessageAsync<DomainGroupState, EmptyResult>(Type.GetDomainGroupState, Type.DomainGroupState, Type.GetDomainGroupStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            // Throws InvalidOperationException on an empty or multi-entry list.
            return result.Single();
        }

        /// <summary>
        /// Member states as a list, in the same pattern as the group query; id is optional and
        /// unchecked.
        /// </summary>
        public virtual async Task<List<ProtoWrapper<DomainMemberState>>> GetDomainMemberStatesAsync(Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            var result = await SendMessageAsync<DomainMemberState, EmptyResult>(Type.GetDomainMemberState, Type.DomainMemberState, Type.GetDomainMemberStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            return result;
        }

        /// <summary>
        /// A single member state: id must be set and nonzero.
        /// </summary>
        public virtual async Task<ProtoWrapper<DomainMemberState>> GetDomainMemberStateAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0) throw new System.ArgumentOutOfRangeException("id");
            var result = await SendMessageAsync<DomainMemberState, EmptyResult>(Type.GetDomainMemberState, Type.DomainMemberState, Type.GetDomainMemberStateResult, this.UserspaceId.Value, default(TresorId), id, default(Id2), (Google.Protobuf.IMessage)null, cancellationToken);
            // Single fails for zero or several entries.
            return result.Single();
        }

        /// <summary>
        /// Userspace-wide query with no tresor, ids or body; only the userspace check guards it.
        /// </summary>
        public virtual async Task<GetDrmCredentialsResult> GetDrmCredentialsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");

            // As in the state queries, a null body cast to IMessage is passed as the request
            // message.
            var result = await SendMessageAsync<GetDrmCredentialsResult>(Type.GetDrmCredentials, Type.GetDrmCredentialsResult, this.UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), (Google.Protobuf.IMessage)null, cancellationToken);

            return result;
        }
        /// <summary>
        /// Message form of the Office token query; the token type comes from the caller's message.
        /// </summary>
        public virtual async Task<GetDrmOffice2016TokenResult> GetDrmOffice2016TokenAsync(GetDrmOffice2016Token message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");

            var result = await SendMessageAsync<GetDrmOffice2016TokenResult>(Type.GetDrmOffice2016Token, Type.GetDrmOffice2016TokenResult, this.UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// Convenience form: called without arguments, it requests WinOffice2016, the default of
        /// type.
        /// </summary>
        public virtual async Task<GetDrmOffice2016TokenResult> GetDrmOffice2016TokenAsync(GetDrmOffice2016Token.Types.DrmTokenType type = GetDrmOffice2016Token.Types.DrmTokenType.WinOffice2016, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new GetDrmOffice2016Token
                {
                    Type = type,
                };

            var result = await GetDrmOffice2016TokenAsync(message, cancellationToken);
            return result;
        }
        /// <summary>
        /// Collision rename query scoped to a tresor: it validates the userspace and tresor, then
        /// sends the message unchanged.
        /// </summary>
        public virtual async Task<GetFileCollisionRenameNameResult> GetFileCollisionRenameNameAsync(TresorId tresorId, GetFileCollisionRenameName message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new System.ArgumentOutOfRangeException("tresor_id");

            var result = await SendMessageAsync<GetFileCollisionRenameNameResult>(Type.GetFileCollisionRenameName, Type.GetFileCollisionRenameNameResult, this.UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// Both names are optional; each goes through Helpers.ToProtobufString, so a null argument
        /// becomes whatever that helper yields for null.
        /// </summary>
        public virtual async Task<GetFileCollisionRenameNameResult> GetFileCollisionRenameNameAsync(TresorId tresorId, string parentRelPath = null, string childName = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new GetFileCollisionRenameName
                {
                    ParentRelPath = Helpers.ToProtobufString(parentRelPath),
                    ChildName = Helpers.ToProtobufString(childName)
                };

            var result = await GetFileCollisionRenameNameAsync(tresorId, message, cancellationToken);
            return result;
        }
        /// <summary>
        /// Version history query; the RelPathWithTrash message carries both the path and the trash
        /// flag.
        /// </summary>
        public virtual async Task<GetFileVersionsResult> GetFileVersionsAsync(TresorId tresorId, RelPathWithTrash message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0) throw new System.ArgumentOutOfRangeException("tresor_id");

            var result = await SendMessageAsync<GetFileVersionsResult>(Type.GetFileVersions, Type.GetFileVersionsResult, this.UserspaceId.Value, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// IsTrash is false unless the caller passes true.
        /// </summary>
        public virtual async Task<GetFileVersionsResult> GetFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new RelPathWithTrash
                {
                    RelPath = Helpers.ToProtobufString(relPath),
                    IsTrash = isTrash
                };

            var result = await GetFileVersionsAsync(tresorId, message, cancellationToken);
            return result;
        }

        /// <summary>
        /// Userspace-level invitation lookup: there is no tresor check, and the Url message is sent
        /// as given.
        /// </summary>
        public virtual async Task<GetInvitationLinkInfoFromUrlResult> GetInvitationLinkInfoFromUrlAsync(Url message, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (!this.UserspaceId.HasValue || !this.UserspaceId.Value.HasValue || this.UserspaceId.Value.Value == 0) throw new System.InvalidOperationException("userspaceId");

            var result = await SendMessageAsync<GetInvitationLinkInfoFromUrlResult>(Type.GetInvitationLinkInfoFromUrl, Type.GetInvitationLinkInfoFromUrlResult, this.UserspaceId.Value, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken);

            return result;
        }
        /// <summary>
        /// Url_ follows the protobuf C# naming rule that appends an underscore when a field's
        /// property name would equal its message class name. The string is converted with
        /// Helpers.ToProtobufString before it is set.
        /// </summary>
        public virtual async Task<GetInvitationLinkInfoFromUrlResult> GetInvitationLinkInfoFromUrlAsync(string url = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var message = new Url
                {
                    Url_ = Helpers.ToProtobufString(url)
                };

            var result = await GetInvitationLinkInfoFromUrlAsync(message, cancellationToken);
            return result;
        }

    }
}
