using System;
using System.Linq;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IHttpRequestHandler over another one that marks the writes (PUT, DELETE, MKCOL, MOVE,
    /// COPY) of clients whose User-Agent contains userAgentPart (Office talking HTTP itself, not
    /// through the WebClient redirector) with noOpPrefix: the prefix goes in after the first path
    /// segment (the secret folder), so the NoOpFilter with that NoOpPrefix keeps Office's backup
    /// files out of the tresor and hands its other writes on. Other requests, whose answers name
    /// paths, pass unchanged.
    /// </summary>
    public class WebDavUserAgentFilter : IHttpRequestHandler
    {
        private static readonly string[] WriteMethods = { "PUT", "DELETE", "MKCOL", "MOVE", "COPY" };

        private readonly IHttpRequestHandler _inner;
        private readonly string _userAgentPart;

        /// <summary>
        /// noOpPrefix as it stands in a URL ("/#NOOP#" gives "/%23NOOP%23").
        /// </summary>
        private readonly string _urlPrefix;

        public WebDavUserAgentFilter(IHttpRequestHandler inner, string userAgentPart, string noOpPrefix)
        {
            _inner = inner;
            _userAgentPart = userAgentPart;
            _urlPrefix = string.Join("/", noOpPrefix.Split('/').Select(Uri.EscapeDataString));
        }

        public HttpResponse ProcessRequest(HttpRequest request)
        {
            if (!request.Headers.TryGetValue(HttpConsts.UserAgent, out var userAgent) || userAgent == null
                || userAgent.IndexOf(_userAgentPart, StringComparison.OrdinalIgnoreCase) < 0
                || !WriteMethods.Contains(request.Method.ToUpperInvariant()))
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

            return _inner.ProcessRequest(new HttpRequest(request.Method, AddPrefix(request.Url), request.Version, headers, request.GetData()) { Original = request });
        }

        private string AddPrefix(string url)
        {
            var second = url.IndexOf('/', 1);
            return second < 0 ? url : url.Substring(0, second) + _urlPrefix + url.Substring(second);
        }
    }
}
