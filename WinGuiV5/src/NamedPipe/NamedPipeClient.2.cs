/*
 * Wraps the client end of a named pipe on the local machine, opened for two-way asynchronous I/O,
 * and exposes it as an IMessageStream so the framing extensions can exchange UTF-8 messages over
 * it. The constructor only creates the stream; Connect must succeed before any messages can flow.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;

namespace WinGuiV5.NamedPipe
{
    public class NamedPipeClient : IDisposable, IMessageStream
    {
        public string PipeName { get; protected set; }
        public NamedPipeClientStream Client { get; protected set; }

        public int DefaultReadTimeout { get; set; }
        public int DefaultWriteTimeout { get; set; }
        public Encoding DefaultEncoding { get; private set; }
        Stream IMessageStream.Stream { get { return Client; } }

        public bool IsConnected { get { return Client.IsConnected; } }

        public NamedPipeClient(string pipeName)
        {
            PipeName = pipeName;
            DefaultEncoding = Encoding.UTF8;
            Client = new NamedPipeClientStream(".", pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
        }

        /// <summary>
        /// The timeout is in milliseconds, and the default -1 waits indefinitely. Any exception,
        /// including a timeout, becomes a false return.
        /// </summary>
        public bool Connect(int timeout = -1)
        {
            try
            {
                Client.Connect(timeout);
                return true;
            }
            catch { return false; }
        }

        public void Dispose()
        {
            Client.Dispose();
        }
    }
}
