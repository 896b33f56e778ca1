/*
 * Holds what HttpClient.GetResponse captured: headers, content type, final URI, the buffered body
 * bytes and any exception raised while fetching.
 */
using System;
using System.Net;

namespace WinGuiV5.DRM.Authentication
{
    public class HttpResponse
    {
        public WebHeaderCollection Headers { get; protected set; }
        public string ContentType { get; protected set; }
        public byte[] ResponseBytes { get; protected set; }
        public Exception Exception { get; protected set; }
        public Uri ResponseUri { get; protected set; }

        public string AsString
        {
            get
            {
                // No body, as when no response arrived, gives null.
                if (this.ResponseBytes == null) return null;
                // The check is a case-sensitive substring match, so an upper-case "UTF-8" charset
                // falls through to EncodingHelper.
                if (this.ContentType != null && this.ContentType.Contains("utf-8")) return System.Text.Encoding.UTF8.GetString(this.ResponseBytes);
                return EncodingHelper.GetString(this.ResponseBytes);
            }
        }

        public HttpResponse(HttpWebResponse response, byte[] responseBytes, Exception exception = null)
        {
            this.ResponseBytes = responseBytes;
            this.Exception = exception;

            // Without a response, Headers, ContentType and ResponseUri stay null, and only the
            // bytes and the exception are set.
            if (response != null)
            {
                this.Headers = response.Headers;
                this.ContentType = response.ContentType;
                this.ResponseUri = response.ResponseUri;
            }
        }
    }
}
