/*
 * Describes a browser location as read-only state: which tresor, path and trash view it is, what
 * the user may do there, and how its sync is going. Every member is a getter, so consumers only
 * read values. Through INotifyPropertyChanged they learn of changes by event and never push values
 * back.
 */
using System;
using System.ComponentModel;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// Implementers raise PropertyChanged so bound views refresh these flags, since the interface
    /// offers no setter to change them.
    /// </summary>
    public interface ICloudBrowserContextViewModel : INotifyPropertyChanged
    {
        TresorId TresorId { get; }
        String RelPath { get; }
        Boolean IsTrash { get; }
        Boolean CanLock { get; }
        Boolean CanMoveOrDownloadFromTrash { get; }
        bool CanDeletePermanently { get; }

        Boolean CanSyncTresors { get; }

        String TresorName { get; }
        Boolean IsRoot { get; }
        String SyncPath { get; }
        Boolean IsSynced { get; }
        /// <summary>
        /// Permission uses the nested enum from the TresorMemberState message type, not a GUI-side
        /// type.
        /// </summary>
        TresorMemberState.Types.Permission Permission { get; }
        Boolean CanEdit { get; }
        Boolean IsShared { get; }
        Boolean IsSharedStrict { get; }
        Boolean IsDrm { get; }
        Boolean IsSyncedLocally { get; }
        Boolean HasSyncIssues { get; }
        Boolean IsInvalidNamesPresent { get; }
        /// <summary>
        /// The interface does not tie this count to HasSyncIssues, so implementers keep the two
        /// consistent themselves.
        /// </summary>
        Int32 SyncErrorsCount { get; }
        TresorIssueType IssueType { get; }
        Boolean HasLockedFile { get; }
        Boolean IsNetworkError { get; }
        Boolean IsSyncPausedGlobally { get; }
        CloudBrowserGroupingType GroupingType { get; }
    }
}
