/*
 * Defines the storage contract behind the WebDAV layer. It covers reading a file to a path or
 * stream by etag, writing through a stream callback, and listing item properties or metadata. It
 * also covers creating directories, copying or moving, deleting, setting times and attributes, and
 * unlocking.
 */
using System;
using System.IO;

namespace WinGuiV5.WebDAV.WebDAV
{
    // An interface to implement an implementation-blind file system for WebDav
    public interface IWebDavFileSystem
    {
        string DownloadToFile(string virtualPath, string etag);

        void GetFileContent(string virtualPath, string etag, Stream outputStream);

        /// <summary>
        /// The etag is passed by ref, so the implementation can hand back a changed value alongside
        /// the bool result.
        /// </summary>
        bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction);

        WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0);

        FileMetadata GetFileMetadata(string virtualPath);

        void CreateDirectory(string virtualPath);

        void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove);
        
        void Delete(string virtualPath);
        void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes);
        void Unlock(string virtualPath);
    }
}
