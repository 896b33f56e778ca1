using System;
using System.Collections.Generic;

namespace WinGuiV5.WebDAV.HttpServer
{
    /// <summary>
    /// One request as HttpClientHandler read it from the connection. Header names compare without
    /// case.
    /// </summary>
    public class HttpRequest
    {
        private readonly byte[] _data;

        public HttpRequest(string method, string url, string version, Dictionary<string, string> headers, byte[] data)
        {
            Method = method;
            Url = url;
            Version = version;
            Headers = new Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase);
            _data = data ?? new byte[0];
        }

        public string Method { get; }

        /// <summary>
        /// The request target as sent, e.g. "/sso" or "/folder/file.txt".
        /// </summary>
        public string Url { get; }

        public string Version { get; }

        public Dictionary<string, string> Headers { get; }

        /// <summary>
        /// The request as the client sent it, when a filter handed on a rewritten copy (null
        /// otherwise).
        /// </summary>
        public HttpRequest Original { get; set; }

        /// <summary>
        /// The request body; empty when there is none.
        /// </summary>
        public byte[] GetData()
        {
            return _data;
        }
    }
}
