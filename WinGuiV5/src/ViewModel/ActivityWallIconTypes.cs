/*
 * Icon kinds valued by declaration order, from None (0) to Gear (12); reordering changes the
 * stored numbers.
 */
namespace WinGuiV5.ViewModel
{
    public enum ActivityWallIconTypes
    {
        None,
        Edited,
        Deleted,
        Added,
        Moved,
        Renamed,
        MovedFromTrash,
        MovedToTrash,
        FileRequest,
        WritableLink,
        LinkState,
        Cross,
        Gear
    }
}
