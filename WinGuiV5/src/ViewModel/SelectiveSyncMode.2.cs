/*
 * SyncAll is zero, so it is the default value of this enum.
 */
namespace WinGuiV5.ViewModel
{
    public enum SelectiveSyncMode
    {
        SyncAll,
        SelectiveSync,
        SyncNone
    }
}
