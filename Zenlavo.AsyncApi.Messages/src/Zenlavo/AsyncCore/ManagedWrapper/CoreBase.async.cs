/*
 * Exposes asynchronous request operations on CoreBase: downloads, trash and tresor control,
 * search, activity export and lookups, portal URL and API key. Each method reads UserspaceId,
 * checks the ids the request needs, then calls SendMessageAsync with a request topic, the topic of
 * its expected reply and the ids, and returns the typed reply it awaits. Most operations come in
 * pairs: one overload takes a ready protobuf message, and the other builds that message from plain
 * arguments and forwards to the first, so checks run only in the message-taking overload.
 * UserspaceId must hold a nonzero value before any call, or every method throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;

using Garrimex.Asyncapi.Messages;

using ProtoBuf = Google.Protobuf.Collections;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Garrimex.Asyncapi.Messages.Message.Types;
using Garrimex.Asyncapi.Messages.Topic.Types;
using RepeatedActivityGroup = Google.Protobuf.Collections.RepeatedField<Garrimex.Asyncapi.Messages.ActivityGroup>;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase {

		/// <summary>
		/// Sends a caller-built DownloadFileToMemory message for one tresor and returns the
		/// DownloadFileToMemoryResult reply. Id and Id2 go out as defaults because only the tresor
		/// addresses this request.
		/// </summary>
		public virtual async Task<DownloadFileToMemoryResult> DownloadFileToMemoryAsync(TresorId tresorId, DownloadFileToMemory message, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Copies UserspaceId into a local, so the value that is checked is the same value that
			// is sent, even if the property changes while the method awaits.
			var userspaceId = UserspaceId;

			// The id counts as missing if the outer nullable is empty, the wrapped id has no
			// value, or its value is 0. For example, a wrapped id holding 0 throws
			// InvalidOperationException before anything is sent.
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			// A default TresorId or one holding 0 is rejected with ArgumentOutOfRangeException.
			// The name reported is "tresor_id", not the C# parameter name.
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			// The first topic is the request and the second is the matching Result topic that the
			// typed reply is awaited under. The seventh argument is null here and in every
			// single-type call below.
			var ret0 = await SendMessageAsync<DownloadFileToMemoryResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadFileToMemory,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadFileToMemoryResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Convenience overload: wraps relPath, isTrash and fileVersion into a DownloadFileToMemory
		/// message. Defaults such as fileVersion 0 are copied unchanged into the message.
		/// </summary>
		public virtual async Task<DownloadFileToMemoryResult> DownloadFileToMemoryAsync(TresorId tresorId, string relPath = null, bool isTrash = false, ulong fileVersion = 0U, CancellationToken cancellationToken = default(CancellationToken))
		{
			// Strings pass through Helpers.ToProtobufString instead of direct assignment, because
			// generated Google.Protobuf string setters reject null and relPath defaults to null.
			var message = new DownloadFileToMemory {
				RelPath = Helpers.ToProtobufString(relPath),
				IsTrash = isTrash,
				FileVersion = fileVersion,
			};
			// Checking of userspace and tresor happens in the delegated overload, so bad ids
			// surface as a faulted task from this await.
			var ret0 = await DownloadFileToMemoryAsync(tresorId, message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Sends a DownloadItems message for one tresor under the DownloadItems topic and awaits
		/// DownloadItemsResult, using the same userspace and tresor checks as the other
		/// tresor-scoped methods.
		/// </summary>
		public virtual async Task<DownloadItemsResult> DownloadItemsAsync(TresorId tresorId, DownloadItems message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			var ret0 = await SendMessageAsync<DownloadItemsResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadItems,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadItemsResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds a DownloadItems message. By default, directory and file collisions are reported
		/// as errors and DRM is kept, unless the caller chooses other handling.
		/// </summary>
		public virtual async Task<DownloadItemsResult> DownloadItemsAsync(TresorId tresorId, string parentRelPath = null, bool isTrash = false, IEnumerable<string> items = null, string targetPath = null, Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision, Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision, DownloadFile.Types.DrmHandling drmHandling = DownloadFile.Types.DrmHandling.KeepDrm, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new DownloadItems {
				ParentRelPath = Helpers.ToProtobufString(parentRelPath),
				IsTrash = isTrash,
				TargetPath = Helpers.ToProtobufString(targetPath),
				DirectoryCollisionHandling = directoryCollisionHandling,
				FileCollisionHandling = fileCollisionHandling,
				DrmHandling = drmHandling,
			};
			// Item is a repeated field, which Google.Protobuf exposes without a setter, so the
			// names are appended after construction through Helpers.SafeAddRange. The default
			// items of null also goes through this helper.
			Helpers.SafeAddRange(message.Item, items);
			var ret0 = await DownloadItemsAsync(tresorId, message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Fetches access logs for a live link identified by id rather than by tresor. Here the id
		/// must be nonzero, while tresorId is optional and is sent as given without any check.
		/// </summary>
		public virtual async Task<DownloadLiveLinkAccessLogsResult> DownloadLiveLinkAccessLogsAsync(Id id, DownloadLiveLinkAccessLogs message, TresorId tresorId = new TresorId(), CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			// A missing or zero id throws ArgumentOutOfRangeException with the name "id". No
			// tresor check follows, so a default TresorId passes.
			if (!id.HasValue || id.Value == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}

			// Unlike the tresor-scoped calls, the caller's id goes in the Id slot instead of a
			// default Id.
			var ret0 = await SendMessageAsync<DownloadLiveLinkAccessLogsResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadLiveLinkAccessLogs,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadLiveLinkAccessLogsResult,
				userspaceId.Value,
				tresorId,
				id,
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds the log request from a target path and a page size. A pageSize of 0 is copied as
		/// is.
		/// </summary>
		public virtual async Task<DownloadLiveLinkAccessLogsResult> DownloadLiveLinkAccessLogsAsync(Id id, TresorId tresorId = new TresorId(), string targetPath = null, uint pageSize = 0U, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new DownloadLiveLinkAccessLogs {
				TargetPath = Helpers.ToProtobufString(targetPath),
				PageSize = pageSize,
			};
			// The message overload takes its arguments in the order id, message, tresorId, which
			// differs from this overload's order id, tresorId, so the message sits second here.
			var ret0 = await DownloadLiveLinkAccessLogsAsync(id, message, tresorId, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Sends DownloadToSyncPath for one tresor and returns DownloadToSyncPathResult after the
		/// usual userspace and tresor checks.
		/// </summary>
		public virtual async Task<DownloadToSyncPathResult> DownloadToSyncPathAsync(TresorId tresorId, DownloadToSyncPath message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			var ret0 = await SendMessageAsync<DownloadToSyncPathResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadToSyncPath,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadToSyncPathResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds the sync-path download from relPath and the onlyNew flag, which defaults to
		/// false, then forwards.
		/// </summary>
		public virtual async Task<DownloadToSyncPathResult> DownloadToSyncPathAsync(TresorId tresorId, string relPath = null, bool onlyNew = false, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new DownloadToSyncPath {
				RelPath = Helpers.ToProtobufString(relPath),
				OnlyNew = onlyNew,
			};
			var ret0 = await DownloadToSyncPathAsync(tresorId, message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Sends DownloadTresor for one tresor and returns DownloadTresorResult. The checks match
		/// the other tresor-scoped methods.
		/// </summary>
		public virtual async Task<DownloadTresorResult> DownloadTresorAsync(TresorId tresorId, DownloadTresor message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			var ret0 = await SendMessageAsync<DownloadTresorResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadTresor,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.DownloadTresorResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds a whole-tresor download. The collision and DRM defaults match those of
		/// DownloadItemsAsync: error on collisions and keep DRM.
		/// </summary>
		public virtual async Task<DownloadTresorResult> DownloadTresorAsync(TresorId tresorId, string targetPath = null, Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision, Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision, DownloadFile.Types.DrmHandling drmHandling = DownloadFile.Types.DrmHandling.KeepDrm, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new DownloadTresor {
				TargetPath = Helpers.ToProtobufString(targetPath),
				DirectoryCollisionHandling = directoryCollisionHandling,
				FileCollisionHandling = fileCollisionHandling,
				DrmHandling = drmHandling,
			};
			var ret0 = await DownloadTresorAsync(tresorId, message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Empties one tresor's trash. The request carries no message body, so the payload argument
		/// below is null.
		/// </summary>
		public virtual async Task<EmptyTrashResult> EmptyTrashAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			var ret0 = await SendMessageAsync<EmptyTrashResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EmptyTrash,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EmptyTrashResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				null,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Sends EnableDomainRecovery for the userspace alone. The tresor and ids are defaults and
		/// there is no payload. The reply is awaited as EmptyResult and then discarded, so the task
		/// completes only after the reply arrives or the call fails.
		/// </summary>
		public virtual async Task EnableDomainRecoveryAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			await SendMessageAsync<EmptyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EnableDomainRecovery,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EnableDomainRecoveryResult,
				userspaceId.Value,
				new TresorId(),
				new Id(),
				new Id2(),
				null,
				null,
				cancellationToken
			);
			return;
		}

		/// <summary>
		/// Sends EnableTresor for one tresor after the usual checks. Like
		/// EnableDomainRecoveryAsync, it awaits an EmptyResult reply and returns nothing.
		/// </summary>
		public virtual async Task EnableTresorAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			await SendMessageAsync<EmptyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EnableTresor,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EnableTresorResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				null,
				cancellationToken
			);
			return;
		}

		/// <summary>
		/// Sends a SearchPathQuery under the EndSearchPath topic and returns EndSearchPathResult.
		/// No tresor is required, so a default TresorId is sent.
		/// </summary>
		public virtual async Task<EndSearchPathResult> EndSearchPathAsync(SearchPathQuery message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			var ret0 = await SendMessageAsync<EndSearchPathResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EndSearchPath,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.EndSearchPathResult,
				userspaceId.Value,
				new TresorId(),
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds the SearchPathQuery from pattern, resultLimit and searchInTrash. A resultLimit of
		/// 0 is passed through without change.
		/// </summary>
		public virtual async Task<EndSearchPathResult> EndSearchPathAsync(string pattern = null, uint resultLimit = 0U, bool searchInTrash = false, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new SearchPathQuery {
				Pattern = Helpers.ToProtobufString(pattern),
				ResultLimit = resultLimit,
				SearchInTrash = searchInTrash,
			};
			var ret0 = await EndSearchPathAsync(message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Sends ExportTresorActivity for one tresor and returns ExportTresorActivityResult after
		/// the userspace and tresor checks.
		/// </summary>
		public virtual async Task<ExportTresorActivityResult> ExportTresorActivityAsync(TresorId tresorId, ExportTresorActivity message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}

			var ret0 = await SendMessageAsync<ExportTresorActivityResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ExportTresorActivity,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ExportTresorActivityResult,
				userspaceId.Value,
				tresorId,
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds the export request. Format defaults to Json and path defaults to null before
		/// conversion.
		/// </summary>
		public virtual async Task<ExportTresorActivityResult> ExportTresorActivityAsync(TresorId tresorId, ExportTresorActivity.Types.Format format = ExportTresorActivity.Types.Format.Json, string path = null, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new ExportTresorActivity {
				Format = format,
				Path = Helpers.ToProtobufString(path),
			};
			var ret0 = await ExportTresorActivityAsync(tresorId, message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Sends ForceRefreshTestUser for the userspace with no tresor, ids or payload, and awaits
		/// an EmptyResult reply that is not returned.
		/// </summary>
		public virtual async Task ForceRefreshTestUserAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			await SendMessageAsync<EmptyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ForceRefreshTestUser,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ForceRefreshTestUserResult,
				userspaceId.Value,
				new TresorId(),
				new Id(),
				new Id2(),
				null,
				null,
				cancellationToken
			);
			return;
		}

		/// <summary>
		/// Sends a GetAccountPortalUrl message scoped to the userspace only and returns
		/// GetAccountPortalUrlResult.
		/// </summary>
		public virtual async Task<GetAccountPortalUrlResult> GetAccountPortalUrlAsync(GetAccountPortalUrl message, CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			var ret0 = await SendMessageAsync<GetAccountPortalUrlResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetAccountPortalUrl,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetAccountPortalUrlResult,
				userspaceId.Value,
				new TresorId(),
				new Id(),
				new Id2(),
				null,
				message,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Builds the portal request for one subpage, which defaults to Main.
		/// </summary>
		public virtual async Task<GetAccountPortalUrlResult> GetAccountPortalUrlAsync(GetAccountPortalUrl.Types.Subpage subpage = GetAccountPortalUrl.Types.Subpage.Main, CancellationToken cancellationToken = default(CancellationToken))
		{
			var message = new GetAccountPortalUrl {
				Subpage = subpage,
			};
			var ret0 = await GetAccountPortalUrlAsync(message, cancellationToken);
			return ret0;
		}

		/// <summary>
		/// Returns the state of one activity group, selected by a nonzero id. It uses the two-type
		/// SendMessageAsync, which takes three topics: the request, the per-item
		/// ActivityGroupState, and the final GetActivityGroupStateResult. It has no payload
		/// argument and collects the items into a list.
		/// </summary>
		public virtual async Task<ProtoWrapper<ActivityGroup>> GetActivityGroupStateAsync(Id id, TresorId tresorId = new TresorId(), CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			if (!id.HasValue || id.Value == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}

			var ret0 = await SendMessageAsync<ActivityGroup, EmptyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetActivityGroupState,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ActivityGroupState,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetActivityGroupStateResult,
				userspaceId.Value,
				tresorId,
				id,
				new Id2(),
				null,
				cancellationToken
			);

			// Single throws InvalidOperationException if the list holds zero items or more than
			// one, so exactly one ActivityGroupState item is required.
			return ret0.Single();
		}

		/// <summary>
		/// Uses the same request and topics as GetActivityGroupStateAsync, but id is optional and
		/// not checked. The whole list is returned, so zero items give an empty list instead of an
		/// exception.
		/// </summary>
		public virtual async Task<List<ProtoWrapper<ActivityGroup>>> GetActivityGroupStatesAsync(TresorId tresorId = new TresorId(), Id id = new Id(), CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			var ret0 = await SendMessageAsync<ActivityGroup, EmptyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetActivityGroupState,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.ActivityGroupState,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetActivityGroupStateResult,
				userspaceId.Value,
				tresorId,
				id,
				new Id2(),
				null,
				cancellationToken
			);

			return ret0;
		}

		/// <summary>
		/// Requests the API key for the current userspace with no tresor, ids or payload, and
		/// returns GetApiKeyResult as received.
		/// </summary>
		public virtual async Task<GetApiKeyResult> GetApiKeyAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			var userspaceId = UserspaceId;

			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}

			var ret0 = await SendMessageAsync<GetApiKeyResult>(
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetApiKey,
				Garrimex.Asyncapi.Messages.Topic.Types.Type.GetApiKeyResult,
				userspaceId.Value,
				new TresorId(),
				new Id(),
				new Id2(),
				null,
				null,
				cancellationToken
			);

			return ret0;
		}}
}
