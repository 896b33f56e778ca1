/*
 * Declares the cloud browser's operations for a tresor: opening, showing and closing the browser,
 * opening, showing and downloading files, listing file versions, deleting, restoring or
 * permanently deleting entries, creating folders and following a link by Id. It also holds a
 * selection to restore later, kept as an item for a tresor and path and as a tresor alone. Each of
 * these has Save, Get and Clear methods.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface ICloudBrowserService
    {
        /// <summary>
        /// Every parameter after tresorId is optional. isTrash is a nullable bool that defaults to
        /// null, relPath and highlightItem default to empty strings, the list of names to highlight
        /// defaults to null, and source falls back to MetricsSource.Unknown.
        /// </summary>
        Task OpenCloudBrowserAsync(TresorId tresorId, TresorViewModel usingViewModel = null, string relPath = "", bool? isTrash = null, string highlightItem = "", bool withCreateLink = false, bool highlightItemIsTrashed = false, List<string> fileNamesToHighlight = null, MetricsSource source = MetricsSource.Unknown);

        Task OpenFileAsync(string relPath, TresorId tresorId, bool isInTrash);
        Task OpenFileInCloudBrowserAsync(TresorId tresorId, string fullPathAndFileName, RecentChangeState.Types.Type changeType);
        /// <summary>
        /// tresorId defaults to the default TresorId value, so callers may omit it.
        /// </summary>
        Task CloseCloudBrowserAsync(TresorId tresorId = default);
        Task ShowCloudBrowserAsync(TresorId tresorId, string relPath = "", List<string> fileNamesToHighlight = null);
        Task ShowCreateLinkInCloudBrowserAsync(TresorId tresorId, string relPath, MetricsSource source = MetricsSource.Unknown);
        Task ShowFileInCloudBrowserAsync(TresorId tresorId, string relPath, bool isInTrash = false);
        Task ShowFileVersionsInCloudBrowserAsync(TresorId tresorId, string relPath);
        Task ShowFileVersionsAsync(TresorId tresorId, string relPath);
        Task DeleteItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items);
        Task RestoreItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items);
        /// <summary>
        /// removeDrm defaults to false here and in the multi-item download below.
        /// </summary>
        Task DownloadFileAsync(TresorId tresorId, IFsFileViewModel fsFile, bool removeDrm = false);
        Task DownloadItemsAsync(TresorId tresorId, List<IFsEntryViewModel> items, bool removeDrm = false);
        Task DeletePermanentlyAsync(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source = MetricsSource.Unknown);
        Task CreateFolderAsync(TresorId tresorId, string parentRelPath, string name = null);
        Task OpenLinkLocationAsync(Id id);
        /// <summary>
        /// Unlike most of the other operations, this returns void rather than a Task.
        /// </summary>
        void SendManualEmailNotification(TresorId tresorId, List<IFsEntryViewModel> items, MetricsSource source);
        void SaveItemToSelect(TresorId tresorId, string relPath, string name, bool isTrash);

        /// <returns>ItemName and isTrash pair</returns>
        System.Tuple<string, bool> GetItemToSelect(TresorId tresorId, string relPath);
        /// <summary>
        /// Both arguments are optional and default to the default TresorId and a null path.
        /// </summary>
        void ClearItemToSelect(TresorId tresorId = default, string relPath = null);
        /// <summary>
        /// The tresor-level selection methods take or return only a TresorId, with no path.
        /// </summary>
        void SaveTresorToSelect(TresorId tresorId);
        TresorId GetTresorToSelect();
        void ClearTresorToSelect();
    }
}
