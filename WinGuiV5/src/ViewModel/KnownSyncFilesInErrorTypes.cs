/*
 * Error kinds for synced files; NoError is a member with value 9, not 0, so an unset field reads
 * CollidingFilename rather than NoError.
 */
using System.Collections.Generic;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// List of SyncFilesInError Types
    /// </summary>
    public enum KnownSyncFilesInErrorTypes
    {
        CollidingFilename,
        PermissionProblem,
        FileSizeLimit,
        StorageLimit,
        PathDoesNotExist,
        Unknown,
        NetworkPathDetected,
        FileLocked,
        DiskFull,
        NoError,
        InvalidRelPath,
        FilesystemError,
        SubfolderDeleteError,
        FileHasSignableLink
    }
}
