/*
 * Request methods on CoreBase for uploads, sync-path checks, email and fingerprint checks, and
 * watch subscriptions, plus process-wide settings and the exception types that carry a failed
 * reply. Each typed overload reads UserspaceId, validates it and any required tresor or item id,
 * then calls SendMessageAsync with a request topic, the expected result topic, the identifiers in
 * fixed positional slots and the protobuf payload. Each convenience overload builds that payload
 * from plain arguments and delegates to its typed twin, so validation lives in one place per
 * request. CheckForMessageProcessorErrorState gates requests on the state of the shared message
 * processor task.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;

using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

// ReSharper disable CheckNamespace
// ReSharper disable StyleCop.SA1623
// ReSharper disable UnusedMember.Global
// ReSharper disable PossibleMultipleEnumeration

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Static, so one value is shared by every CoreBase subclass and instance, and a change
        /// made through any of them is seen by all. Unsigned, so negative intervals cannot be set.
        /// </summary>
        public static uint MessageReaderTaskCheckInterruptionInMs { get; set; } = 500;
        /// <summary>
        /// Starts at zero and has a public setter like the other settings here, so callers may
        /// change it at any time after start-up.
        /// </summary>
        public static uint GeneralMessageTimeoutInMs { get; set; } = 0;
        /// <summary>
        /// This and the next setting are ushort and carry no unit in their names, so any value is
        /// capped at 65535.
        /// </summary>
        public static ushort MessageLoopDestroyTimeout { get; set; } = 10;
        public static ushort CoreDestroyTimeout { get; set; } = 0;
        
        /// <summary>
        /// Initial and maximum count of one make this an awaitable mutex: one holder at a time,
        /// with later waiters queued until Release. Being static, it serialises across all
        /// instances rather than per instance.
        /// </summary>
        private static SemaphoreSlim InitSemaphore { get; } = new SemaphoreSlim(1, 1);

        private static MessageProcessorInternalStatusEnum _messageProcessorInternalStatus = MessageProcessorInternalStatusEnum.Stopped;
        public enum MessageProcessorInternalStatusEnum
        {
            /// <summary>
            /// Pinned to zero, so a default-initialised value of the enum reads as Stopped; Running
            /// follows as one.
            /// </summary>
            Stopped = 0,
            Running,
        }

        
        /// <summary>
        /// Lets requests through only while the processor task exists and has not reached a
        /// terminal state. Example: a status of Running or WaitingForActivation passes, while a
        /// null status, Faulted, Canceled or RanToCompletion throws WrapperInInvalidStateException
        /// with the status in its text. The method changes no state, so a caller that gets the
        /// throw will keep getting it until the status changes.
        /// </summary>
        internal static void CheckForMessageProcessorErrorState()
        {
            if (MessageProcessorStatus == null ||
                MessageProcessorStatus == TaskStatus.Faulted ||
                MessageProcessorStatus == TaskStatus.Canceled ||
                MessageProcessorStatus == TaskStatus.RanToCompletion)
                throw new WrapperInInvalidStateException($"Message processor task is in invalid state ({MessageProcessorStatus}). Destroy and ReInit required.");
        }

        /// <summary>
        /// Checked before each request starts waiting for its reply: a reader loop that has ended
        /// would leave the request waiting for good.
        /// </summary>
        static void BeforeSubscribe()
        {
            CheckForMessageProcessorErrorState();
        }

        /// <summary>
        /// Typed form: takes a ready Upload message and only validates identifiers before sending.
        /// The convenience overload below builds the message and ends up here, so both paths share
        /// these checks.
        /// </summary>
        public virtual Task<UploadResult> UploadAsync(TresorId tresorId, Upload message, CancellationToken cancellationToken = default)
        {
            // The property is read once into a local, so the value that passes the checks is the
            // same value that is sent, even if UserspaceId changes meanwhile. Both HasValue layers
            // must be true and the number non-zero; otherwise InvalidOperationException, since the
            // fault is the wrapper's state, not an argument.
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            // An unset or zero tresor id is rejected before anything is sent. The exception names
            // the parameter by a wire-style string rather than the C# parameter name.
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            // Arguments are positional: request topic, result topic, userspace, then the tresor
            // slot, the id slot and two slots left default, then the payload. Upload fills only
            // the tresor slot, so putting a tresor id in the id slot would send it under a
            // different field.
            return SendMessageAsync<UploadResult>(
                Topic.Types.Type.UploadRequest,
                Topic.Types.Type.UploadResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(UploadAsync));
        }
        /// <summary>
        /// Every field is optional. The defaults pick ErrorOnDirectoryCollision,
        /// ErrorOnFileCollision and the CloudBrowser source, with restore-from-trash and
        /// even-if-same-content off.
        /// </summary>
        public virtual Task<UploadResult> UploadAsync(TresorId tresorId, string targetDirPath = null, System.Collections.Generic.IEnumerable<Upload.Types.Item> items = null, Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision, Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision, bool enableRestoreFromTrash = false, RelPathChanged.Types.Source source = RelPathChanged.Types.Source.CloudBrowser, bool evenIfSameContent = false, CancellationToken cancellationToken = default)
        {
            // Scalar fields are set in the initialiser. The repeated Item field has no setter in
            // generated protobuf C# code, so items are added to the existing collection
            // afterwards.
            var message = new Upload
            {
                TargetDirPath = targetDirPath.ToProtobufString(),
                DirectoryCollisionHandling = directoryCollisionHandling,
                FileCollisionHandling = fileCollisionHandling,
                EnableRestoreFromTrash = enableRestoreFromTrash,
                Source = source,
                EvenIfSameContent = evenIfSameContent,
            };
            // items defaults to null and is handed to SafeAddRange unchanged.
            message.Item.SafeAddRange(items);

            return UploadAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Addressed by a generic Id, so the id goes in the fifth argument and the tresor slot
        /// stays default. The id error uses nameof, so it names the C# parameter.
        /// </summary>
        public virtual Task<UploadFileRequestResult> UploadFileRequestAsync(Id id, UploadFileRequest message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0)
                throw new System.ArgumentOutOfRangeException(nameof(id));

            return SendMessageAsync<UploadFileRequestResult>(
                Topic.Types.Type.UploadFileRequest,
                Topic.Types.Type.UploadFileRequestResult,
                realUserspaceId.Value,
                default,
                id,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(UploadFileRequestAsync));
        }
        /// <summary>
        /// Builds an UploadFileRequest holding only the given items and delegates, so the
        /// identifier checks happen in the typed overload.
        /// </summary>
        public virtual Task<UploadFileRequestResult> UploadFileRequestAsync(Id id, System.Collections.Generic.IEnumerable<UploadFileRequest.Types.Item> items = null, CancellationToken cancellationToken = default)
        {
            var message = new UploadFileRequest();
            message.Item.SafeAddRange(items);

            return UploadFileRequestAsync(id, message, cancellationToken);
        }
        public virtual Task<ValidateSyncPathResult> ValidateSyncPathAsync(TresorId tresorId, FSPath message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<ValidateSyncPathResult>(
                Topic.Types.Type.ValidateSyncPathRequest,
                Topic.Types.Type.ValidateSyncPathResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(ValidateSyncPathAsync));
        }
        /// <summary>
        /// Wraps one path string in FSPath via ToProtobufString and delegates to the tresor-scoped
        /// check.
        /// </summary>
        public virtual Task<ValidateSyncPathResult> ValidateSyncPathAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default)
        {
            var message = new FSPath
            {
                Path = path.ToProtobufString(),
            };

            return ValidateSyncPathAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Only the userspace is checked, and all four identifier slots go out as default.
        /// </summary>
        public virtual Task<ValidateSyncPathForNewTresorResult> ValidateSyncPathForNewTresorAsync(FSPath message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");

            return SendMessageAsync<ValidateSyncPathForNewTresorResult>(
                Topic.Types.Type.ValidateSyncPathForNewTresorRequest,
                Topic.Types.Type.ValidateSyncPathForNewTresorResult,
                realUserspaceId.Value,
                default,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(ValidateSyncPathForNewTresorAsync));
        }
        public virtual Task<ValidateSyncPathForNewTresorResult> ValidateSyncPathForNewTresorAsync(string path = null, CancellationToken cancellationToken = default)
        {
            var message = new FSPath
            {
                Path = path.ToProtobufString(),
            };

            return ValidateSyncPathForNewTresorAsync(message, cancellationToken);
        }
        /// <summary>
        /// Sends a null payload and expects EmptyResult. The return type is the plain Task, which
        /// Task&lt;EmptyResult&gt; satisfies, so callers can await completion or failure but get no
        /// value.
        /// </summary>
        public virtual Task ValidateTestUserAsync(CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");

            return SendMessageAsync<EmptyResult>(
                Topic.Types.Type.ValidateTestUserRequest,
                Topic.Types.Type.ValidateTestUserResult,
                realUserspaceId.Value,
                default,
                default,
                default,
                default,
                null,
                cancellationToken,
                callerMemberName: nameof(ValidateTestUserAsync));
        }
        /// <summary>
        /// The payload type is VerifyEmailForLiveLink, shared with VerifyEmailForLiveLinkAsync.
        /// This variant addresses its target by Id in the fifth slot, while the live-link variant
        /// uses the tresor slot.
        /// </summary>
        public virtual Task<VerifyEmailForFileRequestLinkResult> VerifyEmailForFileRequestLinkAsync(Id id, VerifyEmailForLiveLink message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0)
                throw new System.ArgumentOutOfRangeException(nameof(id));

            return SendMessageAsync<VerifyEmailForFileRequestLinkResult>(
                Topic.Types.Type.VerifyEmailForFileRequestLink,
                Topic.Types.Type.VerifyEmailForFileRequestLinkResult,
                realUserspaceId.Value,
                default,
                id,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(VerifyEmailForFileRequestLinkAsync));
        }
        /// <summary>
        /// Email and verification code are both optional strings copied into the payload before
        /// delegating.
        /// </summary>
        public virtual Task<VerifyEmailForFileRequestLinkResult> VerifyEmailForFileRequestLinkAsync(Id id, string email = null, string verificationCode = null, CancellationToken cancellationToken = default)
        {
            var message = new VerifyEmailForLiveLink
            {
                Email = email.ToProtobufString(),
                VerificationCode = verificationCode.ToProtobufString()
            };

            return VerifyEmailForFileRequestLinkAsync(id, message, cancellationToken);
        }
        public virtual Task<VerifyEmailForLiveLinkResult> VerifyEmailForLiveLinkAsync(TresorId tresorId, VerifyEmailForLiveLink message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<VerifyEmailForLiveLinkResult>(
                Topic.Types.Type.VerifyEmailForLiveLink,
                Topic.Types.Type.VerifyEmailForLiveLinkResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(VerifyEmailForLiveLinkAsync));
        }
        public virtual Task<VerifyEmailForLiveLinkResult> VerifyEmailForLiveLinkAsync(TresorId tresorId, string email = null, string verificationCode = null, CancellationToken cancellationToken = default)
        {
            var message = new VerifyEmailForLiveLink
            {
                Email = email.ToProtobufString(),
                VerificationCode = verificationCode.ToProtobufString()
            };

            return VerifyEmailForLiveLinkAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Tresor-scoped: the fingerprint and relative path travel in the payload, and the tresor
        /// goes in the fourth slot.
        /// </summary>
        public virtual Task<VerifyTresorFingerprintResult> VerifyTresorFingerprintAsync(TresorId tresorId, VerifyTresorFingerprint message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<VerifyTresorFingerprintResult>(
                Topic.Types.Type.VerifyTresorFingerprintRequest,
                Topic.Types.Type.VerifyTresorFingerprintResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(VerifyTresorFingerprintAsync));
        }
        public virtual Task<VerifyTresorFingerprintResult> VerifyTresorFingerprintAsync(TresorId tresorId, string fingerprint = null, string relPath = null, CancellationToken cancellationToken = default)
        {
            var message = new VerifyTresorFingerprint
            {
                Fingerprint = fingerprint.ToProtobufString(),
                RelPath = relPath.ToProtobufString(),
            };

            return VerifyTresorFingerprintAsync(tresorId, message, cancellationToken);
        }
        public virtual Task<WatchDirectoryResult> WatchDirectoryAsync(TresorId tresorId, WatchDirectory message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<WatchDirectoryResult>(
                Topic.Types.Type.WatchDirectoryRequest,
                Topic.Types.Type.WatchDirectoryResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(WatchDirectoryAsync));
        }
        /// <summary>
        /// priority defaults to 0 and includeTrash to false. All three values are copied into
        /// WatchDirectory before delegating.
        /// </summary>
        public virtual Task<WatchDirectoryResult> WatchDirectoryAsync(TresorId tresorId, string relPath = null, bool includeTrash = false, uint priority = default, CancellationToken cancellationToken = default)
        {
            var message = new WatchDirectory
            {
                RelPath = relPath.ToProtobufString(),
                IncludeTrash = includeTrash,
                Priority = priority
            };

            return WatchDirectoryAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// Sends only the id, with no payload. As with ValidateTestUserAsync, the EmptyResult is
        /// hidden behind a plain Task.
        /// </summary>
        public virtual Task WatchDomainDevicesAsync(Id id, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0)
                throw new System.ArgumentOutOfRangeException(nameof(id));

            return SendMessageAsync<EmptyResult>(
                Topic.Types.Type.WatchDomainDevicesRequest,
                Topic.Types.Type.WatchDomainDevicesResult,
                realUserspaceId.Value,
                default,
                id,
                default,
                default,
                null,
                cancellationToken,
                callerMemberName: nameof(WatchDomainDevicesAsync));
        }
        public virtual Task<WatchFileVersionsResult> WatchFileVersionsAsync(TresorId tresorId, RelPathWithTrash message, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<WatchFileVersionsResult>(
                Topic.Types.Type.WatchFileVersionsRequest,
                Topic.Types.Type.WatchFileVersionsResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(WatchFileVersionsAsync));
        }
        /// <summary>
        /// isTrash is copied to IsTrash next to the path in the payload.
        /// </summary>
        public virtual Task<WatchFileVersionsResult> WatchFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default)
        {
            var message = new RelPathWithTrash
            {
                RelPath = relPath.ToProtobufString(),
                IsTrash = isTrash,
            };

            return WatchFileVersionsAsync(tresorId, message, cancellationToken);
        }
        /// <summary>
        /// The only request here that fills both the tresor and id slots. Only id is validated;
        /// tresorId is optional and passed through as given. Example: a call for id 7 without a
        /// tresor sends 7 in the id slot and a default tresor id.
        /// </summary>
        public virtual Task<WatchLiveLinkAccessLogResult> WatchLiveLinkAccessLogAsync(Id id, WatchLiveLinkAccessLog message, TresorId tresorId = default, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!id.HasValue || id.Value == 0)
                throw new System.ArgumentOutOfRangeException(nameof(id));

            return SendMessageAsync<WatchLiveLinkAccessLogResult>(
                Topic.Types.Type.WatchLiveLinkAccessLogRequest,
                Topic.Types.Type.WatchLiveLinkAccessLogResult,
                realUserspaceId.Value,
                tresorId,
                id,
                default,
                default,
                message,
                cancellationToken,
                callerMemberName: nameof(WatchLiveLinkAccessLogAsync));
        }
        /// <summary>
        /// pageSize defaults to 0 and is the only payload field set; tresorId is forwarded
        /// unchanged.
        /// </summary>
        public virtual Task<WatchLiveLinkAccessLogResult> WatchLiveLinkAccessLogAsync(Id id, TresorId tresorId = default, uint pageSize = default, CancellationToken cancellationToken = default)
        {
            var message = new WatchLiveLinkAccessLog
            {
                PageSize = pageSize,
            };

            return WatchLiveLinkAccessLogAsync(id, message, tresorId, cancellationToken);
        }
        /// <summary>
        /// Tresor-scoped with no payload, and EmptyResult hidden behind Task, like the other
        /// body-less requests here.
        /// </summary>
        public virtual Task WatchTresorActivityAsync(TresorId tresorId, CancellationToken cancellationToken = default)
        {
            var realUserspaceId = UserspaceId;
            if (!realUserspaceId.HasValue || !realUserspaceId.Value.HasValue || realUserspaceId.Value.Value == 0)
                throw new System.InvalidOperationException("userspaceId");
            if (!tresorId.HasValue || tresorId.Value == 0)
                throw new System.ArgumentOutOfRangeException("tresor_id");

            return SendMessageAsync<EmptyResult>(
                Topic.Types.Type.WatchTresorActivityRequest,
                Topic.Types.Type.WatchTresorActivityResult,
                realUserspaceId.Value,
                tresorId,
                default,
                default,
                default,
                null,
                cancellationToken,
                callerMemberName: nameof(WatchTresorActivityAsync));
        }
    }

    /// <summary>
    /// Typed variant that also exposes the reply through ProtoWrapper&lt;T&gt;. The constraints
    /// (reference type, IMessage, parameterless constructor) fit generated protobuf message
    /// classes.
    /// </summary>
    public sealed class CoreException<T> : CoreException
        where T : class, IMessage, new()
    {
        /// <summary>
        /// Hides the base Result. Read through CoreException&lt;T&gt;, it yields the wrapper; read
        /// through a CoreException reference, it yields the raw MessageResult, which the base
        /// constructor still stores.
        /// </summary>
        public ProtoWrapper<T> Result { get; }

        /// <summary>
        /// Internal, so only this assembly can raise it. The base constructor runs first, then the
        /// same MessageResult reference is passed to ProtoWrapper&lt;T&gt;.
        /// </summary>
        internal CoreException(MessageResult result, Error error) : base(result, error)
        {
            Result = new ProtoWrapper<T>(result);
        }
    }

    /// <summary>
    /// Carries the raw reply and the Error together. No message string is passed to the Exception
    /// base constructor.
    /// </summary>
    public class CoreException : Exception
    {
        public MessageResult Result { get; }
        public Error Error { get; }

        /// <summary>
        /// Routed through ToString, so Message and ToString both give the text of Result. Error is
        /// not part of that text and must be read from its property.
        /// </summary>
        public override string Message => ToString();

        internal CoreException(MessageResult result, Error error)
        {
            Result = result;
            Error = error;
        }

        /// <summary>
        /// Replaces Exception.ToString, so the output holds only Result's text, without the
        /// exception type or stack trace.
        /// </summary>
        public override string ToString() => Result.ToString();
    }
}
