/*
 * Runs a local HTTP server on the loopback address, port 8000, that captures a sign-in redirect
 * and hands the final URL to an awaiting caller. GetRedirectResponseAsync subscribes to the
 * private event, starts the server and opens the given URL. The served page sends its own address
 * back with a PUT. The handler checks that address and passes it through the container's service
 * instance to RedirectReceived, which raises the event. Completion happens once, on redirect,
 * startup error or cancellation, and stops the server.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.WebDAV.HttpServer;

namespace WinGuiV5.Services.Communication
{
    public class SsoResponseServerService : ISsoResponseServerService
    {
        private event Action<string> RedirectReceivedEvent;

        public class SsoHttpRequestHandler : IHttpRequestHandler
        {
            /// <summary>
            /// Served for any GET; in the browser it sends its full current address, query and
            /// fragment included, back to the PUT branch below.
            /// </summary>
            private const string Site = @"<!DOCTYPE html>
<html>
<body>
<script type = ""text/javascript"">
var req = new XMLHttpRequest();
req.open(""PUT"", ""http://localhost:8000/sso"");
req.send(window.location);
</script>
</body>
</html>";

            public HttpResponse ProcessRequest(HttpRequest request)
            {
                // Methods other than GET and PUT fall through to an empty 200.
                switch (request.Method.ToLower())
                {
                    case "get":
                        return new HttpResponse
                        {
                            StatusCode = 200,
                            PostData = System.Text.Encoding.UTF8.GetBytes(Site),
                            Headers = { { "Content-Type", "text/html; charset=UTF-8" } }
                        };
                    case "put":
                        var data = request.GetData();
                        var logUrl = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                        App.Current.Logger.LogDebug("SSO redirect received");
                        // A body of exactly the bare path is ignored, while one with a query such
                        // as "?code=x" is forwarded; both still get 200.
                        if (logUrl.StartsWith("http://localhost:8000/sso") &&
                            logUrl.Length > "http://localhost:8000/sso".Length)
                        {
                            // Only the instance registered in SimpleIoc raises its event, so the
                            // awaiting service must be that instance.
                            SimpleIoc.Default.GetInstance<ISsoResponseServerService>().RedirectReceived(logUrl);
                        }
                        return new HttpResponse
                        {
                            StatusCode = 200
                        };
                }
                return new HttpResponse
                {
                    StatusCode = 200
                };
            }
        }

        public class SsoHttpServer : global::WinGuiV5.WebDAV.WebDAV.HttpServer
        {
            public SsoHttpServer() : base(IPAddress.Loopback, 8000, new SsoHttpRequestHandler())
            {
            }
        }

        public SsoHttpServer Server { get; }

        public SsoResponseServerService()
        {
            Server = new SsoHttpServer();
        }

        public void RedirectReceived(string url)
        {
            RedirectReceivedEvent?.Invoke(url);
        }

        public async Task<Tuple<Exception, string>> GetRedirectResponseAsync(string url, CancellationTokenSource cancellationToken = null)
        {
            var taskCompletioinSource = new TaskCompletionSource<Tuple<Exception, string>>();

            // This can run more than once, for example on an error and then on cancellation;
            // TrySetResult keeps only the first result.
            void OnCompleted(Exception exception, string response)
            {
                RedirectReceivedEvent -= OnReseived;
                Stop();
                taskCompletioinSource.TrySetResult(exception.To(response));
            }

            void OnReseived(string response) => OnCompleted(null, response);

            void OnCanceled() => OnCompleted(new TaskCanceledException(), null);

            // The handler is subscribed before the server starts so that an early redirect is not
            // missed.
            RedirectReceivedEvent += OnReseived;
            try
            {
                Start();
                CommonUtils.ProcessStart(url);
            }
            catch (Exception error)
            {
                await App.Current.Logger.LogErrorAsync("GetRedirectResponseAsync Error", error);
                OnCompleted(error, null);
            }

            // If the token is already cancelled, Register calls OnCanceled at once.
            var registration = cancellationToken?.Token.Register(OnCanceled);
            try
            {
                return await taskCompletioinSource.Task;
            }
            finally
            {
                // Disposing the registration stops a later cancellation from calling OnCompleted
                // again.
                registration?.Dispose();
            }
        }

        public void Start()
        {
            Server.Start("SSO response server");
        }

        public void Stop()
        {
            Server.Stop();
        }
    }
}
