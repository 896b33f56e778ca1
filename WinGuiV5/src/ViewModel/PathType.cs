/*
 * Byte-backed path kind with explicit values; Unspecified is default.
 */
namespace WinGuiV5.ViewModel
{
    public enum PathType : byte
    {
        Unspecified = 0,
        File = 1,
        Directory = 2
    }
}
