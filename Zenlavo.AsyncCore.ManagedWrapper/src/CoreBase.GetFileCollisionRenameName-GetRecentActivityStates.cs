/*
 * Builds typed request messages for the current user space and hands them to SendMessageAsync,
 * gating every request on a nonzero user space id and, where a single resource is addressed, on a
 * nonzero key id. Single-result requests (collision rename name, file versions, invitation link
 * info, login history and status, key fingerprints) pass a request topic and a result topic and
 * return one result message. State queries pass request, update and result topics with EmptyResult
 * and return a list of wrapped states. Their single-state forms validate their key id and pipe
 * that list through SingleAsync. Overloads that take plain strings or flags build the protobuf
 * message and delegate to the overload that takes the message.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Message-taking form of the collision rename request. The string overload funnels into
        /// this one, so both run the same guards. Because the method is not async, every guard
        /// throws straight to the caller at call time rather than through the returned task.
        /// </summary>
        public virtual Task<GetFileCollisionRenameNameResult> GetFileCollisionRenameNameAsync(TresorId tresorId, GetFileCollisionRenameName message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The property is read once into a local so the value checked below is the same value
            // cast and sent, even if UserspaceId changes between reads.
            var userspaceId = this.UserspaceId;

            // Three layers are tested: the nullable itself, the wrapped value inside it, and that
            // value being zero. For example, a UserspaceId that is set but holds 0 fails the third
            // clause and throws before any message is built. Every method in this file that reads
            // UserspaceId repeats this exact guard.
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // A default TresorId has no value and fails the first clause, and an explicit 0 fails
            // the second, so a tresor is mandatory for this request.
            if (!tresorId.HasValue || tresorId.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // Two-topic form: request and result only, with no update topic. Id, Id2 and QueryId
            // are left at their defaults because the request is addressed by user space and tresor
            // alone. The string argument is this method's own name, and every call in the file
            // follows that pattern.
            return SendMessageAsync<GetFileCollisionRenameNameResult>(Topic.Types.Type.GetFileCollisionRenameName, Topic.Types.Type.GetFileCollisionRenameNameResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "GetFileCollisionRenameNameAsync");
        }

        /// <summary>
        /// parentRelPath and childName default to null. Google.Protobuf's generated string setters
        /// reject null, so each value is passed through ToProtobufString before assignment instead
        /// of being set directly.
        /// </summary>
        public virtual Task<GetFileCollisionRenameNameResult> GetFileCollisionRenameNameAsync(TresorId tresorId, string parentRelPath = null, string childName = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The message is built here and then validated only by the overload it is handed to,
            // so a missing tresor is reported only after construction.
            var m = new GetFileCollisionRenameName()
            {
                ParentRelPath = parentRelPath.ToProtobufString(),
                ChildName = childName.ToProtobufString()
            };
            return this.GetFileCollisionRenameNameAsync(tresorId, m, cancellationToken);
        }

        /// <summary>
        /// Single-lock form: id is mandatory and tresorId optional, the reverse of the list form
        /// below, where both default.
        /// </summary>
        public virtual Task<ProtoWrapper<FileLockState>> GetFileLockStateAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Same zero-or-unset rule as the tresor check: default(Id) and an Id holding 0 both
            // throw ArgumentOutOfRangeException.
            if (!id.HasValue || id.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            // Same topics as the list form; SingleAsync reduces the returned list to its one
            // element. Topics are request, update and result, in that order.
            return SendMessageAsync<FileLockState, EmptyResult>(Topic.Types.Type.GetFileLockState, Topic.Types.Type.FileLockStateUpdate, Topic.Types.Type.GetFileLockStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileLockStateAsync").SingleAsync();
        }

        /// <summary>
        /// List form with no id checks. A default tresorId or id is forwarded to SendMessageAsync
        /// unchanged, exactly as the caller gave it.
        /// </summary>
        public virtual Task<List<ProtoWrapper<FileLockState>>> GetFileLockStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // The topics match GetFileLockStateAsync exactly, and the result is returned without
            // SingleAsync, so callers get the whole list.
            return SendMessageAsync<FileLockState, EmptyResult>(Topic.Types.Type.GetFileLockState, Topic.Types.Type.FileLockStateUpdate, Topic.Types.Type.GetFileLockStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileLockStatesAsync");
        }

        /// <summary>
        /// The required key here is id2, not id. tresorId and id ride along as optional extra
        /// arguments and are not validated.
        /// </summary>
        public virtual Task<ProtoWrapper<FileRequestLinkFileState>> GetFileRequestLinkFileStateAsync(Id2 id2, TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Only id2 is guarded. A zero id or tresorId passed alongside it is sent as is.
            if (!id2.HasValue || id2.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("id2");
            }

            // id2 fills the fourth identifier slot, which other state queries in this file leave
            // at default(Id2).
            return SendMessageAsync<FileRequestLinkFileState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkFileState, Topic.Types.Type.FileRequestLinkFileStateUpdate, Topic.Types.Type.GetFileRequestLinkFileStateResult, (UserspaceId)userspaceId, tresorId, id, id2, default(QueryId?), null, cancellationToken, "GetFileRequestLinkFileStateAsync").SingleAsync();
        }

        /// <summary>
        /// All three identifiers are optional in the list form, and none of them is checked before
        /// sending.
        /// </summary>
        public virtual Task<List<ProtoWrapper<FileRequestLinkFileState>>> GetFileRequestLinkFileStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), Id2 id2 = default(Id2), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Sends the same topics as the single-state method above, with whatever identifiers
            // were supplied.
            return SendMessageAsync<FileRequestLinkFileState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkFileState, Topic.Types.Type.FileRequestLinkFileStateUpdate, Topic.Types.Type.GetFileRequestLinkFileStateResult, (UserspaceId)userspaceId, tresorId, id, id2, default(QueryId?), null, cancellationToken, "GetFileRequestLinkFileStatesAsync");
        }

        /// <summary>
        /// Mirrors the file lock pair: a mandatory nonzero id, an optional tresor, and a result
        /// reduced by SingleAsync.
        /// </summary>
        public virtual Task<ProtoWrapper<FileRequestLinkState>> GetFileRequestLinkStateAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!id.HasValue || id.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<FileRequestLinkState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkState, Topic.Types.Type.FileRequestLinkStateUpdate, Topic.Types.Type.GetFileRequestLinkStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileRequestLinkStateAsync").SingleAsync();
        }

        /// <summary>
        /// List counterpart of GetFileRequestLinkStateAsync. It adds no checks beyond the user
        /// space guard.
        /// </summary>
        public virtual Task<List<ProtoWrapper<FileRequestLinkState>>> GetFileRequestLinkStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<FileRequestLinkState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkState, Topic.Types.Type.FileRequestLinkStateUpdate, Topic.Types.Type.GetFileRequestLinkStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileRequestLinkStatesAsync");
        }

        /// <summary>
        /// Uploader states take no tresor parameter at all. The call always sends
        /// default(TresorId), so only id narrows the request.
        /// </summary>
        public virtual Task<List<ProtoWrapper<FileRequestLinkUploaderState>>> GetFileRequestLinkUploaderStatesAsync(Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // Any id, including the default, is forwarded, because the list form skips the id
            // guard.
            return SendMessageAsync<FileRequestLinkUploaderState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkUploaderState, Topic.Types.Type.FileRequestLinkUploaderStateUpdate, Topic.Types.Type.GetFileRequestLinkUploaderStateResult, (UserspaceId)userspaceId, default(TresorId), id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileRequestLinkUploaderStatesAsync");
        }

        /// <summary>
        /// The single form declares its list sibling after it, so the order is the reverse of the
        /// other pairs. It requires a nonzero id and again always sends default(TresorId).
        /// </summary>
        public virtual Task<ProtoWrapper<FileRequestLinkUploaderState>> GetFileRequestLinkUploaderStateAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!id.HasValue || id.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<FileRequestLinkUploaderState, EmptyResult>(Topic.Types.Type.GetFileRequestLinkUploaderState, Topic.Types.Type.FileRequestLinkUploaderStateUpdate, Topic.Types.Type.GetFileRequestLinkUploaderStateResult, (UserspaceId)userspaceId, default(TresorId), id, default(Id2), default(QueryId?), null, cancellationToken, "GetFileRequestLinkUploaderStateAsync").SingleAsync();
        }

        /// <summary>
        /// The tresor is required, while relPath and the trash flag travel inside the message
        /// rather than as routing identifiers.
        /// </summary>
        public virtual Task<GetFileVersionsResult> GetFileVersionsAsync(TresorId tresorId, RelPathWithTrash message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!tresorId.HasValue || tresorId.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<GetFileVersionsResult>(Topic.Types.Type.GetFileVersions, Topic.Types.Type.GetFileVersionsResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "GetFileVersionsAsync");
        }

        /// <summary>
        /// Convenience overload. With isTrash left false and relPath null, it still builds and
        /// sends a message whose path is the ToProtobufString result for null.
        /// </summary>
        public virtual Task<GetFileVersionsResult> GetFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var m = new RelPathWithTrash()
            {
                RelPath = relPath.ToProtobufString(),
                IsTrash = isTrash
            };
            return this.GetFileVersionsAsync(tresorId, m, cancellationToken);
        }

        /// <summary>
        /// No tresor or id guard is applied: the request is keyed only by user space, and the URL
        /// travels in the message body.
        /// </summary>
        public virtual Task<GetInvitationLinkInfoFromUrlResult> GetInvitationLinkInfoFromUrlAsync(Zenlavo.AsyncApi.Messages.Url message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<GetInvitationLinkInfoFromUrlResult>(Topic.Types.Type.GetInvitationLinkInfoFromUrl, Topic.Types.Type.GetInvitationLinkInfoFromUrlResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), message, cancellationToken, "GetInvitationLinkInfoFromUrlAsync");
        }

        /// <summary>
        /// The field is Url_ because the message type is itself named Url, and generated protobuf
        /// C# code suffixes a field that would clash with its type name.
        /// </summary>
        public virtual Task<GetInvitationLinkInfoFromUrlResult> GetInvitationLinkInfoFromUrlAsync(string url = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var m = new Zenlavo.AsyncApi.Messages.Url()
            {
                Url_ = url.ToProtobufString()
            };
            return this.GetInvitationLinkInfoFromUrlAsync(m, cancellationToken);
        }

        /// <summary>
        /// List form: a default tresorId is passed through without validation.
        /// </summary>
        public virtual Task<List<ProtoWrapper<LiveLinkBrowserState>>> GetLiveLinkBrowserStatesAsync(TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<LiveLinkBrowserState, EmptyResult>(Topic.Types.Type.GetLiveLinkBrowserState, Topic.Types.Type.LiveLinkBrowserStateUpdate, Topic.Types.Type.GetLiveLinkBrowserStateResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), null, cancellationToken, "GetLiveLinkBrowserStatesAsync");
        }

        /// <summary>
        /// Here the tresor is the key, so it is validated like an id, and SingleAsync reduces the
        /// result.
        /// </summary>
        public virtual Task<ProtoWrapper<LiveLinkBrowserState>> GetLiveLinkBrowserStateAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!tresorId.HasValue || tresorId.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            // Id and Id2 stay at their defaults, so the tresor alone selects the browser state.
            return SendMessageAsync<LiveLinkBrowserState, EmptyResult>(Topic.Types.Type.GetLiveLinkBrowserState, Topic.Types.Type.LiveLinkBrowserStateUpdate, Topic.Types.Type.GetLiveLinkBrowserStateResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), null, cancellationToken, "GetLiveLinkBrowserStateAsync").SingleAsync();
        }

        /// <summary>
        /// Both identifiers are optional and forwarded unchecked.
        /// </summary>
        public virtual Task<List<ProtoWrapper<LiveLinkState>>> GetLiveLinkStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<LiveLinkState, EmptyResult>(Topic.Types.Type.GetLiveLinkState, Topic.Types.Type.LiveLinkStateUpdate, Topic.Types.Type.GetLiveLinkStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetLiveLinkStatesAsync");
        }

        /// <summary>
        /// The id must be nonzero, and the tresor may be left at its default.
        /// </summary>
        public virtual Task<ProtoWrapper<LiveLinkState>> GetLiveLinkStateAsync(Id id, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!id.HasValue || id.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("id");
            }

            return SendMessageAsync<LiveLinkState, EmptyResult>(Topic.Types.Type.GetLiveLinkState, Topic.Types.Type.LiveLinkStateUpdate, Topic.Types.Type.GetLiveLinkStateResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetLiveLinkStateAsync").SingleAsync();
        }

        /// <summary>
        /// Takes no request body: null is passed as the message, and every identifier beyond the
        /// user space is left at default.
        /// </summary>
        public virtual Task<GetLoginHistoryResult> GetLoginHistoryAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<GetLoginHistoryResult>(Topic.Types.Type.GetLoginHistory, Topic.Types.Type.GetLoginHistoryResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken, "GetLoginHistoryAsync");
        }

        /// <summary>
        /// Same shape as GetLoginHistoryAsync, differing only in its topic pair and result type.
        /// </summary>
        public virtual Task<GetLoginStatusResult> GetLoginStatusAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<GetLoginStatusResult>(Topic.Types.Type.GetLoginStatus, Topic.Types.Type.GetLoginStatusResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken, "GetLoginStatusAsync");
        }

        /// <summary>
        /// Request without a body, scoped to the user space only, so the guard on UserspaceId is
        /// its only precondition.
        /// </summary>
        public virtual Task<GetOwnPublicKeyFingerprintsResult> GetOwnPublicKeyFingerprintsAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            return SendMessageAsync<GetOwnPublicKeyFingerprintsResult>(Topic.Types.Type.GetOwnPublicKeyFingerprints, Topic.Types.Type.GetOwnPublicKeyFingerprintsResult, (UserspaceId)userspaceId, default(TresorId), default(Id), default(Id2), default(QueryId?), null, cancellationToken, "GetOwnPublicKeyFingerprintsAsync");
        }

        /// <summary>
        /// The tresor is mandatory, and the path inside the tresor travels in the RelPath message.
        /// </summary>
        public virtual Task<GetPublicKeyFingerprintsInTresorResult> GetPublicKeyFingerprintsInTresorAsync(TresorId tresorId, RelPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            if (!tresorId.HasValue || tresorId.Value == 0ul)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }

            return SendMessageAsync<GetPublicKeyFingerprintsInTresorResult>(Topic.Types.Type.GetPublicKeyFingerprintsInTresor, Topic.Types.Type.GetPublicKeyFingerprintsInTresorResult, (UserspaceId)userspaceId, tresorId, default(Id), default(Id2), default(QueryId?), message, cancellationToken, "GetPublicKeyFingerprintsInTresorAsync");
        }

        /// <summary>
        /// Builds the RelPath from the optional path and delegates, so the tresor guard runs in the
        /// overload it calls.
        /// </summary>
        public virtual Task<GetPublicKeyFingerprintsInTresorResult> GetPublicKeyFingerprintsInTresorAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var m = new RelPath()
            {
                Path = path.ToProtobufString()
            };
            return this.GetPublicKeyFingerprintsInTresorAsync(tresorId, m, cancellationToken);
        }

        /// <summary>
        /// Offers only a list form with no single-state counterpart. The state type is
        /// ActivityGroup, and its topic names do not follow this method's name.
        /// </summary>
        public virtual Task<List<ProtoWrapper<ActivityGroup>>> GetRecentActivityStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = this.UserspaceId;

            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
            {
                throw new InvalidOperationException("userspaceId");
            }

            // The request topic is GetRecentActivity and the update topic is ActivityGroupUpdate.
            // Changing either alone would pair this request with the wrong stream.
            return SendMessageAsync<ActivityGroup, EmptyResult>(Topic.Types.Type.GetRecentActivity, Topic.Types.Type.ActivityGroupUpdate, Topic.Types.Type.GetRecentActivityResult, (UserspaceId)userspaceId, tresorId, id, default(Id2), default(QueryId?), null, cancellationToken, "GetRecentActivityStatesAsync");
        }
    }
}
