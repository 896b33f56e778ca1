/*
 * Contract for a directory entry: to IFsEntryViewModel it adds the folder's state and capability
 * flags, such as CanRestore and CanSelectiveSyncThisFolder, the commands a folder row can run, and
 * an asynchronous query for its full local path.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{

    /// <summary>
    /// The view model for our directory class.
    /// </summary>
    public interface IFsDirectoryViewModel : IFsEntryViewModel
    {
        bool IsSharedTresor { get; }
        bool IsSyncedLocally { get; }
        bool IsMultiSelect { get; }
        bool CanRestore { get; }
        bool CanDownloadFromTrash { get; }
        bool CanPermanentlyDelete { get; }
        bool CanSelectiveSyncThisFolder { get; }

        // Commands
        ICommand OpenCommand { get; }
        ICommand GetLinkUrlCommand { get; }
        ICommand EditLinkCommand { get; }
        ICommand RevokeLinkCommand { get; }
        ICommand ShareFolderTrueCommand { get; }
        ICommand DownloadFolderCommand { get; }
        ICommand CopyTresorFileLinkCommand { get; }
        ICommand OpenFolderLocallyCommand { get; }
        ICommand DeleteFolderCommand { get; }
        ICommand RestoreCommand { get; }
        ICommand DeletePermanentlyCommand { get; }
        ICommand LoadFileInfoCommand { get; }
        ICommand StartSelectiveSyncOnFolderCommand { get; }
        /// <summary>
        /// Returns a Task, so callers await it; per its name the path is given only for a synced
        /// folder, so callers must handle the result for a folder that is not synced.
        /// </summary>
        Task<string> GetFullFsPathIfSyncedAsync();
    }
}
