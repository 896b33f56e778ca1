/*
 * Lists, creates and deletes named links inside a given directory; the icon path is optional.
 */
namespace WinGuiV5.Utilities
{
    public interface ITresorLinkManager
    {
        string[] GetLinkNames(string linkDir);

        void CreateLink(string linkDir, string linkName, string linkTarget, string iconPath = null);

        void DeleteLink(string linkDir, string linkName);
    }
}
