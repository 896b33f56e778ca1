using System.IO;
using System.Linq;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Tresor links kept as shortcut files: a link named N in a directory is the file N.lnk there.
    /// </summary>
    public class LnkFileLinkManager : ITresorLinkManager
    {
        private const string LinkExtension = ".lnk";

        public static LnkFileLinkManager Instance { get; } = new LnkFileLinkManager();

        public string[] GetLinkNames(string linkDir)
        {
            return Directory.GetFiles(linkDir, "*" + LinkExtension).Select(Path.GetFileNameWithoutExtension).ToArray();
        }

        public void CreateLink(string linkDir, string linkName, string linkTarget, string iconPath = null)
        {
            ZenlavoOsManager.CreateLink(Path.Combine(linkDir, linkName + LinkExtension), linkTarget, iconPath);
        }

        public void DeleteLink(string linkDir, string linkName)
        {
            File.Delete(Path.Combine(linkDir, linkName + LinkExtension));
        }
    }
}
