/*
 * Supplies an inert context for views that have no tresor. Every flag is false, counts are zero,
 * and the id and enum properties keep their default values. The path and name strings are empty
 * rather than null, so bindings and string operations on them need no null check.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class DefaultCloudBrowserContextViewModel : ViewModelBase, ICloudBrowserContextViewModel
    {
        public TresorId TresorId { get; }
        public bool IsTrash { get; }
        public bool CanLock { get; }
        public bool CanMoveOrDownloadFromTrash { get; }
        public bool CanDeletePermanently { get; }
        public bool CanSyncTresors { get; }
        public bool IsRoot { get; }
        public bool IsSynced { get; }
        public TresorMemberState.Types.Permission Permission { get; }
        public bool CanEdit { get; }
        public bool IsShared { get; }
        public bool IsSharedStrict { get; }
        public bool IsDrm { get; }
        public bool IsSyncedLocally { get; }
        public bool HasSyncIssues { get; }
        public bool IsInvalidNamesPresent { get; }
        public int SyncErrorsCount { get; }
        public TresorIssueType IssueType { get; }
        public bool HasLockedFile { get; }
        public bool IsNetworkError { get; }
        public bool IsSyncPausedGlobally { get; }
        public CloudBrowserGroupingType GroupingType { get; }
        /// <summary>
        /// These are initialised to empty because reference-typed properties would otherwise be
        /// null, unlike the value-typed members above.
        /// </summary>
        public string RelPath { get; } = string.Empty;
        public string TresorName { get; } = string.Empty;
        public string SyncPath { get; } = string.Empty;
    }
}
