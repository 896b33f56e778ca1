namespace WinGuiV5.Services
{
    using System;
    using System.Diagnostics.Contracts;
    using System.Threading.Tasks;
    using System.Windows;
    using WinGuiV5.Model;
    using WinGuiV5.Utilities;

    /// <summary>
    /// Systray service.
    /// </summary>
    public interface ISystrayService
    {
        /// <summary>
        /// Gets the most recently changed files.
        /// </summary>
        /// <returns>Recent changes as an array of <see cref="RecentlyChangedFile"/>.</returns>
        Task<RecentlyChangedFile[]> GetRecentChangesAsync();

        /// <summary>
        /// Exits ZenlavoSync.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task ExitAsync();

        /// <summary>
        /// Opens C:\Users\USER\Zenlavo folder.
        /// </summary>
        void OpenZenlavo();

        /// <summary>
        /// Shows <see cref="ISettingsService"/> window.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task ShowSettingsWindowAsync();

        /// <summary>
        /// Shows <see cref="IEdSettingsService"/> window.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task ShowEdxSettingsWindowAsync();

        /// <summary>
        /// Shows <see cref="IProxyService"/> window.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task SetProxyCommandAsync();

        /// <summary>
        /// Pause file synchronization.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task PauseSyncingAsync();

        /// <summary>
        /// Resume file synchronization.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task ResumeSyncingAsync();

        /// <summary>
        /// Starts <see cref="IVerifyLicenseService"/> with proper flow and opens pay page.
        /// </summary>
        /// <returns>Empty task.</returns>
        Task UpgradeProAsync();

        /// <summary>
        /// Disposes systray object.
        /// </summary>
        void Dispose();

        /// <summary>
        /// Displays a notification icon's associated balloon ToolTip.
        /// </summary>
        /// <param name="header">The title of the BalloonTip.</param>
        /// <param name="message">The message to display on the bubble.</param>
        /// <param name="clickAction">Action event to execute when clicked on the balloon.</param>
        /// <param name="millisecondsDelay">The lifetime of the BalloonTip. Minimum value is 16.</param>
        /// <param name="force">If set to <see langword="true"/> re-show the BalloonTip even if the last one is still open. Required for the slow closing BalloonTip at folder sync end.</param>
        /// <param name="type">The icon to draw next to the balloon tooltip.</param>
        void ShowBalloonTip(string header, string message, Action clickAction = null, int millisecondsDelay = -1, bool force = false, BalloonIcon type = BalloonIcon.Info);

        /// <summary>
        /// Shows the balloon warning.
        /// </summary>
        /// <param name="header">Header of the warning balloon.</param>
        /// <param name="message">Message of the warning balloon.</param>
        /// <param name="clickAction">Action to execute when clicked on the baloon.</param>
        /// <param name="force">If set to <see langword="true"/> re-show the BalloonTip even if the last one is still open. Required for the slow closing BalloonTip at folder sync end..</param>
        void ShowBalloonWarning(string header, string message, Action clickAction = null, bool force = false);

        /// <summary>
        /// Shows the ballon, if it wasn't shut down before by an incoming share request.
        /// </summary>
        /// <param name="header">The title of the BalloonTip.</param>
        /// <param name="message">The message to display on the bubble.</param>
        /// <param name="clickAction">Action event to execute when clicked on the balloon.</param>
        /// <param name="icon">The icon to draw next to the balloon tooltip.</param>
        /// <param name="force">If set to <see langword="true"/> re-show the BalloonTip even if the last one is still open. Required for the slow closing BalloonTip at folder sync end.</param>
        void OnceShowBalloonTip(string header, string message, Action clickAction = null, BalloonIcon icon = BalloonIcon.Info, bool force = false);

        /// <summary>
        /// Shows a balloon notification, if there is no previously sent notification, or the content is different.
        /// And if the last displayed balloon is not still visible.
        /// </summary>
        /// <param name="header">Balloon title.</param>
        /// <param name="message">The message to display on the bubble.</param>
        /// <param name="showTime">The lifetime of the BalloonTip. Minimum value is 16.</param>
        /// <param name="icon">Icon of the balloon. Will be shown on all cases.</param>
        /// <param name="force">If set to <see langword="true"/> re-show the BalloonTip even if the last one is still open. Required for the slow closing BalloonTip at folder sync end.</param>
        /// <returns>True, if the balloon will be shown.</returns>
        bool ShowTheBalloonTip(string header, string message, int showTime, BalloonIcon icon, bool force);

        /// <summary>
        /// Initializes the service.
        /// </summary>
        void Initialize();

        /// <summary>
        /// Gets the status message.
        /// </summary>
        string StatusMessage { get; }
    }
}
