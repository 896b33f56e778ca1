/*
 * Converts long-form Windows paths back to their ordinary form and leaves any other path, null or
 * empty string unchanged.
 */
namespace WinGuiV5.Utilities.PathUtilities
{
    public static class FsPathUtils
    {
        public static string ToNonUncPath(string uncFsPath)
        {
            if (string.IsNullOrEmpty(uncFsPath))
                return uncFsPath;

            if (uncFsPath.StartsWith(@"\\?\UNC\"))
                return @"\\" + uncFsPath.Substring(8);

            if (uncFsPath.StartsWith(@"\\?"))
                return uncFsPath.Substring(4);

            return uncFsPath;
        }
    }
}
