namespace WinGuiV5.WebDAV.HttpServer
{
    // An interface for classes that handle Http requests.
    public interface IHttpRequestHandler
    {
        /// <summary>
        /// Maps one parsed request to the response to send back.
        /// </summary>
        HttpResponse ProcessRequest(HttpRequest request);
    }
}
