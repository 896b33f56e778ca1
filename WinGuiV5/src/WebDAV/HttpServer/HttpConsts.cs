/*
 * HTTP header names plus connection and transfer-encoding tokens for the WebDAV HTTP server.
 */
namespace WinGuiV5.WebDAV.HttpServer
{
    public static class HttpConsts
    {
        public const string Connection = "Connection";
        public const string ContentLength = "Content-Length";
        public const string TransferEncoding = "Transfer-Encoding";
        public const string Date = "Date";
        public const string KeepAlive = "Keep-Alive";
        /// <summary>
        /// HTTP compares these tokens without regard to case, so peers may send close or chunked.
        /// </summary>
        public const string Close = "Close";
        public const string Chunked = "Chunked";
        public const string UserAgent = "User-Agent";
    }
}
