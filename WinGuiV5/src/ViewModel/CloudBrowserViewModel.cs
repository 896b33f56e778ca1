using System.Collections.Generic;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The browser of one tresor folder as the multi-selection panel (FsMoreItemsViewModel) reads
    /// it: where it is, what is selected, what the user may do there, and the commands that act on
    /// the selection. Its owner keeps these up to date.
    /// </summary>
    public class CloudBrowserViewModel : ViewModelBase
    {
        public TresorId TresorId { get; set; }

        public string ActualPath { get; set; }

        public List<FsEntryViewModel> SelectedItems { get; } = new List<FsEntryViewModel>();

        public bool IsSyncedLocally { get; set; }

        public bool IsSharedStrict { get; set; }

        public bool IsRootSpecialTresor { get; set; }

        public bool CanSync { get; set; }

        public bool IsReader { get; set; }

        public bool CanCopy { get; set; }

        public bool CanMove { get; set; }

        public bool CanMoveToTrash { get; set; }

        public bool CanMoveFromTrashOrDownloadFromTrash { get; set; }

        public ICommand CopyFilesCommand { get; set; }

        public ICommand DownloadFilesAndFoldersCommand { get; set; }

        public ICommand DeleteFilesAndFoldersCommand { get; set; }

        public ICommand RestoreCommand { get; set; }

        public ICommand DeleteItemsPermanentlyCommand { get; set; }

        public ICommand StartSelectiveSyncOnFolder { get; set; }

        public ICommand ManualEmailNotificationCommand { get; set; }
    }
}
