/*
 * Runs a named-pipe server that keeps up to 25 pipe instances under one name. Each instance waits
 * for a client and then reads framed messages from it in a loop. Start runs ThreadAction on a
 * background task. For each slot, ThreadAction registers the task currently awaited, either the
 * connection or the next read, together with the continuation to run when it ends, and one loop
 * waits on all registered tasks and runs whichever finishes. Continuations register the next read,
 * or rebuild the slot's pipe instance when the client is gone or a read fails. Stop cancels the
 * loop and waits for it, and the loop's finally block disposes every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Pipes;
using System.Text;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Threading;
using System.IO;
using System.Windows;

namespace WinGuiV5.NamedPipe
{
    public class NamedPipeServer
    {
        public string PipeName { get; protected set; }

        public Action<Client> ClientConnected { get; set; }
        /// <summary>
        /// Handlers run on the server loop, which awaits each one before it waits again, so a slow
        /// handler delays every other client.
        /// </summary>
        public event Func<Client, string, Task> TextReceivedAsync;
        /// <summary>
        /// Receives exceptions that escape ThreadAction; the constructor sets it to log them.
        /// </summary>
        public Action<Exception> ThreadError { get; set; }

        public Task Task { get; protected set; }
        /// <summary>
        /// True from Start until the background work clears Task after ThreadAction returns or
        /// throws.
        /// </summary>
        public bool IsRunning { get { return Task != null; } }

        /// <summary>
        /// Created by each Start and set back to null when the background work ends. Cancelling it
        /// ends the wait loop and stops restartClient from creating instances.
        /// </summary>
        private CancellationTokenSource stopEvent = null;

        public bool StopAfterCurrentMessageProcess { get { return stopEvent != null && stopEvent.IsCancellationRequested; } }

        public NamedPipeServer(string pipeName)
        {
            PipeName = pipeName;
            ThreadError = (exc =>
            {
                App.Current.Logger.LogError("Failed to start and use pipe! 1", exc);
            });
        }

        public void Start()
        {
            // A second Start while the server is running is ignored.
            if (IsRunning) { return; }
            stopEvent = new CancellationTokenSource();
            // Task is the unwrapped inner task, so it finishes only when ThreadAction has finished.
            var task = new Task<Task>(async () =>
            {
                try
                {
                    await ThreadAction();
                }
                catch (Exception ex)
                {
                    ThreadError.SafeInvoke(ex);
                }
                // Clearing both marks the server as stopped, so IsRunning turns false and a later
                // Start builds a fresh loop.
                stopEvent = null;
                Task = null;
            });
            Task = task.Unwrap();
            // The outer task does not run until this call, so Task is assigned before the body can
            // clear it.
            task.Start();
        }

        /// <summary>
        /// For each of the 25 slots, this builds closures that share that slot's client and
        /// restartClient, and then it enters the wait loop. waitEvents maps each pending task to
        /// its continuation and the slot's restartClient, and disposers holds one disposer per
        /// slot.
        /// </summary>
        public async Task ThreadAction()
        {
            Dictionary<Task, Tuple<Func<Task>, Action>> waitEvents = new Dictionary<Task, Tuple<Func<Task>, Action>>();
            List<Action> disposers = new List<Action>();
            int maxClientCount = 25;
            for (int i = 0; i < maxClientCount; i++)
            {
                Client client = null;
                Action restartClient = null;
                // The lambda captures the variable client, not its current value, so it disposes
                // whichever instance the slot holds when the loop ends.
                disposers.Add(() => client?.Dispose());
                // Pairs a continuation with this slot's restartClient; that variable is read when
                // genAction runs, which is after it has been assigned below.
                var genAction = new Func<Func<Task>, Tuple<Func<Task>, Action>>(a => new Tuple<Func<Task>, Action>(
                    a, restartClient));
                restartClient = () =>
                {
                    // Once Stop has been requested, the slot is left empty instead of recreated.
                    if (StopAfterCurrentMessageProcess) { return; }
                    client?.Dispose();
                    // Every instance uses the same name and allows maxClientCount instances in
                    // total; getPipeSecurity supplies the access rules.
                    var pipeServer = new NamedPipeServerStream(PipeName,
                                                PipeDirection.InOut, 
                                                maxClientCount,
                                                PipeTransmissionMode.Byte, 
                                                PipeOptions.Asynchronous, 0, 0, getPipeSecurity());
                    client = new Client(pipeServer);
                    // Turns the Begin/End connection wait into a task that the loop can wait on
                    // alongside the others.
                    var waitForConnectionEv = Task.Factory.FromAsync(
                        client.Stream.BeginWaitForConnection,
                        client.Stream.EndWaitForConnection, null);

                    Action readNewMessage = null;
                    readNewMessage = () =>
                    {
                        // A client that disconnected after its last message sends the slot back to
                        // a fresh instance that waits for a new connection.
                        if (!client.IsConnected)
                        {
                            restartClient?.Invoke();
                            return;
                        }
                        var gotMessageEvent = client.ReadMessageAsync();
                        // Registers the read so that the loop runs this continuation when it
                        // completes.
                        waitEvents[gotMessageEvent] = genAction(async () =>
                        {
                            // A faulted or canceled read replaces this slot's instance.
                            if (gotMessageEvent.Status == TaskStatus.Faulted ||
                                gotMessageEvent.Status == TaskStatus.Canceled)
                            {
                                restartClient?.Invoke();
                                return;
                            }
                            var msg = gotMessageEvent.Result;
                            // Null means a short, oversized or truncated message, so the slot is
                            // rebuilt.
                            if (msg == null)
                            {
                                restartClient?.Invoke();
                                return;
                            }
                            // Exceptions from the handler are swallowed, so the client's chain of
                            // reads continues after a failing message.
                            try
                            {
                                var task = TextReceivedAsync?.Invoke(client, Encoding.UTF8.GetString(msg));
                                if (task != null)
                                {
                                    await task;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Queues the next read for the same client, keeping one pending read
                            // per connected slot.
                            readNewMessage();
                        });
                    };

                    // The slot's first registration: when a client connects, ClientConnected is
                    // raised and reading starts.
                    waitEvents[waitForConnectionEv] = genAction(async () =>
                    {
                        if (!client.IsConnected)
                        {
                            restartClient?.Invoke();
                            return;
                        }                        
                        ClientConnected.SafeInvoke(client);
                        readNewMessage();
                    });
                };

                // Creates the slot's first instance, so all 25 instances exist before the wait
                // loop starts.
                restartClient();
            }

            try
            {
                while (true)
                {
                    // The keys are copied on each pass because continuations add and remove
                    // entries.
                    var arr = waitEvents.Keys.ToArray();
                    // WaitAny throws OperationCanceledException once the token is cancelled, which
                    // leaves through the finally block and reaches ThreadError by way of Start;
                    // the check below covers a cancellation seen after a task completed.
                    var ind = Task.WaitAny(arr, stopEvent.Token);
                    var ev = arr[ind];
                    if (stopEvent.IsCancellationRequested) { break; }
                    waitEvents.TryGetValue(ev, out var actions);
                    // Removed before the continuation runs, because the continuation may register
                    // a new task for the same slot.
                    waitEvents.Remove(ev);
                    if (actions != null)
                    {
                        try
                        {
                            await actions.Item1();
                        }
                        catch (Exception)
                        {
                            // A continuation that throws causes its slot to be rebuilt through
                            // that slot's restartClient.
                            actions.Item2();
                        }
                    }
                }
            }
            finally
            {
                // Closes every open pipe instance so a later Start can create new ones.
                foreach (var dispose in disposers) { dispose(); }
            }
        }

        /// <summary>
        /// Adds one rule giving full control to the current Windows user. It logs and returns null
        /// when that user is unavailable or building the rule throws.
        /// </summary>
        PipeSecurity getPipeSecurity()
        {
            PipeSecurity ps;

            try
            {
                ps = new PipeSecurity();
                using (WindowsIdentity identity = WindowsIdentity.GetCurrent())
                {
                    if (identity.User != null)
                    {
                        ps.AddAccessRule(new PipeAccessRule(identity.User,
                                                            PipeAccessRights.FullControl,
                                                            AccessControlType.Allow));
                    }
                    else
                    {
                        ps = null;
                        App.Current.Logger.LogError(
                            "Failed to get identity or identity user name, because one of them (identity or identity.user) was null.");
                    }
                }
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Failed to get identity or identity user name.", ex);
                ps = null;
            }

            return ps;
        }

        /// <summary>
        /// Blocks until the background task ends. Task is read before Cancel because the background
        /// work sets it to null as it finishes.
        /// </summary>
        public void Stop()
        {
            if (stopEvent == null) { return; }
            var task = Task;
            stopEvent.Cancel();
            if (task != null)
            {
                task.Wait();
            }
        }

        /// <summary>
        /// Logs the reason and returns at once. On a thread-pool thread it then stops and restarts
        /// the server and replaces the global ShellCommunicator with a new one bound to this server
        /// and the current language.
        /// </summary>
        public void RestartAsync(string reason = "unknown")
        {
            App.Current.Logger.LogError("Resetting pipe because of " + reason + "...");
            Task.Run(() =>
            {
                Stop();
                Start();
                if (App.Current != null && App.Current.Global != null)
                {
                    {
                        App.Current.Global.ShellCommunicator?.Destroy();
                        App.Current.Global.ShellCommunicator = new ShellCommunicator.ShellCommunicator(this,
                                                                                                       App.Current.Global.LanguageHandler.CurrentZenlavoAppLanguage);
                    }
                }
            });
        }

        /// <summary>
        /// One server-side pipe instance exposed as an IMessageStream; disposing it closes the
        /// instance, and restartClient disposes the old Client before creating the next one.
        /// </summary>
        public class Client : IDisposable, IMessageStream
        {
            public Encoding DefaultEncoding { get; set; }
            public NamedPipeServerStream Stream { get; protected set; }
            public int DefaultReadTimeout { get; set; }
            public int DefaultWriteTimeout { get; set; }
            System.IO.Stream IMessageStream.Stream { get { return Stream; } }
            public bool IsConnected { get { return Stream.IsConnected; } }

            public Client(NamedPipeServerStream stream)
            {
                Stream = stream;
                DefaultEncoding = Encoding.UTF8;
            }

            public void Dispose()
            {
                Stream.Dispose();
            }
        }
    }
}
