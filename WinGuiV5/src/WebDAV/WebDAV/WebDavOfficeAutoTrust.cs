using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IHttpRequestHandler over another one that marks every response with
    /// "MS-Author-Via: DAV", the header Office looks for before it opens a WebDAV document for
    /// editing instead of read-only.
    /// </summary>
    public class WebDavOfficeAutoTrust : IHttpRequestHandler
    {
        private readonly IHttpRequestHandler _inner;

        public WebDavOfficeAutoTrust(IHttpRequestHandler inner)
        {
            _inner = inner;
        }

        public HttpResponse ProcessRequest(HttpRequest request)
        {
            var response = _inner.ProcessRequest(request);
            if (response != null && !response.Headers.ContainsKey("MS-Author-Via"))
            {
                response.Headers["MS-Author-Via"] = "DAV";
            }

            return response;
        }
    }
}
