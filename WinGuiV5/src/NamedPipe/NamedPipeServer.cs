/*
 * Runs a pool of 25 named-pipe server instances on one background loop, where each slot waits for
 * a client, reads its messages and hands the decoded UTF-8 text to TextReceivedAsync subscribers.
 * Start launches LoopInner, which builds the slots and then repeatedly awaits whichever pending
 * connection or read finishes first, running the continuation registered for that task in a shared
 * dictionary. A slot whose client disconnects or whose read fails disposes its stream and opens a
 * fresh one under the same pipe name. Stop cancels the loop token and blocks until the loop has
 * disposed its open clients; RestartAsync runs Stop then Start on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.NamedPipe
{
    public sealed class NamedPipeServer : INamedPipeServer
    {
        public string PipeName { get; private set; }

        /// <summary>
        /// Called through SafeInvoke on the loop once a slot's client connects, before that slot's
        /// first read is started.
        /// </summary>
        public Action<Client> ClientConnected { get; set; }

        /// <summary>
        /// Raised on the loop for each complete message, and the loop awaits the returned task
        /// before handling any other slot's finished task, so messages are processed one at a time.
        /// With several subscribers only the last one's task is awaited, as with any multicast
        /// delegate.
        /// </summary>
        public event Func<Client, string, Task> TextReceivedAsync;

        /// <summary>
        /// Receives any exception that escapes the loop; after it returns, LoopInner disposes the
        /// clients and IsRunning becomes false.
        /// </summary>
        public Action<Exception> LoopErrorHandler { get; set; }

        /// <summary>
        /// Created by Start and set to null when the loop ends, so null means there is no loop for
        /// Stop to cancel.
        /// </summary>
        private CancellationTokenSource loopToken;
        private Task _loop;
        /// <summary>
        /// Server streams currently owned by the slots; restartClient swaps entries here and
        /// LoopInner disposes whatever remains when the loop ends.
        /// </summary>
        private readonly List<Client> openClients = new List<Client>();
        /// <summary>
        /// Becomes false once LoopInner clears _loop, which lets Start launch a new loop.
        /// </summary>
        public bool IsRunning => _loop != null && _loop.Status != TaskStatus.RanToCompletion;

        /// <summary>
        /// When true, restartClient stops replacing streams, so slots that end after cancellation
        /// are not reopened.
        /// </summary>
        private bool StopAfterCurrentMessageProcess => loopToken != null && loopToken.IsCancellationRequested;

        public NamedPipeServer(string pipeName)
        {
            PipeName = pipeName;
            // Default handler; the logging task it starts is not awaited.
            LoopErrorHandler = exc =>
            {
                //Error sometimes in NamedPipeServerStream.EndWaitForConnection when bad luck
                App.Current.Logger.LogErrorAsync("Failed to start and use pipe! 1", exc);
            };
        }

        public void Start()
        {
            if (IsRunning) return;
            // A fresh source per run, since a cancelled CancellationTokenSource cannot be reset.
            loopToken = new CancellationTokenSource();
            _loop = Task.Run(LoopInner);
        }

        private async Task LoopInner()
        {
            try
            {
                await LoopActionAsync();
            }
            catch (Exception exc)
            {
                ExtensionMethods.SafeInvoke(LoopErrorHandler, exc);
            }
            // Runs after both a normal exit and a failure, so no server stream outlives the loop;
            // clearing the two fields makes IsRunning false and lets a later Stop return early.
            foreach (var openClient in openClients)
                openClient.Dispose();
            openClients.Clear();
            loopToken = null;
            _loop = null;
        }

        private async Task LoopActionAsync()
        {
            // Built once and shared by every stream this loop creates.
            var pipeSecurity = GetPipeSecurity();

            // Maps each pending task to the continuation to run when it completes, paired with
            // that slot's restartClient as the fallback if the continuation throws.
            var waitEvents = new Dictionary<Task, Tuple<Func<Task>, Action>>();

            // One iteration per slot; 25 matches the instance limit passed to each
            // NamedPipeServerStream, so all slots can hold a stream under the same name at once.
            for (var i = 0; i < 25; i++)
            {
                // The slot's lambdas capture these locals, so when restartClient reassigns client,
                // the slot's later callbacks use the new stream.
                Client client = null;
                Action restartClient = null;
                Action readNextMessage = null;
                // Starts one read on the slot's client and registers what to do with its result;
                // after a message is handled it calls itself again, keeping one pending read per
                // connected slot.
                readNextMessage = () =>
                {
                    if (!client.IsConnected)
                    {
                        restartClient?.Invoke();
                        return;
                    }

                    var gotMessageEvent = MessageStreamImplementation.ReadMessageAsync(client);
                    waitEvents[gotMessageEvent] = new Tuple<Func<Task>, Action>(async () =>
                    {
                        // A faulted or canceled read replaces this slot's instance.
                        if (gotMessageEvent.Status == TaskStatus.Faulted || gotMessageEvent.Status == TaskStatus.Canceled)
                        {
                            restartClient?.Invoke();
                            return;
                        }
                        // Null data is treated as the end of the connection and the slot is
                        // reopened.
                        var data = gotMessageEvent.AsSync();
                        if (data == null)
                        {
                            restartClient?.Invoke();
                            return;
                        }

                        try
                        {
                            // Handler exceptions are swallowed so that one failing message does
                            // not reopen the slot; the next read is still started.
                            var textRecievedTask = TextReceivedAsync?.Invoke(client, Encoding.UTF8.GetString(data));
                            if (textRecievedTask != null)  {
                                await textRecievedTask;
                            }
                        }
                        catch (Exception)
                        {
                            // Exceptions will have already been logged inside of TextRecievedAsync
                        }
                        readNextMessage();
                    }, restartClient);
                };

                // Replaces the slot's stream by removing and disposing the old client, opening a
                // new server instance and registering a wait for the next connection. On the first
                // call client is null, so the remove and dispose do nothing.
                restartClient = () =>
                {
                    if (StopAfterCurrentMessageProcess)
                        return;
                        
                    openClients.Remove(client);
                    client?.Dispose();

                    // Byte mode with asynchronous I/O, up to 25 instances of this name, buffer
                    // sizes of 0 and the shared ACL.
                    var pipe = new NamedPipeServerStream(PipeName, PipeDirection.InOut, 25,
                        PipeTransmissionMode.Byte,
                        PipeOptions.Asynchronous, 0, 0, pipeSecurity);

                    client = new Client(pipe);
                    openClients.Add(client);

                    // Wraps the Begin/End connection wait as a task so it can take part in the
                    // WhenAny below.
                    var waitForConnectEvent = Task.Factory.FromAsync(
                        client.Stream.BeginWaitForConnection, client.Stream.EndWaitForConnection,
                        null);
                    waitEvents[waitForConnectEvent] = new Tuple<Func<Task>, Action>(async () =>
                    {
                        // A finished wait without a connection reopens the slot instead of
                        // starting a read.
                        if (!client.IsConnected)
                        {
                            restartClient?.Invoke();
                            return;
                        }
                        ExtensionMethods.SafeInvoke(ClientConnected, client);

                        readNextMessage();
                    }, restartClient);
                };

                // Opens this slot's first stream; after all 25 iterations waitEvents holds 25
                // connection waits.
                restartClient();
            }

            // Never completes by itself; it ends as Canceled when Stop cancels the token.
            var cancelEvent = Task.Delay(Timeout.Infinite, loopToken.Token);
            while (true)
            {
                // A snapshot is taken because continuations add and remove entries in waitEvents;
                // with all 25 slots pending this array holds 26 tasks.
                var wEvents = waitEvents.Keys.Concat(new[] { cancelEvent }).ToArray();
                // If no slot has a pending task, WhenAny waits only for cancellation.
                var t = await Task.WhenAny(wEvents);

                // Cancellation completes cancelEvent, so it is noticed without waiting for a
                // pending connection or read.
                if (loopToken.IsCancellationRequested)
                    break;

                Tuple<Func<Task>, Action> actions;
                waitEvents.TryGetValue(t, out actions);
                // Removed before its continuation runs, so a finished task is not picked up again.
                waitEvents.Remove(t);

                if (actions != null)
                    try
                    {
                        // Awaiting here lets the loop handle only one finished task at a time, so
                        // continuations never run concurrently with each other.
                        await actions.Item1().ConfigureAwait(false);
                    }
                    catch (Exception)
                    {
                        // When a continuation throws, the slot's restartClient reopens it so that
                        // slot keeps serving.
                        actions.Item2();
                    }
            }
        }

        /// <summary>
        /// Security rules must be added to prevent elevated processes from being exposed to 
        /// DOS attacks. We use persmissions from the current user's identity.
        /// </summary>
        /// <returns>PipeSecurity object with necessary access rules added.</returns>
        private PipeSecurity GetPipeSecurity()
        {
            using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
            {
                // Without a user SID no allow rule can be written; the exception leaves
                // LoopActionAsync before any stream exists and reaches LoopErrorHandler.
                if (identity.User == null)
                {
                    throw new Exception("Failed to get identity user name because it was null.");
                }

                PipeSecurity pipeSecurity = new PipeSecurity();

                // Grant permissions to read and right just for the current user.
                var currUserAccessRule = new PipeAccessRule(identity.User, PipeAccessRights.FullControl,
                    System.Security.AccessControl.AccessControlType.Allow);
                pipeSecurity.AddAccessRule(currUserAccessRule);

                // Deny connections coming over the network
                var appContainerUsersSid = new SecurityIdentifier(WellKnownSidType.NetworkSid, null);

                // Deny entries are placed ahead of allow entries in a Windows ACL, so network
                // logons are refused even for the same user.
                var accessRule = new PipeAccessRule(appContainerUsersSid, PipeAccessRights.FullControl,
                    System.Security.AccessControl.AccessControlType.Deny);

                pipeSecurity.AddAccessRule(accessRule);

                return pipeSecurity;
            }
        }

        public void Stop()
        {
            if (loopToken == null)
                return;

            // Captured before cancelling because LoopInner sets _loop to null when it finishes.
            var loop = this._loop; // Save it for discovering if it's around

            this.loopToken.Cancel();

            if (loop != null)
                loop.Wait();
        }

        public void Restart(string reason = "unknown")
        {
            // Starts RestartAsync without awaiting it.
            TaskUtilities.FireAndForgetQuietAsync(RestartAsync(reason));
        }

        public async Task RestartAsync(string reason = "unknown")
        {
            await App.Current.Logger.LogErrorAsync($"Resetting pipe because of {reason}...");

            // Stop blocks on the loop task, so the sequence runs on the thread pool rather than on
            // the caller's thread; the shell communicator is restarted with this server after the
            // new loop has started.
            await Task.Run(() =>
            {
                Stop();
                Start();
                App.Current?.Global?.RestartShellCommunicator(this);
            });
        }

        /// <summary>
        /// Wraps one slot's server-side stream; messages are sent through the same stream that the
        /// loop reads from.
        /// </summary>
        public sealed class Client : IDisposable, IMessageStream
        {
            public Encoding DefaultEncoding { get; set; }
            public NamedPipeServerStream Stream { get; private set; }
            public int DefaultReadTimeout { get; set; }
            public int DefaultWriteTimeout { get; set; }

            /// <summary>
            /// Exposes the pipe to MessageStreamImplementation through the interface's base Stream
            /// type.
            /// </summary>
            Stream IMessageStream.Stream => Stream;

            /// <summary>
            ///     Gets whether the client is still connected.
            /// </summary>
            public bool IsConnected => Stream.IsConnected;
            

            public Client(NamedPipeServerStream stream)
            {
                this.Stream = stream;
                this.DefaultEncoding = Encoding.UTF8;
            }

            /// <summary>
            ///     Disposes the underlying pipe stream. Use this class in using blocks.
            /// </summary>
            public void Dispose()
            {
                // Closes this slot's server instance, which ends its pending connection wait or
                // read.
                Stream.Dispose();
            }

            public async Task<bool> SendMessageAsync(string message, bool quiet = false)
            {
                return await MessageStreamImplementation.SendMessageAsync(this, message, quiet);
            }
        }
    }
}
