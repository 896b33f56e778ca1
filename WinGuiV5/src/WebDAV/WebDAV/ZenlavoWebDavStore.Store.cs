using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using static WinGuiV5.ExtensionMethods;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// The drive's file store: the tresors of the user as a WebDAV file system. A virtual path is
    /// "/&lt;tresor's drive name&gt;/&lt;path in the tresor&gt;"; "/" lists the tresors. Reads and writes go
    /// through the core (GetRelPathInfo, GetDirectoryChildren, DownloadItems, Upload,
    /// CreateDirectory, Move/Copy, MoveToTrash); downloaded and uploaded content is kept in a
    /// temporary folder of the store, removed on Dispose. (The progress reporters of the drive are
    /// in ZenlavoWebDavStore.cs.)
    /// </summary>
    public partial class ZenlavoWebDavStore : IWebDavFileSystem, IDisposable
    {
        private readonly ICoreService _coreService;
        private readonly string _tempRoot;

        /// <summary>
        /// Downloaded copies: virtual path -> (etag, local file).
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<string, string>> _downloads = new ConcurrentDictionary<string, Tuple<string, string>>(StringComparer.OrdinalIgnoreCase);

        public ZenlavoWebDavStore()
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _tempRoot = Path.Combine(Path.GetTempPath(), "ZenlavoWebDav", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_tempRoot);
        }

        /// <summary>
        /// A directory is to be copied (false) or moved/renamed (true): not supported by the drive.
        /// </summary>
        public Action<bool> OnDirectoryCopyMove { get; set; }

        /// <summary>
        /// A change was asked in a tresor the user may only read.
        /// </summary>
        public Action OnReadOnlyTresorAction { get; set; }

        /// <summary>
        /// A change was asked at the level of the tresors themselves (isFile, isDelete): tresors are
        /// not created, renamed or deleted through the drive.
        /// </summary>
        public Action<bool, bool> OnTresorAction { get; set; }

        private CoreBase Core => _coreService.Core;

        /// <summary>
        /// The tresor under its drive name (the cache's map: DriveRelPath or the name with invalid
        /// characters replaced, duplicates numbered, hidden and not loaded tresors left out); the
        /// exact name first, else the name in another case.
        /// </summary>
        private KeyValuePair<TresorId, TresorState> FindTresor(string tresorName)
        {
            var tresors = _coreService.Cache.GetTresorsForDrive();
            if (!tresors.TryGetValue(tresorName, out var tresorId))
            {
                tresorId = tresors.FirstOrDefault(x => string.Equals(x.Key, tresorName, StringComparison.OrdinalIgnoreCase)).Value;
            }

            if (!tresorId.HasValue || !_coreService.Cache.Tresors.TryGetValue(tresorId, out var tresor) || tresor?.Proto == null)
            {
                throw new DirectoryNotFoundException(tresorName);
            }

            return new KeyValuePair<TresorId, TresorState>(tresorId, tresor.Proto);
        }

        /// <summary>
        /// The tresor and path of an item inside a tresor; a path at the tresor level (or "/")
        /// raises OnTresorAction and is refused.
        /// </summary>
        private KeyValuePair<TresorId, TresorState> WritableItem(string virtualPath, bool isFile, bool isDelete, out PathParts parts)
        {
            parts = new PathParts(virtualPath);
            if (parts.TresorName == null || parts.RelPath.Length == 0)
            {
                OnTresorAction?.Invoke(isFile, isDelete);
                throw new NotSupportedException("Tresors can not be changed through the drive: " + virtualPath);
            }

            var tresor = FindTresor(parts.TresorName);
            if (!tresor.Value.CanEdit)
            {
                OnReadOnlyTresorAction?.Invoke();
                throw new UnauthorizedAccessException("Read-only tresor: " + parts.TresorName);
            }

            return tresor;
        }

        private static string Parent(string relPath)
        {
            var i = relPath.LastIndexOf('/');
            return i < 0 ? string.Empty : relPath.Substring(0, i);
        }

        private static string Name(string relPath)
        {
            return relPath.Substring(relPath.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// Runs a core call; the CoreException of an engine error becomes the exception the request
        /// handler answers with (not found 404, refused 403, collision 409), any other stays (500).
        /// </summary>
        private static T Call<T>(Func<Task<T>> call, string path)
        {
            try
            {
                return call().AsSync();
            }
            catch (CoreException e)
            {
                switch (e.Error.Code)
                {
                    case Error.Types.ErrorCode.NotFound:
                    case Error.Types.ErrorCode.PathNotFoundInCloud:
                    case Error.Types.ErrorCode.CannotFindInCloud:
                    case Error.Types.ErrorCode.TrashedItemNotFound:
                        throw new FileNotFoundException(path, e);
                    case Error.Types.ErrorCode.AccessDenied:
                    case Error.Types.ErrorCode.NotEnoughPermission:
                    case Error.Types.ErrorCode.Permission:
                    case Error.Types.ErrorCode.DeleteDenied:
                        throw new UnauthorizedAccessException(path, e);
                    case Error.Types.ErrorCode.AlreadyExists:
                    case Error.Types.ErrorCode.FileExists:
                    case Error.Types.ErrorCode.Conflict:
                    case Error.Types.ErrorCode.CollidingNames:
                    case Error.Types.ErrorCode.FileLocked:
                        throw new IOException(path, e);
                }

                throw;
            }
        }

        private RelPathInfo GetInfo(TresorId tresorId, string relPath)
        {
            var result = Call(() => Core.GetRelPathInfoAsync(tresorId, relPath), relPath);
            if (result.Result == null || result.Result.Status == RelPathInfo.Types.Status.PathDoesNotExist)
            {
                throw new FileNotFoundException(relPath);
            }

            return result.Result;
        }

        private static WebDavFileResponse ToResponse(string name, RelPathInfo info)
        {
            return new WebDavFileResponse
            {
                Name = name,
                IsDirectory = info.IsDirectory,
                ContentLength = info.IsDirectory ? 0 : info.FileSize,
                LastModified = info.ModificationDate.ToDateTime(useUtc: true),
                CreationDate = info.CreationDate.ToDateTime(useUtc: true),
                ETag = info.IsDirectory ? null : $"{info.FileVersion}-{info.ModificationDate}"
            };
        }

        private static WebDavFileResponse Folder(string name)
        {
            return new WebDavFileResponse { Name = name, IsDirectory = true, LastModified = DateTime.UtcNow, CreationDate = DateTime.UtcNow };
        }

        public WebDavFileResponse[] GetItemProperties(string virtualPath, int depth = 0)
        {
            var parts = new PathParts(virtualPath);
            var result = new List<WebDavFileResponse>();

            if (parts.TresorName == null)
            {
                result.Add(Folder(string.Empty));
                if (depth > 0)
                {
                    result.AddRange(_coreService.Cache.GetTresorsForDrive().Where(x => _coreService.Cache.Tresors.TryGetValue(x.Value, out var t) && t?.Proto != null && t.Proto.CanBrowse).Select(x => Folder(x.Key)));
                }

                return result.ToArray();
            }

            var tresor = FindTresor(parts.TresorName);
            var info = parts.RelPath.Length == 0 ? null : GetInfo(tresor.Key, parts.RelPath);
            result.Add(info == null ? Folder(_coreService.Cache.GetTresorNameForDrive(tresor.Key)) : ToResponse(Name(parts.RelPath), info));

            if (depth > 0 && (info == null || info.IsDirectory))
            {
                var children = Call(() => Core.GetDirectoryChildrenAsync(tresor.Key, parts.RelPath), virtualPath);
                foreach (var child in children.Result.Child.Where(x => !x.IsTrash))
                {
                    // A child the core gives no info about is listed by name only.
                    RelPathInfo childInfo = null;
                    try
                    {
                        childInfo = GetInfo(tresor.Key, parts.RelPath.Length == 0 ? child.Name : parts.RelPath + "/" + child.Name);
                    }
                    catch (Exception e) when (e is CoreException || e is IOException || e is UnauthorizedAccessException)
                    {
                    }

                    result.Add(childInfo == null
                        ? new WebDavFileResponse { Name = child.Name, IsDirectory = child.IsDirectory }
                        : ToResponse(child.Name, childInfo));
                }
            }

            return result.ToArray();
        }

        public FileMetadata GetFileMetadata(string virtualPath)
        {
            GetItemProperties(virtualPath);
            return new FileMetadata();
        }

        /// <summary>
        /// Waits (the transfer service's wait: until the group is finished and removable, then it
        /// is removed) for the core's transfer group; a failed transfer throws, an engine error as
        /// Call maps it.
        /// </summary>
        private static void WaitForTransfer(TresorId tresorId, ulong groupId, string virtualPath)
        {
            if (Call(() => SimpleIoc.Default.GetInstance<ITransferService>().WaitTransferResultSlimAsync(tresorId, (Id)groupId), virtualPath).IsError())
            {
                throw new IOException("Transfer failed: " + virtualPath);
            }
        }

        /// <summary>
        /// Downloads the file into the store's temporary folder unless the copy there has the same
        /// etag; waits for the core's transfer group to finish.
        /// </summary>
        public string DownloadToFile(string virtualPath, string etag)
        {
            var parts = new PathParts(virtualPath);
            if (parts.TresorName == null || parts.RelPath.Length == 0)
            {
                throw new UnauthorizedAccessException("Not a file: " + virtualPath);
            }

            if (etag != null && _downloads.TryGetValue(virtualPath, out var cached) && cached.Item1 == etag && File.Exists(cached.Item2))
            {
                return cached.Item2;
            }

            var tresor = FindTresor(parts.TresorName);
            var targetDir = Path.Combine(_tempRoot, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(targetDir);

            WaitForTransfer(tresor.Key, Call(() => Core.DownloadItemsAsync(tresor.Key, Parent(parts.RelPath), false,
                new[] { new Move.Types.Item { SourceName = Name(parts.RelPath), TargetName = Name(parts.RelPath) } },
                targetDir, fileCollisionHandling: Move.Types.FileCollisionHandling.OverwriteFile), virtualPath).Result, virtualPath);

            var file = Path.Combine(targetDir, Name(parts.RelPath));
            _downloads[virtualPath] = Tuple.Create(etag, file);
            return file;
        }

        public void GetFileContent(string virtualPath, string etag, Stream outputStream)
        {
            using (var file = File.OpenRead(DownloadToFile(virtualPath, etag)))
            {
                file.CopyTo(outputStream);
            }
        }

        /// <summary>
        /// Writes the content into the store's temporary folder and hands it to the core's upload
        /// (overwriting), and waits until the upload has finished; etag becomes null (unknown).
        /// </summary>
        public bool SetFileContent(string virtualPath, ref string etag, Action<Stream> fileWriterAction)
        {
            var tresor = WritableItem(virtualPath, true, false, out var parts);
            bool created;
            try
            {
                GetInfo(tresor.Key, parts.RelPath);
                created = false;
            }
            catch (FileNotFoundException)
            {
                created = true;
            }

            var sourceDir = Path.Combine(_tempRoot, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sourceDir);
            var sourceFile = Path.Combine(sourceDir, Name(parts.RelPath));
            using (var file = File.Create(sourceFile))
            {
                fileWriterAction(file);
            }

            WaitForTransfer(tresor.Key, Call(() => Core.UploadAsync(tresor.Key, Parent(parts.RelPath),
                new[] { new Upload.Types.Item { SourcePath = sourceFile, TargetName = Name(parts.RelPath) } },
                fileCollisionHandling: Move.Types.FileCollisionHandling.OverwriteFile), virtualPath).Result, virtualPath);
            _downloads.TryRemove(virtualPath, out _);
            etag = null;
            return created;
        }

        public void CreateDirectory(string virtualPath)
        {
            var tresor = WritableItem(virtualPath, false, false, out var parts);
            Call(() => Core.CreateDirectoryAsync(tresor.Key, parts.RelPath), virtualPath);
        }

        /// <summary>
        /// Files only and inside one tresor; a directory raises OnDirectoryCopyMove and is refused.
        /// </summary>
        public void CopyMove(string sourceVirtualPath, string destinationVirtualPath, bool overwrite, bool isMove)
        {
            var source = WritableItem(sourceVirtualPath, true, isMove, out var sourceParts);
            var destination = WritableItem(destinationVirtualPath, true, false, out var destinationParts);
            if (GetInfo(source.Key, sourceParts.RelPath).IsDirectory || source.Key != destination.Key)
            {
                OnDirectoryCopyMove?.Invoke(isMove);
                throw new NotSupportedException("Not supported by the drive: " + sourceVirtualPath);
            }

            var items = new[] { new Move.Types.Item { SourceName = Name(sourceParts.RelPath), TargetName = Name(destinationParts.RelPath) } };
            var collision = overwrite ? Move.Types.FileCollisionHandling.OverwriteFile : Move.Types.FileCollisionHandling.ErrorOnFileCollision;
            if (isMove)
            {
                Call(() => Core.MoveAsync(source.Key, Parent(sourceParts.RelPath), Parent(destinationParts.RelPath), items, collision), sourceVirtualPath);
            }
            else
            {
                Call(() => Core.CopyAsync(source.Key, Parent(sourceParts.RelPath), Parent(destinationParts.RelPath), items, collision), sourceVirtualPath);
            }

            _downloads.TryRemove(sourceVirtualPath, out _);
            _downloads.TryRemove(destinationVirtualPath, out _);
        }

        /// <summary>
        /// Moves the item to the tresor's trash.
        /// </summary>
        public void Delete(string virtualPath)
        {
            var tresor = WritableItem(virtualPath, true, true, out var parts);
            Call(() => Core.MoveToTrashAsync(tresor.Key, Parent(parts.RelPath), new[] { Name(parts.RelPath) }), virtualPath);

            _downloads.TryRemove(virtualPath, out _);
        }

        /// <summary>
        /// Times and attributes are kept by the core; only the item's existence is checked.
        /// </summary>
        public void SetFileProperties(string virtualPath, DateTime? modificationTime, FileAttributes? fileAttributes)
        {
            GetItemProperties(virtualPath);
        }

        /// <summary>
        /// The store holds no locks of its own.
        /// </summary>
        public void Unlock(string virtualPath)
        {
        }

        /// <summary>
        /// Forgets the downloaded copies of a tresor that is gone from the drive.
        /// </summary>
        public void RemoveTresor(TresorId tresorId)
        {
            var tresorName = _coreService.Cache.GetTresorNameForDrive(tresorId);
            if (tresorName == null)
            {
                return;
            }

            var prefix = "/" + tresorName + "/";
            foreach (var key in _downloads.Keys.Where(x => x.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList())
            {
                _downloads.TryRemove(key, out _);
            }
        }

        public void Dispose()
        {
            _downloads.Clear();
            try
            {
                Directory.Delete(_tempRoot, true);
            }
            catch (IOException)
            {
                // a file still open or uploading; the temp folder is left to the system
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
