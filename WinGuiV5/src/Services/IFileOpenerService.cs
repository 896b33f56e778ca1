/*
 * Declares opening cloud and local files, revealing a local file's location, resolving a download
 * name and extension, and downloading a file through a given CoreBase.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface IFileOpenerService
    {
        /// <summary>
        /// tryLock defaults to false and metricsSource to Unknown.
        /// </summary>
        Task OpenFileAsync(TresorId tresorId, IFsFileViewModel ifsFile, bool tryLock = false, MetricsSource metricsSource = MetricsSource.Unknown);

        /// <summary>
        /// The only synchronous member; it takes a full path rather than a tresor-relative one.
        /// </summary>
        void OpenLocalFile(string fullPath);

        Task OpenLocalFileLocationAsync(string relPath, bool isDirectory, TresorId tresorId);

        Task<Tuple<string, string>> GetDownloadFileNameAndExtensionAsync(TresorId tresorId, string relPath, bool isTrash);

        /// <summary>
        /// version defaults to 0 and fileId to null when the caller has only the path.
        /// </summary>
        Task DownloadFileAsync(CoreBase coreBase, string relPath, TresorId tresorId, bool isTrashed, ulong version = 0, string fileId = null);
    }
}
