/*
 * Runs one shared message loop and the request/reply layer that every core instance uses.
 * InitInternal sets up and starts the native core, creates a single subscriber and starts a
 * long-running reader that polls it and raises MessageReceivedEvent for each message.
 * SendMessageAsync registers a reply handler keyed by result topic and query id before it hands
 * the message to the native core, then awaits the matching reply under a timeout and a linked
 * cancellation. Messages for userspace 0 update GlobalState and raise global events, while each
 * instance handles only messages for its own userspace. DestroyAsync takes everything down in a
 * fixed order and uses a countdown event to wait for the reader and in-flight sends before it
 * destroys the native core; InitSemaphore keeps init and destroy from overlapping.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;
using static Zenlavo.AsyncCore.ManagedWrapper.TaskExtensions;
using Type = Zenlavo.AsyncApi.Messages.Topic.Types.Type;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    public abstract partial class CoreBase
    {
        /// <summary>
        /// Raised from CoreBase_MessageReceived when this instance's MessageReceived throws; a
        /// handler sets Handled to stop the exception from being rethrown.
        /// </summary>
        public event CoreDelegate<CoreUnhandledExceptionArgs> UnhandledExceptionEvent;
        public bool HasUserspace => UserspaceId != null;
        /// <summary>
        /// Set to null when OnDestroy fires, and after that CoreBase_MessageReceived matches no
        /// incoming message.
        /// </summary>
        public UserspaceId? UserspaceId { get; protected set; }

        public const uint MAXPATH = 251;

        private static ZenlavoConfig _config;

        internal static Subscriber Subscriber { get; private set; }
        private static TopicId TopicId { get; set; }

        /// <summary>
        /// The getter returns a clone, so callers cannot change the stored config; it reads null
        /// before init and again after a successful DestroyAsync.
        /// </summary>
        public static ZenlavoConfig Config { get => _config?.Clone(); private set => _config = value; }
        
        /// <summary>
        /// Becomes true only once InitInternal has assigned the reader task, which is its last
        /// setup step, and becomes false when DestroyAsync clears that task.
        /// </summary>
        public static bool Initialized => MessageReaderTask != null;

        /// <summary>
        /// Starts at 1 for the core itself; the reader and each native send add one while they run,
        /// so DestroyAsync can signal its own count and wait for the rest to reach zero.
        /// </summary>
        static CountdownEvent _coreCounter;

        public static event MessageReceivedDelegate MessageReceivedEvent;

        static Task MessageReaderTask { get; set; }
        static CancellationTokenSource MessageReaderCancellationToken { get; set; }

        /// <summary>
        /// Reflects the unwrapped reader task, which completes with the reader's own outcome
        /// because HandleProcessorTaskResult returns the original task.
        /// </summary>
        public static TaskStatus? MessageProcessorStatus => MessageReaderTask?.Status;
        public static event CoreGlobalEventDelegate MessageProcessorStatusChanged;
        public static event CoreGlobalEventDelegate MessageProcessorInternalStatusChanged;

        public static MessageProcessorInternalStatusEnum MessageProcessorInternalStatus
        {
            get { return _messageProcessorInternalStatus; }
            set
            {
                _messageProcessorInternalStatus = value;
                MessageProcessorInternalStatusChanged?.Invoke();
            }
        }

        /// <summary>
        /// Expects to be called once per process lifetime between DestroyAsync calls; a second call
        /// while initialized throws.
        /// </summary>
        private static void InitInternal(ZenlavoConfig config)
        {
            // The continuation raises MessageProcessorStatusChanged when the reader ends and
            // returns the reader task, so Unwrap produces a task with the reader's own final
            // state.
            Task HandleProcessorTaskResult(Task task)
            {
                MessageProcessorStatusChanged?.Invoke();
                return task;
            }
            
            InitSemaphore.Wait();
                        
            // Config returns a clone, so this snapshot can be restored if any later step throws;
            // the config argument itself keeps the changes made below.
            var originalConfig = Config;

            try
            {
                if (Initialized)
                {
                    throw new InvalidOperationException("Multiple init.");
                }

                if (config.VersionNumber == null)
                {
                    config.VersionNumber = new VersionNumber();
                }
                var coreVersion = (uint)Assembly.GetExecutingAssembly().GetName().Version.Revision;
                // A CoreNumber of 0 means unset. For example, with assembly revision 5, a config
                // with 0 gets 5 and one with 4 throws.
                if (config.VersionNumber.CoreNumber != 0 && config.VersionNumber.CoreNumber != coreVersion)
                {
                    throw new InvalidOperationException($"ConfigVersion: {config.VersionNumber.CoreNumber} != wrapperCoreVersion: {coreVersion}");
                }
               
                config.VersionNumber.CoreNumber = coreVersion;

                Exception subscriptionKeyException = null;
                
                // Subscription keys are read from the environment only when the caller supplied no
                // host entries, trying process, then user, then machine scope.
                if (!config.HostNameOverride.Any())
                {
                    try
                    {
                        var ocpApimSubscriptionKeysVariable =
                            (Environment.GetEnvironmentVariable("OCP_APIM_SUBSCRIPTION_KEYS") ??
                             Environment.GetEnvironmentVariable("OCP_APIM_SUBSCRIPTION_KEYS", EnvironmentVariableTarget.User) ??
                             Environment.GetEnvironmentVariable("OCP_APIM_SUBSCRIPTION_KEYS", EnvironmentVariableTarget.Machine));
                        if (ocpApimSubscriptionKeysVariable != null)
                        {
                            // The expected format is Role:Key pairs separated by semicolons;
                            // "A:k1;B:k2" adds two entries, and any text after a second colon in a
                            // pair is dropped.
                            foreach (var keyPair in ocpApimSubscriptionKeysVariable.Split(';'))
                            {
                                var keyPairParts = keyPair.Split(':');
                                // An unknown role name or a pair with no colon throws here;
                                // entries added before the failure stay in the config, and the
                                // exception is only logged as a warning after startup.
                                var serverRole = (ZenlavoConfig.Types.HostNameEntry.Types.ServerRole) Enum
                                    .Parse(typeof(ZenlavoConfig.Types.HostNameEntry.Types.ServerRole),
                                        keyPairParts[0]);
                                var ocpApimSubscriptionKey = keyPairParts[1];
                                config.HostNameOverride.Add(new ZenlavoConfig.Types.HostNameEntry
                                {
                                    ServerRole = serverRole,
                                    OcpApimSubscriptionKey = ocpApimSubscriptionKey
                                });
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        subscriptionKeyException = ex;
                    }
                }

                // Must exist before the reader starts, because ProcessMessages adds to it on
                // entry.
                _coreCounter = new CountdownEvent(1);

                NativeCore.Init(config);
                Config = config;
                Subscriber = NativeCore.Current.CreateSubscriber();
                TopicId = NativeCore.Current.Subscribe(Subscriber, null);

                // Global handlers are attached before the reader starts, so the first polled
                // messages are already routed to GlobalState and the global events.
                MessageReceivedEvent += CoreBase_Global_MessageReceived;
                GlobalStateEvent += CoreBase_GlobalStateEvent;
                
                MessageReaderCancellationToken = new CancellationTokenSource();                
                // The reader gets a dedicated long-running thread because it loops until it is
                // cancelled or hits an unhandled exception.
                MessageReaderTask = Task.Factory.StartNew(ProcessMessages,
                    TaskCreationOptions.LongRunning | TaskCreationOptions.DenyChildAttach |
                    TaskCreationOptions.PreferFairness).ContinueWith(HandleProcessorTaskResult).Unwrap();

                if (subscriptionKeyException != null)
                {
                    LogExceptionWithoutResultWait(Log.Types.Severity.Warning, subscriptionKeyException);
                }
            }
            catch
            {
                // Any failure rolls back the stored config; the native core, subscriber or
                // handlers set up before the throw are left as they are.
                Config = originalConfig;
                throw;
            }
            finally
            {
                InitSemaphore.Release();
            }
        }

        static void ProcessMessages()
        {
            // Holding a count while the loop runs makes DestroyAsync wait on _coreCounter until
            // the reader has fully stopped.
            _coreCounter.AddCount();

            try
            {
                MessageProcessorInternalStatus = MessageProcessorInternalStatusEnum.Running;

                while (true)
                {
                    // Cancellation is checked once per pass, so it is noticed only after the
                    // current GetMessage call returns.
                    MessageReaderCancellationToken.Token.ThrowIfCancellationRequested();

                    try
                    {
                        // Null results are skipped; each non-null message goes to every
                        // MessageReceivedEvent handler on this thread.
                        var result = NativeCore.Current.GetMessage(Subscriber,
                            MessageReaderTaskCheckInterruptionInMs);
                        if (result != null)
                        {
                            MessageReceivedEvent?.Invoke(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only a handled exception lets the loop continue; otherwise
                        // FireGlobalUnhandledExceptionEvent rethrows, the loop ends, and the
                        // finally block reports Stopped.
                        FireGlobalUnhandledExceptionEvent(ex);
                    }
                }
            }
            finally
            {
                MessageProcessorInternalStatus = MessageProcessorInternalStatusEnum.Stopped;
                _coreCounter.Signal();
            }
        }

        /// <summary>
        /// Logs the exception and offers it to global handlers. If a handler throws, the handler's
        /// exception is rethrown when Handled was already set, and otherwise both are combined in
        /// an AggregateException. If no handler sets Handled, the original exception is rethrown
        /// with its stack trace intact.
        /// </summary>
        static void FireGlobalUnhandledExceptionEvent(Exception ex)
        {
            LogExceptionWithoutResultWait(Log.Types.Severity.Error, ex);
            
            var args = new CoreUnhandledExceptionArgs(ex);

            try
            {
                GlobalUnhandledExceptionEvent?.Invoke(args);
            }
            catch (Exception handlerException)
            {
                LogExceptionWithoutResultWait(Log.Types.Severity.Error, handlerException);
                if (args.Handled)
                {
                    throw;
                }
                throw new AggregateException(ex, handlerException);
            }
            
            if (args.Handled == false)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }
        }
        
        public static event CoreGlobalDelegate<CoreUnhandledExceptionArgs> GlobalUnhandledExceptionEvent;

        public static event CoreGlobalEventDelegate OnDestroy;
        /// <summary>
        /// Holds the last GlobalState message received for userspace 0, and is reset to null on
        /// destroy.
        /// </summary>
        public static GlobalState GlobalState { get; private set; }


        /// <summary>
        /// Every instance attaches to the static OnDestroy and MessageReceivedEvent events, so
        /// those static events keep a reference to it.
        /// </summary>
        private protected CoreBase(UserspaceId userspace)
        {
            UserspaceId = userspace;
            OnDestroy += CoreBase_OnDestroy;
            MessageReceivedEvent += CoreBase_MessageReceived;
        }
        
        /// <summary>
        /// The steps run in order: detach the native subscriber, stop the reader, clear handlers,
        /// notify instances, wait for in-flight work, then destroy the native core.
        /// </summary>
        public static async Task DestroyAsync()
        {
            await InitSemaphore.WaitAsync();

            try
            {
                if (Initialized == false)
                {
                    throw new InvalidOperationException("Zenlavo Core is already destroyed or was never initialized properly.");
                }

                await Task.Run(async () =>
                {
                    // Removing the subscriber first stops new messages from reaching the reader
                    // before it is cancelled.
                    NativeCore.Current.Unsubscribe(Subscriber, TopicId);
                    NativeCore.Current.RemoveSubscriber(Subscriber);
                
                    MessageReaderCancellationToken?.Cancel();
                    try
                    {
                        // Cancellation ends the reader with an OperationCanceledException, which
                        // is expected here and ignored; any other failure or a timeout goes to the
                        // global handlers.
                        await MessageReaderTask.WithTimeoutAsync(TimeSpan.FromSeconds(MessageLoopDestroyTimeout));
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception ex)
                    {
                        FireGlobalUnhandledExceptionEvent(ex);
                    }
                    
                    // The using statements capture the current objects before the fields are
                    // nulled, so both are still disposed; from this point Initialized is false and
                    // new sends throw.
                    using (MessageReaderTask)
                    using (MessageReaderCancellationToken)
                    {
                        MessageReaderTask = null;
                        MessageReaderCancellationToken = null;
                    }
                    
                    MessageReceivedEvent -= CoreBase_Global_MessageReceived;
                    GlobalStateEvent -= CoreBase_GlobalStateEvent;
                    GlobalState = null;
                    
                    try
                    {
                        // Instance handlers clear UserspaceId and call Destroy, and pending
                        // SendMessageAsync calls cancel their linked tokens, before the countdown
                        // wait below.
                        OnDestroy?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        FireGlobalUnhandledExceptionEvent(ex);
                    }
                    
                    // Releases the core's initial count, then blocks until the reader and every
                    // native send still holding a count have signalled.
                    _coreCounter.Signal();
                    _coreCounter.Wait();

                    using (_coreCounter)
                    {
                        _coreCounter = null;
                    }
                    
                    try
                    {
                        // Config is cleared only when the native destroy finishes in time; a
                        // timeout is surfaced as a NativeCoreException and Config stays set.
                        await Task.Run(NativeCore.Current.Destroy).WithTimeoutAsync(
                            TimeSpan.FromSeconds(CoreDestroyTimeout));
                        Config = null;
                    }
                    catch (TimeoutException ex)
                    {
                        throw new NativeCoreException(
                            $"{nameof(NativeCore)}.{nameof(NativeCore.Destroy)} has timed out ({CoreDestroyTimeout}s).",
                            ex);
                    }
                });
            }
            finally
            {
                InitSemaphore.Release();
            }
        }
        
        /// <summary>
        /// Throws if the instance still has a userspace, so it must run only after
        /// CoreBase_OnDestroy has cleared UserspaceId.
        /// </summary>
        protected virtual void Destroy()
        {
            if (UserspaceId.HasValue)
            {
                throw new InvalidOperationException();
            }
        }
        
        void CoreBase_OnDestroy()
        {
            UserspaceId = null; //If one core is destroyed, all the other will not work
            Destroy();
        }
        
        /// <summary>
        /// Returns a task that completes with the first message whose result topic and query id
        /// both match. A message carrying an error faults the task with CoreException, and the
        /// timeout or cancellationToken end the wait early. userspace_id does not take part in the
        /// match.
        /// </summary>
        static Task<MessageResult> SubscribeAsync(Topic.Types.Type topic, QueryId query_id = default,
            UserspaceId userspace_id = default, TresorId tresor_id = default,
            Id id = default, Id2 id2 = default,
            CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = null)
        {
            // Declared before the local functions that capture it, and assigned before any of them
            // is attached to an event.
            TaskCompletionSource<MessageResult> completionSource = null;
            void ret(MessageResult result)
            {
                if (query_id == result.Topic.QueryId && topic == result.Topic.Type)
                {
                    try
                    {
                        if (result.Error != null)
                        {
                            completionSource.TrySetException(new CoreException(result, result.Error));
                        }
                        else
                        {
                            completionSource.TrySetResult(result);
                        }
                    }
                    catch (Exception ex)
                    {
                        completionSource.TrySetException(ex);
                    }
                }
            }
            
            // Runs when the reader ends. A still-pending reply is faulted, because no more
            // messages will be delivered to it.
            void OnProcessorTaskFinished()
            {
                if (completionSource.Task.IsCompleted == false)
                {
                    // The event fires inside the reader's continuation, before the unwrapped
                    // MessageReaderTask has itself completed, so the status read here is normally
                    // not RanToCompletion.
                    if (MessageProcessorStatus != TaskStatus.RanToCompletion)
                    {
                        completionSource.TrySetException(new OperationCanceledException("Process task was interupted."));
                    }
                    else if (userspace_id == default)
                    {
                        completionSource.TrySetException(new InvalidOperationException("messageprocessor finished. Something is wrong. Report this please."));
                    }
                }
            }

            void clean()
            {
                MessageProcessorStatusChanged -= OnProcessorTaskFinished;
                MessageReceivedEvent -= ret;
            }

            var timeout = TimeSpan.FromMilliseconds(GeneralMessageTimeoutInMs);

            completionSource = new TaskCompletionSource<MessageResult>();
            var task = completionSource.Task;

            try
            {
                cancellationToken.ThrowIfCancellationRequested();

                BeforeSubscribe();

                // Cancellation of the caller's token cancels the reply task directly, even while
                // the reply is still pending.
                cancellationToken.Register(() => completionSource.TrySetCanceled());

                MessageProcessorStatusChanged += OnProcessorTaskFinished;
                // The reply handler is attached before the caller sends its message, so a fast
                // reply on the reader thread cannot be missed.
                MessageReceivedEvent += ret;
                
                var awaitable = task.WithTimeoutAsync(timeout, cancellationToken, callerMemberName);
                // The handlers are detached once the wait has ended (reply, error, timeout or
                // cancellation), so they do not pile up on the static events.
                awaitable.ContinueWith(_ => clean(), TaskContinuationOptions.ExecuteSynchronously);
                return awaitable;
            }
            catch
            {
                // clean is called here when setup throws. The unused reply task is cancelled
                // first, as a task still pending cannot be disposed.
                completionSource.TrySetCanceled();
                using(task)
                {
                    clean();
                }
                throw;
            }
        }
        
        /// <summary>
        /// Sends one message and returns its typed reply. Cancellation comes from three sources:
        /// the caller's token, the reader stopping, and the target userspace instance being
        /// destroyed or removed.
        /// </summary>
        static async Task<T> SendMessageAsync<T>(Topic.Types.Type messageTopic, Topic.Types.Type resultTopic, UserspaceId userspaceId = default, TresorId tresorId = default,
            Id id = default, Id2 id2 = default, QueryId? queryId = default, IMessage message = null,
            CancellationToken cancellationToken = default,
            [CallerMemberName] string callerMemberName = null) where T : class, IMessage, new()
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (Initialized == false)
            {
                throw new InvalidOperationException("Core is not initialized properly.");
            }

            // A local copy is taken because DestroyAsync nulls the field; a null source is treated
            // as already cancelled.
            var mreCancellationToken = MessageReaderCancellationToken;
            
            if (mreCancellationToken?.IsCancellationRequested ?? true)
            {
                throw new OperationCanceledException($"{nameof(MessageReaderCancellationToken)} disposed.");
            }
            
            using (var linkedTokenSource = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, mreCancellationToken.Token))
            {
                // async void is needed to match the OnDestroy delegate. It cancels this request,
                // then waits for the reader so the request does not outlive the message loop.
                async void LinkedTokenSource_OnDestroy()
                {
                    try
                    {
                        linkedTokenSource.Cancel();
                        await MessageReaderTask.WithTimeoutAsync(TimeSpan.FromSeconds(MessageLoopDestroyTimeout)).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException oce)
                    {
                        LogExceptionWithoutResultWait(Log.Types.Severity.Error, oce);
                    }
                }

                OnDestroy += LinkedTokenSource_OnDestroy;

                void LinkedCancel()
                {
                    linkedTokenSource.Cancel();
                }

                void LinkedCancelOnDestroyInstance(Core destroyed) => LinkedCancel();
                void LinkedCancelOnUserspaceRemoved(CoreBase sender, ProtoWrapper<Empty> arg) => LinkedCancel();

                Core core = null;
                try
                {
                    linkedTokenSource.Token.ThrowIfCancellationRequested();

                    // A null instance with a non-default userspace means the target userspace is
                    // gone, so the request is cancelled; the default userspace needs no instance.
                    core = Core.Instances[userspaceId];
                    if (core == null)
                    {
                        if (userspaceId != default)
                        {
                            linkedTokenSource.Cancel();
                        }
                    }
                    
                    if (core != null)
                    {
                        // A DestroyUserspace request is not tied to the instance's removal events,
                        // so the removal it causes cannot cancel its own reply.
                        if (messageTopic != Type.DestroyUserspace)
                        {
                            core.OnDestroyInstance += LinkedCancelOnDestroyInstance;
                            core.UserspaceRemovedEvent += LinkedCancelOnUserspaceRemoved;
                            
                        }

                        // Checked again after attaching the handlers, which covers an instance
                        // removed between the first lookup and the subscription.
                        if (Core.Instances[userspaceId] == null)
                        {
                            linkedTokenSource.Cancel();
                        }
                    }

                    linkedTokenSource.Token.ThrowIfCancellationRequested();
                    
                    queryId = queryId ?? QueryId.Next();
                    // The reply handler is registered before the send, under the same query id
                    // that goes into the outgoing topic.
                    var awaitableSource = SubscribeAsync(resultTopic, queryId.Value, userspaceId, tresorId, id, id2,
                        linkedTokenSource.Token, callerMemberName);

                    // Holds a count during the native send, so DestroyAsync does not destroy the
                    // native core while SendMessage is running.
                    _coreCounter.AddCount();
                    try
                    {
                        var msgTopic = new Topic
                        {
                            Type = messageTopic,
                            QueryId = queryId.Value.Value,
                            UserspaceId = userspaceId.Value,
                            TresorId = tresorId.Value,
                            Id = id.Value,
                            Id2 = id2.Value
                        };
                        
                        linkedTokenSource.Token.ThrowIfCancellationRequested();
                        
                        NativeCore.Current.SendMessage(Subscriber, msgTopic, message);
                    }
                    catch
                    {
                        // Ends the reply wait when the send fails, because no reply will come. The
                        // reply task is not disposed: it is still pending, and disposing it would
                        // throw over the send's own exception.
                        linkedTokenSource.Cancel();
                        throw;
                    }
                    finally
                    {
                        _coreCounter.Signal();
                    }

                    var response = await awaitableSource.ConfigureAwait(false);

                    // Post-processing is done through reflection, because each reply type defines
                    // its own Query, Error and Result properties.
                    var type = response.Message.GetType();
                    var results = type.GetProperty("Result");
                    // A Query property whose type matches the sent message (or Empty when none was
                    // sent) is filled with the request when the reply left it null.
                    var query = type.GetProperty("Query", message?.GetType() ?? typeof(Empty));
                    
                    if (query?.GetValue(response.Message) == null)
                    {
                        query?.SetValue(response.Message, message ?? new Empty());
                    }

                    var error = (Error) type.GetProperty("Error", typeof(Error))?.GetValue(response.Message);
                    // An Error whose code is not Success becomes a CoreException even though the
                    // reply arrived, so callers only get successful replies.
                    if (error != null && error.Code != Error.Types.ErrorCode.Success)
                    {
                        throw new CoreException<T>(response, error);
                    }

                    // A null Result is replaced by a new instance from its parameterless
                    // constructor when one exists, so a reply without a result gives an empty
                    // Result object instead of null.
                    if (results?.GetValue(response.Message) == null)
                    {
                        results?.SetValue(response.Message, results != null ? results.PropertyType?.GetConstructor(System.Type.EmptyTypes)?.Invoke(null) : null);
                    }

                    // The cast throws if the reply message is not of type T.
                    return (T) response.Message;
                }
                finally
                {
                    try
                    {
                        if (core != null)
                        {
                            // The instance is notified on every outcome, and its cancellation
                            // handlers are removed so they do not pile up across requests.
                            core.LastActiveOperationEvent();
                            core.OnDestroyInstance -= LinkedCancelOnDestroyInstance;
                            core.UserspaceRemovedEvent -= LinkedCancelOnUserspaceRemoved;
                            core = null;
                        }
                    }
                    finally
                    {
                        // In a nested finally, so the OnDestroy handler is removed even if the
                        // instance cleanup throws.
                        OnDestroy -= LinkedTokenSource_OnDestroy;
                    }
                }
            }
        }

        /// <summary>
        /// Collects every event-topic message with this request's query id until the final result
        /// arrives, and returns them in arrival order; the result message itself is discarded.
        /// </summary>
        static async Task<List<ProtoWrapper<TQueryInner>>> SendMessageAsync<TQueryInner, TQueryResult>(Topic.Types.Type messageTopic, Topic.Types.Type eventTopic, Topic.Types.Type resultTopic, UserspaceId userspaceId = default, TresorId tresorId = default,
            Id id = default, Id2 id2 = default, QueryId? queryId = default,
            IMessage message = null,
            CancellationToken cancellationToken = default, [CallerMemberName] string callerMemberName = null)
            where TQueryInner : class, IMessage, new()
            where TQueryResult : class, IMessage, new()
        {
            var result = new List<ProtoWrapper<TQueryInner>>();

            void QueryMessageReceived(MessageResult messageResult)
            {
                if (messageResult.Topic.Type == eventTopic && messageResult.Topic.QueryId == queryId.Value.Value)
                {
                    result.Add(new ProtoWrapper<TQueryInner>(messageResult));
                }
            }

            // The id is fixed before QueryMessageReceived is attached, because that handler reads
            // queryId and the same id is passed to the send.
            queryId = queryId ?? QueryId.Next();
            // Attached before sending, so events that arrive before the final reply are also
            // collected.
            MessageReceivedEvent += QueryMessageReceived;
            try
            {
                await SendMessageAsync<TQueryResult>(messageTopic, resultTopic, userspaceId, tresorId, id, id2, queryId.Value, message, cancellationToken, callerMemberName).ConfigureAwait(false);
            }
            finally
            {
                MessageReceivedEvent -= QueryMessageReceived;
            }
            return result;
        }

        /// <summary>
        /// Type.Dummy means any topic. The message must also be of type T, and a null predicate
        /// accepts every match.
        /// </summary>
        public static IMessageWatcher<ProtoWrapper<T>> Watch<T>(Topic.Types.Type topic = Type.Dummy,
            Predicate<ProtoWrapper<T>> predicate = null) where T : class, IMessage, new()
        {
            return new MessageWatcher<T>((MessageResult result) =>
            {
                if ((topic == Type.Dummy || result.Topic.Type == topic) && result.Message is T)
                {
                    return predicate?.Invoke(new ProtoWrapper<T>(result)) ?? true;
                }
                return false;
            });
        }
        
        static void CoreBase_Global_MessageReceived(MessageResult result)
        {
            // Messages for userspace 0 are global; any other userspace is left to the instance
            // handlers.
            if (result.Topic.UserspaceId != 0) return;
            GlobalMessageReceived(result);
        }

        static void GlobalMessageReceived(MessageResult result)
        {
            // Each listed topic is cast to its message type and forwarded to its event; other
            // topics are ignored here.
            switch (result.Topic.Type)
            {
                case Type.GlobalState:
                    GlobalStateEvent?.Invoke((GlobalState)result.Message);
                    break;
                case Type.DaemonShuttingDown:
                    DaemonShuttingDownEvent?.Invoke();
                    break;
                case Type.DaemonRestartRequired:
                    DaemonRestartRequiredEvent?.Invoke((DaemonRestartRequired)result.Message);
                    break;
                case Type.Log:
                    DebugMessageEvent?.Invoke((Log)result.Message);
                    break;
            }
        }

        static void CoreBase_GlobalStateEvent(GlobalState arg)
        {
            GlobalState = arg;
        }

        void CoreBase_MessageReceived(MessageResult result)
        {
            // After destroy UserspaceId is null, so this comparison never matches and the instance
            // ignores all messages.
            if (this.UserspaceId?.Value != result.Topic.UserspaceId)
            {
                return;
            }

            try
            {
                // Handled the same way as the global path, but through this instance's
                // UnhandledExceptionEvent. A rethrow here reaches ProcessMessages, which passes it
                // on to the global handlers.
                MessageReceived(result);
            }
            catch (Exception ex)
            {
                LogExceptionWithoutResultWait(Log.Types.Severity.Error, ex);
                
                var args = new CoreUnhandledExceptionArgs(ex);

                try
                {
                    UnhandledExceptionEvent?.Invoke(this, args);
                }
                catch (Exception handlerException)
                {
                    if (args.Handled)
                    {
                        throw;
                    }
                    else
                    {
                        throw new AggregateException(ex, handlerException);
                    }
                }

                if (args.Handled == false)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
                }
            }
        }
    }
}
