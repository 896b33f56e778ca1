/*
 * Names the skeleton types for selected content, one per item kind such as folder or tresor.
 */
namespace WinGuiV5.Windows.SelectedContents
{
    public enum SkeletonType
    {
        Folder,
        FileRequestLink,
        Recent,
        Contact,
        LiveLink,
        Tresor
    }
}
