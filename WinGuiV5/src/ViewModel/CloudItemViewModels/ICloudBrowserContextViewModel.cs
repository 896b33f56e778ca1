/*
 * Exposes the state of one browsed location, identified by TresorId, RelPath and IsTrash. It
 * presents that state as read-only flags, counts and policy answers that the browser's commands
 * and views can check. Because it extends INotifyPropertyChanged, these values can change after
 * creation, and listeners are told when they do.
 */
using System.ComponentModel;
using IssueType = WinGuiV5.ViewModel.TresorIssueType;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserContextViewModel : INotifyPropertyChanged
    {
        TresorId TresorId { get; }
        string RelPath { get; }
        bool IsTrash { get; }
        bool CanMoveOrDownloadFromTrash { get; }
        bool CanDeletePermanently { get; }
        bool CanSyncTresors { get; }
        bool CanShareByPolicy { get; }
        bool CanCreateLiveLinkByPolicy { get; }
        bool CanLock { get; }
        string TresorName { get; }
        bool IsRoot { get; }
        string SyncPath { get; }
        bool IsSynced { get; }
        TresorMemberState.Types.Permission Permission { get; }
        bool CanEdit { get; }
        bool CanMove { get; }
        bool CanCopy { get; }
        bool CanSync { get; }
        /// <summary>
        /// Of the Can members, only CanDelete and CanDeleteTresor return an error code instead of a
        /// bool, so a caller can learn why an action is refused.
        /// </summary>
        Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode CanDelete { get; }
        bool CanCreateSubtresor { get; }
        bool CanShareByRole { get; }
        bool CanCreateFileLiveLinks { get; }
        bool CanCreateDirectoryLiveLinks { get; }
        bool IsShared { get; }
        bool IsSharedStrict { get; }
        bool IsSyncedLocally { get; }
        bool HasSyncIssues { get; }
        bool IsInvalidNamesPresent { get; }
        int SyncErrorsCount { get; }
        IssueType IssueType { get; }
        bool CanCreateFileRequestLink { get; }
        bool CanCreateTresorLevelLiveLink { get; }
        bool CanViewActivity { get; }
        bool CanRestoreDeletedItemsOnTresor { get; }
        bool CanCreateZenlavoPath { get; }
        bool CanEmptyTrash { get; }
        bool CanRenameTresor { get; }
        bool CanLeave { get; }
        Error.Types.ErrorCode CanDeleteTresor { get; } 
        bool CanMoveTresor { get; }
        bool IsDataRoom { get; }
        bool HasLockedFile { get; }
        bool IsNetworkError { get; }
        bool IsSyncPausedGlobally { get; }
        CloudBrowserGroupingType GroupingType { get; }
        bool CanMoveToTrash { get; }
    }
}
