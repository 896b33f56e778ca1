/*
 * Two enums: overlay marks for a tresor icon (None is zero) and the icon types, including the
 * _Inverse variants.
 */
namespace WinGuiV5.ViewModel
{
    public enum TresorIconOverlayTypes
    {
        None,
        Edit,
        Warning,
        Alert
    }

    public enum TresorIconTypes
    {
        Default,
        Syncing,
        Syncing_Inverse,
        Invitation,
        Download,
        Download_Inverse,
        Upload,
        Upload_Inverse,
        Init,
        Badged,
        SyncError
    }
}
