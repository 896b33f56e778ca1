/*
 * Names the badges an Adhoc tresor status item can show: a still badge or an upload or download
 * animation.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    internal enum AdhocTresorGlobalSyncStatusBadgeType
    {
        StillBadge,
        UploadingAnimation,
        DownloadingAnimation,
    }
}
