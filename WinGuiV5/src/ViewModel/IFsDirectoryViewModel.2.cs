/*
 * Get-only members describe a directory entry for views to bind to. Because nothing here has a
 * setter, a binding can only read these values. The boolean flags (CanRestore,
 * CanPermanentlyDelete, IsTrashed and so on) sit next to the matching ICommand members, and WPF
 * enables a bound control through that command's CanExecute.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a directory item of a tresor's content.
    /// </summary>
    public interface IFsDirectoryViewModel
    {
        string Name { get; }
        string RelPath { get; }
        string FullPathIfSynced { get; }
        string LinkUrl_GUI { get; }
        bool IsTrashed { get; }
        bool IsSharedTresor { get; }
        bool IsRmsRemoveable { get; }
        bool IsSyncedLocally { get; }
        bool IsMultiSelect { get; }
        bool HasLink { get; }
        bool CanRestore { get; }
        bool CanDownloadFromTrash { get; }
        bool CanPermanentlyDelete { get; }
        bool CanSelectiveSyncThisFolder { get; }
        /// <summary>
        /// Each ICommand is a WPF command object. A bound control calls Execute when it is used.
        /// </summary>
        ICommand OpenCommand { get; }
        ICommand GetLinkUrlCommand { get; }
        ICommand EditLinkCommand { get; }
        ICommand RevokeLinkCommand { get; }
        ICommand ShareFolderTrueCommand { get; }
        ICommand DownloadFolderCommand { get; }
        ICommand RemoveDrmProtectionFromFolderCommand { get; }
        ICommand CopyTresorFileLinkCommand { get; }
        ICommand OpenFolderLocallyCommand { get; }
        ICommand DeleteFolderCommand { get; }
        ICommand RestoreCommand { get; }
        ICommand DeletePermanentlyCommand { get; }
        ICommand LoadFileInfoCommand { get; }
        ICommand StartSelectiveSyncOnFolderCommand { get; }
    }
}
