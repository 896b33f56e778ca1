using FileSystemInfo = System.IO.FileSystemInfo;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Identifies the file-system type of the targeted path
    /// </summary>
    public enum PathType : byte
    {
        /// <summary> The type of the targeted path is unspecified</summary>
        Unspecified,

        /// <summary> The targeted path is a <see cref="System.IO.FileInfo"/></summary>
        File,

        /// <summary> The targeted path is a <see cref="System.IO.DirectoryInfo"/></summary>
        Directory
    }
}
