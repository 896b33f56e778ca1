using System;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IHttpRequestHandler over another one that routes the requests of clients whose
    /// User-Agent contains userAgentPart (Office talking HTTP itself, not through the WebClient
    /// redirector) under noOpPrefix: the prefix goes in after the first path segment (the secret
    /// folder), so a NoOpFilter with that NoOpPrefix accepts and drops their writes while reads
    /// pass through.
    /// </summary>
    public class WebDavUserAgentFilter : IHttpRequestHandler
    {
        private readonly IHttpRequestHandler _inner;
        private readonly string _userAgentPart;
        private readonly string _noOpPrefix;

        public WebDavUserAgentFilter(IHttpRequestHandler inner, string userAgentPart, string noOpPrefix)
        {
            _inner = inner;
            _userAgentPart = userAgentPart;
            _noOpPrefix = noOpPrefix;
        }

        public HttpResponse ProcessRequest(HttpRequest request)
        {
            if (!request.Headers.TryGetValue(HttpConsts.UserAgent, out var userAgent) || userAgent == null
                || userAgent.IndexOf(_userAgentPart, StringComparison.OrdinalIgnoreCase) < 0)
            {
                return _inner.ProcessRequest(request);
            }

            var headers = request.Headers;
            if (headers.TryGetValue("Destination", out var destination) && Uri.TryCreate(destination, UriKind.Absolute, out var destinationUri))
            {
                headers = new System.Collections.Generic.Dictionary<string, string>(headers, StringComparer.OrdinalIgnoreCase)
                {
                    ["Destination"] = destinationUri.GetLeftPart(UriPartial.Authority) + AddPrefix(destinationUri.PathAndQuery)
                };
            }

            return _inner.ProcessRequest(new HttpRequest(request.Method, AddPrefix(request.Url), request.Version, headers, request.GetData()));
        }

        private string AddPrefix(string url)
        {
            var second = url.IndexOf('/', 1);
            return second < 0 ? url : url.Substring(0, second) + _noOpPrefix + url.Substring(second);
        }
    }
}
