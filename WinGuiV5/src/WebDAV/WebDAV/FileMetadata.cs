namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// The metadata IWebDavFileSystem.GetFileMetadata gives about a file or directory.
    /// </summary>
    public class FileMetadata
    {
    }
}
