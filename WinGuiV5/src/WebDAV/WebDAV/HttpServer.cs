/*
 * Listens on one address and port. Start creates the listener and a background accept thread, and
 * each accepted client is handed to a new HttpClientHandler running on its own background thread.
 * Each handler reads Handler, Logger and Accepts from this instance. Stop closes the listener,
 * which ends the accept loop; connections already accepted keep running.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// A small HTTP/1.1 server on one address and port; every connection gets its own thread and
    /// HttpClientHandler. With a host list, requests whose Host header is not in it are refused.
    /// </summary>
    public class HttpServer
    {
        private readonly IPAddress _address;
        private readonly int _port;
        private readonly string[] _hosts;
        private TcpListener _listener;
        private Thread _acceptThread;

        public HttpServer(IPAddress address, int port, IHttpRequestHandler handler, IHttpServerLogger logger = null, string[] hosts = null)
        {
            _address = address;
            _port = port;
            Handler = handler;
            Logger = logger;
            _hosts = hosts;
        }

        public IHttpRequestHandler Handler { get; }

        public IHttpServerLogger Logger { get; }

        /// <summary>
        /// Starts listening; throws SocketException when the port is taken.
        /// </summary>
        public void Start(string name)
        {
            if (_listener != null)
            {
                return;
            }

            // The listener is started before the fields are set, so when the port is taken the
            // exception leaves the server stopped and Start can be called again.
            var listener = new TcpListener(_address, _port);
            listener.Start();
            _listener = listener;
            // The listener is passed in rather than read from the field, so each loop ends with
            // its own listener even after Stop and a new Start.
            _acceptThread = new Thread(() => AcceptLoop(listener)) { IsBackground = true, Name = name };
            _acceptThread.Start();
            Logger?.GlobalLog($"{name} listening on {_address}:{_port}");
        }

        public void Stop()
        {
            var listener = _listener;
            _listener = null;
            listener?.Stop();
        }

        internal bool Accepts(HttpRequest request)
        {
            if (_hosts == null || _hosts.Length == 0)
            {
                return true;
            }

            // The Host header is matched whole, port included: with hosts {"localhost"}, a request
            // sending "localhost:8080" is refused, as is one with no Host header.
            return request.Headers.TryGetValue("Host", out var host) && _hosts.Any(h => string.Equals(h, host, StringComparison.OrdinalIgnoreCase));
        }

        private void AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    // Stop makes this blocking call throw; the exception is caught below and ends
                    // the thread.
                    client = listener.AcceptTcpClient();
                }
                catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    // Stopped.
                    return;
                }

                var handler = new HttpClientHandler(client, this);
                new Thread(handler.Run) { IsBackground = true }.Start();
            }
        }
    }
}
