/*
 * Lists internal sync phases, from Idle through checking and collecting changes to Syncing.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    enum GuiSyncState
    {
        Idle,
        SyncError,
        CheckingFiles,
        CollectingChangedFiles,
        Syncing
    }
}
