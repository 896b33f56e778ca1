using System;
using System.IO;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// File System definition to use with the WebDAV services.
    /// </summary>
    public interface IWebDavFileSystem
    {
        /// <summary>
        /// Get the content of the given file to a local file if etag was changed
        /// </summary>
        /// <param name="virtualPath">File path to access</param>
        /// <param name="etag">File etag</param>
        /// <returns>Path of th local file name</returns>
        string DownloadToFile(string virtualPath,string etag);

        /// <summary>
        /// Gets the content of the given file to provided output stream if etag was changed
        /// </summary>
        /// <param name="virtualPath">File path to access</param>
        /// <param name="etag">File etag</param>
        /// <param name="outputStream">Stream to write the content of the file</param>
        void GetFileContent(string virtualPath,string etag,Stream outputStream);

        /// <summary>
        /// Sets the content of the given file from a local file if etag is same
        /// </summary>
        /// <param name="virtualPath">File path to access</param>
        /// <param name="etag">Ref: file etag. Sets the new etag when on done</param>
        /// <param name="fileWriterAction">File writer action to flush the content to the output stream</param>
        /// <returns>true if the file is created false if overwritten</returns>
        bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction);
        
        /// <summary>
        /// Gets a list of properties for a given path.
        /// </summary>
        /// <param name="virtualPath">Path of the file which properties are required. When null reuturns the root element</param>
        /// <param name="depth">Maximum depth of os subdirs to return. By default no subdirectories are returned, unless the /!allprops hint is given in the virtualPath</param>
        /// <returns>The list of elements in the path (starting with the path itself at depth = 0)</returns>
        WebDavFileResponse[] GetItemProperties(string virtualPath,int depth=0);

        /// <summary>
        /// Gets the metadata about the given file or directory
        /// </summary>
        /// <param name="virtualPath">The relative virtual path to the item</param>
        /// <returns>The metadata of the item</returns>
        FileMetadata GetFileMetadata(string virtualPath);

        /// <summary>
        /// Creates a new directory in the filesystem
        /// </summary>
        /// <param name="virtualPath">Virtual path</param>
        void CreateDirectory(string virtualPath);

        /// <summary>
        /// Copy/Move an item to a anotherPhysical path
        /// </summary>
        /// <param name="sourceVirtualPath">Source path</param>
        /// <param name="destinationVirtualPath">Destination destination path</param>
        /// <param name="overwrite">True if the source may overwrite the destination, false to throw exception when destination exists</param>
        /// <param name="isMove">True if source is moved to the destination, false if source is copied to destination</param>
        void CopyMove(string sourceVirtualPath,string destinationVirtualPath,bool overwrite,bool isMove);
        
        /// <summary>
        /// Deletes a file or directory
        /// </summary>
        /// <param name="virtualPath">Virtual path</param>
        void Delete(string virtualPath);

        /// <summary>
        /// Sets the physical properties of the file.
        /// </summary>
        /// <param name="virtualPath">Virtual path</param>
        /// <param name="modificationTime">The new modification time of the target or null to not set</param>
        /// <param name="fileAttributes">The new file attributes of the target or null to not set</param>
        void SetFileProperties(string virtualPath,DateTime? modificationTime,FileAttributes? fileAttributes);
        
        /// <summary>
        /// Unlocks the given item (if locked)
        /// </summary>
        /// <param name="virtualPath">Virtual path</param>
        void Unlock(string virtualPath);
    }
}
