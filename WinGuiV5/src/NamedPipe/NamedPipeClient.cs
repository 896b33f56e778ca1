using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using WinGuiV5.Utilities;

namespace WinGuiV5.NamedPipe
{
	/// <summary>
	///     NamedPipe client wrapperclass, which communicates with
	///     the Shell extension running in pipeserver (NamedPipeServer) mode
	/// </summary>
	public class NamedPipeClient : IDisposable, IMessageStream
	{
        public String PipeName { get; protected set; }
        public NamedPipeClientStream Client { get; protected set; }
        public Encoding DefaultEncoding { get; }

        public Stream Stream => Client;

        /// <summary>
        ///     Is the client connected.
        /// </summary>
        public bool IsConnected => Client.IsConnected;
        

        /// <summary>
        ///     Constructor method with defining the pipe name as a parameter.
        /// </summary>
        public NamedPipeClient(string pipeName)
        {
            this.PipeName = pipeName;
            this.DefaultEncoding = Encoding.UTF8;
            // Asynchronous mode lets the shared message helper use overlapped reads and writes on
            // this stream. "." restricts the connection to a pipe on the local machine.
            this.Client = new NamedPipeClientStream(".", pipeName,
                PipeDirection.InOut, PipeOptions.Asynchronous);
        }
        
        /// <summary>
        ///     Connects to the given server with a timeout and checks that the server
        ///     runs under the current identity. Returns false if any of this fails.
        /// </summary>
        public bool Connect(int timeout = -1)
        {
            try
            {
                // A timeout of -1 waits forever. If the timeout expires, Connect throws, and the
                // catch below turns that into false.
                this.Client.Connect(timeout);
                // The owner recorded in the pipe's security descriptor must equal the owner SID of
                // this process's token. If either is missing or they differ, the method throws and
                // returns false.
                string serverIdentityOwner = this.Client.GetAccessControl().GetOwner(typeof(SecurityIdentifier)).Value;
                using (WindowsIdentity clientIdentity = WindowsIdentity.GetCurrent())
                {
                    if (clientIdentity.Owner == null || clientIdentity.Owner.Value != serverIdentityOwner)
                    {
                        throw new Exception(
                            $"Named pipe server's identity is not the same as the current identity.");
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                // The log call is not awaited. Callers only ever see false, never the exception.
                _ = App.Current.Logger.LogErrorAsync("Failed to connect to pipe.", e);
                return false;
            }
        }

        /// <summary>
		///     Disposes the underlying pipe stream. Use this class in using blocks.
		/// </summary>
		public void Dispose()
        {
            Client.Dispose();
        }

        public async Task<bool> SendMessageAsync(string message, bool quiet = false)
        {
	        return await MessageStreamImplementation.SendMessageAsync(this, message, quiet);
        }
    }
}
