/*
 * Provides a cloud browser context in which every capability flag is off: all bool properties are
 * false except CanShareByPolicy and CanShareByRole, which start true. Strings are empty rather
 * than null, SyncErrorsCount is 0, and TresorId, Permission, IssueType, GroupingType and both
 * ErrorCode properties keep their type's default value. No property has a setter, so the values
 * never change after construction.
 */
using System.ComponentModel;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.TresorMemberState.Types;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using WinGuiV5.ZenlavoModel;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class DefaultCloudBrowserContextViewModel : ViewModelBase, ICloudBrowserContextViewModel, INotifyPropertyChanged
    {
        public TresorId TresorId { get; }

        public bool IsTrash { get; }

        public bool CanLock { get; }

        public bool CanMoveOrDownloadFromTrash { get; }

        public bool CanDeletePermanently { get; }

        public bool CanSyncTresors { get; }

        public bool IsRoot { get; }

        public bool IsSynced { get; }

        public Permission Permission { get; }

        public bool CanEdit { get; }

        public bool CanCopy { get; }

        public bool CanMove { get; }

        public bool CanMoveToTrash { get; }

        public bool CanSync { get; }

        public bool IsDataRoom { get; }

        public bool CanCreateSubtresor { get; }

        public bool CanCreateFileLiveLinks { get; }

        public bool CanCreateDirectoryLiveLinks { get; }

        public bool IsShared { get; }

        public bool IsSharedStrict { get; }

        public bool IsSyncedLocally { get; }

        public bool HasSyncIssues { get; }

        public bool IsInvalidNamesPresent { get; }

        public int SyncErrorsCount { get; }

        public TresorIssueType IssueType { get; }

        public bool HasLockedFile { get; }

        public bool IsNetworkError { get; }

        public bool IsSyncPausedGlobally { get; }

        public CloudBrowserGroupingType GroupingType { get; }

        public bool CanCreateLiveLinkByPolicy { get; }

        /// <summary>
        /// This is an ErrorCode, not a bool; here it holds the enum's default value, as does
        /// CanDeleteTresor.
        /// </summary>
        public ErrorCode CanDelete { get; }

        public bool CanCreateTresorLevelLiveLink { get; }

        public bool CanCreateFileRequestLink { get; }

        public bool CanViewActivity { get; }

        public bool CanRestoreDeletedItemsOnTresor { get; }

        public bool CanCreateZenlavoPath { get; }

        public bool CanEmptyTrash { get; }

        public bool CanRenameTresor { get; }

        public bool CanLeave { get; }

        public ErrorCode CanDeleteTresor { get; }

        public bool CanMoveTresor { get; }

        /// <summary>
        /// The empty-string initializers keep these properties non-null.
        /// </summary>
        public string RelPath { get; } = string.Empty;

        public bool CanShareByPolicy { get; } = true;

        public bool CanShareByRole { get; } = true;

        public string TresorName { get; } = string.Empty;

        public string SyncPath { get; } = string.Empty;

        /// <summary>
        /// The constructor sets nothing, so every value comes from the initializers or the type
        /// defaults.
        /// </summary>
        public DefaultCloudBrowserContextViewModel()
        { }
    }
}
