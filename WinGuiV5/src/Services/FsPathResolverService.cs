using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Finds the synced tresor, or the tresor on the drive, that holds a file-system path and the
    /// path inside it.
    /// </summary>
    public class FsPathResolverService : IFsPathResolverService
    {
        private readonly ICoreService _coreService;
        private readonly IDriveService _driveService;

        public FsPathResolverService(ICoreService coreService, IDriveService driveService)
        {
            _coreService = coreService;
            _driveService = driveService;
        }

        /// <summary>
        /// The tresor whose sync folder holds fsPath and the relative path in it ('/'-separated,
        /// empty for the sync folder itself); a path on the drive gives its tresor and the path in
        /// it the same way. Null when no tresor holds it, or, unless
        /// ignoreFileExistenceCheck, when no file or folder exists at fsPath.
        /// </summary>
        public Tuple<TresorId, string> ResolvePath(string fsPath, bool ignoreFileExistenceCheck = false)
        {
            if (string.IsNullOrEmpty(fsPath))
                return null;
            if (!ignoreFileExistenceCheck && !File.Exists(fsPath) && !Directory.Exists(fsPath))
                return null;

            var path = MyPath.BackFixPath(FsPathUtils.ToNonUncPath(fsPath), true);
            foreach (var tresor in _coreService.Cache.Tresors.ToArray())
            {
                if (!tresor.Value.Proto.SyncIsOn())
                    continue;

                var syncPath = MyPath.BackFixPath(tresor.Value.Proto.SyncPathNonUnc(), true);
                if (string.Equals(path, syncPath, StringComparison.OrdinalIgnoreCase))
                    return Tuple.Create(tresor.Key, string.Empty);
                if (path.StartsWith(syncPath.TrimEnd('\\') + "\\", StringComparison.OrdinalIgnoreCase))
                    return Tuple.Create(tresor.Key, path.Substring(syncPath.TrimEnd('\\').Length + 1).Replace('\\', '/'));
            }

            if (!_driveService.IsDrivePath(fsPath))
                return null;
            var drive = _driveService.GetCommonTresoIdParentRelPathAndNames(new List<string> { fsPath });
            return drive == null ? null : Tuple.Create(drive.Item1, RelPathUtils.Combine(new[] { drive.Item2 }.Concat(drive.Item3).ToArray()));
        }
    }
}
