/*
 * Declares an internal server contract with Start and Stop and a RedirectReceived notification
 * taking a URL. An awaitable lookup for a URL returns a Tuple of an Exception and a string.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WinGuiV5.Services.Communication
{
    internal interface ISsoResponseServerService
    {
        void RedirectReceived(string url);

        Task<Tuple<Exception, string>> GetRedirectResponseAsync(string url, CancellationTokenSource cancellationToken = null);

        void Start();

        void Stop();
    }
}
