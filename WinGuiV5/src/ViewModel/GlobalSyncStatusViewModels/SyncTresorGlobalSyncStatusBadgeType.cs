/*
 * Lists the still badge or animation shown for a synced tresor's status.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum SyncTresorGlobalSyncStatusBadgeType
    {
        StillBadge,
        CheckingAnimation,
        SyncingAnimation,
        UploadingAnimation,
        DownloadingAnimation
    }
}
