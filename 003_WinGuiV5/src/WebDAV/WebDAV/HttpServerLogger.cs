using System;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IHttpServerLogger that writes one line per entry through WriteLine; exceptions are also
    /// handed to OnException.
    /// </summary>
    public abstract class HttpServerLogger : IHttpServerLogger
    {
        public Action<string, Exception, HttpClientHandler> OnException { get; set; }

        protected abstract void WriteLine(string line);

        public void GlobalLog(string data)
        {
            WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {data}");
        }

        public void ClientLog(HttpClientHandler client, string data)
        {
            WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{client?.RemoteEndPoint}] {data}");
        }

        public void LogException(string msg, Exception e, HttpClientHandler client = null)
        {
            WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{client?.RemoteEndPoint}] {msg}: {e}");
            OnException?.Invoke(msg, e, client);
        }

        public virtual void Dispose()
        {
        }
    }
}
