/*
 * Declares file locking in tresors. It covers a lock dialog, locking and unlocking with durations
 * or times given as long values, lock state lookup, and checks for locks on a file or inside a
 * folder.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface ILockService
    {
        /// <summary>
        /// Returns bool?, so null is possible besides true and false.
        /// </summary>
        Task<bool?> HandleLockDialogAsync(TresorId tresorId, string relPath, MetricsSource source, bool isOpen);
        Task LockFileAsync(TresorId tresorId, string relativePath, long duration);
        Task UnlockFileAsync(TresorId tresorId, string relPath, long initialTime, long remainingTime);
        Task SetFileLockAsync(TresorId tresorId, string relPath, long expirationDate);
        Task UnSetFileLockAsync(TresorId tresorId, string relPath);
        /// <summary>
        /// Unlike the other members, it takes a file system path rather than a tresor id and
        /// relative path.
        /// </summary>
        ProtoWrapper<FileLockState> GetFileLockState(string fsPath);

        bool IsFileLocked(TresorId tresorId, string relPath);

        bool HasLockInsideFolder(TresorId tresorId, string relPath);

        /// <summary>
        /// Separate from HasLockInsideFolder, this check concerns locks held by others.
        /// </summary>
        bool HasLocksByOthersInsideFolder(TresorId tresorId, string relPath);
    }
}
