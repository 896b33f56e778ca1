namespace WinGuiV5.Services.Communication
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using WinGuiV5.Model;
    using WinGuiV5.Utilities;
    using WinGuiV5.Utilities.Extensions;
    using WinGuiV5.View;
    using WinGuiV5.View.Settings;
    using WinGuiV5.ViewModel;
    using WinGuiV5.Windows;

    /// <summary>
    /// Interface for SSO service.
    /// </summary>
    internal interface ISsoResponseServerService
    {
        /// <summary>
        /// UrlSchemeController and http sever calls this when firefox returns the response.
        /// This response is handled here.
        /// </summary>
        /// <param name="url"> The url we got from firefox redirect. </param>
        void RedirectReceived(string url);

        /// <summary>
        /// Gets the redirect response.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="cancellationToken">The cancellation source.</param>
        /// <returns>Response message.</returns>
        Task<Tuple<Exception, string>> GetRedirectResponseAsync(string url, CancellationTokenSource cancellationToken = null);

        /// <summary>
        /// Start OnlySso http listener.
        /// </summary>
        void Start();

        /// <summary>
        /// Shut down Only Sso http listener.
        /// </summary>
        void Stop();
    }
}
