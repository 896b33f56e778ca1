using WGL = WinGui.Utilities.Localization.WinGuiLocalization;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Enumeration of the badge icon statuses.
    /// </summary>
    public enum TresorBadgeTypes
    {
        /// <summary>
        /// None is last (9); the default value is Alert.
        /// </summary>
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
