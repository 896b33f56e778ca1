/*
 * Turns incoming topic messages into typed .NET events and provides static helpers that log
 * exceptions. MessageReceived reads the topic type of one message and raises the matching instance
 * event with a ProtoWrapper built from the message result. State-update and added topics carry a
 * typed payload. Removed topics carry Empty and are raised on events declared with the non-generic
 * CoreEventDelegate. Static events using CoreGlobalEventDelegate are declared alongside, but
 * MessageReceived raises only the instance events. LogExceptionAsync routes through LogAsync,
 * while LogExceptionWithoutResultWait sends a Log message itself, bracketed by _coreCounter and
 * skipped when the core is not initialized or its reader is cancelled.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        #region Event handling

        /// <summary>
        /// Dispatches one message to at most one event, chosen only by result.Topic.Type. Because
        /// the calls use ?.Invoke, the ProtoWrapper argument is built only when the event has at
        /// least one subscriber. When nobody listens, the payload is never wrapped. The switch has
        /// no default branch, so a topic type with no case here is ignored without error. Handlers
        /// run synchronously inside this call, in subscription order, so a slow handler delays this
        /// dispatch and an exception from a handler leaves this method.
        /// </summary>
        private void MessageReceived(MessageResult result)
        {
            // The generic argument of each ProtoWrapper names the message type the payload is read
            // as. When adding a topic, the event's delegate type and the wrapper type must agree,
            // or the case will not compile.
            switch (result.Topic.Type)
            {
                case Topic.Types.Type.UserspaceStateUpdate:
                    UserspaceStateEvent?.Invoke(this, new ProtoWrapper<UserspaceState>(result));
                    break;

                case Topic.Types.Type.ActiveNotificationStateUpdate:
                    ActiveNotificationStateEvent?.Invoke(this, new ProtoWrapper<ActiveNotificationState>(result));
                    break;

                case Topic.Types.Type.ContactStateUpdate:
                    ContactStateEvent?.Invoke(this, new ProtoWrapper<ContactState>(result));
                    break;

                case Topic.Types.Type.TresorStateUpdate:
                    TresorStateEvent?.Invoke(this, new ProtoWrapper<TresorState>(result));
                    break;

                // The topic is named DiskPathChildrenChange but feeds
                // DirectoryChildrenChangeEvent. Searching by one name will not find the other.
                case Topic.Types.Type.DiskPathChildrenChange:
                    DirectoryChildrenChangeEvent?.Invoke(this, new ProtoWrapper<DirectoryChildrenChange>(result));
                    break;

                case Topic.Types.Type.FileLockStateUpdate:
                    FileLockStateEvent?.Invoke(this, new ProtoWrapper<FileLockState>(result));
                    break;

                case Topic.Types.Type.FileVersionsChange:
                    FileVersionsChangeEvent?.Invoke(this, new ProtoWrapper<FileVersionsChange>(result));
                    break;

                case Topic.Types.Type.LiveLinkStateUpdate:
                    LiveLinkStateEvent?.Invoke(this, new ProtoWrapper<LiveLinkState>(result));
                    break;

                case Topic.Types.Type.LiveLinkAccessLogChange:
                    LiveLinkAccessLogChangeEvent?.Invoke(this, new ProtoWrapper<LiveLinkAccessLogChange>(result));
                    break;

                case Topic.Types.Type.SearchPathMatchesChange:
                    SearchPathMatchesChangeEvent?.Invoke(this, new ProtoWrapper<SearchPathMatchesChange>(result));
                    break;

                // The topic is named RelPathChange, while both the event and payload type are
                // named RelPathChanged.
                case Topic.Types.Type.RelPathChange:
                    RelPathChangedEvent?.Invoke(this, new ProtoWrapper<RelPathChanged>(result));
                    break;

                case Topic.Types.Type.LiveLinkBrowserStateUpdate:
                    LiveLinkBrowserStateEvent?.Invoke(this, new ProtoWrapper<LiveLinkBrowserState>(result));
                    break;

                case Topic.Types.Type.TresorMemberStateUpdate:
                    TresorMemberStateEvent?.Invoke(this, new ProtoWrapper<TresorMemberState>(result));
                    break;

                case Topic.Types.Type.TransferStateUpdate:
                    TransferStateEvent?.Invoke(this, new ProtoWrapper<TransferState>(result));
                    break;

                case Topic.Types.Type.TransferGroupStateUpdate:
                    TransferGroupStateEvent?.Invoke(this, new ProtoWrapper<TransferGroupState>(result));
                    break;

                // ActivityGroupStateUpdate and RecentActivityStateUpdate both read the payload as
                // ActivityGroup but raise different events. A subscriber to one never sees
                // messages of the other topic.
                case Topic.Types.Type.ActivityGroupStateUpdate:
                    ActivityGroupStateEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;

                case Topic.Types.Type.RecentChangeStateUpdate:
                    RecentChangeStateEvent?.Invoke(this, new ProtoWrapper<RecentChangeState>(result));
                    break;

                // The payload type is ActivityGroup, not a RecentActivity-specific type. This
                // matches the ActivityGroup type declared for RecentActivityStateEvent and
                // RecentActivityAddedEvent.
                case Topic.Types.Type.RecentActivityStateUpdate:
                    RecentActivityStateEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;

                case Topic.Types.Type.DomainTresorStateUpdate:
                    DomainTresorStateEvent?.Invoke(this, new ProtoWrapper<DomainTresorState>(result));
                    break;

                case Topic.Types.Type.DomainMemberStateUpdate:
                    DomainMemberStateEvent?.Invoke(this, new ProtoWrapper<DomainMemberState>(result));
                    break;

                case Topic.Types.Type.DomainGroupStateUpdate:
                    DomainGroupStateEvent?.Invoke(this, new ProtoWrapper<DomainGroupState>(result));
                    break;

                case Topic.Types.Type.DomainDeviceStateUpdate:
                    DomainDeviceStateEvent?.Invoke(this, new ProtoWrapper<DomainDeviceState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkStateUpdate:
                    FileRequestLinkStateEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkFileStateUpdate:
                    FileRequestLinkFileStateEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkFileState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkUploaderStateUpdate:
                    FileRequestLinkUploaderStateEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkUploaderState>(result));
                    break;

                // The added cases below reuse the payload type of the matching state-update case.
                // For example, UserspaceAdded and UserspaceStateUpdate both wrap UserspaceState,
                // so one handler method can serve both events.
                case Topic.Types.Type.UserspaceAdded:
                    UserspaceAddedEvent?.Invoke(this, new ProtoWrapper<UserspaceState>(result));
                    break;

                // Removed cases wrap Empty, so handlers receive no payload fields of the removed
                // item. These events are declared with the non-generic CoreEventDelegate, which
                // therefore must accept a ProtoWrapper<Empty>.
                case Topic.Types.Type.UserspaceRemoved:
                    UserspaceRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.ContactAdded:
                    ContactAddedEvent?.Invoke(this, new ProtoWrapper<ContactState>(result));
                    break;

                case Topic.Types.Type.ContactRemoved:
                    ContactRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.TresorAdded:
                    TresorAddedEvent?.Invoke(this, new ProtoWrapper<TresorState>(result));
                    break;

                case Topic.Types.Type.TresorRemoved:
                    TresorRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.FileLockAdded:
                    FileLockAddedEvent?.Invoke(this, new ProtoWrapper<FileLockState>(result));
                    break;

                case Topic.Types.Type.FileLockRemoved:
                    FileLockRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.TresorMemberAdded:
                    TresorMemberAddedEvent?.Invoke(this, new ProtoWrapper<TresorMemberState>(result));
                    break;

                case Topic.Types.Type.TresorMemberRemoved:
                    TresorMemberRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.LiveLinkAdded:
                    LiveLinkAddedEvent?.Invoke(this, new ProtoWrapper<LiveLinkState>(result));
                    break;

                case Topic.Types.Type.LiveLinkRemoved:
                    LiveLinkRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.ActivityGroupAdded:
                    ActivityGroupAddedEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;

                case Topic.Types.Type.ActivityGroupRemoved:
                    ActivityGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.TransferAdded:
                    TransferAddedEvent?.Invoke(this, new ProtoWrapper<TransferState>(result));
                    break;

                case Topic.Types.Type.TransferRemoved:
                    TransferRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.TransferGroupAdded:
                    TransferGroupAddedEvent?.Invoke(this, new ProtoWrapper<TransferGroupState>(result));
                    break;

                case Topic.Types.Type.TransferGroupRemoved:
                    TransferGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.RecentChangeAdded:
                    RecentChangeAddedEvent?.Invoke(this, new ProtoWrapper<RecentChangeState>(result));
                    break;

                case Topic.Types.Type.RecentChangeRemoved:
                    RecentChangeRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.RecentActivityAdded:
                    RecentActivityAddedEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;

                case Topic.Types.Type.RecentActivityRemoved:
                    RecentActivityRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.DomainTresorAdded:
                    DomainTresorAddedEvent?.Invoke(this, new ProtoWrapper<DomainTresorState>(result));
                    break;

                case Topic.Types.Type.DomainTresorRemoved:
                    DomainTresorRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.DomainMemberAdded:
                    DomainMemberAddedEvent?.Invoke(this, new ProtoWrapper<DomainMemberState>(result));
                    break;

                case Topic.Types.Type.DomainMemberRemoved:
                    DomainMemberRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.DomainGroupAdded:
                    DomainGroupAddedEvent?.Invoke(this, new ProtoWrapper<DomainGroupState>(result));
                    break;

                case Topic.Types.Type.DomainGroupRemoved:
                    DomainGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.DomainDeviceAdded:
                    DomainDeviceAddedEvent?.Invoke(this, new ProtoWrapper<DomainDeviceState>(result));
                    break;

                case Topic.Types.Type.DomainDeviceRemoved:
                    DomainDeviceRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkAdded:
                    FileRequestLinkAddedEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkRemoved:
                    FileRequestLinkRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkFileAdded:
                    FileRequestLinkFileAddedEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkFileState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkFileRemoved:
                    FileRequestLinkFileRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkUploaderAdded:
                    FileRequestLinkUploaderAddedEvent?.Invoke(this, new ProtoWrapper<FileRequestLinkUploaderState>(result));
                    break;

                case Topic.Types.Type.FileRequestLinkUploaderRemoved:
                    FileRequestLinkUploaderRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;

                // The LiveLinkBrowser cases are the last ones. A topic type added to
                // Topic.Types.Type needs a case here and an event below before subscribers can
                // receive it.
                case Topic.Types.Type.LiveLinkBrowserAdded:
                    LiveLinkBrowserAddedEvent?.Invoke(this, new ProtoWrapper<LiveLinkBrowserState>(result));
                    break;

                case Topic.Types.Type.LiveLinkBrowserRemoved:
                    LiveLinkBrowserRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
            }
        }

        /// <summary>
        /// A public static entry point that passes config unchanged to InitInternal. It adds no
        /// checks of its own, so validation and repeat-call behavior depend entirely on
        /// InitInternal.
        /// </summary>
        public static void Init(ZenlavoConfig config)
        {
            InitInternal(config);
        }

        #region Userspace Events

        /// <summary>
        /// Raised by MessageReceived for UserspaceStateUpdate topics. It is an instance event, so
        /// only handlers attached to the CoreBase that received the message are called.
        /// </summary>
        public event CoreEventDelegate<UserspaceState> UserspaceStateEvent;

        public event CoreEventDelegate<UserspaceState> UserspaceAddedEvent;

        /// <summary>
        /// Non-generic, because the UserspaceRemoved case passes a ProtoWrapper&lt;Empty&gt; and no
        /// UserspaceState.
        /// </summary>
        public event CoreEventDelegate UserspaceRemovedEvent;
        #endregion

        #region Active Notification Events
        public event CoreEventDelegate<ActiveNotificationState> ActiveNotificationStateEvent;

        #endregion

        #region Contact Events

        public event CoreEventDelegate<ContactState> ContactStateEvent;

        public event CoreEventDelegate<ContactState> ContactAddedEvent;

        public event CoreEventDelegate ContactRemovedEvent;
        #endregion

        #region Tresor Events

        public event CoreEventDelegate<TresorState> TresorStateEvent;

        public event CoreEventDelegate<TresorState> TresorAddedEvent;

        public event CoreEventDelegate TresorRemovedEvent;
        #endregion

        #region Spaces Events

        /// <summary>
        /// Fed by the DiskPathChildrenChange topic, not by a topic named DirectoryChildrenChange.
        /// </summary>
        public event CoreEventDelegate<DirectoryChildrenChange> DirectoryChildrenChangeEvent;

        public event CoreEventDelegate<FileLockState> FileLockStateEvent;

        public event CoreEventDelegate<FileLockState> FileLockAddedEvent;

        public event CoreEventDelegate FileLockRemovedEvent;

        public event CoreEventDelegate<FileVersionsChange> FileVersionsChangeEvent;

        #endregion Spaces Events

        #region LiveLink Events

        public event CoreEventDelegate<LiveLinkState> LiveLinkStateEvent;

        public event CoreEventDelegate<LiveLinkState> LiveLinkAddedEvent;

        public event CoreEventDelegate LiveLinkRemovedEvent;

        public event CoreEventDelegate<LiveLinkAccessLogChange> LiveLinkAccessLogChangeEvent;
        #endregion

        public event CoreEventDelegate<SearchPathMatchesChange> SearchPathMatchesChangeEvent;

        public event CoreEventDelegate<RelPathChanged> RelPathChangedEvent;

        /// <summary>
        /// Static events are shared by every CoreBase instance. A handler added through any
        /// instance is called for all of them, and it stays referenced until it is removed.
        /// </summary>
        public static event CoreGlobalEventDelegate<DaemonRestartRequired> DaemonRestartRequiredEvent;

        /// <summary>
        /// This is static like the other CoreGlobalEventDelegate events, and MessageReceived never
        /// raises it. Subscribing to an instance does not route instance messages here.
        /// </summary>
        public static event CoreGlobalEventDelegate<Log> DebugMessageEvent;

        public event CoreEventDelegate<LiveLinkBrowserState> LiveLinkBrowserStateEvent;

        public event CoreEventDelegate<LiveLinkBrowserState> LiveLinkBrowserAddedEvent;

        public event CoreEventDelegate LiveLinkBrowserRemovedEvent;

        /// <summary>
        /// This is a static global-state event with the GlobalState payload. It is separate from
        /// the per-instance state events above and has no case in MessageReceived.
        /// </summary>
        public static event CoreGlobalEventDelegate<GlobalState> GlobalStateEvent;

        /// <summary>
        /// Non-generic global delegate, so handlers receive no typed payload. Like the other static
        /// events, it is not raised by MessageReceived.
        /// </summary>
        public static event CoreGlobalEventDelegate DaemonShuttingDownEvent;

        #region TresorMember Events

        public event CoreEventDelegate<TresorMemberState> TresorMemberStateEvent;

        public event CoreEventDelegate<TresorMemberState> TresorMemberAddedEvent;

        public event CoreEventDelegate TresorMemberRemovedEvent;

        #endregion TresorMember Events

        #region Transfer Events

        public event CoreEventDelegate<TransferState> TransferStateEvent;

        public event CoreEventDelegate<TransferState> TransferAddedEvent;

        public event CoreEventDelegate TransferRemovedEvent;

        public event CoreEventDelegate<TransferGroupState> TransferGroupStateEvent;

        public event CoreEventDelegate<TransferGroupState> TransferGroupAddedEvent;

        public event CoreEventDelegate TransferGroupRemovedEvent;

        #endregion Transfer Events

        #region Activity Events 

        /// <summary>
        /// Raised for ActivityGroupStateUpdate only. RecentActivityStateEvent below carries the
        /// same ActivityGroup type for a different topic.
        /// </summary>
        public event CoreEventDelegate<ActivityGroup> ActivityGroupStateEvent;

        public event CoreEventDelegate<ActivityGroup> ActivityGroupAddedEvent;

        public event CoreEventDelegate ActivityGroupRemovedEvent;

        public event CoreEventDelegate<RecentChangeState> RecentChangeStateEvent;

        public event CoreEventDelegate<RecentChangeState> RecentChangeAddedEvent;

        public event CoreEventDelegate RecentChangeRemovedEvent;

        /// <summary>
        /// Raised for RecentActivityStateUpdate. Subscribers who want all ActivityGroup updates
        /// must attach to both this event and ActivityGroupStateEvent.
        /// </summary>
        public event CoreEventDelegate<ActivityGroup> RecentActivityStateEvent;

        public event CoreEventDelegate<ActivityGroup> RecentActivityAddedEvent;

        public event CoreEventDelegate RecentActivityRemovedEvent;
        #endregion

        #region Domain Events

        /// <summary>
        /// Each domain entity follows the same triple: a state event and an added event typed by
        /// the entity state, plus a non-generic removed event.
        /// </summary>
        public event CoreEventDelegate<DomainTresorState> DomainTresorStateEvent;

        public event CoreEventDelegate<DomainTresorState> DomainTresorAddedEvent;

        public event CoreEventDelegate DomainTresorRemovedEvent;

        public event CoreEventDelegate<DomainMemberState> DomainMemberStateEvent;

        public event CoreEventDelegate<DomainMemberState> DomainMemberAddedEvent;

        public event CoreEventDelegate DomainMemberRemovedEvent;

        public event CoreEventDelegate<DomainGroupState> DomainGroupStateEvent;

        public event CoreEventDelegate<DomainGroupState> DomainGroupAddedEvent;

        public event CoreEventDelegate DomainGroupRemovedEvent;

        public event CoreEventDelegate<DomainDeviceState> DomainDeviceStateEvent;

        public event CoreEventDelegate<DomainDeviceState> DomainDeviceAddedEvent;

        public event CoreEventDelegate DomainDeviceRemovedEvent;
        #endregion

        #region File Request Link Events
        /// <summary>
        /// The same triple is repeated for the link itself, its files and its uploaders. These are
        /// nine events, each fed by its own topic case in MessageReceived.
        /// </summary>
        public event CoreEventDelegate<FileRequestLinkState> FileRequestLinkStateEvent;

        public event CoreEventDelegate<FileRequestLinkState> FileRequestLinkAddedEvent;

        public event CoreEventDelegate FileRequestLinkRemovedEvent;

        public event CoreEventDelegate<FileRequestLinkFileState> FileRequestLinkFileStateEvent;

        public event CoreEventDelegate<FileRequestLinkFileState> FileRequestLinkFileAddedEvent;

        public event CoreEventDelegate FileRequestLinkFileRemovedEvent;

        public event CoreEventDelegate<FileRequestLinkUploaderState> FileRequestLinkUploaderStateEvent;

        public event CoreEventDelegate<FileRequestLinkUploaderState> FileRequestLinkUploaderAddedEvent;

        public event CoreEventDelegate FileRequestLinkUploaderRemovedEvent;
        #endregion

        #endregion Event handling

        #region Errors

        /// <summary>
        /// The compiler fills path, method and line through the caller-info attributes, so callers
        /// normally pass only severity and exception. The returned task is LogAsync's own, so
        /// awaiting it waits for that call to finish.
        /// </summary>
        public static Task LogExceptionAsync(
            Log.Types.Severity severity,
            Exception ex,
            [System.Runtime.CompilerServices.CallerFilePath] string path = null,
            [System.Runtime.CompilerServices.CallerMemberName] string method = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            // Only the exception-derived cause is forwarded. The log location is left at null and 0
            // because the cause already names the caller's file, method and line.
            return LogAsync(
                severity,
                ex.ToErrorCause(path, method, line),
                logLocationFile: null,
                logLocationLine: 0u);
        }

        /// <summary>
        /// A variant that returns nothing and does not wait. It builds the Log message and sends it
        /// straight through NativeCore.Current instead of going through LogAsync. Caller file,
        /// member and line are captured by the same attributes as in LogExceptionAsync.
        /// </summary>
        public static void LogExceptionWithoutResultWait(
            Log.Types.Severity severity,
            Exception ex,
            [System.Runtime.CompilerServices.CallerFilePath] string path = null,
            [System.Runtime.CompilerServices.CallerMemberName] string method = null,
            [System.Runtime.CompilerServices.CallerLineNumber] int line = 0)
        {
            // Adding to the counter first and signalling it in the finally block keeps it balanced
            // on every path. This holds for the early return, for a normal send, and for an
            // exception thrown by ToErrorCause or SendMessage. While this call runs, the counter
            // reads one higher.
            _coreCounter.AddCount();
            try
            {
                // Logging is skipped when the core is not initialized or its message reader is
                // being cancelled. A null token counts as not cancelled because of ?? false. For
                // example, with Initialized true and a null token, the call proceeds. With
                // Initialized true and a cancelled token, it returns and the log entry is dropped
                // without any signal to the caller.
                if (!Initialized || (MessageReaderCancellationToken?.IsCancellationRequested ?? false))
                {
                    return;
                }

                // The topic type Log addresses the message, and the Log request below is its body.
                Topic topic = new Topic { Type = Topic.Types.Type.Log };
                // Only Severity and Error are set. The caller's file, member and line reach the
                // message inside the error cause built by ToErrorCause.
                Log request = new Log { Severity = severity, Error = ex.ToErrorCause(path, method, line) };

                // If NativeCore.Current is null, ?. skips the send and the entry is lost without
                // error. Nothing from SendMessage is inspected, which matches this method's
                // no-wait contract.
                Native.NativeCore.Current?.SendMessage(Subscriber, topic, request);
            }
            finally
            {
                // Runs on every exit path, balancing the AddCount above exactly once per call.
                _coreCounter.Signal();
            }
        }

        #endregion
    }
}
