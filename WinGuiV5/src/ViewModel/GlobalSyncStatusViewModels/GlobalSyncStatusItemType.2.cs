/*
 * Classifies a global sync status item, and IGlobalSyncStatusItemViewModel.Type returns it.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum GlobalSyncStatusItemType
    {
        AdHoc,
        Sync,
        SyncError,
    }
}
