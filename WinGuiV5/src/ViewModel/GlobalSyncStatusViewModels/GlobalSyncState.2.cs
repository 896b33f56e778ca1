/*
 * Names every overall state the global sync status can show. Blank lines group the values: none
 * mounted, sync progress and errors, per-operation activity, Adhoc, then mixed.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum GlobalSyncState
    {
        /// <summary>
        /// Kept apart from NoMountedTresors as the variant scoped to this run.
        /// </summary>
        NoMountedTresorsInThisRun,

        NoMountedTresors,
        SyncDone,
        CheckingFiles,
        Syncing,
        SyncErrors,
        PathLostSyncErrors,

        /// <summary>
        /// One state per kind of file operation in progress.
        /// </summary>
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
        MixedErrors,
    }
}
