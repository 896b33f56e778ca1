using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text.RegularExpressions;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IWebDavFileSystem over another one that accepts the writes of paths that match the
    /// pattern without handing them on: their content is kept here, so they read back, move onto a
    /// real name (which then is written) and delete as files do. With a NoOpPrefix the pattern
    /// applies only to paths that start with it (the writes WebDavUserAgentFilter marks); the
    /// prefix is taken off before a path is handed on or kept.
    /// </summary>
    public class NoOpFilter : IWebDavFileSystem
    {
        private readonly IWebDavFileSystem _inner;
        private readonly Regex _pattern;

        /// <summary>
        /// Path without NoOpPrefix -> content of an accepted write.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte[]> _kept = new ConcurrentDictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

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

        private bool IsNoOp(string virtualPath)
        {
            return virtualPath != null && (string.IsNullOrEmpty(NoOpPrefix) || HasPrefix(virtualPath)) && _pattern.IsMatch(Inner(virtualPath));
        }

        public string DownloadToFile(string virtualPath, string etag)
        {
            return _inner.DownloadToFile(Inner(virtualPath), etag);
        }

        public void GetFileContent(string virtualPath, string etag, Stream outputStream)
        {
            if (_kept.TryGetValue(Inner(virtualPath), out var content))
            {
                outputStream.Write(content, 0, content.Length);
                return;
            }

            _inner.GetFileContent(Inner(virtualPath), etag, outputStream);
        }

        public bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction)
        {
            if (!IsNoOp(virtualPath))
            {
                return _inner.SetFileContent(Inner(virtualPath), ref etag, fileWriterAction);
            }

            using (var content = new MemoryStream())
            {
                fileWriterAction(content);
                var created = !_kept.ContainsKey(Inner(virtualPath));
                _kept[Inner(virtualPath)] = content.ToArray();
                return created;
            }
        }

        public WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0)
        {
            if (_kept.TryGetValue(Inner(virtualPath), out var content))
            {
                var name = virtualPath.Substring(virtualPath.LastIndexOf('/') + 1);
                return new[] { new WebDavFileResponse { Name = name, ContentLength = (ulong)content.Length, LastModified = DateTime.UtcNow, CreationDate = DateTime.UtcNow } };
            }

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
                _inner.CreateDirectory(Inner(virtualPath));
            }
        }

        /// <summary>
        /// A kept file moved or copied onto a real name is written there; a real item moved or
        /// copied onto a kept name is left as it is.
        /// </summary>
        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            if (_kept.TryGetValue(Inner(sourceVirtualPath), out var content))
            {
                string etag = null;
                SetFileContent(destinationVirtualPath, ref etag, stream => stream.Write(content, 0, content.Length));
                if (isMove)
                {
                    _kept.TryRemove(Inner(sourceVirtualPath), out _);
                }
            }
            else if (!IsNoOp(sourceVirtualPath) && !IsNoOp(destinationVirtualPath))
            {
                _inner.CopyMove(Inner(sourceVirtualPath), Inner(destinationVirtualPath), overwrite, isMove);
            }
        }

        public void Delete(string virtualPath)
        {
            if (!_kept.TryRemove(Inner(virtualPath), out _) && !IsNoOp(virtualPath))
            {
                _inner.Delete(Inner(virtualPath));
            }
        }

        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            if (!IsNoOp(virtualPath) && !_kept.ContainsKey(Inner(virtualPath)))
            {
                _inner.SetFileProperties(Inner(virtualPath), modificationTime, fileAttributes);
            }
        }

        public void Unlock(string virtualPath)
        {
            if (!IsNoOp(virtualPath) && !_kept.ContainsKey(Inner(virtualPath)))
            {
                _inner.Unlock(Inner(virtualPath));
            }
        }
    }
}
