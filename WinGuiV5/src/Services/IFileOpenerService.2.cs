/*
 * Declares opening cloud files through a file view model, opening local files and their locations,
 * resolving a download file's name and extension, and downloading with an explicitly passed
 * CoreBase.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface IFileOpenerService
    {
        Task OpenFileAsync(TresorId tresorId, IFsFileViewModel ifsFile, bool tryLock = false, MetricsSource metricsSource = MetricsSource.Unknown);
        void OpenLocalFile(string fullPath);
        Task OpenLocalFileLocationAsync(string relPath, bool isDirectory, TresorId tresorId);
        /// <summary>
        /// Returns the file name and the extension as a pair of strings.
        /// </summary>
        Task<System.Tuple<string, string>> GetDownloadFileNameAndExtensionAsync(TresorId tresorId, string relPath, bool isTrash);
        /// <summary>
        /// version defaults to 0.
        /// </summary>
        Task DownloadFileAsync(CoreBase coreBase, string relPath, TresorId tresorId, bool isTrashed, ulong version = 0);
    }
}
