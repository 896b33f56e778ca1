using System;
using System.Collections.Generic;

namespace WinGuiV5.WebDAV.HttpServer
{
    /// <summary>
    /// The answer an IHttpRequestHandler gives; HttpClientHandler adds Content-Length and Date.
    /// </summary>
    public class HttpResponse
    {
        public int StatusCode { get; set; } = 200;

        /// <summary>
        /// The response body; null sends none.
        /// </summary>
        public byte[] PostData { get; set; }

        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
    }
}
