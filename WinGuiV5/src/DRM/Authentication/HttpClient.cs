/*
 * Wraps HttpWebRequest to send GET or form POST requests relative to a base URL, sharing one
 * CookieContainer so that session cookies persist between requests. Req builds the URL and the
 * request, runs optional configuration callbacks and writes the body. GetResponse then buffers the
 * whole response into an HttpResponse, keeping any exception beside it instead of throwing.
 */
using System;
using System.IO;
using System.Net;

namespace WinGuiV5.DRM.Authentication
{
    public class HttpClient
    {
        /// <summary>
        /// Shared by every request this instance creates while IsCookieAware is true, so cookies
        /// set by one response are sent with later ones.
        /// </summary>
        public CookieContainer CookieContainer { get; set; }
        public bool IsCookieAware { get; set; }
        public string BaseUrl { get; set; }
        /// <summary>
        /// Runs for each request built by Req, before the per-call callback and before the body is
        /// written.
        /// </summary>
        public Action<HttpWebRequest> BeforeRequest { get; set; }

        public HttpClient()
        {
            this.BaseUrl = "";
            this.IsCookieAware = true;
            this.CookieContainer = new CookieContainer();
        }

        public HttpWebRequest CreateRequest(string url)
        {
            // The URL is plain concatenation, so BaseUrl must carry any separating slash.
            var http = (HttpWebRequest)WebRequest.Create(this.BaseUrl + url);
            if (this.IsCookieAware) http.CookieContainer = this.CookieContainer;
            return http;
        }

        public HttpResponse GetResponse(HttpWebRequest http)
        {
            Exception exception = null;
            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)http.GetResponse();
            }
            catch (Exception ex)
            {
                exception = ex;
                var webEx = ex as WebException;
                // A WebException for an HTTP error status still carries the server's response, so
                // error bodies and headers are kept alongside the exception.
                if (webEx != null) response = webEx.Response as HttpWebResponse;
            }

            // With no response at all, such as on a connection failure, only the exception is
            // returned.
            if (response == null) { return new HttpResponse(null, null, exception); }

            // The body is copied to memory and the response is disposed here, so callers never
            // hold an open connection.
            using (response)
            using (var responseStream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                if (responseStream != null) responseStream.CopyTo(memory);
                return new HttpResponse(response, memory.ToArray(), exception);
            }
        }

        public HttpResponse Req(string url, UrlParams postParams = null, UrlParams getParams = null, Action<HttpWebRequest> beforeReq = null)
        {
            // Split URL
            var urlParts = url.Split(new[] { '?' }, 2);

            // Append extra get params
            var urlGetParams = urlParts.Length == 1 ? getParams : ((UrlParams)urlParts[1] + getParams);
            // A query already in url is merged with getParams through the UrlParams '+' operator,
            // so "a?x=1" with "y=2" becomes "a?x=1&y=2".
            var urlGetParamsStr = urlGetParams == null ? "" : urlGetParams.AsString;

            // Build final URL
            var rebuiltUrl = urlParts[0] + (string.IsNullOrWhiteSpace(urlGetParamsStr) ? "" : "?" + urlGetParamsStr);

            // Setup Request
            var http = this.CreateRequest(rebuiltUrl);

            // Method and headers are set before GetRequestStream, because HttpWebRequest rejects
            // header changes once the stream is opened.
            if (postParams != null)
            {
                http.Method = "POST";
                http.ContentType = postParams.ContentType;
                http.ContentLength = postParams.AsBytes.Length;
            }

            // Run after-config callback if specified
            if (this.BeforeRequest != null) this.BeforeRequest(http);
            // The callbacks run after the defaults, so they can override the method, content type
            // or headers.
            if (beforeReq != null) beforeReq(http);

            // Attach body (if specified)
            if (postParams != null)
                using (var requestStream = http.GetRequestStream())
                    requestStream.Write(postParams.AsBytes, 0, postParams.AsBytes.Length);

            // Failures while receiving are returned inside the result rather than thrown; callers
            // inspect its Exception.
            var response = this.GetResponse(http);

            return response;
        }
    }
}
