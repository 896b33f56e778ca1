/*
 * Lists badge variants for an ad hoc tresor; the enum has no access modifier, so it is internal to
 * the assembly.
 */
namespace WinGuiV5.ViewModel.GlobalSyncStatusViewModels
{
    enum AdhocTresorGlobalSyncStatusBadgeType
    {
        StillBadge,
        UploadingAnimation,
        DownloadingAnimation
    }
}
