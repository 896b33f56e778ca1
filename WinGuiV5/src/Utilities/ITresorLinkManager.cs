/*
 * Contract for listing, creating and deleting named links inside a directory; iconPath is
 * optional.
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
