/*
 * Declares file locking within tresors. It covers the lock dialog, locking and unlocking, and
 * setting and clearing a lock. Synchronous queries report lock state for a file or whether there
 * are locks, or locks by others, inside a folder.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public interface ILockService
    {
        /// <summary>
        /// Returns a nullable bool, and isOpen is passed through to the dialog handling.
        /// </summary>
        Task<bool?> HandleLockDialogAsync(TresorId tresorId, string relPath, MetricsSource source, bool isOpen);
        Task LockFileAsync(TresorId tresorId, string relativePath, long duration);
        Task UnlockFileAsync(TresorId tresorId, string relPath, long initialTime, long remainingTime);
        Task SetFileLockAsync(TresorId tresorId, string relPath, long expirationDate);
        Task UnSetFileLockAsync(TresorId tresorId, string relPath);

        /// <summary>
        /// Unlike the other queries, this takes a single fsPath instead of a tresor id and relative
        /// path.
        /// </summary>
        ProtoWrapper<FileLockState> GetFileLockState(string fsPath);
        bool IsFileLocked(TresorId tresorId, string relPath);
        bool HasLockInsideFolder(TresorId tresorId, string relPath);
        bool HasLocksByOthersInsideFolder(TresorId tresorId, string relPath);
    }
}
