using System;
using System.IO;
using System.Text.RegularExpressions;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IWebDavFileSystem over another one that accepts and drops the writes (content, new
    /// folders, deletes, properties, unlocks) of paths that match the pattern or start with
    /// NoOpPrefix; reads and all other paths are handed on. A NoOpPrefix is taken off before a
    /// path is handed on.
    /// </summary>
    public class NoOpFilter : IWebDavFileSystem
    {
        private readonly IWebDavFileSystem _inner;
        private readonly Regex _pattern;

        public NoOpFilter(IWebDavFileSystem inner, string regexPattern)
        {
            _inner = inner;
            _pattern = new Regex(regexPattern, RegexOptions.IgnoreCase);
        }

        public string NoOpPrefix { get; set; }

        private bool HasPrefix(string virtualPath)
        {
            return !string.IsNullOrEmpty(NoOpPrefix) && virtualPath != null && virtualPath.StartsWith(NoOpPrefix, StringComparison.Ordinal);
        }

        private string Inner(string virtualPath)
        {
            return HasPrefix(virtualPath) ? virtualPath.Substring(NoOpPrefix.Length) : virtualPath;
        }

        protected virtual bool IsNoOp(string virtualPath)
        {
            return HasPrefix(virtualPath) || (virtualPath != null && _pattern.IsMatch(virtualPath));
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
            if (!IsNoOp(virtualPath))
            {
                return _inner.SetFileContent(virtualPath, ref etag, fileWriterAction);
            }

            fileWriterAction(Stream.Null);
            return false;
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
            if (!IsNoOp(virtualPath))
            {
                _inner.CreateDirectory(virtualPath);
            }
        }

        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            if (!IsNoOp(sourceVirtualPath) && !IsNoOp(destinationVirtualPath))
            {
                _inner.CopyMove(sourceVirtualPath, destinationVirtualPath, overwrite, isMove);
            }
        }

        public void Delete(string virtualPath)
        {
            if (!IsNoOp(virtualPath))
            {
                _inner.Delete(virtualPath);
            }
        }

        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            if (!IsNoOp(virtualPath))
            {
                _inner.SetFileProperties(virtualPath, modificationTime, fileAttributes);
            }
        }

        public void Unlock(string virtualPath)
        {
            if (!IsNoOp(virtualPath))
            {
                _inner.Unlock(virtualPath);
            }
        }
    }
}
