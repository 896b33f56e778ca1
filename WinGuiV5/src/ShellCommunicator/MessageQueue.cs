/*
 * Queues outgoing protocol messages and delivers them to named pipe clients in the background.
 * SendMessage adds a client and message pair to a shared ConcurrentQueue and starts a
 * fire-and-forget DeliverMessagesAsync that drains it. A null client means a broadcast to every
 * client registered through Add. Failed sends are retried every 50 ms up to a limit, and timeouts
 * or broken pipes restart the pipe server, which must already have been set through
 * InitPipeServer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Communication;
using Google.Protobuf;
using WinGuiV5.Model;
using WinGuiV5.NamedPipe;
using WinGuiV5.Utilities;

namespace WinGuiV5.ShellCommunicator
{
    public class MessageQueue
    {
        private readonly ILogger _logger;
        private INamedPipeServer _pipeServer;
        /// <summary>
        /// Guarded by locking the list itself; the broadcast takes a copy under the lock and sends
        /// outside it, so Add never waits on pipe writes.
        /// </summary>
        List<IMessageStream> _clients = new List<IMessageStream>();
        private readonly ConcurrentQueue<Tuple<IMessageStream, MessageRequest>> _messageQueue;

        readonly TimeSpan DeliveryRetryFrequency = TimeSpan.FromMilliseconds(50);
        /// <summary>
        /// The limit is checked before each attempt, so a message gets 11 tries: the streak runs
        /// from 0 to 10, and the 11th failure raises it to 11, which exceeds the limit and drops
        /// the message after about 550 ms of delays.
        /// </summary>
        private const int maxDeliveryRetrys = 10;

        public MessageQueue(ILogger logger)
        {
            _logger = logger;
            _messageQueue = new ConcurrentQueue<Tuple<IMessageStream, MessageRequest>>();
        }

        public void SendMessage(IMessageStream client, MessageRequest message)
        {
            _messageQueue.Enqueue(Tuple.Create(client, message));
            // Every call starts its own drain loop, so several may run at once; TryDequeue gives
            // each entry to exactly one loop, but messages taken by different loops can go out in
            // a different order than they were queued.
            TaskUtilities.FireAndForgetBackgroundAsync(DeliverMessagesAsync());
        }

        public void InitPipeServer(INamedPipeServer pipeServer)
        {
            _pipeServer = pipeServer;
        }

        /// <summary>
        /// A client already in the list is not added twice; clients are removed only when a
        /// non-strict broadcast fails on them.
        /// </summary>
        public void Add(IMessageStream client)
        {
            lock (_clients)
            {
                if (!_clients.Contains(client))
                {
                    _clients.Add(client);
                }
            }
        }

        private async Task SendToAllClientsAsync(MessageRequest message, bool hasToDeliverToAll)
        {
            List<IMessageStream> clients;
            lock (_clients)
            {
                clients = _clients.ToList();
            }
            // Having no clients counts as success: the method returns without throwing, so
            // DeliverMessagesAsync treats the message as delivered.
            if (clients.Count == 0)
            {
                return;
            }

            var clientsToRemove = new List<IMessageStream>();

            var delivered = false;
            foreach (var client in clients)
            {
                try
                {
                    // Sends quietly, so per-client write failures are not logged here; a throwing
                    // client is noted for removal instead, and the message is serialized again for
                    // each client.
                    delivered = await client.SendMessageAsync(message.Serialize(), true) || delivered;
                }
                catch (Exception)
                {
                    clientsToRemove.Add(client);
                }
            }
            if (!hasToDeliverToAll)
            {
                lock (_clients)
                {
                    clientsToRemove.ForEach(item => _clients.Remove(item));
                }
            }

            // Example: with two clients where one throws and the other returns true, a non-strict
            // call removes the failing client and returns normally, while a strict call throws. If
            // no client returns true, it throws in either mode.
            if ((hasToDeliverToAll && clientsToRemove.Any()) || !delivered)
            {
                throw new IOException();
            }
        }

        private async Task DeliverMessagesAsync()
        {
            while (!_messageQueue.IsEmpty)
            {
                Tuple<IMessageStream, MessageRequest> sendModel = null;
                if (_messageQueue.TryDequeue(out sendModel))
                {
                    var client = sendModel.Item1;
                    var message = sendModel.Item2;
                    var errorStreak = 0;

                    while (true)
                    {
                        if (errorStreak > maxDeliveryRetrys)
                        {
                            await _logger.LogAsync("Failed to deliver the following message: ", message.Serialize());
                            await _logger.LogErrorAsync("Message cannot be delivered, removing from the queue");
                            break;
                        }

                        try
                        {
                            // A null client means broadcast in non-strict mode; a named client
                            // gets a direct send with failures logged.
                            if (client == null)
                            {
                                await SendToAllClientsAsync(message, false);
                            }
                            else
                            {
                                await client.SendMessageAsync(message.Serialize());
                            }
                            break;
                        }
                        catch (Exception e)
                        {
                            // The IOException from a failed broadcast also lands in the
                            // broken-pipe case and restarts the server. Every exception type,
                            // including the ones that are only logged, counts toward the retry
                            // streak.
                            switch (e)
                            {
                                case TimeoutException te:
                                    await _logger.LogAsync("Pipe timed out!", te);
                                    _pipeServer.Restart("timeout in DeliverMessagesAsync");
                                    break;

                                case IOException ioe:
                                    await _logger.LogAsync("Restarting broken pipe!", ioe);
                                    _pipeServer.Restart("pipe broken in DeliverMessagesAsync");
                                    break;

                                case InvalidOperationException ioe:
                                    await _logger.LogAsync("Pipe is used by another operation!", ioe);
                                    break;

                                default:
                                    await _logger.LogErrorAsync("Unexpected error in DeliverMessagesAsync. ", e);
                                    break;
                            }
                            errorStreak++;

                            await Task.Delay(DeliveryRetryFrequency);
                        }
                    }


                }
            }
        }
    }
}
