/*
 * Content kinds a skeleton can represent: folder, links, sign request, recent, contact or tresor.
 */
namespace WinGuiV5.Windows.SelectedContents
{
    public enum SkeletonType
    {
        Folder,
        FileRequestLink,
        SignRequest,
        Recent,
        Contact,
        LiveLink,
        Tresor
    }
}
