/*
 * Internal sync states for the GUI, with fewer values than GlobalSyncState.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    internal enum GuiSyncState
    {
        Idle,
        SyncError,
        CheckingFiles,
        CollectingChangedFiles,
        Syncing,
    }
}
