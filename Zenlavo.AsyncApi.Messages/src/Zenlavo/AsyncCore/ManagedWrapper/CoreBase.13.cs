/*
 * Part of the CoreBase partial class, holding a static polling loop and a set of instance request
 * methods. The loop drains one subscriber's native message queue, raises each message through
 * MessageReceivedEvent, and backs off while the queue is empty. Each request method reads
 * UserspaceId, requires it and any tresor or id argument to be present and nonzero, then passes a
 * request type, expected result type, ids and payload to SendMessageAsync. Each convenience
 * overload builds the protobuf payload from plain arguments and forwards to the overload that
 * takes the message, so the checks live in one place. The idle delay is a static property, so
 * every loop that runs shares it.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using Garrimex.Asyncapi.Messages;
using Type = Garrimex.Asyncapi.Messages.Topic.Types.Type;
using Severity = Garrimex.Asyncapi.Messages.Log.Types.Severity;


namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        #region MessageReaderTask

        /// <summary>
        /// With the defaults, successive empty polls wait 125, 250, 375 and so on up to 1000 ms,
        /// then stay at 1000 ms until a message arrives.
        /// </summary>
        public static uint MessageReaderTaskIdleMinDelayInMs { get; set; } = 125;
        public static uint MessageReaderTaskIdleDelayStepInMs { get; set; } = 125;
        public static uint MessageReaderTaskIdleMaxDelayInMs { get; set; } = 1000;
        /// <summary>
        /// Only the loop writes this value. Between iterations it can sit one step above the
        /// maximum, because the step is added after the wait; the clamp at the next empty poll
        /// pulls it back.
        /// </summary>
        public static uint MessageReaderTaskIdleCurrentDelayInMs { get; private set; } = MessageReaderTaskIdleMinDelayInMs;

        /// <summary>
        /// The initial and maximum count are both 1, so at most one caller holds it at a time.
        /// </summary>
        private static SemaphoreSlim InitSemaphore { get; } = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Runs until MessageReaderCancellationToken is cancelled. The cancellation check sits
        /// outside the try, so its OperationCanceledException ends the task rather than being
        /// logged and swallowed.
        /// </summary>
        private static async Task ProcessMessagesAsync(Subscriber subscriber)
        {
            while (true)
            {
                MessageReaderCancellationToken.Token.ThrowIfCancellationRequested();

                try
                {
                    // The count is checked first so that an empty queue leads to a wait instead of
                    // a GetMessage call.
                    if (NativeCore.GetMessageCount(subscriber) == 0)
                    {
                        // The clamp keeps the wait within the min and max settings, even if they
                        // were changed at run time. If min is set above max, Math.Max makes min
                        // win.
                        MessageReaderTaskIdleCurrentDelayInMs = Math.Max(MessageReaderTaskIdleMinDelayInMs, Math.Min(MessageReaderTaskIdleMaxDelayInMs, MessageReaderTaskIdleCurrentDelayInMs));
                        // The wait does not observe the cancellation token, so a cancel is only
                        // noticed after the current delay ends, up to the max setting.
                        await Task.Delay((int)MessageReaderTaskIdleCurrentDelayInMs);

                        MessageReaderTaskIdleCurrentDelayInMs += MessageReaderTaskIdleDelayStepInMs;
                        continue;
                    }

                    // Any non-empty poll resets the back-off, so the next quiet spell starts again
                    // at the minimum delay.
                    MessageReaderTaskIdleCurrentDelayInMs = MessageReaderTaskIdleMinDelayInMs;

                    var message = NativeCore.GetMessage(subscriber);
                    // A null message is skipped without raising the event. The back-off has still
                    // been reset, because the count was nonzero.
                    if (message != null)
                    {
                        // Handlers run synchronously on this loop, so a slow handler delays the
                        // next poll, and an exception from a handler lands in the catch below.
                        MessageReceivedEvent?.Invoke(message);
                    }
                }
                catch (Exception e)
                {
                    // After logging and raising the global event, the loop continues at once with
                    // no wait. A call that keeps failing therefore repeats without delay.
                    LogExceptionWithoutResultWait(Severity.Error, e);
                    GlobalUnhandledExceptionEvent?.Invoke(new CoreUnhandledExceptionArgs(e));
                }
            }
        }

        #endregion



        /// <summary>
        /// A static setting with a default of 10, shared by all instances.
        /// </summary>
        public static ushort DestroyTimeout { get; set; } = 10;

        #region UnwatchTresorActivityAsync

        /// <summary>
        /// EmptyResult means only completion or an exception matters to the caller.
        /// </summary>
        public virtual async Task UnwatchTresorActivityAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
        {
            // UserspaceId is read once into a local, so the checks and the send use the same
            // value. It must be present at both nullable levels and nonzero; otherwise this throws
            // InvalidOperationException, because the fault is in the object's state, not in an
            // argument.
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            // A missing or zero tresor id is rejected before anything is sent, with the parameter
            // name given as "tresor_id".
            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            await SendMessageAsync<EmptyResult>(Type.UnwatchTresorActivity, Type.UnwatchTresorActivityResult, userspaceId.Value, tresorId, cancellationToken: cancellationToken);
        }

        #endregion

        #region UploadAsync

        /// <summary>
        /// The message is sent as given; only the ids are validated here.
        /// </summary>
        public virtual async Task<UploadResult> UploadAsync(TresorId tresorId, Upload message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<UploadResult>(Type.Upload, Type.UploadResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// By default, any directory or file collision is reported as an error rather than
        /// resolved.
        /// </summary>
        public virtual async Task<UploadResult> UploadAsync(TresorId tresorId, string targetDirPath = null, IEnumerable<Upload.Types.Item> items = null, Move.Types.DirectoryCollisionHandling directoryCollisionHandling = Move.Types.DirectoryCollisionHandling.ErrorOnDirectoryCollision, Move.Types.FileCollisionHandling fileCollisionHandling = Move.Types.FileCollisionHandling.ErrorOnFileCollision, bool ignoreSameFileStats = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new Upload { TargetDirPath = targetDirPath.ToProtobufString(), DirectoryCollisionHandling = directoryCollisionHandling, FileCollisionHandling = fileCollisionHandling, IgnoreSameFileStats = ignoreSameFileStats };
            // The repeated Item field is filled from items through SafeAddRange.
            msg.Item.SafeAddRange(items);

            // The ids are checked only in the forwarded overload, so the message is built even
            // when the call then throws.
            return await this.UploadAsync(tresorId, msg, cancellationToken);
        }

        #endregion

        #region UploadFileDirectlyAsync

        /// <summary>
        /// Same id checks as the other tresor-scoped requests; the payload itself is not inspected.
        /// </summary>
        public virtual async Task<UploadFileDirectlyResult> UploadFileDirectlyAsync(TresorId tresorId, UploadFileDirectly message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<UploadFileDirectlyResult>(Type.UploadFileDirectly, Type.UploadFileDirectlyResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// An originalSize of 0 is sent as given, and a null content is sent as empty. No check
        /// is made on them here.
        /// </summary>
        public virtual async Task<UploadFileDirectlyResult> UploadFileDirectlyAsync(TresorId tresorId, string fileId = null, string etag = null, ulong originalSize = 0, ByteString content = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new UploadFileDirectly { FileId = fileId.ToProtobufString(), Etag = etag.ToProtobufString(), OriginalSize = originalSize, Content = content ?? ByteString.Empty };

            return await UploadFileDirectlyAsync(tresorId, msg, cancellationToken);
        }

        #endregion

        #region ValidateSyncPathAsync

        /// <summary>
        /// Both ids are checked before the path is sent for validation.
        /// </summary>
        public virtual async Task<ValidateSyncPathResult> ValidateSyncPathAsync(TresorId tresorId, FSPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<ValidateSyncPathResult>(Type.ValidateSyncPath, Type.ValidateSyncPathResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// A null path goes through ToProtobufString before it is placed in the FSPath message.
        /// </summary>
        public virtual async Task<ValidateSyncPathResult> ValidateSyncPathAsync(TresorId tresorId, string path = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new FSPath { Path = path.ToProtobufString() };

            return await ValidateSyncPathAsync(tresorId, msg, cancellationToken);
        }

        #endregion

        #region ValidateSyncPathForNewTresorAsync

        /// <summary>
        /// There is no tresor argument, so only the userspace id is checked before sending.
        /// </summary>
        public virtual async Task<ValidateSyncPathForNewTresorResult> ValidateSyncPathForNewTresorAsync(FSPath message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            return await SendMessageAsync<ValidateSyncPathForNewTresorResult>(Type.ValidateSyncPathForNewTresor, Type.ValidateSyncPathForNewTresorResult, userspaceId.Value, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Wraps the path in an FSPath and forwards to the overload above.
        /// </summary>
        public virtual async Task<ValidateSyncPathForNewTresorResult> ValidateSyncPathForNewTresorAsync(string path = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new FSPath { Path = path.ToProtobufString() };

            return await ValidateSyncPathForNewTresorAsync(msg, cancellationToken);
        }

        #endregion

        #region ValidateTestUserAsync

        /// <summary>
        /// No payload and no tresor: only the userspace id is checked, and EmptyResult carries no
        /// data back.
        /// </summary>
        public virtual async Task ValidateTestUserAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            await SendMessageAsync<EmptyResult>(Type.ValidateTestUser, Type.ValidateTestUserResult, userspaceId.Value, cancellationToken: cancellationToken);
        }

        #endregion

        #region WatchDirectoryAsync

        /// <summary>
        /// The watch request carries the userspace and tresor ids plus the WatchDirectory payload.
        /// </summary>
        public virtual async Task<WatchDirectoryResult> WatchDirectoryAsync(TresorId tresorId, WatchDirectory message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<WatchDirectoryResult>(Type.WatchDirectory, Type.WatchDirectoryResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// Priority defaults to 0 and includeTrash to false; both are copied into the message
        /// unchanged.
        /// </summary>
        public virtual async Task<WatchDirectoryResult> WatchDirectoryAsync(TresorId tresorId, string relPath = null, bool includeTrash = false, uint priority = 0, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new WatchDirectory { RelPath = relPath.ToProtobufString(), IncludeTrash = includeTrash, Priority = priority };

            return await WatchDirectoryAsync(tresorId, msg, cancellationToken);
        }

        #endregion

        #region WatchDomainDevicesAsync

        /// <summary>
        /// Validates a plain Id instead of a tresor id, with a zero or missing id rejected as "id".
        /// The id is passed to SendMessageAsync by name because no tresor id is supplied.
        /// </summary>
        public virtual async Task WatchDomainDevicesAsync(Id id, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!id.HasValue || id.Value == 0ul)
                throw new ArgumentOutOfRangeException("id");

            await SendMessageAsync<EmptyResult>(Type.WatchDomainDevices, Type.WatchDomainDevicesResult, userspaceId.Value, id: id, cancellationToken: cancellationToken);
        }

        #endregion

        #region WatchFileVersionsAsync

        /// <summary>
        /// Same validation as the other tresor-scoped watches before the RelPathWithTrash payload
        /// is sent.
        /// </summary>
        public virtual async Task<WatchFileVersionsResult> WatchFileVersionsAsync(TresorId tresorId, RelPathWithTrash message, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            return await SendMessageAsync<WatchFileVersionsResult>(Type.WatchFileVersions, Type.WatchFileVersionsResult, userspaceId.Value, tresorId, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// isTrash is copied into the IsTrash field of the message as given.
        /// </summary>
        public virtual async Task<WatchFileVersionsResult> WatchFileVersionsAsync(TresorId tresorId, string relPath = null, bool isTrash = false, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new RelPathWithTrash { RelPath = relPath.ToProtobufString(), IsTrash = isTrash };

            return await WatchFileVersionsAsync(tresorId, msg, cancellationToken);
        }

        #endregion

        #region WatchLiveLinkAccessLogAsync

        /// <summary>
        /// Only id must be present and nonzero. tresorId is optional and not checked, so its
        /// default value is sent as is alongside the id.
        /// </summary>
        public virtual async Task<WatchLiveLinkAccessLogResult> WatchLiveLinkAccessLogAsync(Id id, WatchLiveLinkAccessLog message, TresorId tresorId = default(TresorId), CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!id.HasValue || id.Value == 0ul)
                throw new ArgumentOutOfRangeException("id");

            return await SendMessageAsync<WatchLiveLinkAccessLogResult>(Type.WatchLiveLinkAccessLog, Type.WatchLiveLinkAccessLogResult, userspaceId.Value, tresorId, id, message: message, cancellationToken: cancellationToken);
        }

        /// <summary>
        /// A pageSize of 0 is sent unchanged; no minimum is enforced here.
        /// </summary>
        public virtual async Task<WatchLiveLinkAccessLogResult> WatchLiveLinkAccessLogAsync(Id id, TresorId tresorId = default(TresorId), uint pageSize = 0, CancellationToken cancellationToken = default(CancellationToken))
        {
            var msg = new WatchLiveLinkAccessLog { PageSize = pageSize };

            return await WatchLiveLinkAccessLogAsync(id, msg, tresorId, cancellationToken);
        }

        #endregion

        #region WatchTresorActivityAsync

        /// <summary>
        /// The counterpart of UnwatchTresorActivityAsync, with the same checks and EmptyResult.
        /// </summary>
        public virtual async Task WatchTresorActivityAsync(TresorId tresorId, CancellationToken cancellationToken = default(CancellationToken))
        {
            var userspaceId = UserspaceId;
            if (!userspaceId.HasValue || !userspaceId.Value.HasValue || userspaceId.Value.Value == 0ul)
                throw new InvalidOperationException("userspaceId");

            if (!tresorId.HasValue || tresorId.Value == 0ul)
                throw new ArgumentOutOfRangeException("tresor_id");

            await SendMessageAsync<EmptyResult>(Type.WatchTresorActivity, Type.WatchTresorActivityResult, userspaceId.Value, tresorId, cancellationToken: cancellationToken);
        }

        #endregion
    }
}
