/*
 * Contract for a single file entry, extending IFsEntryViewModel with display text, two icon
 * images, availability, date and size flags, lock state with its Locker, trash and link
 * capabilities, and the commands a file row can run. Every member is get-only, so views read and
 * bind to them, and any state changes go through the commands or the implementing class.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Methods and properties of our file view model.
    /// </summary>
    public interface IFsFileViewModel : IFsEntryViewModel
    {
        string RelPathGui { get; }
        // this is the url for the version activities
        string SeeVersionsGui { get; }
        string Size { get; }
        string Description { get; }
        KnownFileTypes FileType { get; }
        System.Windows.Media.ImageSource FileImage { get; }
        System.Windows.Media.ImageSource BigFileImage { get; }
        bool IsSharedTresor { get; }
        bool CanOpen { get; }
        bool CanOpenLocation { get; }
        bool CanBeShared { get; }
        bool IsReader { get; }
        bool IsMultiSelect { get; }
        bool IsFileSelect { get; }
        bool IsAvailable { get; }
        /// <summary>
        /// A combined flag beside IsAvailable and IsNotExists, letting a binding test for either
        /// state through one property.
        /// </summary>
        bool IsAvailableOrNotExists { get; }
        bool HasLoadedValidThumbnail { get; }
        bool IsNotExists { get; }
        bool IsDateAvailable { get; }
        bool IsSizeAvailable { get; }
        bool IsSyncedLocally { get; }
        bool CanCreateLiveLink { get; }
        bool CanRestore { get; }
        bool CanDownloadFromTrash { get; }
        bool CanPermanentlyDelete { get; }
        bool CanPermanentlyDeleteGui { get; }
        /// <summary>
        /// DateTime is a value type and cannot be null, so it always holds some value;
        /// IsDateAvailable and IsSizeAvailable are the separate flags that report availability.
        /// </summary>
        DateTime Date { get; }
        DateTime CreationDate { get; }
        string FileSyncPath { get; }
        LockerViewModel Locker { get; }
        bool IsLocked { get; }
        bool IsLockedByMe { get; }
        bool IsLockedByOther { get; }
        bool CanLockFile { get; }
        string ModifierName { get; }

        // Commands
        ICommand OpenCommand { get; }
        ICommand EncryptedLinkCommand { get; }
        ICommand GetLinkUrlCommand { get; }
        ICommand EditLinkCommand { get; }
        ICommand RevokeLinkCommand { get; }
        ICommand RenameNowCommand { get;}
        ICommand CopyTresorFileLinkCommand { get; }
        ICommand DeleteFileCommand { get; }
        ICommand SeeVersionsCommand { get; }
        ICommand OpenExplorerAndSelectCommand { get; }
        ICommand RestoreCommand { get; }
        ICommand DownloadCommand { get; }
        ICommand DeletePermanentlyCommand { get; }
        ICommand LoadFileInfoCommand { get; }
        /// <summary>
        /// Locking and unlocking are separate commands rather than one toggle, so each one reports
        /// its own CanExecute.
        /// </summary>
        ICommand LockFileCommand { get; }
        ICommand UnLockFileCommand { get; }
    }

}
