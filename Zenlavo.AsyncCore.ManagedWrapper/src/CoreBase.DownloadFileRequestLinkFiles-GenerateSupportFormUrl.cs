/*
 * Turns typed request calls into messages for a message-based core. Most operations come in two
 * overloads: one takes a ready message, and one builds that message from plain parameters and
 * passes it on. The message-taking overloads read the shared UserspaceId once. They reject a
 * missing or zero userspace and, where the operation is scoped to one, a missing or zero tresor or
 * id. Then they hand SendMessageAsync the request type, the result type expected back, the routing
 * ids, the message and their own method name. Operations with no payload pass a null message, and
 * those that use no reply data return a plain Task over EmptyResult.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles.Types;
using static Zenlavo.AsyncApi.Messages.EnableDomainSso.Types;
using static Zenlavo.AsyncApi.Messages.ExportTresorActivity.Types;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using static Zenlavo.AsyncApi.Messages.Topic.Types;
using Type = Zenlavo.AsyncApi.Messages.Topic.Types.Type;
using _DownloadFileRequestLinkFiles = Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles;
using _DownloadFileToMemory = Zenlavo.AsyncApi.Messages.DownloadFileToMemory;
using _DownloadItems = Zenlavo.AsyncApi.Messages.DownloadItems;
using _DownloadLiveLinkAccessLogs = Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs;
using _DownloadLiveLinkSignatures = Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures;
using _DownloadToSyncPath = Zenlavo.AsyncApi.Messages.DownloadToSyncPath;
using _EnableDomainSso = Zenlavo.AsyncApi.Messages.EnableDomainSso;
using _ExportHistory = Zenlavo.AsyncApi.Messages.ExportHistory;
using _ExportTresorActivity = Zenlavo.AsyncApi.Messages.ExportTresorActivity;
using _ForceReadOnlyServerModeForUser = Zenlavo.AsyncApi.Messages.ForceReadOnlyServerModeForUser;
using _GenerateSupportFormUrl = Zenlavo.AsyncApi.Messages.GenerateSupportFormUrl;

namespace Zenlavo.AsyncCore.ManagedWrapper {
	public abstract partial class CoreBase {

		/// <summary>
		/// Builds the request from loose arguments and forwards it, with id and tresorId, to the
		/// overload that takes a finished message, which does the sending. Strings go through
		/// ToProtobufString, and file collisions default to ErrorOnFileCollision.
		/// </summary>
		public virtual Task<DownloadFileRequestLinkFilesResult> DownloadFileRequestLinkFilesAsync(Id id, TresorId tresorId = default(TresorId), string targetPath = default(string), IEnumerable<DownloadFileRequestLinkFiles.Types.Item> items = default(IEnumerable<DownloadFileRequestLinkFiles.Types.Item>), FileCollisionHandling fileCollisionHandling = FileCollisionHandling.ErrorOnFileCollision, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadFileRequestLinkFiles() { TargetPath = targetPath.ToProtobufString(), FileCollisionHandling = fileCollisionHandling };
			// Item is the message's collection of entries. SafeAddRange is an extension call, so
			// it is reached even when items keeps its null default, and that method decides what a
			// null sequence adds.
			message.Item.SafeAddRange(items);

			return DownloadFileRequestLinkFilesAsync(id, message, tresorId, cancellationToken);
		}

		/// <summary>
		/// The checks run before any Task exists. Because the method is not marked async, a failed
		/// check throws straight to the caller instead of coming back as a faulted task.
		/// </summary>
		public virtual Task<DownloadFileToMemoryResult> DownloadFileToMemoryAsync(TresorId tresorId, DownloadFileToMemory message, CancellationToken cancellationToken = default(CancellationToken)) {
			// Copying the property into a local once means the check and the value sent are the
			// same snapshot, even if UserspaceId changes between reads.
			UserspaceId? userspaceId = UserspaceId;
			// Three cases throw: no userspace set, a userspace wrapper without a value, or a value
			// of 0. For example, a UserspaceId holding 0 stops here, and nothing is sent. It is an
			// InvalidOperationException rather than an argument error because the userspace comes
			// from instance state, not from a parameter.
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			// A tresor with no value and a tresor whose Value is 0 are both refused, as an
			// ArgumentOutOfRangeException with the parameter name given as tresor_id.
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			// The arguments are, in order: request type, expected result type, userspace, tresor,
			// default Id, default Id2, null, the message, the token, and this method's name. Of
			// the routing slots, only the tresor is filled here.
			return SendMessageAsync<DownloadFileToMemoryResult>(Type.DownloadFileToMemory, Type.DownloadFileToMemoryResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(this.DownloadFileToMemoryAsync));
		}
		/// <summary>
		/// Only builds the message and then defers to the overload above, so a bad tresorId still
		/// fails there, synchronously. The defaults are relPath null, not in trash and fileVersion
		/// 0, which is sent unchanged.
		/// </summary>
		public virtual Task<DownloadFileToMemoryResult> DownloadFileToMemoryAsync(TresorId tresorId, string relPath = default(string), bool isTrash = false, ulong fileVersion = 0, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadFileToMemory() { RelPath = relPath.ToProtobufString(), IsTrash = isTrash, FileVersion = fileVersion };
			return DownloadFileToMemoryAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Same checks and routing as the file-to-memory request; only the request and result types
		/// differ.
		/// </summary>
		public virtual Task<DownloadItemsResult> DownloadItemsAsync(TresorId tresorId, DownloadItems message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<DownloadItemsResult>(Type.DownloadItems, Type.DownloadItemsResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(this.DownloadItemsAsync));
		}
		/// <summary>
		/// Every setting has a default: ErrorOnDirectoryCollision, ErrorOnFileCollision,
		/// whole-directory download off and access log events off. AccessLogEventType is still set,
		/// to View, even when sendAccessLogEvents is false.
		/// </summary>
		public virtual Task<DownloadItemsResult> DownloadItemsAsync(TresorId tresorId, string parentRelPath = default(string), bool isTrash = false, IEnumerable<Move.Types.Item> items = default(IEnumerable<Move.Types.Item>), string targetPath = default(string), DirectoryCollisionHandling directoryCollisionHandling = DirectoryCollisionHandling.ErrorOnDirectoryCollision, FileCollisionHandling fileCollisionHandling = FileCollisionHandling.ErrorOnFileCollision, bool downloadWholeDirectory = default(bool), bool sendAccessLogEvents = default(bool), LogLiveLinkConsumptionEvent.Types.Event accessLogEventType = LogLiveLinkConsumptionEvent.Types.Event.View, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadItems() {
				ParentRelPath = parentRelPath.ToProtobufString(),
				IsTrash = isTrash,
				TargetPath = targetPath.ToProtobufString(),
				DirectoryCollisionHandling = directoryCollisionHandling,
				FileCollisionHandling = fileCollisionHandling,
				DownloadWholeDirectory = downloadWholeDirectory,
				SendAccessLogEvents = sendAccessLogEvents,
				AccessLogEventType = accessLogEventType
			};
			// The entries use Move.Types.Item, the item type declared under Move, not one of this
			// request's own. They are appended after the initializer through the message's Item
			// collection.
			message.Item.SafeAddRange(items);

			return DownloadItemsAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Unlike the tresor-scoped requests, this one is keyed by id. tresorId is optional and
		/// passes through unchecked, so a default tresor still reaches SendMessageAsync.
		/// </summary>
		public virtual Task<DownloadLiveLinkAccessLogsResult> DownloadLiveLinkAccessLogsAsync(Id id, DownloadLiveLinkAccessLogs message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			// Mirrors the tresor check: an id with no value or with Value 0 throws
			// ArgumentOutOfRangeException named id.
			if (!id.HasValue || id.Value == 0) throw new ArgumentOutOfRangeException("id");

			// Both the tresor and id slots are filled here; Id2 stays default.
			return SendMessageAsync<DownloadLiveLinkAccessLogsResult>(Type.DownloadLiveLinkAccessLogs, Type.DownloadLiveLinkAccessLogsResult, userspaceId.Value, tresorId, id, default(Id2), null, message, cancellationToken, nameof(this.DownloadLiveLinkAccessLogsAsync));
		}
		/// <summary>
		/// pageSize defaults to 0 and is copied into the message unchanged; this code never turns 0
		/// into a concrete page size.
		/// </summary>
		public virtual Task<DownloadLiveLinkAccessLogsResult> DownloadLiveLinkAccessLogsAsync(Id id, TresorId tresorId = default(TresorId), string targetPath = default(string), uint pageSize = default(uint), CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadLiveLinkAccessLogs { TargetPath = targetPath.ToProtobufString(), PageSize = pageSize };
			return DownloadLiveLinkAccessLogsAsync(id, message, tresorId, cancellationToken);
		}

		/// <summary>
		/// Tresor-scoped, with the same two checks as the downloads above.
		/// </summary>
		public virtual Task<DownloadLiveLinkSignaturesResult> DownloadLiveLinkSignaturesAsync(TresorId tresorId, DownloadLiveLinkSignatures message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<DownloadLiveLinkSignaturesResult>(Type.DownloadLiveLinkSignatures, Type.DownloadLiveLinkSignaturesResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(this.DownloadLiveLinkSignaturesAsync));
		}
		/// <summary>
		/// The only request field is the target path.
		/// </summary>
		public virtual Task<DownloadLiveLinkSignaturesResult> DownloadLiveLinkSignaturesAsync(TresorId tresorId, string targetPath = default(string), CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadLiveLinkSignatures { TargetPath = targetPath.ToProtobufString() };
			return DownloadLiveLinkSignaturesAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Same validation and routing as the other tresor-scoped downloads.
		/// </summary>
		public virtual Task<DownloadToSyncPathResult> DownloadToSyncPathAsync(TresorId tresorId, DownloadToSyncPath message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<DownloadToSyncPathResult>(Type.DownloadToSyncPath, Type.DownloadToSyncPathResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(this.DownloadToSyncPathAsync));
		}
		/// <summary>
		/// onlyNew defaults to false, and relPath to null before conversion.
		/// </summary>
		public virtual Task<DownloadToSyncPathResult> DownloadToSyncPathAsync(TresorId tresorId, string relPath = default(string), bool onlyNew = false, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _DownloadToSyncPath() { RelPath = relPath.ToProtobufString(), OnlyNew = onlyNew };
			return DownloadToSyncPathAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Takes nothing beyond the tresor, so null fills the message slot. The request type and
		/// tresor alone identify the operation.
		/// </summary>
		public virtual Task<EmptyTrashResult> EmptyTrashAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<EmptyTrashResult>(Type.EmptyTrash, Type.EmptyTrashResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, null, cancellationToken, nameof(this.EmptyTrashAsync));
		}

		/// <summary>
		/// Returns a non-generic Task over EmptyResult. EnableDomainRecoveryResult is still passed
		/// as the expected reply type, but callers get no data back.
		/// </summary>
		public virtual Task EnableDomainRecoveryAsync(CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			// Userspace-only: the tresor, Id and Id2 are all default, and the message is null.
			return SendMessageAsync<EmptyResult>(Type.EnableDomainRecovery, Type.EnableDomainRecoveryResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, null, cancellationToken, nameof(this.EnableDomainRecoveryAsync));
		}

		/// <summary>
		/// Takes the aliased message type. No tresor or id is checked or sent.
		/// </summary>
		public virtual Task<EnableDomainSsoResult> EnableDomainSsoAsync(_EnableDomainSso message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<EnableDomainSsoResult>(Type.EnableDomainSso, Type.EnableDomainSsoResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.EnableDomainSsoAsync));
		}
		/// <summary>
		/// Type defaults to AzureAd and isMockServer to false. All other settings default to null
		/// and are still converted one by one when left out.
		/// </summary>
		public virtual Task<EnableDomainSsoResult> EnableDomainSsoAsync(EnableDomainSso.Types.SsoType type = EnableDomainSso.Types.SsoType.AzureAd, string clientId = null, bool isMockServer = false, string tenantId = null, string organizationId = null, string oktaRootDomain = null, string authorizationServerId = null, string customDomain = null, string hostName = null, string idTokenIssuer = null, string accessTokenIssuer = null, string confidentialResourceId = null, IEnumerable<string> tokenSigningCertificates = null, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _EnableDomainSso() { Type = type, ClientId = clientId.ToProtobufString(), IsMockServer = isMockServer, TenantId = tenantId.ToProtobufString(), OrganizationId = organizationId.ToProtobufString(), OktaRootDomain = oktaRootDomain.ToProtobufString(), AuthorizationServerId = authorizationServerId.ToProtobufString(), CustomDomain = customDomain.ToProtobufString(), HostName = hostName.ToProtobufString(), IdTokenIssuer = idTokenIssuer.ToProtobufString(), AccessTokenIssuer = accessTokenIssuer.ToProtobufString(), ConfidentialResourceId = confidentialResourceId.ToProtobufString() };
			// The certificates go into the TokenSigningCertificate collection after the
			// initializer, again through SafeAddRange, so a null sequence is handed to that
			// method.
			message.TokenSigningCertificate.SafeAddRange(tokenSigningCertificates);

			return EnableDomainSsoAsync(message, cancellationToken);
		}

		/// <summary>
		/// Same shape as EmptyTrashAsync, but it returns a plain Task over EmptyResult.
		/// </summary>
		public virtual Task EnableTresorAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<EmptyResult>(Type.EnableTresor, Type.EnableTresorResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, null, cancellationToken, nameof(this.EnableTresorAsync));
		}

		/// <summary>
		/// The search is not routed to a tresor: the tresor slot stays default. Any tresor filter
		/// travels only inside the query.
		/// </summary>
		public virtual Task<EndSearchPathResult> EndSearchPathAsync(SearchPathQuery message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<EndSearchPathResult>(Type.EndSearchPath, Type.EndSearchPathResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.EndSearchPathAsync));
		}
		/// <summary>
		/// tresorId here is a plain ulong, not a TresorId, and it is never checked, so 0 goes into
		/// the query as is. includeTresors and hideRootTresorName default to false.
		/// </summary>
		public virtual Task<EndSearchPathResult> EndSearchPathAsync(string pattern = default(string), uint resultLimit = default(uint), bool searchInTrash = default(bool), ulong tresorId = default(ulong), string parentRelpath = default(string), bool returnFileStats = default(bool), bool includeTresors = false, bool hideRootTresorName = false, CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new SearchPathQuery() { Pattern = pattern.ToProtobufString(), ResultLimit = resultLimit, SearchInTrash = searchInTrash, TresorId = tresorId, ParentRelpath = parentRelpath.ToProtobufString(), ReturnFileStats = returnFileStats, IncludeTresors = includeTresors, HideRootTresorName = hideRootTresorName };

			return EndSearchPathAsync(message, cancellationToken);
		}

		/// <summary>
		/// Userspace-only: no tresor or id is checked or sent.
		/// </summary>
		public virtual Task<ExportHistoryResult> ExportHistoryAsync(_ExportHistory message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<ExportHistoryResult>(Type.ExportHistory, Type.ExportHistoryResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.ExportHistoryAsync));
		}
		/// <summary>
		/// fromDate and toDate are longs copied unchanged. With both left at 0, the request carries
		/// 0 for each, because this code does no unit or range check.
		/// </summary>
		public virtual Task<ExportHistoryResult> ExportHistoryAsync(long fromDate = default(long), long toDate = default(long), string outputPath = default(string), CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _ExportHistory() { FromDate = fromDate, ToDate = toDate, OutputPath = outputPath.ToProtobufString() };

			return ExportHistoryAsync(message, cancellationToken);
		}

		/// <summary>
		/// The message is an FSPath, a single path, rather than a request-specific type.
		/// </summary>
		public virtual Task<ExportSyncSettingsResult> ExportSyncSettingsAsync(FSPath message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			
			return SendMessageAsync<ExportSyncSettingsResult>(Type.ExportSyncSettings, Type.ExportSyncSettingsResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.ExportSyncSettingsAsync));
		}
		/// <summary>
		/// Wraps the one path argument into an FSPath.
		/// </summary>
		public virtual Task<ExportSyncSettingsResult> ExportSyncSettingsAsync(string path = default(string), CancellationToken cancellationToken = default(CancellationToken)) {

			var message = new FSPath() { Path = path.ToProtobufString() };

			return ExportSyncSettingsAsync(message, cancellationToken);
		}

		/// <summary>
		/// Tresor-scoped, like the downloads, with both checks before sending.
		/// </summary>
		public virtual Task<ExportTresorActivityResult> ExportTresorActivityAsync(TresorId tresorId, ExportTresorActivity message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));
			if (!tresorId.HasValue || tresorId.Value == 0) throw new ArgumentOutOfRangeException("tresor_id");

			return SendMessageAsync<ExportTresorActivityResult>(Type.ExportTresorActivity, Type.ExportTresorActivityResult, userspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken, nameof(this.ExportTresorActivityAsync));
		}
		/// <summary>
		/// format defaults to Json, and path to null before conversion.
		/// </summary>
		public virtual Task<ExportTresorActivityResult> ExportTresorActivityAsync(TresorId tresorId, Format format = Format.Json, string path = default(string), CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _ExportTresorActivity { Format = format, Path = path.ToProtobufString() };

			return ExportTresorActivityAsync(tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Userspace-only, like the other domain-wide operations here.
		/// </summary>
		public virtual Task<ForceReadOnlyServerModeForUserResult> ForceReadOnlyServerModeForUserAsync(_ForceReadOnlyServerModeForUser message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<ForceReadOnlyServerModeForUserResult>(Type.ForceReadOnlyServerModeForUser, Type.ForceReadOnlyServerModeForUserResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.ForceReadOnlyServerModeForUserAsync));
		}
		/// <summary>
		/// Sends a newly built empty message rather than null, unlike EmptyTrashAsync, so the
		/// message slot is filled even though no fields are set.
		/// </summary>
		public virtual Task<ForceReadOnlyServerModeForUserResult> ForceReadOnlyServerModeForUserAsync(CancellationToken cancellationToken = default(CancellationToken)) {
			var message = new _ForceReadOnlyServerModeForUser();

			return ForceReadOnlyServerModeForUserAsync(message, cancellationToken);
		}

		/// <summary>
		/// Same shape as EnableDomainRecoveryAsync: userspace only, a null message and an
		/// EmptyResult reply.
		/// </summary>
		public virtual Task ForceRefreshTestUserAsync(CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<EmptyResult>(Type.ForceRefreshTestUser, Type.ForceRefreshTestUserResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, null, cancellationToken, nameof(this.ForceRefreshTestUserAsync));
		}

		/// <summary>
		/// Callers pass a built message here. The userspace check is the only validation before
		/// sending.
		/// </summary>
		public virtual Task<GenerateSupportFormUrlResult> GenerateSupportFormUrlAsync(_GenerateSupportFormUrl message, CancellationToken cancellationToken = default(CancellationToken)) {
			UserspaceId? userspaceId = UserspaceId;
			if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0) throw new InvalidOperationException(nameof(userspaceId));

			return SendMessageAsync<GenerateSupportFormUrlResult>(Type.GenerateSupportFormUrl, Type.GenerateSupportFormUrlResult, userspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken, nameof(this.GenerateSupportFormUrlAsync));
		}
	}
}
