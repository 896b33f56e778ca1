using System;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    // A general interface for implementing custom logging for a HttpServer
    public interface IHttpServerLogger : IDisposable
    {
        void GlobalLog(string data);
        void ClientLog(HttpClientHandler client, string data);
        /// <summary>
        /// client is optional, so exceptions outside any connection can be logged too.
        /// </summary>
        void LogException(string msg, Exception e, HttpClientHandler client = null);
    }
}
