namespace WinGuiV5.Services
{
    using System;
    using System.Threading;

    /// <summary>
    /// Interface for SSO Service.
    /// </summary>
    public interface ISsoService
    {
        #region Events

        /// <summary>
        /// Is triggered when we got the redirect i.e from firefox;
        /// </summary>
        event Action<string, CancellationTokenSource> RedirectReceivedEvent;

        #endregion
    }
}
