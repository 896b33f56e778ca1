/*
 * Contract the cloud browser view model offers to the item views and commands around it: read-only
 * state about the open tresor, its path and the user's permission, the current selection with
 * flags such as OnlyFilesSelected and CanSync, lookup maps of links and locks keyed by Id, and the
 * commands a selection can trigger. It extends INotifyPropertyChanged, so bindings refresh when
 * the implementer raises changes for these values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WorkingWithFiles;
using WinGuiV5.Commands;
using WinGuiV5.Model;
using WinGuiV5.ViewModel.FilterBehaviors;
using WinGuiV5.ViewModel.FilterSorterBehaviors;
using MessageBox = WinGuiV5.View.MessageBox;
using WinGui.Utilities.Localization;
using WinGuiV5.View.Edx.Collections;
using WinGuiV5.ViewModel.CloudItemViewModels;
using Newtonsoft.Json.Linq;
using WinGui.ViewModel.Filtering.Base;
using WinGui.ViewModel.Filtering.FilteringBehaviors;
using WinGuiV5.Utilities;
using System.Runtime.CompilerServices;

namespace WinGuiV5.ViewModel
{
    public interface ICloudBrowserViewModel : INotifyPropertyChanged
    {
        bool IsSyncedLocally { get; }
        bool IsReader { get; }
        bool IsZenlavoZenlavoUser { get; }
        bool IsMultiSelectionActive { get; }
        bool OnlyFilesSelected { get; }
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
        /// Links and Locks map an Id to its link or lock state; reading an Id the map lacks through
        /// the indexer throws KeyNotFoundException, so TryGetValue suits entries that may have
        /// none.
        /// </summary>
        Dictionary<Id, LiveLinkState> Links { get; }
        Dictionary<Id, FileLockState> Locks { get; }
        /// <summary>
        /// A function, not a flag, so callers ask about each directory separately whether selective
        /// sync includes it.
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
        ICommand RenameNowCommand { get; }
        bool CanCreateFileRequestLinks { get; }
    }
}
