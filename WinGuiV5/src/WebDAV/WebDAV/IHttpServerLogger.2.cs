using WinGuiV5.WebDAV.HttpServer;
using System;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// Logging interface for HTTP server.
    /// </summary>
    public interface IHttpServerLogger : IDisposable
    {
        /// <summary>
        /// Global logging
        /// </summary>
        /// <param name="data">Log data</param>
        void GlobalLog(string data);

        /// <summary>
        /// Client logging
        /// </summary>
        /// <param name="data">Log data</param>
        /// <param name="client">The client to which the log data is associated to</param>
        void ClientLog(HttpClientHandler client,string data);

        /// <summary>
        /// Logs exceptions to the file instead of throwing to keep the connections alive
        /// </summary>
        /// <param name="msg">Message describing the exception</param>
        /// <param name="e">Exception to log</param>
        /// <param name="client">Optional client to which the exception is associated to</param>
        void LogException(string msg, Exception e, HttpClientHandler client = null);
    }
}
