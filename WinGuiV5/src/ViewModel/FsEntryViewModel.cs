/*
 * Holds the view-model state of one file or folder entry in the cloud browser: a RelPathInfo
 * snapshot, plus link, lock and rename state, and the commands the view binds to. The
 * parameterized constructor resolves services from SimpleIoc and builds a context view model.
 * Initialize then wires the commands to those services. Assigning InnerItem re-raises
 * notifications for every derived property and, when the item carries a link id, runs
 * LoadFileInfoCommand, which calls LoadItemInfoAsync to fetch fresh path info and copy link and
 * lock details from the core cache. Renames flow from the edit box through RenamingName or GuiName
 * into RenameItemAsync, which warns, shows progress, moves within the same folder and restores the
 * shown name on failure.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Exceptions;
using static WinGuiV5.ExtensionMethods;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Search.Domain.UseCase;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.Utilities.WpfExtensions;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.ViewModel.SignRequest;
using WinGuiV5.Utilities.AsyncApiExtensions;
using Error = Zenlavo.AsyncApi.Messages.Error;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Abstract base for entries; subclasses supply UpdateInnerItem. Equality uses the runtime
    /// type, tresor, relative path and trash flag. Sorting puts folders before files, then orders
    /// by name and finally by trash state.
    /// </summary>
    public abstract class FsEntryViewModel : CloudBrowserItemViewModelBase, ICloudBrowserItemViewModel, ISelectedContentOperator, IFsEntryViewModel, IComparable
    {
        #region private readonly fields

        /// <summary>
        /// Resolved in the parameterized constructor and used to normalize names typed for a
        /// rename. The parameterless constructor leaves this and the two services below null.
        /// </summary>
        private readonly IValidatorService _validatorService;

        /// <summary>
        /// Gives access to the core API and its cache of tresors, live links and locks. Several
        /// getters read this cache on every access instead of keeping their own copy, so their
        /// values can change without a notification.
        /// </summary>
        protected readonly ICoreService CoreService;

        protected readonly ILiveLinkService LiveLinkService;

        #endregion

        #region private fields

        /// <summary>
        /// Backing field of InnerItem. The parameterless constructor fills it with an empty
        /// RelPathInfo directly, raising no notifications.
        /// </summary>
        private RelPathInfo innerItem;

        /// <summary>
        /// Name currently shown for the entry. It starts as the item name, is replaced at once when
        /// a rename starts, and is put back by SetGuiName when the rename is cancelled or fails, so
        /// it can differ from InnerItem.Name for a while.
        /// </summary>
        private string _guiName;

        /// <summary>
        /// Text held by the rename box. RenameTextBoxLostFocusAsync commits it as the target name,
        /// and Escape resets it to the shown name.
        /// </summary>
        private string _renamingName;

        /// <summary>
        /// It is a prerequisite that LoadItemInfoCommand is always set to listen to the innerItem changes.
        /// </summary>
        public abstract void UpdateInnerItem(RelPathInfo changedItem);

        #endregion

        #region public properties
        /// <summary>
        /// Current snapshot of the entry. Only this class and subclasses can replace it, and every
        /// property derived from it is refreshed on replacement.
        /// </summary>
        public RelPathInfo InnerItem
        {
            get { return innerItem; }
            protected set
            {
                // Equals dispatches to RelPathInfo's own Equals, so assigning an equal snapshot
                // raises no notifications and starts no link load.
                if (Equals(innerItem, value))
                {
                    return;
                }

                innerItem = value;

                // Every property computed from InnerItem is listed so that bindings refresh. A new
                // property that reads InnerItem must be added to this list, or the view keeps
                // showing its old value.
                NotifyPropertyChanged(() => Name);
                NotifyPropertyChanged(() => IsPlaceholder);
                NotifyPropertyChanged(() => IsGrayedOut);
                NotifyPropertyChanged(() => IsEnabled);
                NotifyPropertyChanged(() => IsNotExists);
                NotifyPropertyChanged(() => IsUploadingOrNotYetUploaded);
                NotifyPropertyChanged(() => IsNotExistAndNotTrashed);
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => CanPermanentlyDeleteGui);
                NotifyPropertyChanged(() => IsUploading);
                NotifyPropertyChanged(() => IsDirectory);
                NotifyPropertyChanged(() => LinkBadgeTooltipText);
                NotifyPropertyChanged(() => Date);
                NotifyPropertyChanged(() => IsDateAvailable);
                NotifyPropertyChanged(() => IsSizeAvailable);
                NotifyPropertyChanged(() => CreationDate);
                NotifyPropertyChanged(() => SizeInBytes);
                NotifyPropertyChanged(() => Size);
                NotifyPropertyChanged(() => ChildrenCount);
                NotifyPropertyChanged(() => ChildrenCountText);
                NotifyPropertyChanged(() => IsChildrenCountValid);
                NotifyPropertyChanged(() => HasActiveLink);
                NotifyPropertyChanged(() => HasActiveSignLink);
                NotifyPropertyChanged(() => HasActiveUnsignedSignLink);
                NotifyPropertyChanged(() => HasActiveSignedSignLink);
                NotifyPropertyChanged(() => HasAnySignLink);
                NotifyPropertyChanged(() => HasActiveNormalLink);
                NotifyPropertyChanged(() => HasLinkVisible);
                NotifyPropertyChanged(() => CanEditLinkGui);
                NotifyPropertyChanged(() => CanRemoveLinkGui);
                NotifyPropertyChanged(() => CanBeShared);
                NotifyPropertyChanged(() => LinkIdActiveOrExpired);
                NotifyPropertyChanged(() => HasLink);
                NotifyPropertyChanged(() => InnerItem);

                // If link appeared in the item -> load metadata
                try
                {
                    // A nonzero live link id or suspended signing link id means link details must
                    // be read. During construction InnerItem is assigned before Initialize creates
                    // LoadFileInfoCommand, so the null-conditional skips the load at that point.
                    if ((InnerItem?.LiveLinkId ?? 0) != 0 || (InnerItem?.SuspendedDocumentSigningLinkId ?? 0) != 0)
                    {
                        LoadFileInfoCommand?.Execute(this);
                    }
                }
                catch (Exception e)
                {
                    // The error is logged without awaiting, so the setter does not throw back into
                    // whoever assigned InnerItem.
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("Unable to load item info on link detection", e));
                }
            }
        }

        public override string Name
        {
            get
            {
                // Never null: a missing snapshot yields an empty string.
                return InnerItem?.Name ?? "";
            }
        }

        public bool IsPlaceholder
        {
            get
            {
                // Any status other than Exists counts as a placeholder, and a null snapshot falls
                // back to Placeholder. NotExists and Uploading items are therefore placeholders
                // too.
                return (InnerItem?.Status ?? RelPathInfo.Types.Status.Placeholder) !=
                       RelPathInfo.Types.Status.Exists;
            }
        }

        public bool IsNotExists
        {
            // False when InnerItem is null, because the fallback status is Placeholder and not
            // NotExists.
            get { return (InnerItem?.Status ?? RelPathInfo.Types.Status.Placeholder) == RelPathInfo.Types.Status.NotExists; }
        }

        public bool IsUploading
        {
            // Counts as uploading only while no modification date is known. Once Date is
            // available, the item is not treated as uploading even if its status still reads
            // Uploading.
            get { return !IsDateAvailable && ((InnerItem?.Status ?? RelPathInfo.Types.Status.Placeholder) == RelPathInfo.Types.Status.Uploading); }
        }

        public bool IsUploadingOrNotYetUploaded
        {
            get { return IsUploading || IsNotExists; }
        }

        /// <summary>
        /// If file/directory for some reason doesn't exist locally as file, or it is in the trash, it is indicated with gray overlay icon and gray text.
        /// </summary>
        public bool IsGrayedOut
        {
            // Checking IsPlaceholder on placeholders makes decisions from the server
            // Checking IsTrashed doesn't make local decisions either, so it is safe to check it for placeholders
            get { return IsPlaceholder || IsNotExists || IsTrashed; }
        }

        public bool IsEnabled
        {
            // True for the Exists and NotExists statuses and false for the other placeholder
            // states or a null snapshot. Example: status Uploading makes IsPlaceholder true and
            // IsNotExists false, so the result is false.
            get { return !IsPlaceholder || IsNotExists; }
        }

        public bool IsRenamedRecently
        {
            // True for 500 ms after RenameItemAsync stamps _lastRenameDate. Before any rename the
            // field holds MinValue, so the difference is huge and the result is false.
            get { return DateTime.Now - _lastRenameDate < TimeSpan.FromMilliseconds(500); }
        }

        /// <summary>
        /// Fixed at construction from RelPathInfo.IsTrash. Later snapshot updates do not change it.
        /// </summary>
        public bool IsTrashed { get; }

        public bool IsInHiddenTresor
        {
            get
            {
                ProtoWrapper<TresorState> pw;
                // False when the tresor is not present in the cache.
                return CoreService.Cache.Tresors.TryGetValue(TresorId, out pw) && pw.Proto.IsHidden;
            }
        }

        public bool IsInShareableTresor
        {
            get
            {
                ProtoWrapper<TresorState> pw;
                // Requires the tresor in the cache and excludes deletion-rule roots,
                // cloud-only-file tresors and data rooms. A tresor missing from the cache gives
                // false.
                return CoreService.Cache.Tresors.TryGetValue(TresorId, out pw)
                    && pw.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.DeletionRuleRoot
                    && pw.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.CloudOnlyFile
                    && !pw.Proto.IsDataRoom;
            }
        }

        public virtual bool IsDetailsMoreVisible
        {
            // Always visible outside hidden tresors. Inside one, it is visible only while the live
            // link service reports an active link for this exact path.
            get { return !IsInHiddenTresor || LiveLinkService.HasActiveLiveLink(TresorId, RelPath); }
        }

        public bool IsNotExistAndNotTrashed
        {
            get { return !IsTrashed && IsNotExists; }
        }

        private bool IsManualEmailNotificationAvailable
        {
            // Read from the cached userspace state on each access, so it has no change
            // notification of its own.
            get { return CoreService.Cache.UserspaceState.HasManualFileChangeEmailNotificationFeatureFlag(); }
        }

        public bool IsManualEmailNotificationVisible
        {
            // All five conditions must hold: feature flag on, not trashed, still existing, a
            // strictly shared context, and edit rights.
            get { return IsManualEmailNotificationAvailable && !IsTrashed && !IsNotExists && IsInSharedStrict && !IsReader; }
        }

        /// <summary>
        /// File or folder name as shown on GUI
        /// </summary>
        public string GuiName
        {
            get { return _guiName; }
            set
            {
                // The ordinal check runs first, so a change in casing alone still reaches the
                // normalizing step below.
                if (string.Equals(_guiName, value, StringComparison.Ordinal))
                {
                    return;
                }

                var oldName = _guiName;

                // Suffixes needed for case insensitive comparisons is not a problem, because files can be exchanged among
                // platforms so it have to be fixed after connection is established
                var newName = _validatorService.FixPathElementForRename(value);
                // Compared case-insensitively after the validator has normalized the value.
                // Example: if 'Report' becomes 'report' and the validator returns it unchanged,
                // the setter returns here and no rename starts.
                if (oldName.Equals(newName, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }

                // The normalized name is shown at once. RenamingName receives the raw value, and
                // RenameItemAsync runs in the background with the old and normalized names.
                _guiName = newName;
                NotifyPropertyChanged(() => GuiName);
                RenamingName = value;

                TaskUtilities.FireAndForgetBackgroundAsync(RenameItemAsync(oldName, _guiName));
            }
        }

        /// <summary>
        /// Like the other command properties, the setter raises a notification only when a
        /// different command instance is assigned. Initialize assigns all of these once.
        /// </summary>
        public ICommand RenameNowCommand
        {
            get { return _renameNowCommand; }

            set
            {
                if (Equals(_renameNowCommand, value))
                {
                    return;
                }

                _renameNowCommand = value;
                NotifyPropertyChanged(() => RenameNowCommand);
            }
        }

        private ICommand _renameNowCommand;

        /// <summary>
        /// Bound as it is listening on changes arrived from background!
        /// </summary>
        public ICommand MoveCommand
        {
            get { return _moveCommand; }

            set
            {
                if (Equals(_moveCommand, value))
                {
                    return;
                }

                _moveCommand = value;
                NotifyPropertyChanged(() => MoveCommand);
            }
        }

        private ICommand _moveCommand;

        public ICommand CopyCommand
        {
            get { return _copyCommand; }

            set
            {
                if (Equals(_copyCommand, value))
                {
                    return;
                }

                _copyCommand = value;
                NotifyPropertyChanged(() => CopyCommand);
            }
        }

        private ICommand _copyCommand;

        /// <summary>
        /// Kept independently of InnerItem; nothing in this class derives it from the snapshot.
        /// </summary>
        public PathType Type
        {
            get { return _type; }
            set
            {
                if (_type == value)
                {
                    return;
                }

                _type = value;
                NotifyPropertyChanged(() => Type);
            }
        }

        private PathType _type;

        public bool IsEditingName { get; set; }

        /// <summary>
        /// Raises the notification that the IsEditingName auto-property cannot raise itself. Call
        /// it after changing that property.
        /// </summary>
        internal void NotifyEditing()
        {
            NotifyPropertyChanged(() => IsEditingName);
        }

        public bool IsDirectory
        {
            get
            {
                // A null snapshot counts as a directory.
                return InnerItem == null || InnerItem.IsDirectory;
            }
        }

        public DateTime Date
        {
            // A zero modification date and a null snapshot both give DateTime.MinValue, which
            // IsDateAvailable treats as no date.
            get { return InnerItem?.ModificationDate == 0 ? DateTime.MinValue : InnerItem?.ModificationDate.ToDateTime() ?? DateTime.MinValue; }
        }

        public DateTime CreationDate
        {
            // Unlike Date, zero gets no special case: the raw value goes straight to ToDateTime,
            // and only a null snapshot yields MinValue.
            get { return InnerItem?.CreationDate.ToDateTime() ?? DateTime.MinValue; }
        }

        public bool IsDateAvailable
        {
            get { return Date != DateTime.MinValue; }
        }

        public ulong SizeInBytes
        {
            get { return InnerItem?.FileSize ?? 0; }
        }

        public string Size
        {
            get { return SizeInBytes.FormatBytes(); }
        }

        public bool IsSizeAvailable
        {
            // Size availability follows date availability; the size value itself is not checked.
            get { return IsDateAvailable; }
        }

        public ulong ChildrenCount
        {
            // Requires InnerItem to be set; there is no null fallback here, unlike SizeInBytes.
            get { return InnerItem.ChildrenCount; }
        }

        public string ChildrenCountText
        {
            get
            {
                // A count of zero gives the empty-folder text. Any other count is passed to
                // SmartFormat with the title resource; for example, 3 fills its placeholder with
                // 3.
                return ChildrenCount != 0
                    ? Smart.Format(Resources.GlobalSyncStatus_AdhocItem_Title, ChildrenCount)
                    : Resources.Tresor_Size_Empty;
            }
        }

        public bool IsChildrenCountValid
        {
            get { return InnerItem.IsChildrenCountValid; }
        }

        /// <summary>
        /// Initialize resets this to None. Otherwise it changes only through this setter.
        /// </summary>
        public ActivityWallIconTypes FileOverlay
        {
            get { return _fileOverlay; }
            set
            {
                if (_fileOverlay == value)
                {
                    return;
                }

                _fileOverlay = value;
                NotifyPropertyChanged(() => FileOverlay);
            }
        }

        private ActivityWallIconTypes _fileOverlay;

        public string Description
        {
            get { return _description; }
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal))
                {
                    return;
                }

                _description = value;
                NotifyPropertyChanged(() => Description);
            }
        }

        private string _description;

        public bool DidTryToLoadThumbnail
        {
            get { return _didTryToLoadThumbnail; }
            set
            {
                if (_didTryToLoadThumbnail == value)
                {
                    return;
                }

                _didTryToLoadThumbnail = value;
                NotifyPropertyChanged(() => DidTryToLoadThumbnail);
            }
        }

        private bool _didTryToLoadThumbnail;

        public ICommand EditLinkCommand
        {
            get { return _editLinkCommand; }

            set
            {
                if (Equals(_editLinkCommand, value))
                {
                    return;
                }

                _editLinkCommand = value;
                NotifyPropertyChanged(() => EditLinkCommand);
            }
        }

        private ICommand _editLinkCommand;

        public ICommand RevokeLinkCommand
        {
            get { return _revokeLinkCommand; }

            set
            {
                if (Equals(_revokeLinkCommand, value))
                {
                    return;
                }

                _revokeLinkCommand = value;
                NotifyPropertyChanged(() => RevokeLinkCommand);
            }
        }

        private ICommand _revokeLinkCommand;

        public ICommand OpenCommand
        {
            get { return _openCommand; }

            set
            {
                if (Equals(_openCommand, value))
                {
                    return;
                }

                _openCommand = value;
                NotifyPropertyChanged(() => OpenCommand);
            }
        }

        private ICommand _openCommand;

        public ICommand OpenExplorerAndSelectCommand
        {
            get { return _openExplorerAndSelectCommand; }

            set
            {
                if (Equals(_openExplorerAndSelectCommand, value))
                {
                    return;
                }

                _openExplorerAndSelectCommand = value;
                NotifyPropertyChanged(() => OpenExplorerAndSelectCommand);
            }
        }

        private ICommand _openExplorerAndSelectCommand;

        public ICommand DownloadCommand
        {
            get { return _downloadCommand; }

            set
            {
                if (Equals(_downloadCommand, value))
                {
                    return;
                }

                _downloadCommand = value;
                NotifyPropertyChanged(() => DownloadCommand);
            }
        }

        private ICommand _downloadCommand;

        public ICommand CopyTresorFileLinkCommand
        {
            get { return _copyTresorFileLinkCommand; }

            set
            {
                if (Equals(_copyTresorFileLinkCommand, value))
                {
                    return;
                }

                _copyTresorFileLinkCommand = value;
                NotifyPropertyChanged(() => CopyTresorFileLinkCommand);
            }
        }

        private ICommand _copyTresorFileLinkCommand;

        public ICommand EncryptedLinkCommand
        {
            get { return _encryptedLinkCommand; }

            set
            {
                if (Equals(_encryptedLinkCommand, value))
                {
                    return;
                }

                _encryptedLinkCommand = value;
                NotifyPropertyChanged(() => EncryptedLinkCommand);
            }
        }

        private ICommand _encryptedLinkCommand;

        public ICommand CreateEsignLinkCommand
        {
            get { return _createEsignLinkCommand; }

            set
            {
                if (Equals(_createEsignLinkCommand, value))
                {
                    return;
                }

                _createEsignLinkCommand = value;
                NotifyPropertyChanged(() => CreateEsignLinkCommand);
            }
        }

        private ICommand _createEsignLinkCommand;

        public ICommand SeeVersionsCommand
        {
            get { return _seeVersionsCommand; }

            set
            {
                if (Equals(_seeVersionsCommand, value))
                {
                    return;
                }

                _seeVersionsCommand = value;
                NotifyPropertyChanged(() => SeeVersionsCommand);
            }
        }

        private ICommand _seeVersionsCommand;

        public ICommand ManualEmailNotificationCommand
        {
            get { return _manualEmailNotificationCommand; }

            set
            {
                if (Equals(_manualEmailNotificationCommand, value))
                {
                    return;
                }

                _manualEmailNotificationCommand = value;
                NotifyPropertyChanged(() => ManualEmailNotificationCommand);
            }
        }

        private ICommand _manualEmailNotificationCommand;

        public ICommand DeleteFileCommand
        {
            get { return _deleteFileCommand; }

            set
            {
                if (Equals(_deleteFileCommand, value))
                {
                    return;
                }

                _deleteFileCommand = value;
                NotifyPropertyChanged(() => DeleteFileCommand);
            }
        }

        private ICommand _deleteFileCommand;

        public ICommand LoadFileInfoCommand
        {
            get { return _loadFileInfoCommand; }

            set
            {
                if (Equals(_loadFileInfoCommand, value))
                {
                    return;
                }

                _loadFileInfoCommand = value;
                NotifyPropertyChanged(() => LoadFileInfoCommand);
            }
        }

        private ICommand _loadFileInfoCommand;

        public ICommand MoreMenuLinkCommand
        {
            get { return _moreMenuLinkCommand; }

            set
            {
                if (Equals(_moreMenuLinkCommand, value))
                {
                    return;
                }

                _moreMenuLinkCommand = value;
                NotifyPropertyChanged(() => MoreMenuLinkCommand);
            }
        }

        private ICommand _moreMenuLinkCommand;

        public ICommand DeletePermanentlyCommand
        {
            get { return _deletePermanentlyCommand; }

            set
            {
                if (Equals(_deletePermanentlyCommand, value))
                {
                    return;
                }

                _deletePermanentlyCommand = value;
                NotifyPropertyChanged(() => DeletePermanentlyCommand);
            }
        }

        private ICommand _deletePermanentlyCommand;

        public ICommand RestoreCommand
        {
            get { return _restoreCommand; }

            set
            {
                if (Equals(_restoreCommand, value))
                {
                    return;
                }

                _restoreCommand = value;
                NotifyPropertyChanged(() => RestoreCommand);
            }
        }

        private ICommand _restoreCommand;

        public bool CanPermanentlyDeleteGui
        {
            get
            {
                // Permanent-delete rights are required first. After that, trashed items and items
                // that no longer exist qualify directly.
                if (!CanPermanentlyDelete)
                {
                    return false;
                }

                // It either has to be trashed, or inside an auto deleted folder link

                if (IsTrashed || IsNotExists)
                {
                    return true;
                }

                // Otherwise, only items in a hidden tresor that IsInAutoDeletedFolderLink accepts
                // qualify, and only while the nearest parent folder link is Active. A missing
                // parent link gives false.
                if (!IsInHiddenTresor || !IsInAutoDeletedFolderLink())
                {
                    return false;
                }

                ProtoWrapper<LiveLinkState> pw = LiveLinkService.GetClosestParentFolderLink(TresorId, RelPath);
                if (pw == null)
                {
                    return false;
                }

                return pw.Proto.State == LiveLinkState.Types.State.Active;
            }
        }

        public bool CanMoveToTrash
        {
            // Uses exactly the permanent-delete rights rule, with no trash or link checks.
            get { return CanPermanentlyDelete; }
        }

        public LiveLinkState.Types.LinkUsage LinkUsage
        {
            get { return _linkUsage; }
            // The usage decides between normal and signing links, so every normal-link and
            // sign-link flag is re-raised when it changes.
            set
            {
                if (_linkUsage == value)
                {
                    return;
                }

                _linkUsage = value;
                NotifyPropertyChanged(() => IsNormalLink);
                NotifyPropertyChanged(() => HasActiveNormalLink);
                NotifyPropertyChanged(() => IsSignLink);
                NotifyPropertyChanged(() => HasActiveSignLink);
                NotifyPropertyChanged(() => HasActiveUnsignedSignLink);
                NotifyPropertyChanged(() => HasActiveSignedSignLink);
                NotifyPropertyChanged(() => HasAnySignLink);
                NotifyPropertyChanged(() => HasExpiredSignLink);
                NotifyPropertyChanged(() => HasInactiveOrExpiredSignLink);
                NotifyPropertyChanged(() => LinkUsage);
            }
        }

        private LiveLinkState.Types.LinkUsage _linkUsage;

        public bool IsNormalLink
        {
            get { return LinkUsage == LiveLinkState.Types.LinkUsage.Normal; }
        }

        public bool IsSignLink
        {
            get { return LinkUsage == LiveLinkState.Types.LinkUsage.DocumentSigning; }
        }

        public bool HasCooperativeLink
        {
            get { return _hasCooperativeLink; }
            set
            {
                if (_hasCooperativeLink == value)
                {
                    return;
                }

                _hasCooperativeLink = value;
                NotifyPropertyChanged(() => LinkBadgeTooltipText);
                NotifyPropertyChanged(() => HasCooperativeLink);
            }
        }

        private bool _hasCooperativeLink;

        public bool HasActiveUnsignedSignLink
        {
            // A finalized signing splits active sign links into unsigned and signed ones. CanMove
            // and CanCopy block items that have an active unsigned one.
            get { return HasActiveSignLink && !IsDocumentSigningFinalized; }
        }

        public bool HasActiveSignedSignLink
        {
            get { return HasActiveSignLink && IsDocumentSigningFinalized; }
        }

        public bool HasInactiveSignLink
        {
            // The default Id means no suspended signing link. LoadItemInfoAsync fills the value
            // from SuspendedDocumentSigningLinkId, where 0 becomes the default.
            get { return LinkIdSignInactive != default(Id); }
        }

        /// <summary>
        /// HasActiveLink || HasExpiredSignLink
        /// </summary>
        public bool HasLink
        {
            get
            {
                // Looks only at the link id in the snapshot and ignores HasLinkOverride and
                // expiry, so an expired or overridden link still counts here.
                return LinkIdActiveOrExpired != default(Id);
            }
        }

        public bool HasInactiveOrExpiredSignLink
        {
            get { return HasInactiveSignLink || HasExpiredSignLink; }
        }

        public bool HasAnySignLink
        {
            get { return HasInactiveSignLink || HasActiveSignLink || HasExpiredSignLink; }
        }

        public bool HasActiveLink
        {
            // Active means a nonzero LiveLinkId that is neither expired nor hidden by
            // HasLinkOverride. Example: LiveLinkId 5 with IsLinkExpired true gives false here,
            // while HasLink stays true.
            get { return !HasLinkOverride && !IsLinkExpired && (InnerItem?.LiveLinkId ?? 0) != 0; }
        }

        public bool HasActiveSignLink
        {
            get { return HasActiveLink && IsSignLink; }
        }

        public bool HasExpiredSignLink
        {
            get { return IsLinkExpired && IsSignLink; }
        }

        public bool HasActiveNormalLink
        {
            get { return HasActiveLink && IsNormalLink; }
        }

        public bool HasLinkVisible
        {
            // Items in hidden tresors never show the link as visible, even with an active link.
            get { return HasActiveLink && !IsInHiddenTresor; }
        }

        private bool IsLinkExpired
        {
            get { return _isLinkExpired; }
            // Set from the cached link state in LoadItemInfoAsync. The setter re-raises every
            // property that depends on HasActiveLink or on expiry.
            set
            {
                if (_isLinkExpired == value)
                {
                    return;
                }

                _isLinkExpired = value;
                NotifyPropertyChanged(() => HasActiveLink);
                NotifyPropertyChanged(() => HasActiveSignLink);
                NotifyPropertyChanged(() => HasActiveUnsignedSignLink);
                NotifyPropertyChanged(() => HasActiveSignedSignLink);
                NotifyPropertyChanged(() => HasAnySignLink);
                NotifyPropertyChanged(() => HasActiveNormalLink);
                NotifyPropertyChanged(() => HasLinkVisible);
                NotifyPropertyChanged(() => CanEditLinkGui);
                NotifyPropertyChanged(() => CanRemoveLinkGui);
                NotifyPropertyChanged(() => CanBeShared);
                NotifyPropertyChanged(() => HasExpiredSignLink);
                NotifyPropertyChanged(() => HasInactiveOrExpiredSignLink);
                NotifyPropertyChanged(() => IsLinkExpired);
            }
        }

        private bool _isLinkExpired;

        /// <summary>
        /// Copied from the cached link state's CanModify in LoadItemInfoAsync. CanEditLinkGui
        /// combines it with HasActiveLink.
        /// </summary>
        public bool CanEditLink
        {
            get { return _canEditLink; }
            set
            {
                if (_canEditLink == value)
                {
                    return;
                }

                _canEditLink = value;
                NotifyPropertyChanged(() => CanEditLinkGui);
                NotifyPropertyChanged(() => CanEditLink);
            }
        }

        private bool _canEditLink;

        /// <summary>
        /// Copied from the cached link state's CanRemove, and combined with HasActiveLink in
        /// CanRemoveLinkGui.
        /// </summary>
        public bool CanRemoveLink
        {
            get { return _canRemoveLink; }
            set
            {
                if (_canRemoveLink == value)
                {
                    return;
                }

                _canRemoveLink = value;
                NotifyPropertyChanged(() => CanRemoveLinkGui);
                NotifyPropertyChanged(() => CanRemoveLink);
            }
        }

        private bool _canRemoveLink;

        /// <summary>
        /// Copied from the cached link state's CanInactivate. No other property here depends on it.
        /// </summary>
        public bool CanInactivate
        {
            get { return _canInactivate; }
            set
            {
                if (_canInactivate == value)
                {
                    return;
                }

                _canInactivate = value;
                NotifyPropertyChanged(() => CanInactivate);
            }
        }

        private bool _canInactivate;

        public bool CanEditLinkGui
        {
            // Editing needs both an active link and the permission copied from the link state.
            // Either one alone gives false.
            get { return HasActiveLink && CanEditLink; }
        }

        public bool CanRemoveLinkGui
        {
            get { return HasActiveLink && CanRemoveLink; }
        }

        /// <summary>
        /// When true, HasActiveLink is false whatever the link id is. LoadItemInfoAsync sets it for
        /// folders whose link is seen by viewer or previewer members.
        /// </summary>
        public bool HasLinkOverride
        {
            get { return _hasLinkOverride; }
            set
            {
                if (_hasLinkOverride == value)
                {
                    return;
                }

                _hasLinkOverride = value;
                NotifyPropertyChanged(() => HasActiveLink);
                NotifyPropertyChanged(() => HasActiveSignLink);
                NotifyPropertyChanged(() => HasActiveUnsignedSignLink);
                NotifyPropertyChanged(() => HasActiveSignedSignLink);
                NotifyPropertyChanged(() => HasAnySignLink);
                NotifyPropertyChanged(() => HasActiveNormalLink);
                NotifyPropertyChanged(() => HasLinkVisible);
                NotifyPropertyChanged(() => CanEditLinkGui);
                NotifyPropertyChanged(() => CanRemoveLinkGui);
                NotifyPropertyChanged(() => CanBeShared);
                NotifyPropertyChanged(() => HasLinkOverride);
            }
        }

        private bool _hasLinkOverride;

        /// <summary>
        /// Copied from the link state. It only affects the split between unsigned and signed active
        /// sign links.
        /// </summary>
        public bool IsDocumentSigningFinalized
        {
            get { return _isDocumentSigningFinalized; }
            set
            {
                if (_isDocumentSigningFinalized == value)
                {
                    return;
                }

                _isDocumentSigningFinalized = value;
                NotifyPropertyChanged(() => HasActiveUnsignedSignLink);
                NotifyPropertyChanged(() => HasActiveSignedSignLink);
                NotifyPropertyChanged(() => IsDocumentSigningFinalized);
            }
        }

        private bool _isDocumentSigningFinalized;

        /// <summary>
        /// This and the other creator, expiry, password and creation-date fields are filled from
        /// the cached link state in LoadItemInfoAsync. They stay unchanged when the link is not in
        /// the cache.
        /// </summary>
        public string LinkCreatorEmail
        {
            get { return _linkCreatorEmail; }
            set
            {
                if (string.Equals(_linkCreatorEmail, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkCreatorEmail = value;
                NotifyPropertyChanged(() => LinkCreatorEmail);
            }
        }

        private string _linkCreatorEmail;

        public bool LinkCreatorIsMe
        {
            get { return _linkCreatorIsMe; }
            set
            {
                if (_linkCreatorIsMe == value)
                {
                    return;
                }

                _linkCreatorIsMe = value;
                NotifyPropertyChanged(() => LinkCreatorIsMe);
            }
        }

        private bool _linkCreatorIsMe;

        public string LinkCreatorFirstName
        {
            get { return _linkCreatorFirstName; }
            set
            {
                if (string.Equals(_linkCreatorFirstName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkCreatorFirstName = value;
                NotifyPropertyChanged(() => LinkCreatorFirstName);
            }
        }

        private string _linkCreatorFirstName;

        public string LinkCreatorLastName
        {
            get { return _linkCreatorLastName; }
            set
            {
                if (string.Equals(_linkCreatorLastName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkCreatorLastName = value;
                NotifyPropertyChanged(() => LinkCreatorLastName);
            }
        }

        private string _linkCreatorLastName;

        public bool LinkHasExpiration
        {
            get { return _linkHasExpiration; }
            set
            {
                if (_linkHasExpiration == value)
                {
                    return;
                }

                _linkHasExpiration = value;
                NotifyPropertyChanged(() => LinkHasExpiration);
            }
        }

        private bool _linkHasExpiration;

        public DateTime LinkExpirationDate
        {
            get { return _linkExpirationDate; }
            set
            {
                if (DateTime.Equals(_linkExpirationDate, value))
                {
                    return;
                }

                _linkExpirationDate = value;
                NotifyPropertyChanged(() => LinkExpirationDate);
            }
        }

        private DateTime _linkExpirationDate;

        public bool LinkHasPassword
        {
            get { return _linkHasPassword; }
            set
            {
                if (_linkHasPassword == value)
                {
                    return;
                }

                _linkHasPassword = value;
                NotifyPropertyChanged(() => LinkHasPasswordText);
                NotifyPropertyChanged(() => LinkHasPassword);
            }
        }

        private bool _linkHasPassword;

        public string LinkHasPasswordText
        {
            get
            {
                // Fixed English text; these two values are not taken from Resources.
                return LinkHasPassword
                    ? "Set"
                    : "Not set";
            }
        }

        public DateTime LinkCreationDate
        {
            get { return _linkCreationDate; }
            set
            {
                if (DateTime.Equals(_linkCreationDate, value))
                {
                    return;
                }

                _linkCreationDate = value;
                NotifyPropertyChanged(() => LinkCreationDate);
            }
        }

        private DateTime _linkCreationDate;

        /// <summary>
        /// Setting the URL also refreshes LinkUrlGui, the trimmed display form.
        /// </summary>
        public string LinkUrl
        {
            get { return _linkUrl; }
            set
            {
                if (string.Equals(_linkUrl, value, StringComparison.Ordinal))
                {
                    return;
                }

                _linkUrl = value;
                NotifyPropertyChanged(() => LinkUrlGui);
                NotifyPropertyChanged(() => LinkUrl);
            }
        }

        private string _linkUrl;

        public Id LinkIdActiveOrExpired
        {
            // Read straight from the snapshot, so it changes with InnerItem rather than through a
            // setter of its own.
            get { return InnerItem?.LiveLinkIdWrapper ?? default(Id); }
        }

        public Id LinkIdSignInactive
        {
            get { return _linkIdSignInactive; }
            // Setting it refreshes the inactive, inactive-or-expired and any-sign-link flags that
            // read it.
            set
            {
                if (_linkIdSignInactive == value)
                {
                    return;
                }

                _linkIdSignInactive = value;
                NotifyPropertyChanged(() => HasInactiveSignLink);
                NotifyPropertyChanged(() => HasInactiveOrExpiredSignLink);
                NotifyPropertyChanged(() => HasAnySignLink);
                NotifyPropertyChanged(() => LinkIdSignInactive);
            }
        }

        private Id _linkIdSignInactive;

        public ICommand GetLinkUrlCommand
        {
            get { return _getLinkUrlCommand; }

            set
            {
                if (Equals(_getLinkUrlCommand, value))
                {
                    return;
                }

                _getLinkUrlCommand = value;
                NotifyPropertyChanged(() => GetLinkUrlCommand);
            }
        }

        private ICommand _getLinkUrlCommand;

        public ICommand NavigateToInactiveSignCommand
        {
            get { return _navigateToInactiveSignCommand; }

            set
            {
                if (Equals(_navigateToInactiveSignCommand, value))
                {
                    return;
                }

                _navigateToInactiveSignCommand = value;
                NotifyPropertyChanged(() => NavigateToInactiveSignCommand);
            }
        }

        private ICommand _navigateToInactiveSignCommand;

        public ICommand GoToSignRequestCommand
        {
            get { return _goToSignRequestCommand; }

            set
            {
                if (Equals(_goToSignRequestCommand, value))
                {
                    return;
                }

                _goToSignRequestCommand = value;
                NotifyPropertyChanged(() => GoToSignRequestCommand);
            }
        }

        private ICommand _goToSignRequestCommand;

        public ICommand EmailLinkCommand
        {
            get { return _emailLinkCommand; }

            set
            {
                if (Equals(_emailLinkCommand, value))
                {
                    return;
                }

                _emailLinkCommand = value;
                NotifyPropertyChanged(() => EmailLinkCommand);
            }
        }

        private ICommand _emailLinkCommand;

        public ICommand AccessLogsLinkCommand
        {
            get { return _accessLogsLinkCommand; }

            set
            {
                if (Equals(_accessLogsLinkCommand, value))
                {
                    return;
                }

                _accessLogsLinkCommand = value;
                NotifyPropertyChanged(() => AccessLogsLinkCommand);
            }
        }

        private ICommand _accessLogsLinkCommand;

        public bool CanBeShared
        {
            // Sharing is offered only while there is no active link. An expired or overridden link
            // allows a new one.
            get { return !HasActiveLink; }
        }

        /// <summary>
        /// This and the other Context-based members need Context to be set. The parameterized
        /// constructor sets it; the parameterless one leaves it null.
        /// </summary>
        public bool IsInSharedStrict => Context.IsSharedStrict;

        public string LinkUrlGui
        {
            get { return LinkUrl.TrimHttps(); }
        }

        public bool CanCreateLiveLink
        {
            get
            {
                // Resolves the service from the container on each read instead of using the
                // LiveLinkService field.
                return SimpleIoc.Default.GetInstance<ILiveLinkService>().CanCreateLiveLinks();
            }
        }

        public bool IsListItemHovered
        {
            get { return _isListItemHovered; }
            set
            {
                if (_isListItemHovered == value)
                {
                    return;
                }

                _isListItemHovered = value;
                NotifyPropertyChanged(() => IsListItemHovered);
            }
        }

        private bool _isListItemHovered;

        public bool IsMoreMenuHovered
        {
            get { return _isMoreMenuHovered; }
            set
            {
                if (_isMoreMenuHovered == value)
                {
                    return;
                }

                _isMoreMenuHovered = value;
                NotifyPropertyChanged(() => IsMoreMenuHovered);
            }
        }

        private bool _isMoreMenuHovered;

        public bool IsMorePopupHovered
        {
            get { return _isMorePopupHovered; }
            set
            {
                if (_isMorePopupHovered == value)
                {
                    return;
                }

                _isMorePopupHovered = value;
                NotifyPropertyChanged(() => IsMorePopupHovered);
            }
        }

        private bool _isMorePopupHovered;

        protected ICloudBrowserContextViewModel Context
        {
            get { return _context; }
            // Lists every property that reads Context so that bindings refresh when the context is
            // replaced.
            set
            {
                if (Equals(_context, value))
                {
                    return;
                }

                _context = value;
                NotifyPropertyChanged(() => IsInSharedStrict);
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => TresorName);
                NotifyPropertyChanged(() => TresorOwnerIsMe);
                NotifyPropertyChanged(() => IsSyncedLocally);
                NotifyPropertyChanged(() => CanOpen);
                NotifyPropertyChanged(() => CanRestore);
                NotifyPropertyChanged(() => CanPermanentlyDelete);
                NotifyPropertyChanged(() => CanPermanentlyDeleteGui);
                NotifyPropertyChanged(() => CanMoveToTrash);
                NotifyPropertyChanged(() => IsReader);
                NotifyPropertyChanged(() => IsRestoreVisible);
                NotifyPropertyChanged(() => IsRoot);
                NotifyPropertyChanged(() => Context);
            }
        }

        private ICloudBrowserContextViewModel _context;

        public string TresorName => Context.TresorName;

        /// <summary>
        /// Ownership here means Administrator permission in the context.
        /// </summary>
        public bool TresorOwnerIsMe => Context.Permission == TresorMemberState.Types.Permission.Administrator;

        public bool IsSyncedLocally => Context.IsSyncedLocally;

        /// <summary>
        /// Parent folder path given at construction. Move and copy pass it together with the item
        /// name.
        /// </summary>
        public string ParentRelPath { get; }

        /// <summary>
        /// Opening is possible when the tresor is synced locally or when
        /// WebDavUiHandler.DfoAvailable is set.
        /// </summary>
        public bool CanOpen => Context.IsSyncedLocally || WebDavUiHandler.DfoAvailable;

        public bool CanDownloadFromTrash => true;

        public bool CanRestore => Context.CanEdit;

        /// <summary>
        /// The restore action is shown only for trashed items and only to members with edit rights.
        /// </summary>
        public bool IsRestoreVisible => IsTrashed && !IsReader;

        /// <summary>
        /// Needs both the permanent-delete flag and a Success code from the context's delete check.
        /// </summary>
        public bool CanPermanentlyDelete =>
            Context.CanDeletePermanently && Context.CanDelete == Error.Types.ErrorCode.Success;

        public bool IsReader => !Context.CanEdit;

        public bool IsRoot => Context.IsRoot;

        public string LinkBadgeTooltipText
        {
            get
            {
                // Folders always get the folder tooltip. For files, a cooperative link selects the
                // cooperative text.
                return IsDirectory
                    ? Resources.SelectedDirectory_CopyLinkToClipBoard_ToolTip
                    : HasCooperativeLink
                        ? Resources.SelectedFile_CopyCoopLinkToClipBoard_ToolTip
                        : Resources.SelectedFile_CopyLinkToClipBoard_ToolTip;
            }
        }

        /// <summary>
        /// True shows the edit box. RenameNowCommand sets it; RenameItemAsync and Escape clear it.
        /// </summary>
        public bool IsRenaming
        {
            get { return _isRenaming; }
            set
            {
                if (_isRenaming == value)
                {
                    return;
                }

                _isRenaming = value;
                NotifyPropertyChanged(() => IsRenaming);
            }
        }

        private bool _isRenaming;

        /// <summary>
        /// Set on the GUI thread when the rename work starts. It is cleared by SetGuiName, by the
        /// early same-name return and by the finally block of the move.
        /// </summary>
        public bool IsRenamingInProgress
        {
            get { return _isRenamingInProgress; }
            set
            {
                if (_isRenamingInProgress == value)
                {
                    return;
                }

                _isRenamingInProgress = value;
                NotifyPropertyChanged(() => IsRenamingInProgress);
            }
        }

        private bool _isRenamingInProgress;

        /// <summary>
        /// Starts at MinValue so that IsRenamedRecently is false before the first rename.
        /// </summary>
        private DateTime _lastRenameDate = DateTime.MinValue;

        public string RenamingName
        {
            get { return _renamingName; }
            set
            {
                if (string.Equals(_renamingName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // A newline in the edited text acts as the commit signal: the text goes through
                // the validator and a rename from the shown name starts without awaiting. Text
                // without a newline is stored exactly as typed.
                _renamingName = !value.Contains(Environment.NewLine) ? value : _validatorService.FixPathElementForRename(value);
                NotifyPropertyChanged(() => RenamingName);

                if (value.Contains(Environment.NewLine))
                {
                    TaskUtilities.FireAndForgetSafeAsync(RenameItemAsync(_guiName, _renamingName));
                }
            }
        }

        public ICommand RenameTextBoxIsVisibleChangedCommand
        {
            get { return _renameTextBoxIsVisibleChangedCommand; }
            private set
            {
                if (Equals(_renameTextBoxIsVisibleChangedCommand, value))
                {
                    return;
                }

                _renameTextBoxIsVisibleChangedCommand = value;
                NotifyPropertyChanged(() => RenameTextBoxIsVisibleChangedCommand);
            }
        }

        private ICommand _renameTextBoxIsVisibleChangedCommand;

        public ICommand RenameTextBoxPreviewKeyDownCommand
        {
            get { return _renameTextBoxPreviewKeyDownCommand; }
            private set
            {
                if (Equals(_renameTextBoxPreviewKeyDownCommand, value))
                {
                    return;
                }

                _renameTextBoxPreviewKeyDownCommand = value;
                NotifyPropertyChanged(() => RenameTextBoxPreviewKeyDownCommand);
            }
        }

        private ICommand _renameTextBoxPreviewKeyDownCommand;

        public ICommand RenameTextBoxLostFocusCommand
        {
            get { return _renameTextBoxLostFocusCommand; }
            private set
            {
                if (Equals(_renameTextBoxLostFocusCommand, value))
                {
                    return;
                }

                _renameTextBoxLostFocusCommand = value;
                NotifyPropertyChanged(() => RenameTextBoxLostFocusCommand);
            }
        }

        private ICommand _renameTextBoxLostFocusCommand;

        public bool IsMultiSelect { get; }

        public bool IsFileSelect { get; }

        #endregion

        #region constructor

        protected FsEntryViewModel()
            : base(new TresorId(), "", false)
        {
            // This path leaves the services and Context unset and creates no commands, so only
            // members that avoid them can be used.
            innerItem = new RelPathInfo();
        }

        /// <summary>
        /// RelPath is built by combining the parent path with the item name, and the trash flag is
        /// passed to the base class.
        /// </summary>
        protected FsEntryViewModel(TresorId tresorId, string parentRelPath, RelPathInfo relPathInfo)
            : base(tresorId, RelPathUtils.Combine(parentRelPath, relPathInfo.Name), relPathInfo.IsTrash)
        {
            if (relPathInfo == null)
            {
                throw new ArgumentNullException(nameof(relPathInfo));
            }

            // Writing the field directly bypasses the GuiName setter, so construction starts no
            // rename.
            _guiName = relPathInfo.Name;

            ParentRelPath = parentRelPath;

            IsTrashed = relPathInfo.IsTrash;

            // Assigned before the services are resolved. The setter's link load is skipped here
            // because LoadFileInfoCommand is still null.
            InnerItem = relPathInfo;

            _validatorService = SimpleIoc.Default.GetInstance<IValidatorService>();
            CoreService = SimpleIoc.Default.GetInstance<ICoreService>();
            LiveLinkService = SimpleIoc.Default.GetInstance<ILiveLinkService>();

            // The context is built for the parent folder and the trash state. It drives permission
            // properties such as CanRestore, IsReader and CanPermanentlyDelete.
            Context =
                SimpleIoc.Default.GetInstance<ICloudBrowserContextFactory>()
                    .CreateContextViewModel(TresorId, parentRelPath, IsTrashed);

            // Creates the commands. Each closes over this entry and reads TresorId, RelPath and
            // the current flags when it runs, not when it is created.
            Initialize();
        }

        #endregion

        #region public methods
        private void Initialize()
        {
            // These three services are resolved once here and captured by the command lambdas
            // below.
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            var fileOpenerService = SimpleIoc.Default.GetInstance<IFileOpenerService>();
            var cloudBrowserService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();

            FileOverlay = ActivityWallIconTypes.None;

            OpenCommand = new AsyncDelegateCommand(async arg =>
            {
                // Only the details-more source logs the open metric here.
                if (arg is MetricsSource metricsSource)
                {
                    if (metricsSource == MetricsSource.DetailsMore)
                    {
                        UserSessionLogger.Instance.LogMetricAlways(
                            ExtendedMetricsType.ExtendedMetrics_v2_CloudBrowser_RightClick_Open);
                    }
                }

                if (this is FsFileViewModel fsFileViewModel)
                {
                    TresorState tresorState = GetTresor();
                    // Locking on open requires an editable extension, no existing lock, a shared
                    // folder at or above the item, edit rights in the tresor, and a Success result
                    // from the tresor's locking check. GetTresor requires the tresor to be cached.
                    bool isLockFeatureOn = tresorState.CanUseFileLocking == Error.Types.ErrorCode.Success;

                    bool canLockFile = CommonUtils.HasEditableFileExtension(fsFileViewModel.Name) &&
                                       !fsFileViewModel.IsLocked && SubfolderUtil.IsThisOrParentShared(TresorId, RelPath) &&
                                       tresorState.CanEdit &&
                                       isLockFeatureOn;

                    var sourceMetric = MetricsSourceUtils.FromObject(arg);
                    await
                        SimpleIoc.Default.GetInstance<IFileOpenerService>()
                            .OpenFileAsync(TresorId, fsFileViewModel, canLockFile, sourceMetric);
                }
                else
                {
                    // Folders open in the cloud browser. The trash argument is true for trashed
                    // folders and null otherwise.
                    await cloudBrowserService.OpenCloudBrowserAsync(TresorId, RelPath, IsTrashed ? true : null);
                }
            });

            // Wraps this entry in a one-item list, as the delete, restore and permanent-delete
            // commands do.
            DownloadCommand = new AsyncDelegateCommand(async _ =>
            {
                await
                    cloudBrowserService.DownloadItemsAsync(TresorId,
                        new List<IFsEntryViewModel> {this});
            });

            CopyTresorFileLinkCommand =
                new AsyncDelegateCommand(
                    async source =>
                    {
                        // The file flag passed along is the negation of IsDirectory.
                        await
                            SimpleIoc.Default.GetInstance<IZenlavoPathService>()
                                .CopyZenlavoPathAsync(TresorId, RelPath, !IsDirectory, MetricsSourceUtils.FromObject(source));
                    });

            EditLinkCommand = new AsyncDelegateCommand(async source =>
            {
                await
                    LiveLinkService.ModifyLiveLinkAsync(LinkIdActiveOrExpired,
                        MetricsSourceUtils.FromObject(source));
            });

            RevokeLinkCommand = new AsyncDelegateCommand(async source =>
            {
                await LiveLinkService.RevokeLiveLinkAsync(LinkIdActiveOrExpired, MetricsSourceUtils.FromObject(source), false, false);
            });

            GetLinkUrlCommand = new DelegateCommand(a =>
            {
                // The copy runs without awaiting, through FireAndForgetQuietAsync.
                TaskUtilities.FireAndForgetQuietAsync(LiveLinkService.CopyLinkToClipboardAsync(LinkIdActiveOrExpired, MetricsSourceUtils.FromObject(a), true));
            });

            NavigateToInactiveSignCommand = new DelegateCommand(param =>
            {
                var signRequestService = SimpleIoc.Default.GetInstance<ISignRequestService>();
                // Prefers the suspended signing link id and falls back to the active or expired
                // one, the opposite order of GoToSignRequestCommand.
                var idInactive = HasInactiveSignLink ? LinkIdSignInactive : LinkIdActiveOrExpired;
                signRequestService.NavigateAndSelectItem(idInactive, param is SourceNavigation messageBubble ? messageBubble : SourceNavigation.Unknown);

            });

            GoToSignRequestCommand = new DelegateCommand(param =>
            {
                // The metrics source name is lowercased and mapped to a navigation source. A name
                // containing 'context' gives the context menu; otherwise 'details' gives the
                // details panel. Anything else, or a non-MetricsSource argument, gives Unknown.
                SourceNavigation sourceNav = param is MetricsSource action
                    ? action.ToString().ToLower().Contains("context") ? SourceNavigation.CloudbrowserContextMenu :
                      action.ToString().ToLower().Contains("details") ? SourceNavigation.CloudbrowserDetailsPanel : SourceNavigation.Unknown
                    : SourceNavigation.Unknown;

                var signRequestService = SimpleIoc.Default.GetInstance<ISignRequestService>();

                // Prefers the active or expired link id and falls back to the suspended signing
                // one.
                var id = LinkIdActiveOrExpired != default(Id) ? LinkIdActiveOrExpired : LinkIdSignInactive;
                signRequestService.NavigateAndSelectItem(id, sourceNav);
            });

            EmailLinkCommand = new AsyncDelegateCommand(async source =>
            {
                await LiveLinkService.EmailLinkAsync(LinkIdActiveOrExpired,
                    MetricsSourceUtils.FromObject(source));
            });

            AccessLogsLinkCommand = new AsyncDelegateCommand(async source =>
            {
                await LiveLinkService.OpenAccessLogsAsync(LinkIdActiveOrExpired,
                    MetricsSourceUtils.FromObject(source));
            });

            MoveCommand = new AsyncDelegateCommand(async arg =>
            {
                // Moves only when CanMove allows it. Any other result shows one generic warning
                // dialog on the GUI thread at idle priority, without saying which check failed.
                if (CanMove() == CanMoveResult.CanMove)
                {
                    await
                        moveCopyService.MoveAsync(TresorId, ParentRelPath, new List<string> {Name},
                            MetricsSourceUtils.FromObject(arg));
                }
                else
                {
                    await DispatcherExtensions.RunOnGuiAsync<bool?>(() =>
                        SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageWarningAsync(
                            Resources.Subfolder_MoverError_Dialog_Title,
                            Resources.WhatsNew_Okay, Resources.Subfolder_MoverError_Dialog_Message),
                        DispatcherPriority.ApplicationIdle);
                }
            });

            CopyCommand = new AsyncDelegateCommand(async arg =>
            {
                await
                    moveCopyService.CopyAsync(TresorId, ParentRelPath, new List<string> { Name },
                        MetricsSourceUtils.FromObject(arg));
            });

            OpenExplorerAndSelectCommand = new DelegateCommand(a =>
            {
                // A synchronous delegate command, so the call is not awaited.
                fileOpenerService.OpenLocalFileLocationAsync(RelPath, IsDirectory, TresorId);
            });

            EncryptedLinkCommand =
                new AsyncDelegateCommand(async source =>
                {
                    await
                        LiveLinkService.CreateLiveLinkAsync(TresorId, RelPath,
                            MetricsSourceUtils.FromObject(source));

                    // Reloads the item info after creating the link, so the link fields and flags
                    // reflect the new link.
                    await LoadItemInfoAsync();
                });

            CreateEsignLinkCommand = new AsyncDelegateCommand(async param =>
            {
                // Uses the same name mapping as GoToSignRequestCommand, producing create-source
                // values instead of navigation ones.
                SourceCreate sourceCreate = param is MetricsSource action
                    ? action.ToString().ToLower().Contains("context") ? SourceCreate.CloudbrowserContextMenu :
                      action.ToString().ToLower().Contains("details") ? SourceCreate.CloudbrowserDetailsPanel : SourceCreate.Unknown
                    : SourceCreate.Unknown;

                await SimpleIoc.Default.GetInstance<ISignRequestService>()
                                       .ShowCreateDialogAsync(TresorId, relPathCloudSource: RelPath, source: sourceCreate);
            });

            SeeVersionsCommand =
                new AsyncDelegateCommand(async arg =>
                {
                    await cloudBrowserService.ShowFileVersionsAsync(TresorId, RelPath);
                });

            ManualEmailNotificationCommand = new DelegateCommand((arg) =>
            {
                // Synchronous, and sends for this single entry.
                cloudBrowserService.SendManualEmailNotification(TresorId, new List<IFsEntryViewModel> { this }, MetricsSourceUtils.FromObject(arg));
            });

            DeleteFileCommand =
                new AsyncDelegateCommand(
                    async arg =>
                    {
                        // The argument is cast directly, so this command must be executed with a
                        // MetricsSource value. The other commands convert through
                        // MetricsSourceUtils.FromObject instead.
                        await
                            cloudBrowserService.DeleteItemsAsync(TresorId, new List<IFsEntryViewModel> {this}, (MetricsSource)arg);
                    });

            RestoreCommand =
                new AsyncDelegateCommand(
                    async arg =>
                    {
                        await
                            cloudBrowserService.RestoreItemsAsync(TresorId, new List<IFsEntryViewModel> {this});
                    });

            DeletePermanentlyCommand =
                new AsyncDelegateCommand(
                    async arg =>
                    {
                        await
                            cloudBrowserService.DeletePermanentlyAsync(TresorId, new List<IFsEntryViewModel> {this},
                                MetricsSourceUtils.FromObject(arg));
                    });

            LoadFileInfoCommand =
                new AsyncDelegateCommand(
                    async _ =>
                    {
                        await LoadItemInfoAsync();
                    });

            MoreMenuLinkCommand =
                new AsyncDelegateCommand(
                    async (arg) =>
                    {
                        MetricsSource metricsSource = MetricsSourceUtils.FromObject(arg);
                        // An unrecognized source is recorded as details-more.
                        if (metricsSource == MetricsSource.Unknown) metricsSource = MetricsSource.DetailsMore;
                        // With an active link the URL is copied. Otherwise, including an expired
                        // or overridden link, a new link is created.
                        if (HasActiveLink)
                        {
                            await
                                LiveLinkService.CopyLinkToClipboardAsync(LinkIdActiveOrExpired,
                                    metricsSource, true);
                        }
                        else
                        {
                            await
                                LiveLinkService.CreateLiveLinkAsync(TresorId, RelPath, metricsSource);
                        }
                    });

            RenameNowCommand = new AsyncDelegateCommand(async _ =>
            {
                TresorState tresor = GetTresor();

                // Editors outside cloud-only-file tresors may rename. Everyone else gets a
                // GuiException thrown from the command.
                if (Context.CanEdit && tresor.SpecialTresorType != (TresorState.Types.SpecialTresorType.CloudOnlyFile))
                {
                    // Setting IsRenaming shows the edit box. For a blocked file nothing is shown,
                    // and only folders get the warning dialog.
                    if (CanMove() == CanMoveResult.CanMove)
                        IsRenaming = true;
                    else
                    {
                        if (IsDirectory)
                        {
                            await DispatcherExtensions.RunOnGuiAsync<bool?>(() =>
                                SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageWarningAsync(
                                    Resources.Subfolder_RenameError_Dialog_Title,
                                    Resources.WhatsNew_Okay, Resources.Subfolder_RenameError_Dialog_Message),
                                DispatcherPriority.ApplicationIdle);
                        }
                    }
                }
                else
                {
                    throw new GuiException(Resources.Tresor_Rename_ErrorTitle_Single,
                   Resources.Tresor_Rename_Error_Viewer);
                }
            });

            RenameTextBoxIsVisibleChangedCommand =
                new DelegateCommand(RenameTextBoxIsVisibleChanged);

            RenameTextBoxPreviewKeyDownCommand =
                new DelegateCommand(RenameTextBoxPreviewKeyDown);

            // Losing focus commits the rename with the current edit text.
            RenameTextBoxLostFocusCommand =
                new AsyncDelegateCommand(RenameTextBoxLostFocusAsync);
        }

        /// <summary>
        /// Re-raises link-related notifications without changing any state. It is used after link
        /// fields are copied from the cache, or while the snapshot still holds a link id the server
        /// no longer reports.
        /// </summary>
        public void UpdateLinkInfo()
        {
            NotifyPropertyChanged(() => HasActiveLink);
            NotifyPropertyChanged(() => HasAnySignLink);
            NotifyPropertyChanged(() => LinkUrl);
            NotifyPropertyChanged(() => LinkUrlGui);
            NotifyPropertyChanged(() => CanBeShared);
        }

        /// <summary>
        /// Returns 1 for anything that is not an entry, which places this entry after it.
        /// </summary>
        public int CompareTo(object obj)
        {
            var entry = obj as FsEntryViewModel;
            if (entry == null)
            {
                return 1;
            }

            // Directories before files
            if (entry is FsDirectoryViewModel && !(this is FsDirectoryViewModel))
            {
                // Folders sort before files: a file compared with a folder returns 1, and a folder
                // compared with a file returns -1.
                return 1;
            }
            if (!(entry is FsDirectoryViewModel) && this is FsDirectoryViewModel)
            {
                return -1;
            }

            // Alphabet
            var alphabeticalOrder = string.Compare(Name, entry.Name, StringComparison.InvariantCultureIgnoreCase);
            // Entries of the same kind compare names case-insensitively with the invariant
            // culture, so 'b.txt' and 'B.TXT' tie. On a tie false sorts before true
            // (false.CompareTo(true) is -1), so the non-trashed entry comes first.
            if (alphabeticalOrder != 0)
            {
                return alphabeticalOrder;
            }

            // If names are equal, not trashed comes earlier
            return IsTrashed.CompareTo(entry.IsTrashed);
        }

        public override bool Equals(object obj)
        {
            // Requires the same runtime type, so a file and a folder with the same path are never
            // equal.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            var entry = obj as FsEntryViewModel;
            if (entry == null)
            {
                return false;
            }

            // Identity is the tresor, the relative path and the trash flag. The shown name and the
            // snapshot are not compared.
            return TresorId.Equals(entry.TresorId) && RelPath.Equals(entry.RelPath) && IsTrash == entry.IsTrash;
        }

        public override int GetHashCode()
        {
            // The hash is taken from Name, with the constant used when Name is null.
            return Name?.GetHashCode() ?? 10; // the number here is completely arbitrary
        }
        #endregion

        #region private methods/properties
        // Task is not discarded to:
        // - improve testability (so the test framework which is unable to test awaitable async void methods can be unit tested too)
        // - defensive programming (even if some day it is not called async elsewhere)
        public async Task LoadItemInfoAsync()
        {
            // All failures, including a tresor missing from the cache or a core error, end in the
            // catch and are only logged, so callers always see a completed task.
            try
            {
                if (IsTrashed)
                {
                    // Server doesn't know about our filtering
                    // Server doesn't know about live link ids of trashed items
                    return;
                }

                // Read before the core call, because its Permission decides which link branch runs
                // below.
                TresorState tresor = GetTresor();
                var (relPathInfo, error) =
                    await CoreService.Core.GetRelPathInfoAsync(TresorId, RelPath).CallAsync<GetRelPathInfoResult, RelPathInfo>();

                // A null result or an error code is turned into an exception so that the catch
                // below logs it.
                if (relPathInfo == null || error.IsError())
                {
                    throw new Exception("GetRelPathInfoAsync Result was null");
                }
                // The subclass updates the snapshot first. The suspended signing link id is then
                // copied, with 0 becoming the default Id.
                UpdateInnerItem(relPathInfo);
                LinkIdSignInactive = (Id)relPathInfo.SuspendedDocumentSigningLinkId;

                // Files with a link, and folders with a link whose member is neither viewer nor
                // previewer, load full link details. Example: a folder with link id 7 seen by a
                // Viewer skips this branch and gets HasLinkOverride instead.
                if (relPathInfo.LiveLinkId != 0 && (!relPathInfo.IsDirectory ||
                                                    !(tresor.Permission == TresorMemberState.Types.Permission.Viewer ||
                                                      tresor.Permission == TresorMemberState.Types.Permission.Previewer)))
                {
                    // If the link is not yet in the cache, nothing is copied and the earlier link
                    // values remain.
                    if (CoreService.Cache.LiveLinks.ContainsKey(relPathInfo.LiveLinkIdWrapper))
                    {
                        LiveLinkState liveLinkState = CoreService.Cache.LiveLinks[relPathInfo.LiveLinkIdWrapper].Proto;

                        // Every link field is copied from the cached state, and each setter
                        // notifies only if its value changed.
                        LinkCreationDate = liveLinkState.CreationDate.ToDateTime();
                        LinkCreatorEmail = liveLinkState.Creator.Email;
                        LinkCreatorIsMe = liveLinkState.Creator.IsMe;
                        LinkCreatorFirstName = liveLinkState.Creator.FirstName;
                        LinkCreatorLastName = liveLinkState.Creator.LastName;
                        LinkExpirationDate = liveLinkState.ExpirationDate.ToDateTime();
                        LinkHasExpiration = liveLinkState.IsExpirationDateSet;
                        LinkHasPassword = liveLinkState.IsPasswordProtected;
                        LinkUrl = liveLinkState.Url;
                        IsDocumentSigningFinalized = liveLinkState.IsDocumentSigningFinalized;
                        LinkUsage = liveLinkState.LinkUsage;
                        CanEditLink = liveLinkState.CanModify;
                        CanRemoveLink = liveLinkState.CanRemove;
                        CanInactivate = liveLinkState.CanInactivate;

                        IsLinkExpired = liveLinkState.IsExpired();

                        // A writable email whitelist marks the link as cooperative; a missing
                        // whitelist gives false.
                        HasCooperativeLink = liveLinkState.EmailWhitelist?.IsWritable ?? false;

                        UpdateLinkInfo();
                    }
                }
                else if (relPathInfo.LiveLinkId != 0 && relPathInfo.IsDirectory &&
                         (tresor.Permission == TresorMemberState.Types.Permission.Viewer ||
                          tresor.Permission == TresorMemberState.Types.Permission.Previewer))
                {
                    // Hides the folder's link from viewers and previewers: HasActiveLink becomes
                    // false while HasLink still reads the id.
                    HasLinkOverride = true;
                }
                else if (relPathInfo.LiveLinkId == 0)
                {
                    // With no link on the server, notifications are re-raised only while
                    // LinkIdActiveOrExpired is still non-default.
                    if (LinkIdActiveOrExpired != default(Id))
                    {
                        UpdateLinkInfo();
                    }
                }

                if (this is FsFileViewModel fsFileViewModel)
                {
                    // Lock state is synced both ways. A new lock id builds a LockerViewModel from
                    // the cached lock, or null if that lock is not cached yet. A cleared id
                    // removes the locker.
                    if (!fsFileViewModel.IsLocked && relPathInfo.FileLockId != 0)
                    {
                        fsFileViewModel.Locker = CoreService.Cache.Locks.ContainsKey(relPathInfo.FileLockIdWrapper)
                            ? new LockerViewModel(CoreService.Cache.Locks[relPathInfo.FileLockIdWrapper].Proto)
                            : null;
                        fsFileViewModel.UpdateLockerInfo();
                    }
                    else if (fsFileViewModel.IsLocked && relPathInfo.FileLockId == 0)
                    {
                        fsFileViewModel.Locker = null;
                        fsFileViewModel.UpdateLockerInfo();
                    }
                }
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Couldn't load file info", e);
            }
        }

        /// <summary>
        /// Every rename path here ends in this method: the GuiName setter, a newline in
        /// RenamingName, and the lost-focus command.
        /// </summary>
        private async Task RenameItemAsync(string from, string to)
        {
            // Closes the edit box and stamps the time used by IsRenamedRecently before anything
            // else happens.
            IsRenaming = false;
            _lastRenameDate = DateTime.Now;

            // The new name is shown at once. Each cancel or failure below calls SetGuiName(from)
            // to put the old name back.
            SetGuiName(to);

            // Ordinal equality. After Escape, RenamingName equals the shown name, so the following
            // lost-focus commit ends here without a move.
            if (from.Equals(to))
            {
                IsRenamingInProgress = false;
                return;
            }

            WinGuiV5.ZenlavoModel.UserSpecificObjects currentUser =
                SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>().UserSpecificObjects;

            IDialogService dialogService = SimpleIoc.Default.GetInstance<IDialogService>();

            // The remaining steps run on the GUI dispatcher at idle priority, because they show
            // dialogs and set bound properties.
            await DispatcherExtensions.RunOnGuiAsync<Task>(async () =>
            {
                IsRenamingInProgress = true;

                // Check warnings
                bool isWarningOkayed = await currentUser.UserSpecificData.GetRenameWarningOkayedAsync();
                // Once the user has okayed the rename warning it is not shown again. Until then it
                // appears only if the item has a link or a lock, either on itself or inside a
                // folder.
                if (!isWarningOkayed)
                {
                    // The link check covers the item's own active link or sign link and, for
                    // folders, links or invitation links inside. The lock check covers a locked
                    // file or a folder with a lock inside.
                    bool hasLinkInside = (HasActiveLink || HasActiveSignLink) || this is FsDirectoryViewModel archFolder && (archFolder.HasLinkInside() || archFolder.HasInvitationLinkInside());
                    bool hasLock = this is FsFileViewModel file && file.IsLocked || this is FsDirectoryViewModel folder && folder.HasLockInside();
                    string warning = "";
                    if (hasLinkInside && hasLock)
                    {
                        warning = Resources.MoveCopyRename_LinkWarning_Rename + Environment.NewLine + Resources.MoveRename_Warning_Lock;
                    }
                    else if (hasLinkInside)
                    {
                        warning = Resources.MoveCopyRename_LinkWarning_Rename;
                    }
                    else if (hasLock)
                    {
                        // A lock-only warning still starts with a newline, matching the position
                        // of the lock text after the link text in the combined case.
                        warning = Environment.NewLine + Resources.MoveRename_Warning_Lock;
                    }

                    // Stays true when no dialog is needed. A dialog closed without a choice
                    // returns null, which counts as cancel.
                    bool? result = true;
                    if (hasLinkInside || hasLock)
                        result = await dialogService.ShowMessageAsync(new DialogParameters
                        {
                            DialogTitle = Smart.Format(Resources.RenameWarning_Header, from),
                            OkText = Resources.MessageBox_Continue,
                            CancelText = Resources.MessageBox_Cancel,
                            IsOkVisible = true,
                            WarningText = warning,
                            IsCancelVisible = true,
                            IconType = MessageBoxIconTypes.Warning
                        });

                    if (result == null || result == false)
                    {
                        SetGuiName(from);
                        UserSessionLogger.Instance.LogMetricAlways(
                            ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_RenameCanceled);
                        return;
                    }

                    // Wait a bit, so file explorer doesn't show progress dialog when it is not moving anything.
                    await Task.Delay(300);
                }

                // Start progress
                var rpvm = new RenameProgressDialogViewModel();
                // By design, progress dialog progresses during the file operation -> Fire & Forget
                TaskUtilities.FireAndForgetQuietAsync(dialogService.ShowDialogAsync(rpvm,
                    new DialogParameters { IsCloseVisible = false },
                    Smart.Format(Resources.MoveCopy_Renaming, from, to)));


                // Closes the progress dialog if it is still open, then waits two seconds before
                // the caller goes on to report errors.
                async Task DoneAsync()
                {
                    if (rpvm.IsOpen)
                        rpvm.CloseCommand.Execute(null);
                    await Task.Delay(2000);
                }
                // After a short pause, closes the progress dialog if DoneAsync did not, ignoring
                // any error, and then brings the main window forward.
                async Task ResetAsync()
                {
                    try
                    {
                        await Task.Delay(300);
                        if (rpvm.IsOpen)
                            rpvm.CloseCommand.Execute(null);
                    }
                    catch { }
                    Application.Current.MainWindow.ShowAndActivate();
                }

                // The move and the wait for its transfer run on the thread pool, so waiting does
                // not block the dispatcher.
                await Task.Run(async () =>
                {
                    try
                    {
                        try
                        {
                            // Source and target folders are the same, so only the name changes. A
                            // null containing folder becomes an empty path.
                            string containingDirectoryPath = MyPath.GetContainingDirectoryName(RelPath) ?? "";

                            try
                            {
                                Move.Types.Item item = new Move.Types.Item
                                {
                                    SourceName = from,
                                    TargetName = to
                                };

                                Stopwatch stopWatch = Stopwatch.StartNew();
                                // The stopwatch covers both the core move and the wait for its
                                // transfer, and feeds the success metric.
                                MoveResult moveResult =
                                    await
                                        CoreService.Core.MoveAsync(TresorId, containingDirectoryPath,
                                            containingDirectoryPath,
                                            new List<Move.Types.Item> { item });
                                // The transfer group id lets the progress dialog follow this
                                // operation. The result is then awaited until the transfer
                                // finishes.
                                rpvm.TransferGroupId = (Id)moveResult.Result;
                                Error err = await SimpleIoc.Default.GetInstance<ITransferService>().WaitTransferResultSlimAsync(TresorId, (Id)moveResult.Result);
                                stopWatch.Stop();
                                await DispatcherExtensions.RunOnGuiAsync<Task>(DoneAsync, DispatcherPriority.ApplicationIdle);
                                // Name-in-use and casing conflicts get specific dialogs, and a
                                // deleted parent gets a toast; these three cases then restore the
                                // old name below. Any other error goes through
                                // HandleRenameIssueAsync, which restores the name itself, and
                                // returns early.
                                if (err.IsError())
                                {
                                    if (err.Code == Error.Types.ErrorCode.FileNameIsInUse)
                                    {
                                        await DispatcherExtensions.RunOnGuiAsync<bool?>(async () =>
                                            await MessageBoxShows.ShowUnknownErrorDialogAsync(
                                               Smart.Format(Resources.RenameErrorHeader, new { from, to }),
                                               Resources.MessageBox_OK, MessageBoxIconTypes.Error, err.Code,
                                               true, Resources.CloudBrowser_RenameFileFailedSameName),
                                            DispatcherPriority.ApplicationIdle);

                                        await App.Current.Logger.LogErrorAsync("Rename item failed. File with this name already exist.");
                                    }
                                    else if (err.Code == Error.Types.ErrorCode.NameCasingConflicts)
                                    {
                                        await DispatcherExtensions.RunOnGuiAsync<bool?>(async () =>
                                           await MessageBoxShows.ShowUnknownErrorDialogAsync(
                                               Smart.Format(Resources.RenameErrorHeader, new { from, to }),
                                               Resources.MessageBox_OK, MessageBoxIconTypes.Error, err.Code,
                                               true, Resources.RenameItemCasingError),
                                            DispatcherPriority.ApplicationIdle);

                                        await App.Current.Logger.LogErrorAsync("Rename item failed. Upper- and lowercase letters differ only.");
                                    }
                                    else if (err.Code == Error.Types.ErrorCode.ParentDirectoryIsDeleted)
                                    {
                                        // Reported as a toast rather than a dialog, and not
                                        // logged.
                                        ToastManager.Instance.ShowToastNotification(Properties.Resources.CloudBrowser_Directory_Error_FolderHasDeletionRule, MessageBoxIconTypes.Error);
                                    }
                                    else
                                    {
                                        await HandleRenameIssueAsync(null);
                                        return;
                                    }

                                    SetGuiName(from);
                                }
                                else
                                {
                                    // Success metric with the item type, elapsed milliseconds and
                                    // fixed zero conflict counts.
                                    Dictionary<string, string> dict = new Dictionary<string, string>();
                                    dict.Add("type", IsDirectory ? "folder" : "file");
                                    dict.Add("time", stopWatch.ElapsedMilliseconds.ToString());
                                    dict.Add("conflicted_files", 0.ToString());
                                    dict.Add("conflicted_folders", 0.ToString());
                                    dict.Add("conflict_response", "");
                                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Renamed, dict);
                                    if (IsDirectory)
                                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FolderRename, to), MessageBoxIconTypes.Success);
                                    else
                                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.Toast_FileRename, to), MessageBoxIconTypes.Success);
                                }
                            }
                            catch (Exception e)
                            {
                                // Exceptions from the move or the transfer wait are reported as a
                                // generic rename failure with the old name restored.
                                await HandleRenameIssueAsync(e);
                            }
                        }
                        catch (Exception e)
                        {
                            // Catches whatever escapes the inner handler, including a failure
                            // raised while reporting.
                            await HandleRenameIssueAsync(e);
                        }
                    }
                    finally
                    {
                        // Runs after success, error and the early return alike: it clears the
                        // in-progress flag, reloads search and closes the progress dialog.
                        IsRenamingInProgress = false;
                        SimpleIoc.Default.GetInstance<SearchUseCase>().Reload();
                        await DispatcherExtensions.RunOnGuiAsync<Task>(ResetAsync, DispatcherPriority.ApplicationIdle);
                    }
                });
            }, DispatcherPriority.ApplicationIdle);

            // Local to RenameItemAsync so it can read the old name. It restores that name, shows
            // the generic failure dialog on the GUI thread and logs the exception, which may be
            // null.
            async Task HandleRenameIssueAsync(Exception exception)
            {
                SetGuiName(from);
                await DispatcherExtensions.RunOnGui<Task>(async () =>
                {
                    await MessageBoxShows.ShowUnknownErrorDialogAsync(
                        Resources.CloudBrowser_RenameFileFailed, Resources.MessageBox_OK, MessageBoxIconTypes.Error);
                });
                await App.Current.Logger.LogErrorAsync("Rename item failed.", exception);
            }
        }

        /// <summary>
        /// Writes the field directly instead of going through the GuiName setter, so showing or
        /// restoring a name never starts another rename. It also clears IsRenamingInProgress.
        /// </summary>
        private void SetGuiName(string newValue)
        {
            _guiName = newValue;
            IsRenamingInProgress = false;
            NotifyPropertyChanged(() => GuiName);
        }

        /// <summary>
        /// Sets the initial selection after textbox is first displayed
        /// </summary>
        private void RenameTextBoxIsVisibleChanged(object arg)
        {
            // Runs on any visibility change, and arguments that are not a TextBox are ignored.
            // Resets the edit text to the shown name and selects all for folders. For files it
            // selects from 0 up to the length of the string GetFileNameWithoutExtension returns
            // for the name. Finally it focuses the box.
            var textBox = arg as TextBox;
            if (textBox == null)
            {
                return;
            }
            RenamingName = _guiName;
            if (IsDirectory)
            {
                textBox.SelectAll();
            }
            else
            {
                textBox.Select(0, _guiName.GetFileNameWithoutExtension().Length);
            }
            textBox.Focus();
        }

        private void RenameTextBoxPreviewKeyDown(object arg)
        {
            var evt = arg as KeyEventArgs;
            if (evt == null)
            {
                return;
            }

            // Escape is marked handled so the text box does not process it further. It closes the
            // editor and resets the edit text, so the later lost-focus commit sees equal names and
            // does nothing.
            if (evt.Key == Key.Escape)
            {
                evt.Handled = true;
                IsRenaming = false;
                RenamingName = _guiName;
            }
        }

        private async Task RenameTextBoxLostFocusAsync(object arg)
        {
            // Commits whatever the box holds, compared against the currently shown name.
            await RenameItemAsync(_guiName, _renamingName);
        }

        #endregion

        /// <summary>
        /// Checks run in a fixed order and the first failure wins, so an item that is both trashed
        /// and not movable reports IsShared. A tresor missing from the cache, or any exception,
        /// gives Error and is logged.
        /// </summary>
        public override CanMoveResult CanMove()
        {
            if (!CoreService.Cache.Tresors.TryGetValue(TresorId, out ProtoWrapper<TresorState> tresorState))
            {
                TaskUtilities.FireAndForgetBackgroundAsync(App.Current.Logger.LogErrorAsync("could not find tresor in cache"));
                return CanMoveResult.Error;
            }

            try
            {
                // A null snapshot and a CanMove value of false both give IsShared.
                if (InnerItem?.CanMove != true)
                    return CanMoveResult.IsShared;

                if (IsTrashed)
                    return CanMoveResult.IsTrashed;

                TresorState tresor = tresorState.Proto;
                // A read-only tresor blocks moving. The next check fails when no cached tresor is
                // writable and creating a tresor does not return Success.
                if (!tresor.CanEdit)
                    return CanMoveResult.NotPermitted;

                // If user has no more writable tresor and can't create a new tresor
                if (!CoreService.Cache.Tresors.Any(item => item.Value.Proto.CanEdit) && CoreService.Cache.UserspaceState.CanCreateTresor != Error.Types.ErrorCode.Success)
                    return CanMoveResult.NoValidDestination;

                // Custom tresors skip the tresor-level CanMove flag; other special types need it
                // to be set.
                if (tresor.SpecialTresorType != TresorState.Types.SpecialTresorType.Custom && !tresor.CanMove)
                    return CanMoveResult.IsSpecialTresor;

                // Disable rename if file has active unsigned sign link
                if (HasActiveUnsignedSignLink)
                    return CanMoveResult.HasPendingSignLink;

                return CanMoveResult.CanMove;
            }
            catch (Exception e)
            {
                TaskUtilities.FireAndForgetBackgroundAsync(App.Current.Logger.LogErrorAsync("unexpected error while checking if item can be moved", e));
                return CanMoveResult.Error;
            }
        }

        /// <summary>
        /// Follows the same order as CanMove but without the item-level CanMove check. A read-only
        /// source still allows copying when some cached tresor is writable or a new one can be
        /// created. Example: a viewer here who is an editor elsewhere passes on to the
        /// special-tresor check.
        /// </summary>
        public override CanCopyResult CanCopy()
        {
            if (!CoreService.Cache.Tresors.TryGetValue(TresorId, out ProtoWrapper<TresorState> tresorState))
            {
                TaskUtilities.FireAndForgetBackgroundAsync(App.Current.Logger.LogErrorAsync("could not find tresor in cache"));
                return CanCopyResult.Error;
            }

            try
            {
                if (IsTrashed)
                {
                    return CanCopyResult.IsTrashed;
                }

                TresorState tresor = tresorState.Proto;

                if (!tresor.CanEdit)
                {
                    // Copy to other tresor
                    if (!CoreService.Cache.Tresors.Any(item => item.Value.Proto.CanEdit) && CoreService.Cache.UserspaceState.CanCreateTresor != Error.Types.ErrorCode.Success)
                        return CanCopyResult.NoValidDestination;
                }


                // As in CanMove, only non-custom tresors consult the tresor's CanCopy flag.
                if (tresor.SpecialTresorType != TresorState.Types.SpecialTresorType.Custom && !tresor.CanCopy)
                {
                    return CanCopyResult.IsSpecialTresor;
                }

                if (HasActiveUnsignedSignLink)
                {
                    return CanCopyResult.HasPendingSignLink;
                }

                return CanCopyResult.CanCopy;
            }
            catch (Exception e)
            {
                TaskUtilities.FireAndForgetBackgroundAsync(App.Current.Logger.LogErrorAsync("unexpected error while checking if item can be copied", e));
                return CanCopyResult.Error;
            }
        }

        /// <summary>
        /// Only cloud-only-file tresors qualify, and a tresor missing from the cache gives false.
        /// For shallow paths, the answer comes from the cloud browser of the current page when that
        /// page is an EncryptedLinksViewModel, and is false otherwise.
        /// </summary>
        public bool IsInAutoDeletedFolderLink()
        {
            ProtoWrapper<TresorState> pw;
            if (!SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors.TryGetValue(TresorId, out pw) || pw.Proto?.SpecialTresorType != TresorState.Types.SpecialTresorType.CloudOnlyFile)
            {
                return false;
            }



            // In a subfolder
            // Root or direct child is other case (there we need multi-file deletion rule)
            if (RelPathUtils.GetAllRelPathElements(RelPath).Count > 2)
            {
                // More than two elements from GetAllRelPathElements means the item sits in a
                // subfolder. For example, a path of three elements returns true here.
                return true;
            }

            var cm = SimpleIoc.Default.GetInstance<INavigationService>().CurrentPageViewModel as EncryptedLinksViewModel;

            if (cm != null)
            {
                return cm.CloudBrowserViewModel?.IsInMultiFileAutoDeletionLink() ?? false;
            }

            return false;
        }

        /// <summary>
        /// Uses the indexer with no presence check, unlike CanMove, so callers rely on the tresor
        /// being in the cache.
        /// </summary>
        private TresorState GetTresor()
        {
            return CoreService.Cache.Tresors[TresorId].Proto;
        }
    }
}
