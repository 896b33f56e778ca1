/*
 * Lists the overall sync states the status area can show, from no mounted tresors through
 * per-operation activity to mixed and error states; values follow declaration order starting at 0.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum GlobalSyncState
    {
        NoMountedTresorsInThisRun,
        NoMountedTresors,
        SyncDone,
        CheckingFiles,
        Syncing,
        SyncErrors,
        PathLostSyncErrors,
        Uploading,
        Downloading,
        Deleting,
        DeletingPermanently,
        Restoring,
        Moving,
        Copying,
        Renaming,
        EmptyingTrash,
        MultipleAdhoc,
        AdhocErrors,
        Mixed,
        MixedErrors
    }
}
