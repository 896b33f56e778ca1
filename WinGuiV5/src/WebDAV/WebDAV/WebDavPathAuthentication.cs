/*
 * Every IWebDavFileSystem call is forwarded to the inner store unchanged except for its path,
 * which first goes through Inner. A path outside the secret folder throws there, so the inner
 * store is never called for it. When this wraps the store of WebDavRequestHandler, that exception
 * reaches the handler's catch and becomes a 403. Only the path is rewritten: etags, streams, flags
 * and results pass through as they are.
 */
using System;
using System.IO;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IWebDavFileSystem over another one that lets through only paths inside the secret
    /// folder ("/&lt;secret&gt;" or "/&lt;secret&gt;/…"), with that folder taken off ("/&lt;secret&gt;/T/a"
    /// gives "/T/a"); any other path throws UnauthorizedAccessException.
    /// </summary>
    public class WebDavPathAuthentication : IWebDavFileSystem
    {
        private readonly IWebDavFileSystem _inner;
        /// <summary>
        /// "/" plus the folder name, matched case-insensitively; a folder "s3" gives "/s3", which
        /// also matches "/S3".
        /// </summary>
        private readonly string _secretPrefix;

        public WebDavPathAuthentication(IWebDavFileSystem inner, string secretFolderName)
        {
            _inner = inner;
            _secretPrefix = "/" + secretFolderName;
        }

        /// <summary>
        /// Worked cases: "/s3" gives "/", "/s3/T/a" gives "/T/a", and "/s3x/T" leaves "x/T". That
        /// rest does not begin with '/', so it throws, as null and "/other" do. The check on
        /// rest[0] stops a folder whose name only begins with the secret from passing as the secret
        /// folder itself.
        /// </summary>
        private string Inner(string virtualPath)
        {
            if (virtualPath != null && virtualPath.StartsWith(_secretPrefix, StringComparison.OrdinalIgnoreCase))
            {
                var rest = virtualPath.Substring(_secretPrefix.Length);
                if (rest.Length == 0)
                {
                    return "/";
                }

                if (rest[0] == '/')
                {
                    return rest;
                }
            }

            throw new UnauthorizedAccessException("Path outside the secret folder: " + virtualPath);
        }

        public string DownloadToFile(string virtualPath, string etag)
        {
            return _inner.DownloadToFile(Inner(virtualPath), etag);
        }

        public void GetFileContent(string virtualPath, string etag, Stream outputStream)
        {
            _inner.GetFileContent(Inner(virtualPath), etag, outputStream);
        }

        public bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction)
        {
            return _inner.SetFileContent(Inner(virtualPath), ref etag, fileWriterAction);
        }

        public WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0)
        {
            return _inner.GetItemProperties(Inner(virtualPath), depth);
        }

        public FileMetadata GetFileMetadata(string virtualPath)
        {
            return _inner.GetFileMetadata(Inner(virtualPath));
        }

        public void CreateDirectory(string virtualPath)
        {
            _inner.CreateDirectory(Inner(virtualPath));
        }

        /// <summary>
        /// Both paths are mapped before the call, source first. If either one lies outside the
        /// secret folder, the exception comes before the inner store is touched, so a copy or move
        /// never crosses the folder boundary.
        /// </summary>
        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            _inner.CopyMove(Inner(sourceVirtualPath), Inner(destinationVirtualPath), overwrite, isMove);
        }

        public void Delete(string virtualPath)
        {
            _inner.Delete(Inner(virtualPath));
        }

        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            _inner.SetFileProperties(Inner(virtualPath), modificationTime, fileAttributes);
        }

        public void Unlock(string virtualPath)
        {
            _inner.Unlock(Inner(virtualPath));
        }
    }
}
