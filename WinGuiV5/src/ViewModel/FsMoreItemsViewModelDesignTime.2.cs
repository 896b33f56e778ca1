/*
 * Subclass of FsMoreItemsViewModel whose eight availability flags are read-only properties that
 * always return true.
 */
namespace WinGuiV5.ViewModel
{
    class FsMoreItemsViewModelDesignTime : FsMoreItemsViewModel
    {
        public bool IsOperationsAvailable => true;
        public bool IsOnlyNormalItems => true;
        public bool CanSelectiveSyncFolders => true;
        public bool IsMoveAvailable => true;
        public bool IsCopyAvailable => true;
        public bool IsRestoreAvailable => true;
        public bool IsDownloadAvailable => true;
        public bool CanMoveToTrash => true;
    }
}
