/*
 * Gives a base implementation of the file and entry view-model interfaces in which every member is
 * a virtual get-only auto-property with no initializer. As a result, every property here returns
 * its type's default: null for strings, images, commands and Locker, false for flags and
 * DateTime.MinValue for dates. A subclass overrides only the members it can supply, and the rest
 * stay at these defaults.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    public class FsFileViewModelBase : IFsFileViewModel, IFsEntryViewModel
    {
        public virtual TresorId TresorId { get; }
        public virtual string RelPath { get; }
        public virtual string Name { get; }
        public virtual bool IsDirectory { get; }
        public virtual string TresorName { get; }
        /// <summary>
        /// IsTrashed and the other flags below read as false unless a subclass overrides them.
        /// </summary>
        public virtual bool IsTrashed { get; }

        public virtual bool HasActiveLink { get; }
        public virtual string LinkUrl { get; }

        public virtual Id LinkIdActiveOrExpired { get; }

        public virtual string LinkUrlGui { get; }
        public virtual bool IsRmsDocument { get; }

        public virtual string RelPathGui { get; }
        public virtual string SeeVersionsGui { get; }
        public virtual string Size { get; }
        public virtual string Description { get; }
        public virtual KnownFileTypes FileType { get; }
        public virtual ImageSource FileImage { get; }
        public virtual ImageSource BigFileImage { get; }

        public virtual bool IsSharedTresor { get; }
        public virtual bool CanOpen { get; }
        public virtual bool CanOpenLocation { get; }
        public virtual bool CanBeShared { get; }
        public virtual bool IsRmsRemoveable { get; }
        public virtual bool IsReader { get; }
        public virtual bool IsMultiSelect { get; }
        public virtual bool IsFileSelect { get; }
        public virtual bool IsAvailable { get; }
        public virtual bool IsAvailableOrNotExists { get; }
        public virtual bool HasLoadedValidThumbnail { get; }
        public virtual bool IsNotExists { get; }
        public virtual bool IsDateAvailable { get; }
        public virtual bool IsSizeAvailable { get; }
        public virtual bool IsSyncedLocally { get; }
        public virtual bool CanCreateLiveLink { get; }
        public virtual bool IsRmsTresor { get; }
        public virtual bool CanRestore { get; }
        public virtual bool CanDownloadFromTrash { get; }
        public virtual bool CanPermanentlyDelete { get; }
        /// <summary>
        /// CanPermanentlyDelete and CanPermanentlyDeleteGui are separate members, so a subclass can
        /// override each of them on its own.
        /// </summary>
        public virtual bool CanPermanentlyDeleteGui { get; }

        /// <summary>
        /// Both dates default to DateTime.MinValue, so a subclass that does not override them
        /// reports that value rather than an empty date.
        /// </summary>
        public virtual DateTime Date { get; }
        public virtual DateTime CreationDate { get; }

        public virtual string FileSyncPath { get; }

        /// <summary>
        /// Locker is null unless overridden, while the IsLocked flags below default to false
        /// independently of it.
        /// </summary>
        public virtual LockerViewModel Locker { get; }
        public virtual bool IsLocked { get; }
        public virtual bool IsLockedByMe { get; }
        public virtual bool IsLockedByOther { get; }
        public virtual bool CanLockFile { get; }
        public virtual string ModifierName { get; }
        /// <summary>
        /// Each command is null here; a command only exists once a subclass overrides it.
        /// </summary>
        public virtual ICommand OpenCommand { get; }
        public virtual ICommand EncryptedLinkCommand { get; }
        public virtual ICommand GetLinkUrlCommand { get; }
        public virtual ICommand EditLinkCommand { get; }
        public virtual ICommand RevokeLinkCommand { get; }
        public virtual ICommand RenameNowCommand { get; }
        public virtual ICommand CopyTresorFileLinkCommand { get; }
        public virtual ICommand DeleteFileCommand { get; }
        public virtual ICommand SeeVersionsCommand { get; }
        public virtual ICommand OpenExplorerAndSelectCommand { get; }
        public virtual ICommand RestoreCommand { get; }
        public virtual ICommand DownloadCommand { get; }
        public virtual ICommand DeletePermanentlyCommand { get; }
        public virtual ICommand LoadFileInfoCommand { get; }
        public virtual ICommand LockFileCommand { get; }
        public virtual ICommand UnLockFileCommand { get; }
    }
}
