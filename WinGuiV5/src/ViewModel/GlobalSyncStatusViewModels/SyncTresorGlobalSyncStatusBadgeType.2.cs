/*
 * Names the badges a synced tresor's status item can show: a still badge or one of four
 * animations.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    public enum SyncTresorGlobalSyncStatusBadgeType
    {
        StillBadge,
        CheckingAnimation,
        SyncingAnimation,
        UploadingAnimation,
        DownloadingAnimation,
    }
}
