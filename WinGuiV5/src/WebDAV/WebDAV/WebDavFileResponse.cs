using System;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// One item of an IWebDavFileSystem.GetItemProperties answer.
    /// </summary>
    public class WebDavFileResponse
    {
        /// <summary>
        /// Name of the item (the last path segment); empty for the root.
        /// </summary>
        public string Name { get; set; }

        public bool IsDirectory { get; set; }

        /// <summary>
        /// Size of the file in bytes.
        /// </summary>
        public ulong ContentLength { get; set; }

        /// <summary>
        /// Times in UTC.
        /// </summary>
        public DateTime LastModified { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Version tag of a file's content; null when unknown.
        /// </summary>
        public string ETag { get; set; }
    }
}
