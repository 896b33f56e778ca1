using System;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IHttpServerLogger that writes one line per entry through WriteLine, with the drive's path
    /// password (WebDavUtils.SecretFilter, which the URLs carry) masked; exceptions are also
    /// handed to OnException.
    /// </summary>
    public abstract class HttpServerLogger : IHttpServerLogger
    {
        public Action<string, Exception, HttpClientHandler> OnException { get; set; }

        protected abstract void WriteLine(string line);

        private void Write(string line)
        {
            var secret = WebDavUtils.SecretFilter;
            WriteLine(string.IsNullOrEmpty(secret) ? line : line.Replace(secret, "***"));
        }

        public void GlobalLog(string data)
        {
            Write($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {data}");
        }

        public void ClientLog(HttpClientHandler client, string data)
        {
            Write($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{client?.RemoteEndPoint}] {data}");
        }

        public void LogException(string msg, Exception e, HttpClientHandler client = null)
        {
            Write($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{client?.RemoteEndPoint}] {msg}: {e}");
            OnException?.Invoke(msg, e, client);
        }

        public virtual void Dispose()
        {
        }
    }
}
