/*
 * Wraps another IWebDavFileSystem and serves selected file names from in-memory producers instead
 * of from it. Each path-based call first runs Injected, which takes the last segment of the path
 * and looks it up in Files. On a miss the call goes to the inner file system unchanged. On a hit,
 * reads return the producer's bytes, writes are swallowed, and deletes, property changes and
 * unlocks do nothing. Directory creation and copy or move always go to the inner file system.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// An IWebDavFileSystem over another one that answers the files named in Files itself (in any
    /// folder; the function gets the virtual path and gives the content) and hands the rest on.
    /// </summary>
    public class FileInjector : IWebDavFileSystem
    {
        private readonly IWebDavFileSystem _inner;

        public FileInjector(IWebDavFileSystem inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// File name (compared without case) -> content for the virtual path.
        /// </summary>
        public Dictionary<string, Func<string, byte[]>> Files { get; } = new Dictionary<string, Func<string, byte[]>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Takes the text after the last slash once trailing slashes are removed, so
        /// "/a/b/desktop.ini/" yields "desktop.ini"; a null path gives no match.
        /// </summary>
        private Func<string, byte[]> Injected(string virtualPath)
        {
            var name = virtualPath == null ? null : virtualPath.TrimEnd('/').Substring(virtualPath.TrimEnd('/').LastIndexOf('/') + 1);
            return name != null && Files.TryGetValue(name, out var content) ? content : null;
        }

        public string DownloadToFile(string virtualPath, string etag)
        {
            var content = Injected(virtualPath);
            if (content == null)
            {
                return _inner.DownloadToFile(virtualPath, etag);
            }

            // The producer runs on each call, and its bytes go into a new temporary file whose
            // path is returned in place of the inner download.
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, content(virtualPath));
            return file;
        }

        public void GetFileContent(string virtualPath, string etag, Stream outputStream)
        {
            var content = Injected(virtualPath);
            if (content == null)
            {
                _inner.GetFileContent(virtualPath, etag, outputStream);
                return;
            }

            var bytes = content(virtualPath);
            outputStream.Write(bytes, 0, bytes.Length);
        }

        public bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction)
        {
            if (Injected(virtualPath) == null)
            {
                // For an injected name the writer is still run, against Stream.Null, so the
                // caller's write completes; false is returned and the etag is left as passed in.
                return _inner.SetFileContent(virtualPath, ref etag, fileWriterAction);
            }

            // The injected file is not stored: the written content is read and dropped.
            fileWriterAction(Stream.Null);
            return false;
        }

        public WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0)
        {
            var content = Injected(virtualPath);
            if (content == null)
            {
                return _inner.GetItemProperties(virtualPath, depth);
            }

            // Answers with one entry for the file alone, whatever the depth; the producer runs
            // again to measure the length, and both dates are the current time.
            var name = virtualPath.TrimEnd('/').Substring(virtualPath.TrimEnd('/').LastIndexOf('/') + 1);
            return new[] { new WebDavFileResponse { Name = name, ContentLength = (ulong)content(virtualPath).Length, LastModified = DateTime.UtcNow, CreationDate = DateTime.UtcNow } };
        }

        public FileMetadata GetFileMetadata(string virtualPath)
        {
            return Injected(virtualPath) == null ? _inner.GetFileMetadata(virtualPath) : new FileMetadata();
        }

        public void CreateDirectory(string virtualPath)
        {
            _inner.CreateDirectory(virtualPath);
        }

        /// <summary>
        /// Copies and moves are not checked against Files, so a source or destination with an
        /// injected name reaches the inner file system.
        /// </summary>
        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            _inner.CopyMove(sourceVirtualPath, destinationVirtualPath, overwrite, isMove);
        }

        public void Delete(string virtualPath)
        {
            // Deleting an injected file is accepted and does nothing, so the name is still
            // answered afterwards.
            if (Injected(virtualPath) == null)
            {
                _inner.Delete(virtualPath);
            }
        }

        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            if (Injected(virtualPath) == null)
            {
                _inner.SetFileProperties(virtualPath, modificationTime, fileAttributes);
            }
        }

        public void Unlock(string virtualPath)
        {
            if (Injected(virtualPath) == null)
            {
                _inner.Unlock(virtualPath);
            }
        }
    }
}
