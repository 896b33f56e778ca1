namespace Zenlavo.AsyncCore.ManagedWrapper {
	using Google.Protobuf.WellKnownTypes;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;
	using Zenlavo.AsyncCore.ManagedWrapper.Native;
	using Garrimex.Asyncapi.Messages;
	using static Zenlavo.AsyncCore.ManagedWrapper.Native.Helpers;

	// Auto generated code from the API blueprint using AsyncCore ApiBuilder tool
	public abstract partial class CoreBase {
		/// <summary>
		/// Gets the live link-state with the specified id.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If id is null or zero</exception>
		public virtual async Task<ProtoWrapper<LiveLinkState>> GetLiveLinkStateAsync(Id id, TresorId tresorId = default(TresorId), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// UserspaceId is read once into a local, so the check and the send below use the same
			// value even if the property changes between them. It is a nullable wrapping a type
			// with its own HasValue, and zero counts as unset too, so a null outer value, an empty
			// inner value and 0 all throw.
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// The id is checked only after the userspace, so with both missing the caller gets
			// InvalidOperationException, not ArgumentOutOfRangeException. An unset id and 0 are
			// both rejected here, unlike the list variant, where the default id is passed through
			// unchecked.
			if (!id.HasValue || id.Value == 0) {
				throw new System.ArgumentOutOfRangeException("id");
			}

			// Single() throws InvalidOperationException when the reply holds no item or more than
			// one, so an unknown id shows up as the same exception type as a missing userspace.
			// Callers can't tell the two apart by type alone.
			return (await SendMessageAsync<LiveLinkState, EmptyResult>(Topic.Types.Type.GetLiveLinkState, Topic.Types.Type.LiveLinkState, Topic.Types.Type.GetLiveLinkStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken)).Single();
		}

		/// <summary>
		/// Gets the live link-states of the specified tresor. If no tresor is given, returns the live link-state of all tresors.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<List<ProtoWrapper<LiveLinkState>>> GetLiveLinkStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// The tresorId and id filters are passed through unchecked, so their default values
			// are sent as they are. The call sends the request topic, the per-item topic and the
			// result topic, and returns every item as a list, which may be empty.
			return await SendMessageAsync<LiveLinkState, EmptyResult>(Topic.Types.Type.GetLiveLinkState, Topic.Types.Type.LiveLinkState, Topic.Types.Type.GetLiveLinkStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Gets information about login on this machine
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<GetLoginHistoryResult> GetLoginHistoryAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// This has no tresor or id argument, so only the userspace is needed, and the reply is
			// one result message rather than a list.
			return await SendMessageAsync<GetLoginHistoryResult>(Topic.Types.Type.GetLoginHistory, Topic.Types.Type.GetLoginHistoryResult, userspaceId.Value, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Check if the user has any active login on this machine.
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<GetLoginStatusResult> GetLoginStatusAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			return await SendMessageAsync<GetLoginStatusResult>(Topic.Types.Type.GetLoginStatus, Topic.Types.Type.GetLoginStatusResult, userspaceId.Value, cancellationToken: cancellationToken);
		}

		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<List<ProtoWrapper<ActivityGroup>>> GetRecentActivityStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// As in the other list getters, default tresorId and id go out unvalidated, and the
			// whole item list is returned without any count check.
			return await SendMessageAsync<ActivityGroup, EmptyResult>(Topic.Types.Type.GetRecentActivityState, Topic.Types.Type.RecentActivityState, Topic.Types.Type.GetRecentActivityStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken);
		}

		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If id is null or zero</exception>
		public virtual async Task<ProtoWrapper<ActivityGroup>> GetRecentActivityStateAsync(Id id, TresorId tresorId = default(TresorId), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			if (!id.HasValue || id.Value == 0) {
				throw new System.ArgumentOutOfRangeException("id");
			}

			// Single() throws InvalidOperationException when no item or more than one comes back
			// for this id. Use GetRecentActivityStatesAsync when zero matches must be allowed.
			return (await SendMessageAsync<ActivityGroup, EmptyResult>(Topic.Types.Type.GetRecentActivityState, Topic.Types.Type.RecentActivityState, Topic.Types.Type.GetRecentActivityStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken)).Single();
		}

		/// <summary>
		/// Gets the state of a recent change.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If id is null or zero</exception>
		public virtual async Task<ProtoWrapper<RecentChangeState>> GetRecentChangeStateAsync(Id id, TresorId tresorId = default(TresorId), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			if (!id.HasValue || id.Value == 0) {
				throw new System.ArgumentOutOfRangeException("id");
			}

			// Single() turns an empty or multi-item reply into an InvalidOperationException, not a
			// null result.
			return (await SendMessageAsync<RecentChangeState, EmptyResult>(Topic.Types.Type.GetRecentChangeState, Topic.Types.Type.RecentChangeState, Topic.Types.Type.GetRecentChangeStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken)).Single();
		}

		/// <summary>
		/// Gets the states of recent changes. If no tresor is given, returns the recent change states of all tresors.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="id"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<List<ProtoWrapper<RecentChangeState>>> GetRecentChangeStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Defaults for both filters are sent as they are, and the summary above ties an unset
			// tresor to getting the states of all tresors.
			return await SendMessageAsync<RecentChangeState, EmptyResult>(Topic.Types.Type.GetRecentChangeState, Topic.Types.Type.RecentChangeState, Topic.Types.Type.GetRecentChangeStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Returns info about the specified file or folder.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If tresorId is null or zero</exception>
		public virtual async Task<GetRelPathInfoResult> GetRelPathInfoAsync(TresorId tresorId, RelPathWithTrash message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Calls that name a file need a real tresor, so an unset tresorId or 0 is rejected
			// before anything is sent. In the single-item getters tresorId is optional and never
			// checked.
			if (!tresorId.HasValue || tresorId.Value == 0) {
				throw new System.ArgumentOutOfRangeException("tresor_id");
			}

			return await SendMessageAsync<GetRelPathInfoResult>(Topic.Types.Type.GetRelPathInfo, Topic.Types.Type.GetRelPathInfoResult, userspaceId.Value, tresorId: tresorId, message: message, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Returns info about the specified file or folder.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="relPath">A path relative to the sync root, using '/' as a separator.</param>
		/// <param name="isTrash">Whether the path is relative to the trash instead.</param>
		/// <param name="cancellationToken"></param>
		public virtual async Task<GetRelPathInfoResult> GetRelPathInfoAsync(TresorId tresorId, string relPath = null, bool isTrash = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// The message is built before any check. A null relPath still goes through
			// ToProtobufString, and the userspace and tresor checks only run in the overload
			// called below, so their exceptions come from there.
			var message = new RelPathWithTrash {
				RelPath = relPath.ToProtobufString(),
				IsTrash = isTrash
			};
			// Delegates to the message overload, so validation and sending happen in one place for
			// both forms.
			return await GetRelPathInfoAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// The same as <see cref="GetRelPathInfoAsync(TresorId, RelPathWithTrash, System.Threading.CancellationToken)"/>, except it only answers from the local cache.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="ArgumentOutOfRangeException">If <paramref name="tresorId"/> is null or zero</exception>
		public virtual async Task<GetRelPathInfoFromCacheResult> GetRelPathInfoFromCacheAsync(TresorId tresorId, RelPathWithTrash message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new InvalidOperationException("userspaceId");
			}

			// Same tresor rule as GetRelPathInfoAsync. This call differs only in its request and
			// result topics.
			if (!tresorId.HasValue || tresorId.Value == 0) {
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			return await SendMessageAsync<GetRelPathInfoFromCacheResult>(Topic.Types.Type.GetRelPathInfoFromCache, Topic.Types.Type.GetRelPathInfoFromCacheResult, userspaceId.Value, tresorId: tresorId, message: message, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// The same as <see cref="GetRelPathInfoAsync(TresorId, string, bool, System.Threading.CancellationToken)"/>, except it only answers from the local cache.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="relPath">A path relative to the sync root, using '/' as a separator.</param>
		/// <param name="isTrash">Whether the path is relative to the trash instead.</param>
		/// <param name="cancellationToken"></param>
		public virtual async Task<GetRelPathInfoFromCacheResult> GetRelPathInfoFromCacheAsync(TresorId tresorId, string relPath = null, bool isTrash = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// A null relPath is converted the same way as in GetRelPathInfoAsync, and checks
			// happen in the message overload.
			var message = new RelPathWithTrash {
				RelPath = relPath.ToProtobufString(),
				IsTrash = isTrash
			};
			return await GetRelPathInfoFromCacheAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Returns the paths matching the search query.
		/// </summary>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<GetSearchPathMatchesResult> GetSearchPathMatchesAsync(SearchPathQuery message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// Search carries no tresor argument, so only the userspace is checked. Any scoping is
			// up to the query message.
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new InvalidOperationException("userspaceId");
			}

			return await SendMessageAsync<GetSearchPathMatchesResult>(Topic.Types.Type.GetSearchPathMatches, Topic.Types.Type.GetSearchPathMatchesResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Returns the paths matching the search query.
		/// </summary>
		/// <param name="pattern">Search only in paths matching this pattern. Null means no restriction.</param>
		/// <param name="resultLimit">Limit the number of results.</param>
		/// <param name="searchInTrash">Whether the search should be in the trash or in the sync files.</param>
		/// <param name="cancellationToken"></param>
		public virtual async Task<GetSearchPathMatchesResult> GetSearchPathMatchesAsync(string pattern = null, uint resultLimit = 0, bool searchInTrash = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// resultLimit is copied as given, so the default 0 reaches the engine unchanged. This
			// method gives 0 no meaning of its own.
			var message = new SearchPathQuery {
				Pattern = pattern.ToProtobufString(),
				ResultLimit = resultLimit,
				SearchInTrash = searchInTrash
			};
			return await GetSearchPathMatchesAsync(message, cancellationToken);
		}

		/// <summary>
		/// Returns the list of selective sync rules in the order in which it's currently evaluated.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If tresorId is null or zero</exception>
		public virtual async Task<GetSelectiveSyncRulesResult> GetSelectiveSyncRulesAsync(TresorId tresorId, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// The rules belong to one tresor, so an unset tresorId or 0 throws before sending.
			if (!tresorId.HasValue || tresorId.Value == 0) {
				throw new System.ArgumentOutOfRangeException("tresor_id");
			}

			return await SendMessageAsync<GetSelectiveSyncRulesResult>(Topic.Types.Type.GetSelectiveSyncRules, Topic.Types.Type.GetSelectiveSyncRulesResult, userspaceId.Value, tresorId: tresorId, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Gets the URL for the settings page, that allows the user to setup two-factor authentication.
		/// </summary>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<GetSetupTwoFactorUrlResult> GetSetupTwoFactorUrlAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Only the userspace is needed. The URL comes back inside the result message, not as a
			// string.
			return await SendMessageAsync<GetSetupTwoFactorUrlResult>(Topic.Types.Type.GetSetupTwoFactorUrl, Topic.Types.Type.GetSetupTwoFactorUrlResult, userspaceId.Value, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Returns the path of a file or folder relative to the sync root, with '/' as separator.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If tresorId is null or zero</exception>
		public virtual async Task<GetSyncRelPathResult> GetSyncRelPathAsync(TresorId tresorId, RelPath message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Reaching a relative path needs a tresor, so an unset tresorId or 0 throws here.
			if (!tresorId.HasValue || tresorId.Value == 0) {
				throw new System.ArgumentOutOfRangeException("tresor_id");
			}

			return await SendMessageAsync<GetSyncRelPathResult>(Topic.Types.Type.GetSyncRelPath, Topic.Types.Type.GetSyncRelPathResult, userspaceId.Value, tresorId: tresorId, message: message, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Returns the path of a file or folder relative to the sync root, with '/' as separator.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="path">The absolute path to the file or folder</param>
		/// <param name="cancellationToken"></param>
		public virtual async Task<GetSyncRelPathResult> GetSyncRelPathAsync(TresorId tresorId, string path = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// path is the absolute path. A null path is still wrapped and sent, once the tresor
			// check in the delegated overload passes.
			var message = new RelPath {
				Path = path.ToProtobufString()
			};
			return await GetSyncRelPathAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Gets a thumbnail of an image file.
		/// </summary>
		/// <param name="tresorId"></param>
		/// <param name="message"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If tresorId is null or zero</exception>
		public virtual async Task<GetThumbnailResult> GetThumbnailAsync(TresorId tresorId, RelPathWithTrash message, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Same tresor rule as the other path-based calls. The message itself is not checked
			// before sending.
			if (!tresorId.HasValue || tresorId.Value == 0) {
				throw new System.ArgumentOutOfRangeException("tresor_id");
			}

			return await SendMessageAsync<GetThumbnailResult>(Topic.Types.Type.GetThumbnail, Topic.Types.Type.GetThumbnailResult, userspaceId.Value, tresorId: tresorId, message: message, cancellationToken: cancellationToken);
		}

		/// <summary>
		/// Gets a thumbnail of an image file.
		/// </summary>
		/// <param name="relPath">A file path relative to the sync root with '/' as separator.</param>
		/// <param name="isTrash">Whether the file is in the trash.</param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If tresorId is null or zero</exception>
		public virtual async Task<GetThumbnailResult> GetThumbnailAsync(TresorId tresorId, string relPath = null, bool isTrash = false, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// The exceptions listed for this overload come from the message overload it calls, not
			// from this body.
			var message = new RelPathWithTrash {
				RelPath = relPath.ToProtobufString(),
				IsTrash = isTrash
			};
			// Delegates so that the tresor and userspace checks in the message overload apply to
			// both forms.
			return await GetThumbnailAsync(tresorId, message, cancellationToken);
		}

		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		public virtual async Task<List<ProtoWrapper<TransferGroupState>>> GetTransferGroupStatesAsync(TresorId tresorId = default(TresorId), Id id = default(Id), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			// Unvalidated defaults are sent for tresorId and id, and all transfer group items come
			// back as a list.
			return await SendMessageAsync<TransferGroupState, EmptyResult>(Topic.Types.Type.GetTransferGroupState, Topic.Types.Type.TransferGroupState, Topic.Types.Type.GetTransferGroupStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken);
		}

		/// <param name="id"></param>
		/// <param name="tresorId"></param>
		/// <param name="cancellationToken"></param>
		/// <exception cref="System.InvalidOperationException">If <see cref="UserspaceId"/> is null</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If id is null or zero</exception>
		public virtual async Task<ProtoWrapper<TransferGroupState>> GetTransferGroupStateAsync(Id id, TresorId tresorId = default(TresorId), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken)) {
			// The userspace check runs first and the id check second, matching the other
			// single-item getters.
			var userspaceId = UserspaceId;
			if (!userspaceId.HasValue || (!userspaceId.Value.HasValue || userspaceId.Value.Value == 0)) {
				throw new System.InvalidOperationException("userspaceId");
			}

			if (!id.HasValue || id.Value == 0) {
				throw new System.ArgumentOutOfRangeException("id");
			}

			// Single() throws when the reply holds zero or several transfer groups for this id.
			return (await SendMessageAsync<TransferGroupState, EmptyResult>(Topic.Types.Type.GetTransferGroupState, Topic.Types.Type.TransferGroupState, Topic.Types.Type.GetTransferGroupStateResult, userspaceId.Value, tresorId: tresorId, id: id, cancellationToken: cancellationToken)).Single();
		}
	}
}
