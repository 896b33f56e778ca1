/*
 * Kinds of item a link metric can refer to: file, folder, tresor.
 */
namespace WinGuiV5.Utilities
{
    public enum LinkMetricType
    {
        File,
        Folder,
        Tresor
    }
}
