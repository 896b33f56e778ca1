/*
 * Declares the tray's actions, a status message that can be set, and an awaitable array of
 * recently changed files.
 */
using System.Threading.Tasks;
using WinGuiV5.Model;

namespace WinGuiV5.Services
{
    public interface ISystrayService
    {
        string StatusMessage { get; set; }
        /// <summary>
        /// Returns an array rather than a list.
        /// </summary>
        Task<RecentlyChangedFile[]> GetRecentChangesAsync();
        Task ExitAsync();
        void OpenZenlavo();
        Task ShowSettingsWindowAsync();
        Task SetProxyCommandAsync();
        Task PauseSyncingAsync();
        Task ResumeSyncingAsync();
        Task UpgradeProAsync();
    }
}
