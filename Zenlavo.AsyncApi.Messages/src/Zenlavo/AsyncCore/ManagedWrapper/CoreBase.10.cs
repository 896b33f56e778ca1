/*
 * Exposes a group of commands as async methods on the partial class. Each method checks the shared
 * UserspaceId property, and the id or tresor id where the command needs one, then passes a request
 * topic and its matching result topic to SendMessageAsync. The arguments always go in the same
 * order: request topic, result topic, userspace id, tresor id, id, two further slots left at
 * default, the message, and the token. Commands that carry a payload come in pairs: one overload
 * takes a finished message, and the other builds that message from separate arguments and then
 * calls the first, so the checks live in one place. Commands without a payload send a null message
 * with EmptyResult as the result type and return a plain Task. UserspaceId has to be set to a
 * nonzero value before any of these methods is called, or they throw before anything is sent.
 */
#pragma warning disable 1591

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    using Native;

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Garrimex.Asyncapi.Messages;
    using Topic = Garrimex.Asyncapi.Messages.Topic;


    public abstract partial class CoreBase
    {
        /// <summary>
        /// Login command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<LoginResult> LoginAsync(
            Login message,
            CancellationToken cancellationToken = default)
        {
            // The userspace guard has three layers. UserspaceId must have a value, the value it
            // wraps must also have a value, and that inner number must not be 0. Short-circuiting
            // means each .Value is read only after the HasValue before it returned true.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                // An unset or zero userspace is treated as a problem with the object's state
                // rather than with an argument. So it throws InvalidOperationException whose
                // message is just the text "userspaceId", and nothing is sent.
                throw new InvalidOperationException("userspaceId");
            }
            // Login sends only the userspace id. The tresor id, the id and the two slots after
            // them stay at default, and the typed LoginResult is returned unchanged.
            var resultLoginResult = await SendMessageAsync<LoginResult>(Topic.Types.Type.Login, Topic.Types.Type.LoginResult, UserspaceId.Value, default, default, default, default, message, cancellationToken);

            return resultLoginResult;
        }

        /// <summary>
        /// Login command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<LoginResult> LoginAsync(
            string email = default,
            string password = default,
            bool increasedStretching = default,
            string deviceName = default,
            TwoFactorOption.Types.Type twoFactorType = default,
            string twoFactorResponse = default,
            bool? rememberMe = default,
            bool? trustThisDevice = default,
            bool? shouldRegister = default,
            string firstName = default,
            string lastName = default,
            string invitationLinkUrl = default,
            string invitationLinkPassword = default,
            bool? doNotCreateDefaultTresor = default,
            CancellationToken cancellationToken = default)
        {
            // Strings pass through Helpers.ToProtobufString and the four nullable flags pass
            // through ToOptionalBool. IncreasedStretching is a plain bool, so leaving it out and
            // passing false give the same value. TwoFactorType is copied unchanged, so leaving it
            // out gives default of the enum.
            var message = new Login
            {
                Email = Helpers.ToProtobufString(email),
                Password = Helpers.ToProtobufString(password),
                IncreasedStretching = increasedStretching,
                DeviceName = Helpers.ToProtobufString(deviceName),
                TwoFactorType = twoFactorType,
                TwoFactorResponse = Helpers.ToProtobufString(twoFactorResponse),
                RememberMe = rememberMe.ToOptionalBool(),
                TrustThisDevice = trustThisDevice.ToOptionalBool(),
                ShouldRegister = shouldRegister.ToOptionalBool(),
                FirstName = Helpers.ToProtobufString(firstName),
                LastName = Helpers.ToProtobufString(lastName),
                InvitationLinkUrl = Helpers.ToProtobufString(invitationLinkUrl),
                InvitationLinkPassword = Helpers.ToProtobufString(invitationLinkPassword),
                DoNotCreateDefaultTresor = doNotCreateDefaultTresor.ToOptionalBool(),
            };

            // Calls the message overload so the userspace check stays in one place. The whole
            // message is built before that check gets a chance to reject the call.
            var resultLoginResult = await LoginAsync(message, cancellationToken);

            return resultLoginResult;
        }

        /// <summary>
        /// Logout command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<LogoutResult> LogoutAsync(
            Logout message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // Logout is routed like Login: only the userspace id is filled in, with no tresor id
            // and no id.
            var resultLogoutResult = await SendMessageAsync<LogoutResult>(Topic.Types.Type.Logout, Topic.Types.Type.LogoutResult, UserspaceId.Value, default, default, default, default, message, cancellationToken);

            return resultLogoutResult;
        }

        /// <summary>
        /// Logout command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<LogoutResult> LogoutAsync(
            Logout.Types.Mode mode = Logout.Types.Mode.KeepAutoLogin,
            CancellationToken cancellationToken = default)
        {
            // With no argument the mode is Logout.Types.Mode.KeepAutoLogin, which is an explicit
            // default, so a bare LogoutAsync() call does not fall back to
            // default(Logout.Types.Mode).
            var message = new Logout
            {
                Mode = mode,
            };

            var resultLogoutResult = await LogoutAsync(message, cancellationToken);

            return resultLogoutResult;
        }

        /// <summary>
        /// ModifyLiveLink command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<ModifyLiveLinkResult> ModifyLiveLinkAsync(
            Id id,
            ModifyLiveLink message,
            TresorId tresorId = default,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // The id is required: an unset id, or one holding 0, throws
            // ArgumentOutOfRangeException named "id", and this check runs only after the userspace
            // check has passed. tresorId, by contrast, is optional here and is passed on without
            // any check.
            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }
            // tresorId goes in the fourth argument slot and id in the fifth. tresorId is forwarded
            // even when it is still default.
            var resultModifyLiveLinkResult = await SendMessageAsync<ModifyLiveLinkResult>(Topic.Types.Type.ModifyLiveLink, Topic.Types.Type.ModifyLiveLinkResult, UserspaceId.Value, tresorId, id, default, default, message, cancellationToken);

            return resultModifyLiveLinkResult;
        }

        /// <summary>
        /// ModifyLiveLink command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<ModifyLiveLinkResult> ModifyLiveLinkAsync(
            Id id,
            TresorId tresorId = default,
            bool isOpenLimitSet = default,
            uint openLimit = default,
            bool isExpirationDateSet = default,
            long expirationDate = default,
            bool isNewPasswordSet = default,
            string newPassword = default,
            CancellationToken cancellationToken = default)
        {
            // Each value travels beside its own Is...Set flag, and both are copied exactly as
            // given. For example, openLimit 5 with isOpenLimitSet left false still puts 5 into
            // OpenLimit while IsOpenLimitSet stays false. ExpirationDate is a raw long that is
            // copied without conversion, and only NewPassword goes through ToProtobufString.
            var message = new ModifyLiveLink
            {
                IsOpenLimitSet = isOpenLimitSet,
                OpenLimit = openLimit,
                IsExpirationDateSet = isExpirationDateSet,
                ExpirationDate = expirationDate,
                IsNewPasswordSet = isNewPasswordSet,
                NewPassword = Helpers.ToProtobufString(newPassword),
            };

            // Passes id, message and tresorId in the order the message overload expects, so the id
            // check also applies when callers use this convenience path.
            var resultModifyLiveLink = await ModifyLiveLinkAsync(id, message, tresorId, cancellationToken);

            return resultModifyLiveLink;
        }

        /// <summary>
        /// Move command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveResult> MoveAsync(
            TresorId tresorId,
            Move message,
            CancellationToken cancellationToken = default)
        {
            // Move checks its two requirements in a fixed order. If neither the userspace nor the
            // tresor id is set, the caller gets the InvalidOperationException for userspaceId, not
            // the tresor_id error.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // Example: with UserspaceId holding 7 and tresorId unset, the call fails here with
            // ArgumentOutOfRangeException whose parameter name is the string "tresor_id", not the
            // C# name tresorId. A tresorId holding 0 fails the same way.
            if (!tresorId.HasValue || tresorId.Value == 0)
            {
                throw new ArgumentOutOfRangeException("tresor_id");
            }
            // Move is routed by userspace and tresor. The id slot stays at default, and what to
            // move is described entirely inside the message.
            var resultMoveResult = await SendMessageAsync<MoveResult>(Topic.Types.Type.Move, Topic.Types.Type.MoveResult, UserspaceId.Value, tresorId, default, default, default, message, cancellationToken);

            return resultMoveResult;
        }

        /// <summary>
        /// Move command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveResult> MoveAsync(
            TresorId tresorId,
            string sourceDirectoryRelPath = default,
            string targetDirectoryRelPath = default,
            IEnumerable<Move.Types.Item> itemToMoves = default,
            Move.Types.FileCollisionHandling fileCollisionHandling = default,
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default,
            CancellationToken cancellationToken = default)
        {
            // Both directory paths are relative path strings converted with ToProtobufString. If
            // the two collision-handling arguments are left out, they arrive as default of their
            // enums.
            var message = new Move
            {
                SourceDirectoryRelPath = Helpers.ToProtobufString(sourceDirectoryRelPath),
                TargetDirectoryRelPath = Helpers.ToProtobufString(targetDirectoryRelPath),
                FileCollisionHandling = fileCollisionHandling,
                DirectoryCollisionHandling = directoryCollisionHandling,
            };
            // itemToMoves defaults to null and is passed unchanged to SafeAddRange. That call
            // appends to the message's existing ItemToMove list after the initializer runs; the
            // list is never assigned.
            message.ItemToMove.SafeAddRange(itemToMoves);

            // Because this overload delegates, the userspace and tresor checks run in the message
            // overload, after the message has been built.
            var resultMove = await MoveAsync(tresorId, message, cancellationToken);

            return resultMove;
        }

        /// <summary>
        /// MoveFromTrash command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveFromTrashResult> MoveFromTrashAsync(
            TresorId tresorId,
            RestoreChildren message,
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
            // The message overload for MoveFromTrash takes a RestoreChildren payload, not a type
            // named after the command, so callers who build the message themselves must construct
            // that type.
            var resultMoveFromTrashResult = await SendMessageAsync<MoveFromTrashResult>(Topic.Types.Type.MoveFromTrash, Topic.Types.Type.MoveFromTrashResult, UserspaceId.Value, tresorId, default, default, default, message, cancellationToken);

            return resultMoveFromTrashResult;
        }

        /// <summary>
        /// MoveFromTrash command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveFromTrashResult> MoveFromTrashAsync(
            TresorId tresorId,
            string dirPath = default,
            IEnumerable<string> children = default,
            Move.Types.FileCollisionHandling fileCollisionHandling = default,
            Move.Types.DirectoryCollisionHandling directoryCollisionHandling = default,
            CancellationToken cancellationToken = default)
        {
            // Uses the collision-handling enums nested in Move, so restoring from trash takes the
            // same choices as MoveAsync.
            var message = new RestoreChildren
            {
                DirPath = Helpers.ToProtobufString(dirPath),
                FileCollisionHandling = fileCollisionHandling,
                DirectoryCollisionHandling = directoryCollisionHandling,
            };
            // children is appended to the Child list the same way items are appended in MoveAsync,
            // including when it is left at its null default.
            message.Child.SafeAddRange(children);

            var resultMoveFromTrash = await MoveFromTrashAsync(tresorId, message, cancellationToken);

            return resultMoveFromTrash;
        }

        /// <summary>
        /// MoveToTrash command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveToTrashResult> MoveToTrashAsync(
            TresorId tresorId,
            RemoveChildren message,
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
            // MoveToTrash is routed the same way as MoveFromTrash, by userspace and tresor, with
            // the RemoveChildren payload in the message slot.
            var resultMoveToTrashResult = await SendMessageAsync<MoveToTrashResult>(Topic.Types.Type.MoveToTrash, Topic.Types.Type.MoveToTrashResult, UserspaceId.Value, tresorId, default, default, default, message, cancellationToken);

            return resultMoveToTrashResult;
        }

        /// <summary>
        /// MoveToTrash command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<MoveToTrashResult> MoveToTrashAsync(
            TresorId tresorId,
            string dirPath = default,
            IEnumerable<string> children = default,
            CancellationToken cancellationToken = default)
        {
            // Unlike restoring, moving to trash carries no collision handling; the message holds
            // only the directory path and the child names.
            var message = new RemoveChildren
            {
                DirPath = Helpers.ToProtobufString(dirPath),
            };
            message.Child.SafeAddRange(children);

            var resultMoveToTrash = await MoveToTrashAsync(tresorId, message, cancellationToken);

            return resultMoveToTrash;
        }

        /// <summary>
        /// PromoteRecoveryAdmin command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task PromoteRecoveryAdminAsync(
            Id id,
            CancellationToken cancellationToken = default)
        {
            // PromoteRecoveryAdmin addresses its target only by id, which must be set and nonzero
            // once the userspace check has passed.
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            if (!id.HasValue || id.Value == 0)
            {
                throw new ArgumentOutOfRangeException("id");
            }
            // There is no payload: null is passed as the message, and the EmptyResult returned by
            // the send is discarded, so the Task carries no value.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.PromoteRecoveryAdmin, Topic.Types.Type.PromoteRecoveryAdminResult, UserspaceId.Value, default, id, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RecoverPassword command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<RecoverPasswordResult> RecoverPasswordAsync(
            RecoverPassword message,
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // RecoverPassword still requires a set, nonzero userspace id, even though its message
            // also carries a recovery code.
            var resultRecoverPasswordResult = await SendMessageAsync<RecoverPasswordResult>(Topic.Types.Type.RecoverPassword, Topic.Types.Type.RecoverPasswordResult, UserspaceId.Value, default, default, default, default, message, cancellationToken);

            return resultRecoverPasswordResult;
        }

        /// <summary>
        /// RecoverPassword command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task<RecoverPasswordResult> RecoverPasswordAsync(
            string recoveryCode = default,
            Password newPassword = default,
            CancellationToken cancellationToken = default)
        {
            // NewPassword is a Password message assigned as given, without conversion, unlike the
            // recovery code string. If it is left out it stays null.
            var message = new RecoverPassword
            {
                RecoveryCode = Helpers.ToProtobufString(recoveryCode),
                NewPassword = newPassword,
            };

            var resultRecoverPassword = await RecoverPasswordAsync(message, cancellationToken);

            return resultRecoverPassword;
        }

        /// <summary>
        /// RefreshDirectoryWatches command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task RefreshDirectoryWatchesAsync(
            TresorId tresorId,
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
            // RefreshDirectoryWatches carries only routing data, userspace and tresor. The message
            // is null and the EmptyResult is discarded.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RefreshDirectoryWatches, Topic.Types.Type.RefreshDirectoryWatchesResult, UserspaceId.Value, tresorId, default, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RefreshTresorList command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task RefreshTresorListAsync(
            CancellationToken cancellationToken = default)
        {
            if (!UserspaceId.HasValue || !UserspaceId.Value.HasValue || UserspaceId.Value.Value == 0)
            {
                throw new InvalidOperationException("userspaceId");
            }
            // RefreshTresorList needs only the userspace id. Every other routing slot is default
            // and the message is null.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RefreshTresorList, Topic.Types.Type.RefreshTresorListResult, UserspaceId.Value, default, default, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RemoveDomainMember command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and id.</para>
        /// </remarks>
        public virtual async Task RemoveDomainMemberAsync(
            Id id,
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
            // RemoveDomainMember fills the id slot and forwards no tresor id at all, unlike
            // RemoveTresorMember below, which forwards its optional tresorId.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RemoveDomainMember, Topic.Types.Type.RemoveDomainMemberResult, UserspaceId.Value, default, id, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RemoveLiveLink command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task RemoveLiveLinkAsync(
            Id id,
            TresorId tresorId = default,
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
            // RemoveLiveLink forwards tresorId without checking it, so a default tresor id is sent
            // as is next to the required id.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RemoveLiveLink, Topic.Types.Type.RemoveLiveLinkResult, UserspaceId.Value, tresorId, id, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RemoveTemporaryDirectoryWatchItem command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<RemoveTemporaryDirectoryWatchItemResult> RemoveTemporaryDirectoryWatchItemAsync(
            TresorId tresorId,
            TemporaryDirectoryWatchItem message,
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
            // RemoveTemporaryDirectoryWatchItem follows the tresor-scoped pattern: both the
            // userspace and tresor checks have passed before the TemporaryDirectoryWatchItem
            // payload is sent.
            var resultRemoveTemporaryDirectoryWatchItemResult = await SendMessageAsync<RemoveTemporaryDirectoryWatchItemResult>(Topic.Types.Type.RemoveTemporaryDirectoryWatchItem, Topic.Types.Type.RemoveTemporaryDirectoryWatchItemResult, UserspaceId.Value, tresorId, default, default, default, message, cancellationToken);

            return resultRemoveTemporaryDirectoryWatchItemResult;
        }

        /// <summary>
        /// RemoveTemporaryDirectoryWatchItem command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId and tresor_id.</para>
        /// </remarks>
        public virtual async Task<RemoveTemporaryDirectoryWatchItemResult> RemoveTemporaryDirectoryWatchItemAsync(
            TresorId tresorId,
            string relPath = default,
            bool isDirectory = default,
            bool isTrash = default,
            CancellationToken cancellationToken = default)
        {
            // IsDirectory and IsTrash are plain bools, so leaving them out sends false, which
            // cannot be told apart from an explicit false. relPath is converted with
            // ToProtobufString like the other paths.
            var message = new TemporaryDirectoryWatchItem
            {
                RelPath = Helpers.ToProtobufString(relPath),
                IsDirectory = isDirectory,
                IsTrash = isTrash,
            };

            var resultRemoveTemporaryDirectoryWatchItem = await RemoveTemporaryDirectoryWatchItemAsync(tresorId, message, cancellationToken);

            return resultRemoveTemporaryDirectoryWatchItem;
        }

        /// <summary>
        /// RemoveTransferGroup command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task RemoveTransferGroupAsync(
            Id id,
            TresorId tresorId = default,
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
            // RemoveTransferGroup is shaped like RemoveLiveLink: the id is required, tresorId is
            // optional and unchecked, and there is no payload.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RemoveTransferGroup, Topic.Types.Type.RemoveTransferGroupResult, UserspaceId.Value, tresorId, id, default, default, null, cancellationToken);
        }

        /// <summary>
        /// RemoveTresorMember command.
        /// </summary>
        /// <remarks>
        /// <para><b>Automatically set property:</b> userspaceId.</para>
        /// </remarks>
        public virtual async Task RemoveTresorMemberAsync(
            Id id,
            TresorId tresorId = default,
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
            // RemoveTresorMember sends the required id with the optional tresorId as given. The
            // message is null and the EmptyResult is discarded.
            await SendMessageAsync<EmptyResult>(Topic.Types.Type.RemoveTresorMember, Topic.Types.Type.RemoveTresorMemberResult, UserspaceId.Value, tresorId, id, default, default, null, cancellationToken);
        }
    }
}
