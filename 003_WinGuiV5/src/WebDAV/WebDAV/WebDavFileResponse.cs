namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// One item of an IWebDavFileSystem.GetItemProperties answer.
    /// </summary>
    public class WebDavFileResponse
    {
        /// <summary>
        /// Size of the file in bytes.
        /// </summary>
        public ulong ContentLength { get; set; }
    }
}
