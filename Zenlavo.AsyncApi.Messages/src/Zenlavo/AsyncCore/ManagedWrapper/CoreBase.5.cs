/*
 * Wraps a set of core requests as async methods that each send one typed protobuf message through
 * SendMessageAsync and await a typed reply. Operations come in pairs: one overload takes a
 * ready-made message and does the checks and the send, and the other builds that message from
 * plain arguments and delegates to it. Every send needs the shared UserspaceId to be set and
 * non-zero, and some sends also need a tresor or object id. Id slots that a request does not use
 * are passed as their default values.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Garrimex.Asyncapi.Messages;
using EmptyResult = Garrimex.Asyncapi.Messages.EmptyResult;
using Type = Garrimex.Asyncapi.Messages.Topic.Types.Type;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
	public abstract partial class CoreBase
	{
		/// <summary>
		/// Takes a prebuilt message, so the caller controls every field; only the userspace and the
		/// tresor id are checked before sending.
		/// </summary>
		public virtual async Task<AddTemporaryDirectoryWatchItemResult> AddTemporaryDirectoryWatchItemAsync(TresorId tresorId,
			TemporaryDirectoryWatchItem message, CancellationToken cancellationToken = default)
		{
			// Three conditions must all hold: the outer value is present, the inner value is
			// present, and the number is not 0. If any one fails, InvalidOperationException is
			// thrown before anything is sent, so a userspace id holding 0 counts as not set.
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			// A tresor id that is unset or 0 is rejected as out of range, so a tresor request
			// never goes out with an empty tresor slot.
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}
			// The first Type is the request kind and the second is the reply kind expected back.
			// The tresor id fills its slot, while Id and Id2 stay default and the seventh argument
			// is null.
			return await SendMessageAsync<AddTemporaryDirectoryWatchItemResult>(Type.AddTemporaryDirectoryWatchItem,
				Type.AddTemporaryDirectoryWatchItemResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken);
		}

		/// <summary>
		/// Builds a TemporaryDirectoryWatchItem from loose values and sends it through the message
		/// overload above; both flags default to false.
		/// </summary>
		public virtual async Task<AddTemporaryDirectoryWatchItemResult> AddTemporaryDirectoryWatchItemAsync(TresorId tresorId,
			string? relPath = null,
			bool isDirectory = false, bool isTrash = false, CancellationToken cancellationToken = default)
		{
			// Google.Protobuf string setters throw on null, so the nullable relPath is not
			// assigned directly but passed through ToProtobufString.
			TemporaryDirectoryWatchItem temporaryDirectoryWatchItem = new TemporaryDirectoryWatchItem
			{
				RelPath = relPath.ToProtobufString(),
				IsDirectory = isDirectory,
				IsTrash = isTrash
			};

			// The checks live in the delegated overload, so the message is built first and an
			// unset userspace only throws there.
			return await AddTemporaryDirectoryWatchItemAsync(tresorId, temporaryDirectoryWatchItem, cancellationToken);
		}

		/// <summary>
		/// Group requests put the group id into the Id slot and leave the tresor slot default; only
		/// id is validated here, not the message contents.
		/// </summary>
		public virtual async Task<AddUsersToGroupResult> AddUsersToGroupAsync(Id id, AddUsersToGroup message,
			CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!id.HasValue || id.Value == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}
			return await SendMessageAsync<AddUsersToGroupResult>(Type.AddUsersToGroup,
				Type.AddUsersToGroupResult, UserspaceId.Value, default(TresorId), id, default(Id2), null, message, cancellationToken);
		}

		/// <summary>
		/// memberIds defaults to null, so calling with only an id sends a group request with no
		/// member ids added.
		/// </summary>
		public virtual async Task<AddUsersToGroupResult> AddUsersToGroupAsync(Id id, IEnumerable<ulong>? memberIds = null,
			CancellationToken cancellationToken = default)
		{
			AddUsersToGroup addUsersToGroup = new AddUsersToGroup();
			// RepeatedField.AddRange throws on a null sequence, which is why the possibly null
			// memberIds goes through SafeAddRange instead.
			addUsersToGroup.MemberId.SafeAddRange(memberIds);
			return await AddUsersToGroupAsync(id, addUsersToGroup, cancellationToken);
		}

		/// <summary>
		/// Same checks and slots as the watch item request, with the tresor name as the payload.
		/// </summary>
		public virtual async Task<AliasTresorResult> AliasTresorAsync(TresorId tresorId, TresorName message,
			CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}
			return await SendMessageAsync<AliasTresorResult>(Type.AliasTresor,
				Type.AliasTresorResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken);
		}

		public virtual async Task<AliasTresorResult> AliasTresorAsync(TresorId tresorId, string? tresorName = null,
			CancellationToken cancellationToken = default)
		{
			// The generated property ends in an underscore because the field shares its name with
			// the TresorName message class.
			TresorName tresorName2 = new TresorName
			{
				TresorName_ = tresorName.ToProtobufString()
			};

			return await AliasTresorAsync(tresorId, tresorName2, cancellationToken);
		}

		/// <summary>
		/// Asks whether an invite is allowed for the given tresor; the email and permission to
		/// check travel inside the message.
		/// </summary>
		public virtual async Task<CanInviteTresorMemberResult> CanInviteTresorMemberAsync(TresorId tresorId,
			CanInviteTresorMember message, CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}
			return await SendMessageAsync<CanInviteTresorMemberResult>(
				Type.CanInviteTresorMember, Type.CanInviteTresorMemberResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken);
		}

		/// <summary>
		/// With the defaults, the check is sent for a null email converted by ToProtobufString and
		/// for Permission.No.
		/// </summary>
		public virtual async Task<CanInviteTresorMemberResult> CanInviteTresorMemberAsync(TresorId tresorId,
			string email = null,
			TresorMemberState.Types.Permission permission = TresorMemberState.Types.Permission.No,
			CancellationToken cancellationToken = default)
		{
			CanInviteTresorMember canInviteTresorMember = new CanInviteTresorMember
			{
				Email = email.ToProtobufString(),
				Permission = permission
			};

			return await CanInviteTresorMemberAsync(tresorId, canInviteTresorMember, cancellationToken);
		}

		/// <summary>
		/// Targets a domain member by id. The tresor slot stays default, and the id must be set and
		/// non-zero.
		/// </summary>
		public virtual async Task<ChangeDomainMemberPasswordResult>
			ChangeDomainMemberPasswordAsync(Id id, ChangeDomainMemberPassword message,
				CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!id.HasValue || id.Value == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}
			return await SendMessageAsync<ChangeDomainMemberPasswordResult>(
				Type.ChangeDomainMemberPassword, Type.ChangeDomainMemberPasswordResult, UserspaceId.Value, default(TresorId), id, default(Id2),
				null, message, cancellationToken);
		}

		public virtual async Task<ChangeDomainMemberPasswordResult> ChangeDomainMemberPasswordAsync(Id id,
			Password newPassword = null, bool validateProfile = false, CancellationToken cancellationToken = default)
		{
			// newPassword is a message-typed field, and protobuf message fields accept null, so it
			// is assigned as given without conversion.
			ChangeDomainMemberPassword message = new ChangeDomainMemberPassword
			{
				NewPassword = newPassword,
				ValidateProfile = validateProfile
			};

			return await ChangeDomainMemberPasswordAsync(id, message, cancellationToken);
		}

		/// <summary>
		/// Changes the current userspace's own password, so no target id is checked and every id
		/// slot is sent as default.
		/// </summary>
		public virtual async Task<ChangePasswordResult> ChangePasswordAsync(Password message, CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			return await SendMessageAsync<ChangePasswordResult>(Type.ChangePassword,
				Type.ChangePasswordResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
		}

		public virtual async Task<ChangePasswordResult> ChangePasswordAsync(string? password = null,
			bool increasedStretching = false, CancellationToken cancellationToken = default)
		{
			// IncreasedStretching defaults to false, so a plain call sends only the converted
			// password text.
			Password password2 = new Password
			{
				Password_ = password.ToProtobufString(),
				IncreasedStretching = increasedStretching
			};

			return await ChangePasswordAsync(password2, cancellationToken);
		}

		/// <summary>
		/// Only the userspace is checked; the subscription choice is carried by the message.
		/// </summary>
		public virtual async Task<ChangeTestUserSubscriptionResult> ChangeTestUserSubscriptionAsync(ChangeTestUserSubscription message,
			CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			return await SendMessageAsync<ChangeTestUserSubscriptionResult>(
				Type.ChangeTestUserSubscription, Type.ChangeTestUserSubscriptionResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2),
				null, message, cancellationToken);
		}

		public virtual async Task<ChangeTestUserSubscriptionResult> ChangeTestUserSubscriptionAsync(
			UserspaceState.Types.SubscriptionType subscriptionType =
				UserspaceState.Types.SubscriptionType.Free,
			CancellationToken cancellationToken = default)
		{
			// If no subscription type is given, the request asks for SubscriptionType.Free.
			ChangeTestUserSubscription message = new ChangeTestUserSubscription
			{
				SubscriptionType = subscriptionType
			};

			return await ChangeTestUserSubscriptionAsync(message, cancellationToken);
		}

		/// <summary>
		/// Only id is validated. tresorId is optional and passed through unchecked, so a default
		/// tresor id is sent as is when the caller omits it.
		/// </summary>
		public virtual async Task<ChangeTresorMemberPermissionResult> ChangeTresorMemberPermissionAsync(Id id,
			ChangeTresorMemberPermission message,
			TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!id.HasValue || id.Value == 0)
			{
				throw new ArgumentOutOfRangeException("id");
			}
			return await SendMessageAsync<ChangeTresorMemberPermissionResult>(
				Type.ChangeTresorMemberPermission, Type.ChangeTresorMemberPermissionResult,
				UserspaceId.Value, tresorId, id, default(Id2), null, message, cancellationToken);
		}

		/// <summary>
		/// The argument order differs from the message overload: here tresorId comes before the
		/// permission, while there it follows the message.
		/// </summary>
		public virtual async Task<ChangeTresorMemberPermissionResult> ChangeTresorMemberPermissionAsync(Id id,
			TresorId tresorId = default(TresorId),
			TresorMemberState.Types.Permission permission = TresorMemberState.Types.Permission.No,
			CancellationToken cancellationToken = default)
		{
			// Permission defaults to No, so omitting it sends a change to No for that member.
			ChangeTresorMemberPermission message = new ChangeTresorMemberPermission
			{
				Permission = permission
			};

			return await ChangeTresorMemberPermissionAsync(id, message, tresorId, cancellationToken);
		}

		/// <summary>
		/// Sends a request with no payload message. The EmptyResult reply is awaited and then
		/// dropped, so callers only see completion or an exception.
		/// </summary>
		public virtual async Task CheckPoliciesAsync(CancellationToken cancellationToken = default(CancellationToken))
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			// The null payload is cast to IMessage so the argument has a static type even though
			// no message object exists.
			await SendMessageAsync<EmptyResult>(Type.CheckPolicies,
				Type.CheckPoliciesResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, (IMessage)null, cancellationToken);
		}

		/// <summary>
		/// Like CheckPoliciesAsync, this sends only the request type and the userspace, and
		/// discards the EmptyResult reply.
		/// </summary>
		public virtual async Task ClearUnseenRecentsCountAsync(CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			await SendMessageAsync<EmptyResult>(
				Type.ClearUnseenRecentsCount, Type.ClearUnseenRecentsCountResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2),
				null, (IMessage)null,
				cancellationToken);
		}

		/// <summary>
		/// Copies within one tresor; the tresor id must be valid, and source, target and item list
		/// all travel in the Copy message.
		/// </summary>
		public virtual async Task<CopyResult> CopyAsync(TresorId tresorId, Copy message, CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}
			return await SendMessageAsync<CopyResult>(Type.Copy,
				Type.CopyResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken);
		}

		/// <summary>
		/// Copy reuses the item type and both collision enums from Move. By default, either kind of
		/// collision is reported as an error rather than resolved.
		/// </summary>
		public virtual async Task<CopyResult> CopyAsync(TresorId tresorId, string sourceDirectoryRelPath = null,
			string targetDirectoryRelPath = null, IEnumerable<Move.Types.Item> itemToCopies = null,
			Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision,
			Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision, CancellationToken cancellationToken = default)
		{
			Copy copy = new Copy
			{
				SourceDirectoryRelPath = sourceDirectoryRelPath.ToProtobufString(),
				TargetDirectoryRelPath = targetDirectoryRelPath.ToProtobufString(),
				FileCollisionHandling = fileCollisionHandling,
				DirectoryCollisionHandling = directoryCollisionHandling
			};

			// Items are added after the object initializer because ItemToCopy is a repeated field
			// with no setter; a null itemToCopies goes through SafeAddRange.
			copy.ItemToCopy.SafeAddRange(itemToCopies);
			return await CopyAsync(tresorId, copy, cancellationToken);
		}

		/// <summary>
		/// The directory path is carried in a RelPath message, and the tresor id selects where it
		/// is created.
		/// </summary>
		public virtual async Task<CreateDirectoryResult> CreateDirectoryAsync(TresorId tresorId, RelPath message,
			CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			if (!tresorId.HasValue || tresorId.Value == 0)
			{
				throw new ArgumentOutOfRangeException("tresor_id");
			}
			return await SendMessageAsync<CreateDirectoryResult>(Type.CreateDirectory,
				Type.CreateDirectoryResult, UserspaceId.Value, tresorId, default(Id), default(Id2), null, message, cancellationToken);
		}

		public virtual async Task<CreateDirectoryResult> CreateDirectoryAsync(TresorId tresorId, string? path = null,
			CancellationToken cancellationToken = default)
		{
			// A null path is passed through ToProtobufString before being stored in RelPath.Path.
			RelPath relPath = new RelPath
			{
				Path = path.ToProtobufString()
			};

			return await CreateDirectoryAsync(tresorId, relPath, cancellationToken);
		}

		/// <summary>
		/// Creating a group needs only a valid userspace; no group id exists yet, so every id slot
		/// is default.
		/// </summary>
		public virtual async Task<CreateDomainGroupResult> CreateDomainGroupAsync(CreateDomainGroup message,
			CancellationToken cancellationToken = default)
		{
			if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
			{
				throw new InvalidOperationException("userspaceId");
			}
			return await SendMessageAsync<CreateDomainGroupResult>(Type.CreateDomainGroup,
				Type.CreateDomainGroupResult, UserspaceId.Value, default(TresorId), default(Id), default(Id2), null, message, cancellationToken);
		}

		public virtual async Task<CreateDomainGroupResult> CreateDomainGroupAsync(string? name = null,
			CancellationToken cancellationToken = default)
		{
			// The group name goes through ToProtobufString, so a null name is never assigned to
			// the protobuf string field directly.
			CreateDomainGroup message = new CreateDomainGroup
			{
				Name = name.ToProtobufString()
			};

			return await CreateDomainGroupAsync(message, cancellationToken);
		}
	}
}
