/*
 * Sync error kinds, including NoError at value 9; CollidingFilename is zero and therefore the
 * default.
 */
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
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
        InvalidRelPath
    }
}
