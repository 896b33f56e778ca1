namespace WinGuiV5.WebDAV.HttpServer
{
    /// <summary>
    /// HTTP request handler.
    /// </summary>
    public interface IHttpRequestHandler
    {
        /// <summary>
        /// Will be called when a new request is arrived.
        /// </summary>
        /// <param name="request">The request to process</param>
        /// <returns>The response</returns>
        HttpResponse ProcessRequest(HttpRequest request);
    }
}
