/*
 * Turns a native core's message stream into .NET tasks and events, with state shared across all
 * instances through static members. InitInternal sets up the native core and one subscriber,
 * attaches the global handlers, and starts a background loop that keeps calling
 * NativeCore.ProcessUntilResult. Everything that reacts to messages listens on the static
 * MessageReceivedEvent: the global handler, every instance, and every pending request. Requests
 * pair a NativeCore.SendMessage with a one-shot handler matched on topic fields and a query id.
 * Messages with userspace id 0 update GlobalState and raise static events, while each instance
 * forwards messages for its own userspace to typed events. InitSemaphore serializes InitInternal
 * against DestroyAsync, and DestroyAsync undoes setup in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using System.Runtime.CompilerServices;
using System.Threading;
using Garrimex.Asyncapi.Messages;
using System.Threading.Tasks;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        public const uint MAXPATH = 251;

        /// <summary>
        /// Becomes false once CoreBase_OnDestroy clears UserspaceId during DestroyAsync.
        /// </summary>
        public bool HasUserspace => UserspaceId != null;

        /// <summary>
        /// Set by the constructor and nulled on destroy; CoreBase_MessageReceived uses it to decide
        /// which messages belong to this instance.
        /// </summary>
        public UserspaceId? UserspaceId { get; protected set; }

        /// <summary>
        /// Keyed on the reader task rather than a flag: InitInternal assigns it last and
        /// DestroyAsync nulls it, so the core can be initialized again after a destroy.
        /// </summary>
        public static bool Initialized => MessageReaderTask != null;
        static Task MessageReaderTask { get; set; }
        /// <summary>
        /// A new source is created on each init because DestroyAsync cancels it and then sets it to
        /// null.
        /// </summary>
        static CancellationTokenSource MessageReaderCancellationToken { get; set; }

        /// <summary>
        /// Holds the last GlobalState message received through CoreBase_GlobalStateEvent, and stays
        /// null until the first one arrives.
        /// </summary>
        public static GlobalState GlobalState { get; private set; }
        /// <summary>
        /// Subscriber and TopicId are created together in InitInternal, and DestroyAsync needs both
        /// to unsubscribe.
        /// </summary>
        static Subscriber Subscriber { get; set; }
        static TopicId TopicId { get; set; }

        // =========================================== Init && Destroy ================================================

        private static void InitInternal(ZenlavoConfig config)
        {
            // Taking the semaphore synchronously keeps the Initialized check and the setup atomic
            // with respect to DestroyAsync.
            InitSemaphore.Wait();
            try
            {
                // A second init would attach the static handlers twice and start a second reader
                // loop, so it is refused.
                if (Initialized) throw new InvalidOperationException("Multiple init.");

                // The native core must be initialized before a subscriber can be created and
                // subscribed.
                NativeCore.Init(config);
                Subscriber = NativeCore.CreateSubscriber();
                TopicId = NativeCore.Subscribe(Subscriber, null);
                // The global handlers are attached before the reader starts, so the first
                // processed messages already reach them.
                MessageReceivedEvent += CoreBase_Global_MessageReceived;
                GlobalStateEvent += CoreBase_GlobalStateEvent;

                MessageReaderCancellationToken = new CancellationTokenSource();

                // The task is assigned last, so Initialized only turns true after every earlier
                // step has succeeded; if one of them throws, it stays false.
                MessageReaderTask = Task.Run(async () => await ProcessMessagesAsync(Subscriber),
                                             MessageReaderCancellationToken.Token);
            }
            finally
            {
                // Released in finally so that a failed init does not block later init or destroy
                // calls.
                InitSemaphore.Release();
            }
        }

        /// <summary>
        /// Has no exit condition. Each pass moves the blocking ProcessUntilResult call onto the
        /// thread pool and awaits it, so the loop ends only if a call throws.
        /// </summary>
        private static async Task ProcessMessagesAsync(Subscriber subscriber)
        {
            for (; ; ) await Task.Run(() => NativeCore.ProcessUntilResult(subscriber));
        }

        /// <summary>
        /// Attaches instance handlers to static events, so the static events keep every constructed
        /// instance referenced and notified.
        /// </summary>
        protected CoreBase(UserspaceId userspace)
        {
            UserspaceId = userspace;

            // Every live instance's handler runs when DestroyAsync raises OnDestroy.
            OnDestroy += CoreBase_OnDestroy;
            MessageReceivedEvent += CoreBase_MessageReceived;
        }

        public static async Task DestroyAsync()
        {
            // Waits asynchronously on the same semaphore as InitInternal, so destroy cannot
            // overlap with init.
            await InitSemaphore.WaitAsync();
            try
            {
                if (!Initialized) throw new InvalidOperationException("Zenlavo Core already destroyed or never initialized properly.");

                // The whole teardown runs on the thread pool, and the semaphore stays held until
                // it finishes.
                await Task.Run(async () =>
                {
                    // The native subscription is removed before the reader is cancelled and before
                    // the native core is destroyed.
                    NativeCore.Unsubscribe(Subscriber, TopicId);
                    NativeCore.RemoveSubscriber(Subscriber);

                    MessageReaderCancellationToken?.Cancel();
                    var task = MessageReaderTask;
                    try
                    {
                        // The reader gets at most DestroyTimeout seconds to finish. For example,
                        // with a timeout of 5 and a reader that ends after 1 s, the delay is
                        // cancelled at once; otherwise teardown continues after 5 s either way.
                        var cts = new CancellationTokenSource();
                        var completedTask = await Task.WhenAny(task, Task.Delay(TimeSpan.FromSeconds(DestroyTimeout),
                                                                                cts.Token));
                        // Cancelling the delay when the reader wins stops the pending timer from
                        // outliving destroy.
                        if (completedTask == task) cts.Cancel();
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception ex)
                    {
                        GlobalUnhandledExceptionEvent?.Invoke(new CoreUnhandledExceptionArgs(ex));
                    }
                    // Clearing these makes Initialized false again.
                    MessageReaderTask = null;
                    MessageReaderCancellationToken = null;

                    // Detaching is required so a later InitInternal does not attach the global
                    // handlers a second time.
                    MessageReceivedEvent -= CoreBase_Global_MessageReceived;
                    GlobalStateEvent -= CoreBase_GlobalStateEvent;

                    // Runs each instance's CoreBase_OnDestroy, and therefore its Destroy override,
                    // while the native core still exists.
                    OnDestroy?.Invoke();

                    // Native teardown comes last, after every managed listener has been detached
                    // or notified.
                    NativeCore.Destroy();
                });
            }
            finally
            {
                // Released in finally so a failed teardown does not lock out later init or destroy
                // calls.
                InitSemaphore.Release();
            }
        }

        /// <summary>
        /// The base check throws if UserspaceId is still set. CoreBase_OnDestroy nulls it first, so
        /// overrides reached through that path always see UserspaceId as null.
        /// </summary>
        protected virtual void Destroy()
        {
            if (UserspaceId != null) throw new InvalidOperationException();
        }

        /// <summary>
        /// The order matters: the id is cleared before Destroy is called, which satisfies the base
        /// check and stops CoreBase_MessageReceived from forwarding further messages.
        /// </summary>
        private void CoreBase_OnDestroy()
        {
            UserspaceId = null;
            Destroy();
        }

        // =========================================== Subscribe ================================================
        static Task<MessageResult> SubscribeAsync(
            Topic.Types.Type topic,
            QueryId query_id = default,
            UserspaceId userspace_id = default,
            TresorId tresor_id = default,
            Id id = default,
            Id2 id2 = default,
            CancellationToken cancellationToken = default)
        {
            // Completes with the first message that matches every filter; a zero id or an
            // Undefined topic acts as a wildcard. For example, with topic X and userspace_id 3, a
            // message of type X for userspace 3 completes the task, while one for userspace 4 is
            // ignored.
            if (!Initialized) throw new InvalidOperationException("Core is not initialized properly.");

            TaskCompletionSource<MessageResult> source = new TaskCompletionSource<MessageResult>();
            // Declared as null first so both the cancellation callback and the handler itself can
            // refer to the handler variable.
            MessageReceivedDelegate handler = null;
            // If the token is already cancelled, Register runs this callback at once while handler
            // is still null. The task is then cancelled, and the handler attached below removes
            // itself on the next message through its own check.
            cancellationToken.Register(() =>
            {
                if (handler != null) MessageReceivedEvent -= handler;
                source.TrySetCanceled();
            });
            handler = (messageResult) =>
            {
                // The handler also checks cancellation, so a request cancelled between two
                // messages unsubscribes itself here.
                if (cancellationToken.IsCancellationRequested)
                {
                    MessageReceivedEvent -= handler;
                    source.TrySetCanceled();
                }
                else if (topic == Topic.Types.Type.Undefined || topic == messageResult.Topic.Type)
                    if (userspace_id.Value == 0 || userspace_id.Value == messageResult.Topic.UserspaceId)
                        if (id.Value == 0 || id.Value == messageResult.Topic.Id)
                            if (id2.Value == 0 || id2.Value == messageResult.Topic.Id2)
                                if (tresor_id.Value == 0 || tresor_id.Value == messageResult.Topic.TresorId)
                                    if (query_id.Value == 0 || query_id.Value == messageResult.Topic.QueryId)
                                    {
                                        // The handler removes itself so it completes only once;
                                        // TrySetResult does not throw if cancellation has already
                                        // won the race.
                                        MessageReceivedEvent -= handler;
                                        source.TrySetResult(messageResult);
                                    }
            };
            MessageReceivedEvent += handler;

            return source.Task;
        }


        //=========================================== Send ================================================
        static async Task<T> SendMessageAsync<T>(
            Topic.Types.Type messageTopic,
            Topic.Types.Type resultTopic,
            UserspaceId userspaceId = default,
            TresorId tresorId = default,
            Id id = default,
            Id2 id2 = default,
            QueryId? queryId = null,
            Google.Protobuf.IMessage message = null,
            CancellationToken cancellationToken = default)
            where T : class, Google.Protobuf.IMessage, new()
        {
            // A caller-supplied id lets the list overload share one query id between its event
            // handler and the final reply.
            QueryId query_id = queryId ?? QueryId.Next();
            // Subscribing before sending means a reply that arrives before the await is not
            // missed.
            Task<MessageResult> task = SubscribeAsync(resultTopic, query_id, userspaceId, tresorId, id, id2,
                                                      cancellationToken);
            // If the core is no longer initialized at this point, the method returns null without
            // sending anything.
            if (!Initialized)
                return null;

            // The reply is matched on these same userspace, tresor, id, id2 and query id values,
            // as well as on resultTopic.
            NativeCore.SendMessage(new Topic
            {
                Type = messageTopic,
                UserspaceId = userspaceId,
                TresorId = tresorId,
                Id = id,
                Id2 = id2,
                QueryId = query_id
            }, message);

            MessageResult result = await task;
            // Gives null if the reply carries a message of a type other than T.
            return result.Message as T;
        }

        /// <summary>
        /// Collects every eventTopic message carrying this request's query id until the resultTopic
        /// reply arrives, then returns them in arrival order. The reply itself, of type Q, is
        /// awaited but discarded.
        /// </summary>
        static async Task<List<ProtoWrapper<T>>> SendMessageAsync<T, Q>(
            Topic.Types.Type messageTopic,
            Topic.Types.Type eventTopic,
            Topic.Types.Type resultTopic,
            UserspaceId userspaceId = default,
            TresorId tresorId = default,
            Id id = default,
            Id2 id2 = default,
            Google.Protobuf.IMessage message = null,
            CancellationToken cancellationToken = default)
            where T : class, Google.Protobuf.IMessage, new()
            where Q : class, Google.Protobuf.IMessage, new()
        {
            List<ProtoWrapper<T>> result = new List<ProtoWrapper<T>>();

            QueryId query_id = QueryId.Next();

            MessageReceivedDelegate handler = (messageResult) =>
            {
                // Event messages are matched only on type and query id, not on userspace or the
                // other ids.
                if (messageResult.Topic.Type == eventTopic && messageResult.Topic.QueryId == query_id.Value)
                {
                    result.Add(new ProtoWrapper<T>(messageResult));
                }
            };

            // Attached before sending so events that arrive ahead of the final reply are still
            // collected.
            MessageReceivedEvent += handler;
            try
            {
                await SendMessageAsync<Q>(
                    messageTopic: messageTopic,
                    resultTopic: resultTopic,
                    userspaceId: userspaceId,
                    tresorId: tresorId,
                    id: id,
                    id2: id2,
                    queryId: query_id,
                    message: message,
                    cancellationToken: cancellationToken);
            }
            finally
            {
                // Detached in finally, so the handler is removed even when the request is
                // cancelled or throws.
                MessageReceivedEvent -= handler;
            }

            return result;
        }

        /// <summary>
        /// Builds a MessageWatcher whose filter accepts a message only if its topic matches
        /// (Undefined matches any), its payload is a T, and the predicate returns true for the
        /// wrapped message.
        /// </summary>
        public static IMessageWatcher<ProtoWrapper<T>> Watch<T>(Topic.Types.Type topic,
                                                                Predicate<ProtoWrapper<T>> predicate)
            where T : class, Google.Protobuf.IMessage, new()
        {
            return new MessageWatcher<T>((result) =>
            {
                if (topic == Topic.Types.Type.Undefined || result.Topic.Type == topic)
                    if (result.Message is T)
                    {
                        var watchResult = new ProtoWrapper<T>(result);
                        return predicate(watchResult);
                    }
                return false;
            });
        }

        // =========================================== Message handling ================================================

        private static void CoreBase_Global_MessageReceived(MessageResult result)
        {
            // Userspace id 0 marks a global message; any other value is handled by the instance
            // whose UserspaceId matches.
            if (result.Topic.UserspaceId != 0) return;
            GlobalMessageReceived(result);
        }

        private static void GlobalMessageReceived(MessageResult result)
        {
            // Only GlobalState and Log are dispatched here; other global message types are
            // ignored.
            switch (result.Topic.Type)
            {
                case Topic.Types.Type.GlobalState:
                    // CoreBase_GlobalStateEvent, attached in InitInternal, is one of the handlers
                    // on this event, so the cached GlobalState is updated here too.
                    GlobalStateEvent?.Invoke(result.Message.Cast<GlobalState>());
                    break;
                case Topic.Types.Type.Log:
                    DebugMessageEvent?.Invoke(result.Message.Cast<Log>());
                    break;
            }
        }

        private static void CoreBase_GlobalStateEvent(GlobalState arg)
        {
            GlobalState = arg;
        }

        private void CoreBase_MessageReceived(MessageResult result)
        {
            // Once UserspaceId is null after destroy, this instance ignores every message.
            if (UserspaceId == null || result.Topic.UserspaceId != UserspaceId?.Value) return;
            try
            {
                MessageReceived(result);
            }
            catch (Exception e)
            {
                // The failure is logged first, and only sent if the core is still initialized.
                LogExceptionWithoutResultWait(Log.Types.Severity.Error, e);
                var caughtEvent = UnhandledExceptionEvent;
                try
                {
                    // With no instance handler attached, the original exception is rethrown into
                    // the inner catch, which sends it to the global event instead.
                    if (caughtEvent == null) throw;
                    caughtEvent(this, new CoreUnhandledExceptionArgs(e));
                }
                catch (Exception ex)
                {
                    // Also catches exceptions thrown by instance UnhandledExceptionEvent handlers,
                    // so no failure escapes back into the message loop.
                    GlobalUnhandledExceptionEvent?.Invoke(new CoreUnhandledExceptionArgs(ex));
                }
            }
        }

        private void MessageReceived(MessageResult result)
        {
            // Maps each topic type to its event and payload type. Removed events carry Empty,
            // except RecentChangeRemoved, which carries RecentChangeState. Types not listed here
            // are ignored.
            switch (result.Topic.Type)
            {
                case Topic.Types.Type.UserspaceAdded:
                    UserspaceAddedEvent?.Invoke(this,
                                                new ProtoWrapper<UserspaceState>(result));
                    break;
                case Topic.Types.Type.UserspaceRemoved:
                    UserspaceRemovedEvent?.Invoke(this,
                                                  new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.UserspaceState:
                    UserspaceStateEvent?.Invoke(this,
                                                new ProtoWrapper<UserspaceState>(result));
                    break;
                case Topic.Types.Type.SearchPathMatchesChange:
                    SearchPathMatchesChangeEvent?.Invoke(this,
                                                         new ProtoWrapper<SearchPathMatchesChange>(result));
                    break;
                case Topic.Types.Type.ContactAdded:
                    ContactAddedEvent?.Invoke(this,
                                              new ProtoWrapper<ContactState>(result));
                    break;
                case Topic.Types.Type.ContactRemoved:
                    ContactRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.ContactState:
                    ContactStateEvent?.Invoke(this, new ProtoWrapper<ContactState>(result));
                    break;
                case Topic.Types.Type.TresorAdded:
                    TresorAddedEvent?.Invoke(this,
                                             new ProtoWrapper<TresorState>(result));
                    break;
                case Topic.Types.Type.TresorRemoved:
                    TresorRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.TresorState:
                    TresorStateEvent?.Invoke(this,
                                             new ProtoWrapper<TresorState>(result));
                    break;
                case Topic.Types.Type.DirectoryChildrenChange:
                    DirectoryChildrenChangeEvent?.Invoke(this,
                                                         new ProtoWrapper<DirectoryChildrenChange>(result));
                    break;
                case Topic.Types.Type.FileVersionsChange:
                    FileVersionsChangeEvent?.Invoke(this,
                                                    new ProtoWrapper<FileVersionsChange>(result));
                    break;
                case Topic.Types.Type.TresorMemberAdded:
                    TresorMemberAddedEvent?.Invoke(this, new ProtoWrapper<TresorMemberState>(result));
                    break;
                case Topic.Types.Type.TresorMemberRemoved:
                    TresorMemberRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.TresorMemberState:
                    TresorMemberStateEvent?.Invoke(this, new ProtoWrapper<TresorMemberState>(result));
                    break;
                case Topic.Types.Type.LiveLinkAdded:
                    LiveLinkAddedEvent?.Invoke(this, new ProtoWrapper<LiveLinkState>(result));
                    break;
                case Topic.Types.Type.LiveLinkRemoved:
                    LiveLinkRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.LiveLinkState:
                    LiveLinkStateEvent?.Invoke(this, new ProtoWrapper<LiveLinkState>(result));
                    break;
                case Topic.Types.Type.ActivityGroupAdded:
                    ActivityGroupAddedEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;
                case Topic.Types.Type.ActivityGroupRemoved:
                    ActivityGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.ActivityGroupState:
                    ActivityGroupStateEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;
                case Topic.Types.Type.RecentActivityAdded:
                    RecentActivityAddedEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;
                case Topic.Types.Type.RecentActivityRemoved:
                    RecentActivityRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.RecentActivityState:
                    RecentActivityStateEvent?.Invoke(this, new ProtoWrapper<ActivityGroup>(result));
                    break;
                case Topic.Types.Type.TransferGroupAdded:
                    TransferGroupAddedEvent?.Invoke(this, new ProtoWrapper<TransferGroupState>(result));
                    break;
                case Topic.Types.Type.TransferGroupRemoved:
                    TransferGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.TransferGroupState:
                    TransferGroupStateEvent?.Invoke(this, new ProtoWrapper<TransferGroupState>(result));
                    break;
                case Topic.Types.Type.TransferAdded:
                    TransferAddedEvent?.Invoke(this, new ProtoWrapper<TransferState>(result));
                    break;
                case Topic.Types.Type.TransferRemoved:
                    TransferRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.TransferState:
                    TransferStateEvent?.Invoke(this, new ProtoWrapper<TransferState>(result));
                    break;
                case Topic.Types.Type.DomainMemberAdded:
                    DomainMemberAddedEvent?.Invoke(this, new ProtoWrapper<DomainMemberState>(result));
                    break;
                case Topic.Types.Type.DomainMemberRemoved:
                    DomainMemberRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.DomainMemberState:
                    DomainMemberStateEvent?.Invoke(this, new ProtoWrapper<DomainMemberState>(result));
                    break;
                case Topic.Types.Type.DomainGroupAdded:
                    DomainGroupAddedEvent?.Invoke(this, new ProtoWrapper<DomainGroupState>(result));
                    break;
                case Topic.Types.Type.DomainGroupRemoved:
                    DomainGroupRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.DomainGroupState:
                    DomainGroupStateEvent?.Invoke(this, new ProtoWrapper<DomainGroupState>(result));
                    break;
                case Topic.Types.Type.DomainDeviceAdded:
                    DomainDeviceAddedEvent?.Invoke(this, new ProtoWrapper<DomainDeviceState>(result));
                    break;
                case Topic.Types.Type.DomainDeviceRemoved:
                    DomainDeviceRemovedEvent?.Invoke(this, new ProtoWrapper<Empty>(result));
                    break;
                case Topic.Types.Type.DomainDeviceState:
                    DomainDeviceStateEvent?.Invoke(this, new ProtoWrapper<DomainDeviceState>(result));
                    break;
                case Topic.Types.Type.RecentChangeState:
                    RecentChangeStateEvent?.Invoke(this, new ProtoWrapper<RecentChangeState>(result));
                    break;
                case Topic.Types.Type.RecentChangeAdded:
                    RecentChangeAddedEvent?.Invoke(this, new ProtoWrapper<RecentChangeState>(result));
                    break;
                case Topic.Types.Type.RecentChangeRemoved:
                    RecentChangeRemovedEvent?.Invoke(this, new ProtoWrapper<RecentChangeState>(result));
                    break;
                case Topic.Types.Type.LiveLinkAccessLogChange:
                    LiveLinkAccessLogChangeEvent?.Invoke(this, new ProtoWrapper<LiveLinkAccessLogChange>(result));
                    break;
            }
        }

        /// <summary>
        /// The compiler fills path, method and line at the call site, so the logged cause points at
        /// the caller rather than at this method.
        /// </summary>
        public static async Task LogExceptionAsync(Log.Types.Severity severity, Exception ex,
                                                   [CallerFilePath] string path = null,
                                                   [CallerMemberName] string method = null,
                                                   [CallerLineNumber] int line = 0)
        {
            await LogAsync(
                severity,
                cause: ex.ToErrorCause(path: path, method: method, line: line));
        }

        /// <summary>
        /// Sends the log message without waiting for any reply; this is the form used inside the
        /// message handler.
        /// </summary>
        public static void LogExceptionWithoutResultWait(Log.Types.Severity severity, Exception ex,
                                                         [CallerFilePath] string path = null,
                                                         [CallerMemberName] string method = null,
                                                         [CallerLineNumber] int line = 0)
        {
            // Returns silently when the core is not initialized instead of throwing.
            if (!Initialized) return;

            Topic logTopic = new Topic() { Type = Topic.Types.Type.Log };
            var log = new Log() { Severity = severity, Error = ex.ToErrorCause(path: path, method: method, line: line) };
            // Initialized is checked again right before sending, in case a destroy has run since
            // the first check.
            if (Initialized) NativeCore.SendMessage(logTopic, log);
        }

        public static event CoreGlobalEventDelegate<Log> DebugMessageEvent;
        public static event CoreGlobalEventDelegate<GlobalState> GlobalStateEvent;
        public static event CoreGlobalDelegate<CoreUnhandledExceptionArgs> GlobalUnhandledExceptionEvent;
        public event CoreDelegate<CoreUnhandledExceptionArgs> UnhandledExceptionEvent;
        /// <summary>
        /// Shared by the global handler, every instance and every pending request; handlers are
        /// added and removed as requests start and finish.
        /// </summary>
        public static event MessageReceivedDelegate MessageReceivedEvent;

        /// <summary>
        /// Static, so a single DestroyAsync reaches every instance that has been constructed.
        /// </summary>
        public static event CoreGlobalEventDelegate OnDestroy;
    }
}
