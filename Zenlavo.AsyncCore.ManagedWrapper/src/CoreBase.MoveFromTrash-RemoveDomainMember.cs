/*
 * Wraps a set of request/response operations as virtual async methods that build protobuf messages
 * and hand them to SendMessageAsync along with a request topic and its matching result topic. Most
 * operations come in pairs: a convenience overload turns optional parameters into a message and
 * forwards it to a message overload, which checks the shared UserspaceId state and any target id
 * before sending. Operations without a payload pass default(IMessage), use EmptyResult as the type
 * argument and return a plain Task. None of these methods is declared async, so a failed check
 * throws straight to the caller instead of faulting the returned Task.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
	public abstract partial class CoreBase
	{
		/// <summary>
		/// Sends a RestoreChildren message under the MoveFromTrash topic and waits for a
		/// MoveFromTrashResult. The ValidValue attribute is on the parameter, yet the body still
		/// checks both ids itself, so the method never reaches SendMessageAsync with a missing or
		/// zero id.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.MoveFromTrashResult> MoveFromTrashAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			Zenlavo.AsyncApi.Messages.RestoreChildren message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			// UserspaceId is nested: the outer nullable must have a value, the inner value must
			// report HasValue, and the raw number must be non-zero. An inner value of 0UL is
			// rejected the same way as an unset one. The exception is InvalidOperationException
			// because this depends on the object's state, not on an argument, so UserspaceId must
			// be set before any call in this class.
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			// A missing tresorId or one equal to 0UL counts as out of range, and the exception
			// carries the parameter name "tresor_id" rather than the C# name tresorId.
			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			// SendMessageAsync takes these arguments in order: request topic, expected result
			// topic, userspace, tresor, id, second id, query id, payload, token and caller name.
			// Only the tresor slot is filled here and the other target slots keep their defaults.
			// UserspaceId.Value passes the inner value, unwrapped from the outer nullable.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.MoveFromTrashResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.MoveFromTrash, Zenlavo.AsyncApi.Messages.Topic.Types.Type.MoveFromTrashResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (MoveFromTrashAsync));
		}

		/// <summary>
		/// Both collision options default to the ErrorOn variants, and the source defaults to
		/// CloudBrowser. Every argument is copied into the message without any range check. For
		/// example, the two deletion-time bounds stay 0L unless the caller sets them, and the
		/// server decides what 0L means.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.MoveFromTrashResult> MoveFromTrashAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			string dirPath = null,
			IEnumerable<string> children = null,
			Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling = Zenlavo.AsyncApi.Messages.Move.Types.FileCollisionHandling.ErrorOnFileCollision,
			Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Zenlavo.AsyncApi.Messages.Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision,
			Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source source = Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source.CloudBrowser,
			bool restoreWholeDirectory = false,
			long restoreFilesDeletedAfter = 0L,
			long restoreFilesDeletedBefore = 0L,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			// Only scalar and enum fields are set in the initializer. Child is a protobuf repeated
			// field, which the C# generated code exposes as a get-only collection, so it cannot be
			// assigned here and is filled afterwards.
			var message = new Zenlavo.AsyncApi.Messages.RestoreChildren
				{ 
					DirPath = dirPath.ToProtobufString (),
					FileCollisionHandling = fileCollisionHandling,
					DirectoryCollisionHandling = directoryCollisionHandling,
					Source = source,
					RestoreWholeDirectory = restoreWholeDirectory,
					RestoreFilesDeletedAfter = restoreFilesDeletedAfter,
					RestoreFilesDeletedBefore = restoreFilesDeletedBefore,
				};
			// children, which defaults to null, is passed unchanged to SafeAddRange and is added
			// only after the message object exists.
			message.Child.SafeAddRange (children);
			// Forwards to the message overload so the userspace and tresor checks live in one
			// place. The message is built first, so an invalid tresorId is found only after
			// construction.
			return this.MoveFromTrashAsync (tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Mirrors the restore path: it sends a RemoveChildren message under the MoveToTrash topic
		/// and expects a MoveToTrashResult, with the same userspace and tresor checks.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.MoveToTrashResult> MoveToTrashAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			Zenlavo.AsyncApi.Messages.RemoveChildren message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.MoveToTrashResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.MoveToTrash, Zenlavo.AsyncApi.Messages.Topic.Types.Type.MoveToTrashResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (MoveToTrashAsync));
		}

		/// <summary>
		/// Unlike the restore overload, this one takes no collision or time-window options, only
		/// the directory, the child names and the source.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.MoveToTrashResult> MoveToTrashAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			string dirPath = null,
			IEnumerable<string> children = null,
			Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source source = Zenlavo.AsyncApi.Messages.RelPathChanged.Types.Source.CloudBrowser,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.RemoveChildren
				{ 
					DirPath = dirPath.ToProtobufString (),
					Source = source
				};
			// Child is a get-only repeated field, so the names are appended here instead of in the
			// initializer.
			message.Child.SafeAddRange (children);
			return this.MoveToTrashAsync (tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Only the userspace is checked here. The tresor, id and query slots are sent as defaults
		/// because this request is not tied to a tresor.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResult> NormalizeDocumentSigningFileAsync (
			Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFile message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.NormalizeDocumentSigningFile, Zenlavo.AsyncApi.Messages.Topic.Types.Type.NormalizeDocumentSigningFileResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (NormalizeDocumentSigningFileAsync));
		}

		/// <summary>
		/// flattenFormFields is a bool? so that "not given" (null) can be told apart from false. It
		/// goes through ToOptionalBool, while extractMetadata is a plain bool copied directly.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFileResult> NormalizeDocumentSigningFileAsync (
			string inputPath = null,
			string outputPath = null,
			bool? flattenFormFields = null,
			bool extractMetadata = false,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.NormalizeDocumentSigningFile
				{ 
					InputPath = inputPath.ToProtobufString (),
					OutputPath = outputPath.ToProtobufString (),
					FlattenFormFields = flattenFormFields.ToOptionalBool (),
					ExtractMetadata = extractMetadata,
				};
			return this.NormalizeDocumentSigningFileAsync (message, cancellationToken);
		}

		/// <summary>
		/// Keyed by tresor. The message names a file version by relPath and version, and is checked
		/// the same way as the trash operations before it is sent.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDateResult> OffsetFileVersionUploadDateAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDateResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.OffsetFileVersionUploadDate, Zenlavo.AsyncApi.Messages.Topic.Types.Type.OffsetFileVersionUploadDateResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (OffsetFileVersionUploadDateAsync));
		}

		/// <summary>
		/// offsetDays is a signed int and is passed as-is, so the sign and size are left to the
		/// receiver. With the defaults, version 0U and offset 0 are sent unless the caller sets
		/// them.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDateResult> OffsetFileVersionUploadDateAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			string relPath = null,
			uint version = 0U,
			int offsetDays = 0,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.OffsetFileVersionUploadDate
				{ 
					RelPath = relPath.ToProtobufString (),
					Version = version,
					OffsetDays = offsetDays
				};
			return this.OffsetFileVersionUploadDateAsync (tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Addresses its target through the Id slot instead of the tresor slot, so the tresor
		/// argument to SendMessageAsync stays default.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OpenFileRequestLinkResult> OpenFileRequestLinkAsync (
			[ValidValue (nameof (Id.HasValue), true)]Id id,
			Zenlavo.AsyncApi.Messages.OpenFileRequestLink message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			// The same zero-or-missing rule as for tresors, but the paramName comes from nameof
			// and is "id".
			if (!id.HasValue || id.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException (nameof (id));
			}

			// id goes into the fifth position, after the userspace and the defaulted tresor, which
			// is how the receiver tells this target apart from a tresor id.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.OpenFileRequestLinkResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.OpenFileRequestLink, Zenlavo.AsyncApi.Messages.Topic.Types.Type.OpenFileRequestLinkResult, UserspaceId.Value, default (TresorId), id, default (Id2), default (QueryId?), message, cancellationToken, nameof (OpenFileRequestLinkAsync));
		}

		/// <summary>
		/// The only payload field is the optional email. It is converted with ToProtobufString like
		/// every other string in this file, instead of being assigned directly.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OpenFileRequestLinkResult> OpenFileRequestLinkAsync (
			[ValidValue (nameof (Id.HasValue), true)]Id id,
			string email = null,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.OpenFileRequestLink
				{ 
					Email = email.ToProtobufString ()
				};
			return this.OpenFileRequestLinkAsync (id, message, cancellationToken);
		}

		/// <summary>
		/// A tresor-keyed request carrying an OpenLiveLink message, checked like the other tresor
		/// operations.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OpenLiveLinkResult> OpenLiveLinkAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			Zenlavo.AsyncApi.Messages.OpenLiveLink message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.OpenLiveLinkResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.OpenLiveLink, Zenlavo.AsyncApi.Messages.Topic.Types.Type.OpenLiveLinkResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (OpenLiveLinkAsync));
		}

		/// <summary>
		/// Both password and email are optional and go through the same ToProtobufString conversion
		/// before being placed in the message.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.OpenLiveLinkResult> OpenLiveLinkAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			string password = null,
			string email = null,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.OpenLiveLink
				{ 
					Password = password.ToProtobufString (),
					Email = email.ToProtobufString ()
				};
			return this.OpenLiveLinkAsync (tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Needs only a valid userspace. The Url message is the whole payload and no target id is
		/// sent.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.ParseZenlavoPathResult> ParseZenlavoPathAsync (
			Zenlavo.AsyncApi.Messages.Url message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.ParseZenlavoPathResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.ParseZenlavoPath, Zenlavo.AsyncApi.Messages.Topic.Types.Type.ParseZenlavoPathResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (ParseZenlavoPathAsync));
		}

		public virtual Task<Zenlavo.AsyncApi.Messages.ParseZenlavoPathResult> ParseZenlavoPathAsync (
			string url = null,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			// The field is called Url_ because the protobuf C# generator adds an underscore when a
			// field's name would clash with its enclosing message type, here Url.
			var message = new Zenlavo.AsyncApi.Messages.Url
				{ 
					Url_ = url.ToProtobufString ()
				};
			return this.ParseZenlavoPathAsync (message, cancellationToken);
		}

		/// <summary>
		/// Has no payload and no convenience overload. It sends default(IMessage) with EmptyResult,
		/// and the Task&lt;EmptyResult&gt; from SendMessageAsync is returned as a plain Task, so
		/// callers can only await completion.
		/// </summary>
		public virtual Task PromoteRecoveryAdminAsync (
			[ValidValue (nameof (Id.HasValue), true)]Id id,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!id.HasValue || id.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException (nameof (id));
			}

			// The target id travels in the Id slot. The tresor, second id and query id slots are
			// defaults, like in RemoveDomainMemberAsync.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.PromoteRecoveryAdmin, Zenlavo.AsyncApi.Messages.Topic.Types.Type.PromoteRecoveryAdminResult, UserspaceId.Value, default (TresorId), id, default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (PromoteRecoveryAdminAsync));
		}

		/// <summary>
		/// A tresor-keyed request whose message carries a target path and a relative path.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RecoverAllFilesResult> RecoverAllFilesAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			Zenlavo.AsyncApi.Messages.RecoverAllFiles message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RecoverAllFilesResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RecoverAllFiles, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RecoverAllFilesResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (RecoverAllFilesAsync));
		}

		/// <summary>
		/// Both paths are optional strings. The overload sets no default location of its own and
		/// copies each value through ToProtobufString.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RecoverAllFilesResult> RecoverAllFilesAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			string targetPath = null,
			string relPath = null,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.RecoverAllFiles
				{ 
					TargetPath = targetPath.ToProtobufString (),
					RelPath = relPath.ToProtobufString ()
				};
			return this.RecoverAllFilesAsync (tresorId, message, cancellationToken);
		}

		/// <summary>
		/// Checks only the userspace before sending, so no tresor or id is involved in this
		/// request.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RecoverPasswordResult> RecoverPasswordAsync (
			Zenlavo.AsyncApi.Messages.RecoverPassword message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RecoverPasswordResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RecoverPassword, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RecoverPasswordResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (RecoverPasswordAsync));
		}

		/// <summary>
		/// recoveryCode is converted like the other strings, but newPassword is already a message
		/// object. It goes into NewPassword without any conversion, and when it is left null the
		/// field is set to null.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RecoverPasswordResult> RecoverPasswordAsync (
			string recoveryCode = null,
			Zenlavo.AsyncApi.Messages.Password newPassword = null,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.RecoverPassword
				{ 
					RecoveryCode = recoveryCode.ToProtobufString (),
					NewPassword = newPassword
				};
			return this.RecoverPasswordAsync (message, cancellationToken);
		}

		/// <summary>
		/// Has no payload and is keyed only by tresor. The result type is EmptyResult, and the
		/// specific RefreshDirectoryWatchesResult topic is what the sender waits for.
		/// </summary>
		public virtual Task RefreshDirectoryWatchesAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			// The payload is default(IMessage), so only the topic and the tresor id tell the
			// receiver what to refresh.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshDirectoryWatches, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshDirectoryWatchesResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RefreshDirectoryWatchesAsync));
		}

		/// <summary>
		/// The only input is the cancellation token. A valid userspace is the sole precondition,
		/// and every target slot is left default.
		/// </summary>
		public virtual Task RefreshDomainAsync (CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshDomain, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshDomainResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RefreshDomainAsync));
		}

		/// <summary>
		/// Has no payload and is tresor-keyed, with the same checks as RefreshDirectoryWatchesAsync
		/// and its own result topic.
		/// </summary>
		public virtual Task RefreshFileRequestLinksAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshFileRequestLinks, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshFileRequestLinksResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RefreshFileRequestLinksAsync));
		}

		/// <summary>
		/// Has the same shape as the other tresor refresh calls and differs only in the request and
		/// result topics.
		/// </summary>
		public virtual Task RefreshLiveLinkBrowserAsync (
			[ValidValue (nameof (TresorId.HasValue), true)]TresorId tresorId,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!tresorId.HasValue || tresorId.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException ("tresor_id");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshLiveLinkBrowser, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshLiveLinkBrowserResult, UserspaceId.Value, tresorId, default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RefreshLiveLinkBrowserAsync));
		}

		/// <summary>
		/// Userspace-only and payload-free, like RefreshDomainAsync, but it waits on
		/// RefreshTresorListResult.
		/// </summary>
		public virtual Task RefreshTresorListAsync (CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshTresorList, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RefreshTresorListResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RefreshTresorListAsync));
		}

		/// <summary>
		/// Needs only the userspace. The whole registration setup travels in the message.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RegisterAndValidateTestUserResult> RegisterAndValidateTestUserAsync (
			Zenlavo.AsyncApi.Messages.RegisterAndValidateTestUser message,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.RegisterAndValidateTestUserResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RegisterAndValidateTestUser, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RegisterAndValidateTestUserResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), message, cancellationToken, nameof (RegisterAndValidateTestUserAsync));
		}

		/// <summary>
		/// isSubscriptionSet and subscription are set separately, with no check that they agree.
		/// For example, passing a subscription while leaving isSubscriptionSet false sends both
		/// values exactly as given.
		/// </summary>
		public virtual Task<Zenlavo.AsyncApi.Messages.RegisterAndValidateTestUserResult> RegisterAndValidateTestUserAsync (
			Zenlavo.AsyncApi.Messages.UserRegistrationDetails defaultRegistrationDetails = null,
			bool isSubscriptionSet = false,
			Zenlavo.AsyncApi.Messages.ChangeTestUserSubscription subscription = null,
			IEnumerable<Zenlavo.AsyncApi.Messages.SetTestExperimental> experimentals = null,
			bool allowSyncPolicy = false,
			bool allowSyncLimits = false,
			bool disablePregen = false,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			var message = new Zenlavo.AsyncApi.Messages.RegisterAndValidateTestUser
				{ 
					DefaultRegistrationDetails = defaultRegistrationDetails,
					IsSubscriptionSet = isSubscriptionSet,
					Subscription = subscription,
					AllowSyncPolicy = allowSyncPolicy,
					AllowSyncLimits = allowSyncLimits,
					DisablePregen = disablePregen,
				};
			// Experimental is a get-only repeated field, so the entries are appended after
			// construction. experimentals defaults to null and is passed to SafeAddRange
			// unchanged.
			message.Experimental.SafeAddRange (experimentals);
			return this.RegisterAndValidateTestUserAsync (message, cancellationToken);
		}

		/// <summary>
		/// A payload-free, userspace-only request. It has no convenience overload because there is
		/// nothing to build.
		/// </summary>
		public virtual Task RemoveCustomSubdomainAsync (CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveCustomSubdomain, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveCustomSubdomainResult, UserspaceId.Value, default (TresorId), default (Id), default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RemoveCustomSubdomainAsync));
		}

		/// <summary>
		/// An id-keyed, payload-free request. Both the userspace and the id must be present and
		/// non-zero before anything is sent.
		/// </summary>
		public virtual Task RemoveDomainMemberAsync (
			[ValidValue (nameof (Id.HasValue), true)]Id id,
			CancellationToken cancellationToken = default (CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0UL)
			{
				throw new InvalidOperationException ("userspaceId");
			}

			if (!id.HasValue || id.Value == 0UL)
			{
				throw new ArgumentOutOfRangeException (nameof (id));
			}

			// id takes the Id slot exactly as in PromoteRecoveryAdminAsync, so the two requests
			// differ only in their topics.
			return SendMessageAsync<Zenlavo.AsyncApi.Messages.EmptyResult> (Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveDomainMember, Zenlavo.AsyncApi.Messages.Topic.Types.Type.RemoveDomainMemberResult, UserspaceId.Value, default (TresorId), id, default (Id2), default (QueryId?), default (IMessage), cancellationToken, nameof (RemoveDomainMemberAsync));
		}
	}
}
