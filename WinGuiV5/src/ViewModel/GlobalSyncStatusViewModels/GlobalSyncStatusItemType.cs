/*
 * Lists the kinds of items in the global sync status list.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum GlobalSyncStatusItemType
    {
        AdHoc,
        Sync,
        SyncError
    }
}
