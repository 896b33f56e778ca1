/*
 * Badge kinds; None is declared last, so its value is 9.
 */
namespace WinGuiV5.ViewModel
{
    public enum TresorBadgeTypes
    {
        Alert,
        Edit,
        NoInternet,
        Synced,
        SyncPaused,
        Syncing,
        AdhocUploading,
        AdhocDownloading,
        SelectiveSynced,
        None
    }
}
