/*
 * Wraps another IWebDavFileSystem and passes every call through, but watches directory listings
 * for items bigger than the WebClient's size limit, which it reads from the registry.
 * GetItemProperties is the only method with extra work: after the inner listing it compares each
 * entry's length with the limit. For each oversized entry it calls FileSizeLimitReached with the
 * item and the limit, and records the path in _reported, so each path is reported at most once per
 * instance.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using Microsoft.Win32;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IWebDavFileSystem over another one that calls FileSizeLimitReached once for each listed
    /// item larger than the Windows WebClient's download limit (Explorer fails on those files).
    /// </summary>
    public class FileSizeLimitDetector : IWebDavFileSystem
    {
        private const string WebClientParametersKey = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\WebClient\Parameters";

        // The WebClient's limit when the registry holds none.
        private const long DefaultFileSizeLimit = 50000000;

        private readonly IWebDavFileSystem _inner;

        /// <summary>
        /// Paths of the items already reported.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _reported = new ConcurrentDictionary<string, bool>(StringComparer.OrdinalIgnoreCase);

        public FileSizeLimitDetector(IWebDavFileSystem inner)
        {
            _inner = inner;
        }

        public Action<WebDavFileResponse, long> FileSizeLimitReached { get; set; }

        /// <summary>
        /// The WebClient's FileSizeLimitInBytes (a DWORD, read unsigned).
        /// </summary>
        public static long GetFileSizeLimit()
        {
            var value = Registry.GetValue(WebClientParametersKey, "FileSizeLimitInBytes", null);
            // A REG_DWORD comes back as int, so values above int.MaxValue arrive negative and the
            // unchecked cast restores them: -1 becomes 4294967295. A missing key or value, or a
            // value of another type, gives the default.
            return value is int limit ? unchecked((uint)limit) : DefaultFileSizeLimit;
        }

        public WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0)
        {
            var items = _inner.GetItemProperties(virtualPath, depth);
            // The callback is read once, so a change to the property during the loop does not
            // affect this call; with no callback the listing is returned without reading the
            // registry.
            var callback = FileSizeLimitReached;
            if (items != null && callback != null)
            {
                // The registry is read on every listing, so a changed limit applies from the next
                // listing on.
                var limit = GetFileSizeLimit();
                for (int i = 0; i < items.Length; i++)
                {
                    // The length test is strict: with the default limit an item of exactly
                    // 50000000 bytes is not reported but 50000001 is. TryAdd runs only after that
                    // test and adds atomically, so concurrent listings report a path once. Child
                    // paths join the trimmed folder path and the name, e.g. "/docs/" and "big.iso"
                    // give "/docs/big.iso".
                    var item = items[i];
                    // The first item is the path itself, the others its children.
                    if (item != null && item.ContentLength > (ulong)limit
                        && _reported.TryAdd(i == 0 ? virtualPath : virtualPath.TrimEnd('/') + "/" + item.Name, true))
                    {
                        callback(item, limit);
                    }
                }
            }

            return items;
        }

        public string DownloadToFile(string virtualPath, string etag)
        {
            return _inner.DownloadToFile(virtualPath, etag);
        }

        public void GetFileContent(string virtualPath, string etag, Stream outputStream)
        {
            _inner.GetFileContent(virtualPath, etag, outputStream);
        }

        public bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction)
        {
            return _inner.SetFileContent(virtualPath, ref etag, fileWriterAction);
        }

        public FileMetadata GetFileMetadata(string virtualPath)
        {
            return _inner.GetFileMetadata(virtualPath);
        }

        public void CreateDirectory(string virtualPath)
        {
            _inner.CreateDirectory(virtualPath);
        }

        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            _inner.CopyMove(sourceVirtualPath, destinationVirtualPath, overwrite, isMove);
        }

        public void Delete(string virtualPath)
        {
            _inner.Delete(virtualPath);
        }

        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            _inner.SetFileProperties(virtualPath, modificationTime, fileAttributes);
        }

        public void Unlock(string virtualPath)
        {
            _inner.Unlock(virtualPath);
        }
    }
}
