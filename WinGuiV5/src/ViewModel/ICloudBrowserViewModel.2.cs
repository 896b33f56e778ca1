/*
 * Declares the read-only surface of a cloud browser: tresor and location, selection, permission
 * and capability flags, link and lock maps keyed by Id, and commands that act on the selection.
 * Every member is a getter, so consumers read values and may subscribe to PropertyChanged instead
 * of setting them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public interface ICloudBrowserViewModel : INotifyPropertyChanged
    {
        bool IsSyncedLocally { get; }
        bool IsReader { get; }
        bool IsZenlavoZenlavoUser { get; }
        bool IsMultiSelectionActive { get; }
        bool OnlyFilesSelected { get; }
        bool IsRmsTresor { get; }
        bool CanMoveFromTrashOrDownloadFromTrash { get; }
        bool CanPermanentlyDelete { get; }
        bool OnlyDirectoriesSelected { get; }
        bool CanSync { get; }
        bool IsSharedTresor { get; }
        string MountPath { get; }
        string TresorName { get; }
        string ActualPath { get; }
        TresorId TresorId { get; }
        ListViewMode ViewMode { get; }
        TresorMemberState.Types.Permission Permission { get; }
        List<FsEntryViewModel> SelectedItems { get; }
        /// <summary>
        /// Links and Locks are Dictionaries keyed by Id. Their indexer throws KeyNotFoundException
        /// for a missing key, while TryGetValue does not.
        /// </summary>
        Dictionary<Id, LiveLinkState> Links { get; }
        Dictionary<Id, FileLockState> Locks { get; }
        /// <summary>
        /// This is a delegate, not a bool: invoke it with an FsDirectoryViewModel to get the answer
        /// for that directory.
        /// </summary>
        Func<FsDirectoryViewModel, bool> IsDirectoryIncludedInSelectiveSync { get; }
        bool HasLockedFile { get; }
        bool CanLockFile { get; }
        ICommand OpenExplorerAndSelectCommand { get; }
        ICommand DownloadFilesCommand { get; }
        ICommand StartSelectiveSyncOnFolder { get; }
        ICommand CopyFilesCommand { get; }
        ICommand DeleteFilesCommand { get; }
        ICommand DeleteFilesAndFoldersCommand { get; }
        ICommand DeleteItemsPermanentlyCommand { get; }
        ICommand RestoreCommand { get; }
        ICommand ShareFolderTrueCommand { get; }
        ICommand RemoveDrmProtectionFromFolderCommand { get; }
        ICommand RenameNowCommand { get; }
        bool CanCreateFileRequestLinks { get; }
    }
}
