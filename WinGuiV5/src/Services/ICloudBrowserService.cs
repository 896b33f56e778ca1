/*
 * Declares the cloud browser operations. These cover opening, showing and closing the browser for
 * a tresor or container, and opening, showing, versioning and downloading files. They also cover
 * deleting, restoring and permanently deleting items, creating folders, opening link locations and
 * sending email notifications. Pending selections are kept through Save, Get and Clear members for
 * an item to select and for a tresor to select.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface ICloudBrowserService
    {
        /// <summary>
        /// Every parameter after tresorId has a default, so callers can pass only a TresorId;
        /// isTrash stays null unless set, and source defaults to MetricsSource.Unknown.
        /// </summary>
        Task OpenCloudBrowserAsync(TresorId tresorId, string relPath = "", bool? isTrash = null, string highlightItem = "",
            bool withCreateLink = false, bool highlightItemIsTrashed = false, List<string> fileNamesToHighlight = null,
            MetricsSource source = MetricsSource.Unknown);

        Task OpenFileAsync(string relPath, TresorId tresorId, bool isInTrash);

        Task OpenFileInCloudBrowserAsync(TresorId tresorId, string fullPathAndFileName, Zenlavo.AsyncApi.Messages.RecentChangeState.Types.Type changeType);
        
        /// <summary>
        /// The default new TresorId() requires TresorId to be a value type; a call with no argument
        /// passes its zero value.
        /// </summary>
        Task CloseCloudBrowserAsync(TresorId tresorId = new TresorId());

        /// <summary>
        /// These two overloads share the optional path and highlight list; one addresses the target
        /// by TresorId, the other by a string container id.
        /// </summary>
        Task ShowCloudBrowserAsync(TresorId tresorId, string relPath = "", List<string> fileNamesToHighlight = null);
        Task ShowCloudBrowserAsync(string containerId, string relPath = "", List<string> fileNamesToHighlight = null);
        Task ShowCreateLinkInCloudBrowserAsync(TresorId tresorId, string relPath, MetricsSource source = MetricsSource.Unknown);

        Task ShowFileInCloudBrowserAsync(TresorId tresorId, string relPath, bool isInTrash = false);

        Task ShowFileVersionsInCloudBrowserAsync(TresorId tresorId, string relPath);

        Task ShowFileVersionsAsync(TresorId tresorId, string relPath);

        Task DeleteItemsAsync(TresorId tresorId, List<ViewModel.IFsEntryViewModel> items, MetricsSource source);
        
        Task RestoreItemsAsync(TresorId tresorId, List<ViewModel.IFsEntryViewModel> items);
        
        Task DownloadFileAsync(TresorId tresorId, ViewModel.IFsFileViewModel fsFile);

        Task DownloadItemsAsync(TresorId tresorId, List<ViewModel.IFsEntryViewModel> items);
        
        /// <summary>
        /// source is optional here, while DeleteItemsAsync requires it.
        /// </summary>
        Task DeletePermanentlyAsync(TresorId tresorId, List<ViewModel.IFsEntryViewModel> items, MetricsSource source = MetricsSource.Unknown);

        Task CreateFolderAsync(TresorId tresorId, string parentRelPath, string name = null);

        Task OpenLinkLocationAsync(Id id);

        /// <summary>
        /// Unlike most members here, this call is synchronous.
        /// </summary>
        void SendManualEmailNotification(TresorId tresorId, List<ViewModel.IFsEntryViewModel> items, MetricsSource source);

        void SaveItemToSelect(TresorId tresorId, string relPath, string name, bool isTrash);

        /// <summary>
        /// The tuple's string and bool line up with the name and isTrash parameters of
        /// SaveItemToSelect.
        /// </summary>
        System.Tuple<string, bool> GetItemToSelect(TresorId tresorId, string relPath);

        /// <summary>
        /// Both parameters are optional: the TresorId defaults to its zero value and relPath to
        /// null.
        /// </summary>
        void ClearItemToSelect(TresorId tresorId = new TresorId(), string relPath = null);

        void SaveTresorToSelect(TresorId tresorId);

        TresorId GetTresorToSelect();

        void ClearTresorToSelect();
    }
}
