/*
 * Get-only members describe a file entry for views to bind to. They cover display text, images and
 * file type, flags for state and permissions, two dates, and the commands a view can invoke. Size
 * is a string, so callers receive text rather than a number to do arithmetic on. FileType uses the
 * KnownFileTypes enum, whose values are fixed explicitly (for example Pdf is 4).
 */
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a file item of a tresor's content.
    /// </summary>
    public interface IFsFileViewModel
    {
        string Name { get; }
        string SeeVersions_GUI { get; }
        string Size { get; }
        string LinkUrl_GUI { get; }
        string Description { get; }
        KnownFileTypes FileType { get; }
        /// <summary>
        /// ImageSource comes from WPF's System.Windows.Media. There is one image for a normal size
        /// and one for a big size.
        /// </summary>
        ImageSource FileImage { get; }
        ImageSource BigFileImage { get; }
        bool IsTrashed { get; }
        bool IsSharedTresor { get; }
        bool CanOpen { get; }
        bool CanBeShared { get; }
        bool HasLink { get; }
        bool IsRmsRemoveable { get; }
        bool IsReader { get; }
        bool IsMultiSelect { get; }
        bool IsFileSelect { get; }
        bool IsAvailable { get; }
        bool HasLoadedValidThumbnail { get; }
        bool IsNotExists { get; }
        bool IsDateAvailable { get; }
        bool IsSizeAvailable { get; }
        bool IsSyncedLocally { get; }
        bool CanCreateLiveLink { get; }
        bool IsRmsTresor { get; }
        bool IsRmsDocument { get; }
        bool CanRestore { get; }
        bool CanDownloadFromTrash { get; }
        bool CanPermanentlyDelete { get; }
        /// <summary>
        /// Date and CreationDate are non-nullable DateTime values, so they always hold some value;
        /// availability is exposed separately through IsDateAvailable.
        /// </summary>
        DateTime Date { get; }
        DateTime CreationDate { get; }
        ICommand OpenCommand { get; }
        ICommand EncryptedLinkCommand { get; }
        ICommand GetLinkUrlCommand { get; }
        ICommand EditLinkCommand { get; }
        ICommand RevokeLinkCommand { get; }
        ICommand RemoveDrmIndividuallyCommand { get; }
        ICommand RenameNowCommand { get; }
        ICommand CopyTresorFileLinkCommand { get; }
        /// <summary>
        /// Both a singular DeleteFileCommand and a plural DeleteFilesCommand exist, next to
        /// DownloadFilesCommand, CopyFilesCommand and MoveFilesCommand.
        /// </summary>
        ICommand DeleteFileCommand { get; }
        ICommand SeeVersionsCommand { get; }
        ICommand OpenExplorerAndSelectCommand { get; }
        ICommand RestoreCommand { get; }
        ICommand DownloadCommand { get; }
        ICommand DeletePermanentlyCommand { get; }
        ICommand LoadFileInfoCommand { get; }
        ICommand DownloadFilesCommand { get; }
        ICommand CopyFilesCommand { get; }
        ICommand MoveFilesCommand { get; }
        ICommand DeleteFilesCommand { get; }
    }
}
