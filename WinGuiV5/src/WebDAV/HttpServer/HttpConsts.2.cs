/*
 * HTTP header names and two header token values, held as const strings. Const values are compiled
 * into every caller, so changing one requires rebuilding the code that uses it.
 */
using System.Linq;
using System.Text;

namespace WinGuiV5.WebDAV.HttpServer
{
    /// <summary>
    /// HTTP related constants.
    /// Copied from RFC 2616.
    /// </summary>
    public static class HttpConsts
    {
        public const string Connection      = "Connection";
        public const string ContentLength   = "Content-Length";
        public const string TransferEncoding= "Transfer-Encoding";
        public const string Date            = "Date";
        public const string KeepAlive       = "Keep-Alive";
        /// <summary>
        /// Close and Chunked are token values for the Connection and Transfer-Encoding headers, not
        /// header names. HTTP compares them case-insensitively, so a request may carry "close" or
        /// "chunked".
        /// </summary>
        public const string Close           = "Close";
        public const string Chunked         = "Chunked";
        public const string UserAgent       = "User-Agent";
    }
}
