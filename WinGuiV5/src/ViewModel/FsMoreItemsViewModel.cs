/*
 * Builds the state and the commands for a panel shown when several cloud-browser items are
 * selected at once. Two constructors fill the same set of availability flags. One copies them from
 * a host CloudBrowserViewModel and forwards each command to the host's own commands. The other
 * derives them from an item list plus a context view model from ICloudBrowserContextFactory, and
 * calls the move/copy, cloud-browser and tresor services directly. Computed visibility properties
 * combine these flags, and the Download, Delete and More buttons depend on how many other buttons
 * are already visible. Each flag setter returns early on an unchanged value and otherwise raises
 * change notifications for every computed property that reads the flag.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.View.ContextMenuFactory.CloudBrowserImplementation;

#endregion

namespace WinGuiV5.ViewModel
{
    internal class FsMoreItemsViewModel : ViewModelBase, ISelectedContentOperator
    {
        /// <summary>
        /// Resolved from the container by both non-design constructors. The design constructor
        /// leaves it unset, so members that read it rely on one of the other constructors having
        /// run.
        /// </summary>
        private readonly ICoreService _coreService;
        bool _canSyncInTresor;
        int _selectedTresorCount;
        int _selectedFileCount;
        int _selectedDirectoryCount;
        bool _isDownloadAvailable;
        bool _isCopyAvailable;
        bool _isMoveAvailable;
        /// <summary>
        /// Starts as true, so the design constructor leaves operations available. Both other
        /// constructors overwrite it.
        /// </summary>
        bool _isOperationsAvailable = true;
        bool _isOnlyTrashedItems;
        bool _containsPendingSignRequest;
        bool _isTrashedAndNormalItems;
        bool _isOnlyNormalItems;
        bool _canSyncByPolicy;
        bool _isSynced;
        bool _isRestoreAvailable;
        bool _isPermanentDeleteAvailable;
        bool _isOnlyPlaceholders;
        bool _isReader;
        bool _isSharedStrict;
        bool _isRoot;
        bool _isMoveToTrashAvailable;

        ICommand _copyItemsCommand;
        ICommand _moveItemsCommand;
        ICommand _downloadItemsCommand;
        ICommand _deleteItemsCommand;
        ICommand _restoreCommand;
        ICommand _selectiveSyncCommand;
        ICommand _manualEmailNotificationCommand;
        ICommand _moreCommand;
        ICommand _deleteItemsPermanentlyCommand;

        /// <summary>
        /// Sets the point where Download and Delete give way to More. Download and Delete show only
        /// while fewer than three of their listed buttons are visible, and More shows once three or
        /// more are visible.
        /// </summary>
        private const int AvailableCommandsCount = 3;

        /// <summary>
        /// Sets only the two counts, so SelectedItemCount is 32 for a preview. No commands or
        /// service are created.
        /// </summary>
        public FsMoreItemsViewModel() // design constructor
        {
            SelectedFileCount = 5;
            SelectedDirectoryCount = 27;
        }

        /// <summary>
        /// Most flags are copied from the host, while the counts and trash flags come from the
        /// caller. SelectedTresorCount is never set here, so it stays 0.
        /// </summary>
        public FsMoreItemsViewModel(CloudBrowserViewModel host, int fileCount, int dirCount, bool onlyTrash, bool mixed,
            bool onlyNotTrash, bool canSyncByPolicy, bool containsPendingSignRequest)
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            IsSynced = host.IsSyncedLocally;
            CanSyncByPolicy = canSyncByPolicy;
            IsSharedStrict = host.IsSharedStrict;
            IsRoot = host.IsRootSpecialTresor;
            CanSyncInTresor = host.CanSync;
            IsReader = host.IsReader;
            IsOnlyTrashedItems = onlyTrash;
            IsTrashedAndNormalItems = mixed;
            ContainsPendingSignRequest = containsPendingSignRequest;
            SelectedFileCount = fileCount;
            SelectedDirectoryCount = dirCount;
            // This assignment must follow ContainsPendingSignRequest, which it reads, and precede
            // IsOnlyNormalItems and IsDownloadAvailable, which read it. All returns true on an
            // empty selection, so an empty selection counts as operable unless a sign request is
            // pending.
            IsOperationsAvailable = host.SelectedItems.All(x => !x.IsPlaceholder) && !ContainsPendingSignRequest;
            // Also true for an empty selection, because All of nothing is true.
            IsOnlyPlaceholders = host.SelectedItems.All(x => x.IsPlaceholder);
            IsOnlyNormalItems = onlyNotTrash && IsOperationsAvailable;
            // Copy needs the host to allow copying, a non-reader role, and every selected item
            // reporting exactly CanCopyResult.CanCopy.
            IsCopyAvailable = !host.IsReader && host.CanCopy &&
                              host.SelectedItems.All(item => item.CanCopy() == CanCopyResult.CanCopy);
            IsMoveAvailable = !host.IsReader && host.CanMove &&
                              host.SelectedItems.All(item => item.CanMove() == CanMoveResult.CanMove);
            IsMoveToTrashAvailable = host.CanMoveToTrash;
            IsRestoreAvailable = !host.IsReader && host.CanMoveFromTrashOrDownloadFromTrash && IsOnlyTrashedItems;
            // Permanent delete depends on the userspace state in the core service cache and the
            // reader role, not on the selection itself.
            IsPermanentDeleteAvailable = !host.IsReader && _coreService.Cache.UserspaceState.CanDeletePermanently();
            IsDownloadAvailable = IsOperationsAvailable;

            // Resolved once here and captured by MoveItemsCommand's closure.
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            // The forwarding commands read host.SelectedItems when they execute, not at
            // construction, so they act on whatever is selected at that moment.
            CopyItemsCommand = new DelegateCommand(obj =>
            {
                host.CopyFilesCommand.Execute(host.SelectedItems);
            });

            // Move rechecks CanMove when it executes. If any item refuses, a warning dialog is
            // shown on the GUI thread at ApplicationIdle priority and nothing moves. Otherwise the
            // item names are moved from the host's current path, with the metrics source taken
            // from the argument (default Unknown).
            MoveItemsCommand = new AsyncDelegateCommand(async arg =>
            {
                if (host.SelectedItems.Any(item => item.CanMove() != CanMoveResult.CanMove))
                {
                    await DispatcherExtensions.RunOnGuiAsync(() => SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageWarningAsync(
                        Resources.Subfolder_MoverError_Dialog_Title, Resources.WhatsNew_Okay,
                        Resources.Subfolder_MoverError_Dialog_Message), DispatcherPriority.ApplicationIdle);
                }
                else
                {
                    await moveCopyService.MoveAsync(host.TresorId, host.ActualPath,
                        host.SelectedItems.Select(x => x.Name).ToList(), MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown));
                }
            });

            DownloadItemsCommand = new DelegateCommand(obj =>
            {
                host.DownloadFilesAndFoldersCommand.Execute(host.SelectedItems.ToList<IFsEntryViewModel>());
            });
            DeleteItemsCommand = new DelegateCommand(obj =>
            {
                host.DeleteFilesAndFoldersCommand.Execute(host.SelectedItems.ToList<IFsEntryViewModel>());
            });
            RestoreCommand = new DelegateCommand(obj =>
            {
                host.RestoreCommand.Execute(host.SelectedItems.ToList<IFsEntryViewModel>());
            });

            // The host command receives a tuple of the entry list and MetricsSource.Details rather
            // than a bare list.
            DeleteItemsPermanentlyCommand = new DelegateCommand(obj =>
            {
                host.DeleteItemsPermanentlyCommand.Execute(
                    Tuple.Create(host.SelectedItems.ToList<IFsEntryViewModel>(), MetricsSource.Details));
            });

            // The `as` cast turns any entry that isn't an FsDirectoryViewModel into null. Those
            // nulls stay in the list passed to the host.
            SelectiveSyncCommand = new DelegateCommand(obj =>
            {
                host.StartSelectiveSyncOnFolder.Execute(host.SelectedItems
                    .Select(x => x as FsDirectoryViewModel)
                    .ToList());
            });

            ManualEmailNotificationCommand = new DelegateCommand(arg =>
            {
                // The entry list is combined with the metrics source from the argument (default
                // Unknown) through To before it reaches the host command.
                host.ManualEmailNotificationCommand.Execute(host.SelectedItems.ToList<IFsEntryViewModel>()
                    .To(MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown)));
            });
            
            // Opens the multi-item context menu for the host's current selection.
            MoreCommand = new DelegateCommand(arg =>
            {
                ShowContextMenu(host.SelectedItems.ToList<ICloudBrowserItemViewModel>(), arg);
            });
        }

        /// <summary>
        /// First throws InvalidOperationException on an empty list, so the list must hold at least
        /// one item. The first item's tresor and parent folder are then used for the whole
        /// selection by every command.
        /// </summary>
        public FsMoreItemsViewModel(List<ICloudBrowserItemViewModel> items)
        {
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            var firstItem = items.First();
            TresorId tresorId = firstItem.TresorId;
            string parentRelPath = firstItem.RelPath.GetParentRelPathOrEmpty();
            // True as soon as one item is trashed, and only that flag is passed to the context
            // factory.
            bool onlyTrash = items.Any(x => x.IsTrash);
            var cbViewModelContext = SimpleIoc.Default
                .GetInstance<ICloudBrowserContextFactory>()
                .CreateContextViewModel(tresorId, parentRelPath, onlyTrash);


            // Items are counted by runtime type. An item that is none of the listed types is
            // counted nowhere, so SelectedItemCount can be lower than items.Count.
            SelectedFileCount = items.Count(x => x is FsFileViewModel);
            SelectedDirectoryCount = items.Count(x => x is FsDirectoryViewModel);
            // A SubfolderRootFolderViewModel counts as a tresor here. A non-zero count therefore
            // blocks copy, move, permanent delete and the other operations further down.
            SelectedTresorCount = items.Count(x =>
                x is TresorViewModel2 || x is SubfolderRootFolderViewModel);

            IsSynced = cbViewModelContext.IsSyncedLocally;
            CanSyncByPolicy = cbViewModelContext.CanSyncTresors;
            IsSharedStrict = cbViewModelContext.IsSharedStrict;
            IsRoot = cbViewModelContext.IsRoot;
            IsMoveToTrashAvailable = cbViewModelContext.CanMoveToTrash;
            CanSyncInTresor = cbViewModelContext.CanSync;
            // Reader here means only that the context cannot edit.
            IsReader = !cbViewModelContext.CanEdit;
            IsOnlyTrashedItems = items.All(x => x.IsTrash);
            // Only FsFileViewModel items are checked. For other items the null-conditional yields
            // null, and `== true` turns that into false.
            ContainsPendingSignRequest = items.Any(model =>
            {
                var file = model as FsFileViewModel;
                return file?.HasActiveUnsignedSignLink == true;
            });
            // Example with 2 trashed items and 1 normal item: IsOnlyTrashedItems is false, this
            // flag is true, and IsOnlyNormalItems on the next line is false.
            IsTrashedAndNormalItems = !IsOnlyTrashedItems && items.Any(x => x.IsTrash);
            IsOnlyNormalItems = !IsOnlyTrashedItems && !IsTrashedAndNormalItems;
            // Items that aren't FsEntryViewModel count as non-placeholders. So any selection
            // containing a tresor is never only placeholders.
            IsOnlyPlaceholders = items.Count(x => x is FsEntryViewModel a && a.IsPlaceholder) == items.Count;
            // A mix of placeholders and normal items still allows operations here. Only an
            // all-placeholder selection, a tresor, or a pending sign request turns them off.
            IsOperationsAvailable = !IsOnlyPlaceholders &&
                                    SelectedTresorCount == 0 && !ContainsPendingSignRequest;
            IsCopyAvailable = SelectedTresorCount == 0 && cbViewModelContext.CanCopy &&
                              items.All(item => item.CanCopy() == CanCopyResult.CanCopy);
            // Same shape as copy: no tresors selected, the context allows it, and every item
            // reports exactly CanMoveResult.CanMove.
            IsMoveAvailable = SelectedTresorCount == 0 && cbViewModelContext.CanMove &&
                              items.All(item => item.CanMove() == CanMoveResult.CanMove);
            IsRestoreAvailable = cbViewModelContext.CanEdit && IsOnlyTrashedItems;
            IsPermanentDeleteAvailable = cbViewModelContext.CanEdit && SelectedTresorCount == 0;
            IsDownloadAvailable = IsOperationsAvailable;

            // The commands capture this same list object, so they act on the items given at
            // construction, including any later changes made to that list.
            InitCommands(tresorId, parentRelPath, items);
        }

        /// <summary>
        /// Resolves the three services once and builds every command as a closure over the tresor
        /// id, the parent path and the item list.
        /// </summary>
        void InitCommands(TresorId tresorId, string parentRelPath, List<ICloudBrowserItemViewModel> items)
        {
            var moveCopyService = SimpleIoc.Default.GetInstance<IMoveCopyService>();
            var cbService = SimpleIoc.Default.GetInstance<ICloudBrowserService>();
            var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();

            // Copies by file name from the shared parent folder. The metrics source defaults to
            // DetailsMore when the argument carries none.
            CopyItemsCommand = new AsyncDelegateCommand(async arg =>
            {
                var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.DetailsMore);
                var selected = items.Select(x => x.RelPath.GetFileName()).ToList();
                await moveCopyService.CopyAsync(tresorId, parentRelPath, selected,
                    metricsSource);
            });

            MoveItemsCommand = new AsyncDelegateCommand(async arg =>
            {
                // Only FsEntryViewModel items are checked, so items of other types pass this
                // check. When the check fails, the warning dialog is shown and the method returns
                // before any move.
                if (items.Any(a => a is FsEntryViewModel b && b.CanMove() != CanMoveResult.CanMove))
                {
                    await DispatcherExtensions.RunOnGuiAsync(() => SimpleIoc.Default.GetInstance<IDialogService>().ShowMessageWarningAsync(
                        Resources.Subfolder_MoverError_Dialog_Title, Resources.WhatsNew_Okay,
                        Resources.Subfolder_MoverError_Dialog_Message), DispatcherPriority.ApplicationIdle);
                    return;
                }

                var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.DetailsMore);
                var selected = items.Select(x => x.RelPath.GetFileName()).ToList();
                await moveCopyService.MoveAsync(tresorId, parentRelPath, selected,
                    metricsSource);
            });

            DownloadItemsCommand = new AsyncDelegateCommand(async arg =>
            {
                // The explicit cast throws InvalidCastException for an item that doesn't implement
                // IFsEntryViewModel, so this command expects file-system entries only.
                // SelectNotNull keeps the non-null results.
                var entries = items.SelectNotNull(x => (IFsEntryViewModel)x).ToList();
                await cbService.DownloadItemsAsync(tresorId, entries);
            });

            DeleteItemsCommand = new AsyncDelegateCommand(async source =>
            {
                var entries = items.SelectNotNull(x => (IFsEntryViewModel)x).ToList();
                // The parameter is unboxed straight to MetricsSource, so the caller must pass a
                // MetricsSource value. Null or any other type throws.
                await cbService.DeleteItemsAsync(tresorId, entries, (MetricsSource)source);
            });

            DeleteItemsPermanentlyCommand = new AsyncDelegateCommand(async source =>
            {
                var entries = items.SelectNotNull(x => (IFsEntryViewModel)x).ToList();
                // Uses the same MetricsSource precondition on the parameter as DeleteItemsCommand.
                await cbService.DeletePermanentlyAsync(tresorId, entries, (MetricsSource)source);
            });


            RestoreCommand = new AsyncDelegateCommand(async arg =>
            {
                var entries = items.SelectNotNull(x => (IFsEntryViewModel)x).ToList();
                await cbService.RestoreItemsAsync(tresorId, entries);
            });

            SelectiveSyncCommand = new AsyncDelegateCommand(async arg =>
            {
                // Unlike copy and move, selective sync passes each item's full relative path, not
                // just its file name.
                var entries = items.Select(x => x.RelPath).ToList();
                await tresorService.StartSelectiveSyncOnFoldersAsync(tresorId, entries);
            });

            // The only synchronous command in this set. The metrics source defaults to Unknown.
            ManualEmailNotificationCommand = new DelegateCommand(arg =>
            {
                var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.Unknown);
                var entries = items.SelectNotNull(x => (IFsEntryViewModel)x).ToList();
                cbService.SendManualEmailNotification(tresorId, entries, metricsSource);
            });
            
            MoreCommand = new DelegateCommand(arg =>
            {
                ShowContextMenu(items, arg);
            });
        }

        /// <summary>
        /// Static because it needs only its arguments. It resolves the menu factory from the
        /// container, builds a menu for the non-null items, and opens it.
        /// </summary>
        private static void ShowContextMenu(List<ICloudBrowserItemViewModel> items, object arg)
        {
            // Drops null entries.
            var selected = items.SelectNotNull(x => x).ToList();
            // The metrics source defaults to DetailsMore when the argument carries none.
            var metricsSource = MetricsSourceUtils.FromObject(arg, MetricsSource.DetailsMore);
            var factory = SimpleIoc.Default.GetInstance<MultipleCloudBrowserItemsContextMenuFactory>();
            var menu = factory.GetContextMenu(selected, metricsSource);
            menu.IsOpen = true;
        }

        public string Header
        {
            get
            {
                // The trashed case is checked first, so a trashed selection always gets the
                // deleted-items text regardless of its counts.
                if (IsOnlyTrashedItems)
                {
                    return Smart.Format(Resources.CloudBrowser_MoreDeletedItemsSelected, SelectedItemCount);
                }

                // Reached only when no files or folders are counted, for example 2 tresors and 0
                // entries. That case falls through to the third format with a count of 2.
                if (SelectedFileCount > 0 || SelectedDirectoryCount > 0)
                {
                    return Smart.Format(Resources.CloudBrowser_MoreItemsSelected, SelectedItemCount);
                }

                return Resources.CloudBrowser_ImtesSelectedCount.FormatSmart(SelectedItemCount);

            }
        }

        public int SelectedItemCount
        {
            get {
                // Example: 3 files, 2 folders and 0 tresors give 5.
                return SelectedFileCount + SelectedDirectoryCount + SelectedTresorCount;
            }
        }

        public bool IsOnlyTrashedItemsOrHalfUploaded
        {
            get
            {
                return IsOnlyTrashedItems || IsOnlyPlaceholders;
            }
        }

        public bool IsPermanentDeleteVisible
        {
            get
            {
                // Shows for trashed or all-placeholder selections, or for normal items a
                // non-reader cannot move to trash. In that last case permanent delete takes the
                // place of move-to-trash.
                return IsPermanentDeleteAvailable && (IsOnlyTrashedItemsOrHalfUploaded ||
                        (!CanMoveToTrash && !IsReader && IsOnlyNormalItems));
            }
        }

        public bool CanMoveToTrash
        {
            get
            {
                // Needs a selection with no trashed items, no tresors, write access, and context
                // support for trashing.
                return IsOnlyNormalItems && !IsReader && SelectedTresorCount == 0 && IsMoveToTrashAvailable;
            }
        }

        public bool IsOnlyFoldersSelected
        {
            get
            {
                return SelectedFileCount == 0 && SelectedDirectoryCount > 0;
            }
        }

        public bool CanSelectiveSyncFolders
        {
            get
            {
                // Needs only folders, policy and tresor permission to sync, and a location not
                // already synced locally.
                return IsOnlyFoldersSelected && CanSyncByPolicy && CanSyncInTresor && !IsSynced;
            }
        }

        public bool CanSyncInTresor
        {
            get
            {
                return _canSyncInTresor;
            }
            set
            {
                // Each flag setter follows this pattern: skip when the value is unchanged,
                // otherwise store it and notify every computed property that reads it, then the
                // flag itself.
                if (_canSyncInTresor == value) return;
                _canSyncInTresor = value;
                NotifyPropertyChanged(() => CanSelectiveSyncFolders);
                NotifyPropertyChanged(() => IsSyncVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => CanSyncInTresor);
            }
        }

        /// <summary>
        /// Read from the cached userspace state on every access, not stored.
        /// </summary>
        private bool IsManualEmailNotificationAvailable =>
            _coreService.Cache.UserspaceState.HasManualFileChangeEmailNotificationFeatureFlag();

        public bool IsManualEmailNotificationVisible
        {
            get
            {
                // Needs the feature flag, a strictly shared non-root location, normal items only,
                // no tresors, and write access.
                return IsManualEmailNotificationAvailable && IsOnlyNormalItems && IsSharedStrict && !IsRoot &&
                       SelectedTresorCount == 0 && !IsReader;
            }
        }

        public bool IsSyncVisible
        {
            get
            {
                return CanSelectiveSyncFolders;
            }
        }

        bool HasRoomForCopyMove
        {
            get
            {
                // False only when both sync and email notification are visible. Copy and Move are
                // then hidden to make room.
                return !IsSyncVisible || !IsManualEmailNotificationVisible;
            }
        }

        public bool IsMoveVisible
        {
            get
            {
                // Move shows only for normal items when it is available and room remains.
                return IsMoveAvailable && HasRoomForCopyMove && IsOnlyNormalItems;
            }
        }

        public bool IsCopyVisible
        {
            get
            {
                return IsCopyAvailable && HasRoomForCopyMove && IsOnlyNormalItems;
            }
        }

        public bool IsRestoreVisible
        {
            get
            {
                // Depends only on the trash state and the reader role.
                return IsOnlyTrashedItems && !IsReader;
            }
        }

        public bool IsDownloadVisible
        {
            get
            {
                if (IsDownloadAvailable)
                {
                    // Example: email, move and copy visible makes a count of 3, and 3 < 3 is
                    // false, so Download is hidden.
                    var ab = new[]
                    {
                        IsManualEmailNotificationVisible,
                        IsSyncVisible,
                        IsMoveVisible,
                        IsCopyVisible,
                        IsRestoreVisible
                    };
                    // With 2 or fewer of the five listed buttons visible, Download still fits.
                    return ab.Count(b => b) < AvailableCommandsCount;
                }

                return false;
            }
        }

        public bool IsDeleteVisible
        {
            get
            {
                if (CanMoveToTrash)
                {
                    // Download is included in the list, so a visible Download uses up one of
                    // Delete's slots. Example: copy, move and download visible makes 3, and Delete
                    // is hidden.
                    var ab = new[]
                    {
                        IsManualEmailNotificationVisible,
                        IsSyncVisible,
                        IsMoveVisible,
                        IsCopyVisible,
                        IsRestoreVisible,
                        IsDownloadVisible
                    };
                    return ab.Count(b => b) < AvailableCommandsCount;
                }

                return false;
            }
        }

        public bool IsMoreVisible
        {
            get
            {
                if (IsOnlyNormalItems)
                {
                    // Uses the same six buttons as Delete, but only for normal items. Example:
                    // sync, move and download visible makes 3, and 3 > 2 shows More.
                    var ab = new[]
                    {
                        IsManualEmailNotificationVisible,
                        IsSyncVisible,
                        IsMoveVisible,
                        IsCopyVisible,
                        IsRestoreVisible,
                        IsDownloadVisible
                    };
                    return ab.Count(b => b) > (AvailableCommandsCount - 1);
                }

                return false;
            }
        }

        /// <summary>
        /// Only the list-based constructor sets a non-zero value.
        /// </summary>
        public int SelectedTresorCount
        {
            get
            {
                return _selectedTresorCount;
            }
            set
            {
                if (_selectedTresorCount == value) return;
                _selectedTresorCount = value;
                NotifyPropertyChanged(() => SelectedItemCount);
                NotifyPropertyChanged(() => Header);
                NotifyPropertyChanged(() => CanMoveToTrash);
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => SelectedTresorCount);
            }
        }

        /// <summary>
        /// Feeds Header, the folder-only check and every slot-counted button, so all of them are
        /// notified.
        /// </summary>
        public int SelectedFileCount
        {
            get
            {
                return _selectedFileCount;
            }
            set
            {
                if (_selectedFileCount == value) return;
                _selectedFileCount = value;
                NotifyPropertyChanged(() => Header);
                NotifyPropertyChanged(() => SelectedItemCount);
                NotifyPropertyChanged(() => IsOnlyFoldersSelected);
                NotifyPropertyChanged(() => CanSelectiveSyncFolders);
                NotifyPropertyChanged(() => IsSyncVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => SelectedFileCount);
            }
        }

        public int SelectedDirectoryCount
        {
            get
            {
                return _selectedDirectoryCount;
            }
            set
            {
                if (_selectedDirectoryCount == value) return;
                _selectedDirectoryCount = value;
                NotifyPropertyChanged(() => Header);
                NotifyPropertyChanged(() => SelectedItemCount);
                NotifyPropertyChanged(() => IsOnlyFoldersSelected);
                NotifyPropertyChanged(() => CanSelectiveSyncFolders);
                NotifyPropertyChanged(() => IsSyncVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => SelectedDirectoryCount);
            }
        }

        /// <summary>
        /// Copied from IsOperationsAvailable in both constructors and not recomputed afterwards.
        /// </summary>
        public bool IsDownloadAvailable
        {
            get
            {
                return _isDownloadAvailable;
            }
            set
            {
                if (_isDownloadAvailable == value) return;
                _isDownloadAvailable = value;
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsDownloadAvailable);
            }
        }

        public bool IsCopyAvailable
        {
            get
            {
                return _isCopyAvailable;
            }
            set
            {
                if (_isCopyAvailable == value) return;
                _isCopyAvailable = value;
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyAvailable);
            }
        }

        public bool IsMoveAvailable
        {
            get
            {
                return _isMoveAvailable;
            }
            set
            {
                if (_isMoveAvailable == value) return;
                _isMoveAvailable = value;
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsMoveAvailable);
            }
        }

        /// <summary>
        /// Notifies only itself. Download availability and IsOnlyNormalItems were derived from it
        /// once in the constructors, so a later change here does not update them.
        /// </summary>
        public bool IsOperationsAvailable
        {
            get
            {
                return _isOperationsAvailable;
            }
            set
            {
                if (_isOperationsAvailable == value) return;
                _isOperationsAvailable = value;
                NotifyPropertyChanged(() => IsOperationsAvailable);
            }
        }

        public bool IsOnlyTrashedItems
        {
            get
            {
                return _isOnlyTrashedItems;
            }
            set
            {
                if (_isOnlyTrashedItems == value) return;
                _isOnlyTrashedItems = value;
                NotifyPropertyChanged(() => Header);
                NotifyPropertyChanged(() => IsOnlyTrashedItemsOrHalfUploaded);
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => IsRestoreVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsOnlyTrashedItems);
            }
        }

        /// <summary>
        /// Notifies only itself. Its effect on IsOperationsAvailable is applied once in the
        /// constructors.
        /// </summary>
        public bool ContainsPendingSignRequest
        {
            get
            {
                return _containsPendingSignRequest;
            }
            set
            {
                if (_containsPendingSignRequest == value) return;
                _containsPendingSignRequest = value;
                NotifyPropertyChanged(() => ContainsPendingSignRequest);
            }
        }

        /// <summary>
        /// No computed property in this class reads it, so it notifies only itself.
        /// </summary>
        public bool IsTrashedAndNormalItems
        {
            get
            {
                return _isTrashedAndNormalItems;
            }
            set
            {
                if (_isTrashedAndNormalItems == value) return;
                _isTrashedAndNormalItems = value;
                NotifyPropertyChanged(() => IsTrashedAndNormalItems);
            }
        }

        /// <summary>
        /// Read by most visibility properties, so changing it refreshes nearly every button.
        /// </summary>
        public bool IsOnlyNormalItems
        {
            get
            {
                return _isOnlyNormalItems;
            }
            set
            {
                if (_isOnlyNormalItems == value) return;
                _isOnlyNormalItems = value;
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => CanMoveToTrash);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsOnlyNormalItems);
            }
        }

        public bool CanSyncByPolicy
        {
            get
            {
                return _canSyncByPolicy;
            }
            set
            {
                if (_canSyncByPolicy == value) return;
                _canSyncByPolicy = value;
                NotifyPropertyChanged(() => CanSelectiveSyncFolders);
                NotifyPropertyChanged(() => IsSyncVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => CanSyncByPolicy);
            }
        }

        public bool IsSynced
        {
            get
            {
                return _isSynced;
            }
            set
            {
                if (_isSynced == value) return;
                _isSynced = value;
                NotifyPropertyChanged(() => CanSelectiveSyncFolders);
                NotifyPropertyChanged(() => IsSyncVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsSynced);
            }
        }

        /// <summary>
        /// No computed property here reads it, so it notifies only itself.
        /// </summary>
        public bool IsRestoreAvailable
        {
            get
            {
                return _isRestoreAvailable;
            }
            set
            {
                if (_isRestoreAvailable == value) return;
                _isRestoreAvailable = value;
                NotifyPropertyChanged(() => IsRestoreAvailable);
            }
        }

        public bool IsPermanentDeleteAvailable
        {
            get
            {
                return _isPermanentDeleteAvailable;
            }
            set
            {
                if (_isPermanentDeleteAvailable == value) return;
                _isPermanentDeleteAvailable = value;
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => IsPermanentDeleteAvailable);
            }
        }

        /// <summary>
        /// Feeds IsOnlyTrashedItemsOrHalfUploaded and, through it, permanent-delete visibility.
        /// </summary>
        public bool IsOnlyPlaceholders
        {
            get
            {
                return _isOnlyPlaceholders;
            }
            set
            {
                if (_isOnlyPlaceholders == value) return;
                _isOnlyPlaceholders = value;
                NotifyPropertyChanged(() => IsOnlyTrashedItemsOrHalfUploaded);
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => IsOnlyPlaceholders);
            }
        }

        /// <summary>
        /// Reader status hides every write operation, so almost every visibility property is
        /// notified.
        /// </summary>
        public bool IsReader
        {
            get
            {
                return _isReader;
            }
            set
            {
                if (_isReader == value) return;
                _isReader = value;
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => CanMoveToTrash);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsRestoreVisible);
                NotifyPropertyChanged(() => IsReader);
            }
        }

        public bool IsSharedStrict
        {
            get
            {
                return _isSharedStrict;
            }
            set
            {
                if (_isSharedStrict == value) return;
                _isSharedStrict = value;
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsSharedStrict);
            }
        }

        public bool IsRoot
        {
            get
            {
                return _isRoot;
            }
            set
            {
                if (_isRoot == value) return;
                _isRoot = value;
                NotifyPropertyChanged(() => IsManualEmailNotificationVisible);
                NotifyPropertyChanged(() => HasRoomForCopyMove);
                NotifyPropertyChanged(() => IsMoveVisible);
                NotifyPropertyChanged(() => IsDownloadVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoreVisible);
                NotifyPropertyChanged(() => IsCopyVisible);
                NotifyPropertyChanged(() => IsRoot);
            }
        }

        /// <summary>
        /// Feeds CanMoveToTrash, which in turn decides both Delete and the permanent-delete
        /// fallback.
        /// </summary>
        public bool IsMoveToTrashAvailable
        {
            get
            {
                return _isMoveToTrashAvailable;
            }
            set
            {
                if (_isMoveToTrashAvailable == value) return;
                _isMoveToTrashAvailable = value;
                NotifyPropertyChanged(() => CanMoveToTrash);
                NotifyPropertyChanged(() => IsPermanentDeleteVisible);
                NotifyPropertyChanged(() => IsDeleteVisible);
                NotifyPropertyChanged(() => IsMoveToTrashAvailable);
            }
        }

        /// <summary>
        /// The command setters compare with Equals before notifying. Each command is assigned once
        /// by a constructor.
        /// </summary>
        public ICommand CopyItemsCommand
        {
            get
            {
                return _copyItemsCommand;
            }
            set
            {
                if (Equals(_copyItemsCommand, value)) return;
                _copyItemsCommand = value;
                NotifyPropertyChanged(() => CopyItemsCommand);
            }
        }

        public ICommand MoveItemsCommand
        {
            get
            {
                return _moveItemsCommand;
            }
            set
            {
                if (Equals(_moveItemsCommand, value)) return;
                _moveItemsCommand = value;
                NotifyPropertyChanged(() => MoveItemsCommand);
            }
        }

        public ICommand DownloadItemsCommand
        {
            get
            {
                return _downloadItemsCommand;
            }
            set
            {
                if (Equals(_downloadItemsCommand, value)) return;
                _downloadItemsCommand = value;
                NotifyPropertyChanged(() => DownloadItemsCommand);
            }
        }

        public ICommand DeleteItemsCommand
        {
            get
            {
                return _deleteItemsCommand;
            }
            set
            {
                if (Equals(_deleteItemsCommand, value)) return;
                _deleteItemsCommand = value;
                NotifyPropertyChanged(() => DeleteItemsCommand);
            }
        }

        public ICommand DeleteItemsPermanentlyCommand
        {
            get
            {
                return _deleteItemsPermanentlyCommand;
            }
            set
            {
                if (Equals(_deleteItemsPermanentlyCommand, value)) return;
                _deleteItemsPermanentlyCommand = value;
                NotifyPropertyChanged(() => DeleteItemsPermanentlyCommand);
            }
        }

        public ICommand RestoreCommand
        {
            get
            {
                return _restoreCommand;
            }
            set
            {
                if (Equals(_restoreCommand, value)) return;
                _restoreCommand = value;
                NotifyPropertyChanged(() => RestoreCommand);
            }
        }

        public ICommand SelectiveSyncCommand
        {
            get
            {
                return _selectiveSyncCommand;
            }
            set
            {
                if (Equals(_selectiveSyncCommand, value)) return;
                _selectiveSyncCommand = value;
                NotifyPropertyChanged(() => SelectiveSyncCommand);
            }
        }

        public ICommand ManualEmailNotificationCommand
        {
            get
            {
                return _manualEmailNotificationCommand;
            }
            set
            {
                if (Equals(_manualEmailNotificationCommand, value)) return;
                _manualEmailNotificationCommand = value;
                NotifyPropertyChanged(() => ManualEmailNotificationCommand);
            }
        }

        public ICommand MoreCommand
        {
            get
            {
                return _moreCommand;
            }
            set
            {
                if (Equals(_moreCommand, value)) return;
                _moreCommand = value;
                NotifyPropertyChanged(() => MoreCommand);
            }
        }

        /// <summary>
        /// Always reports a multi-item selection to ISelectedContentOperator callers, whatever the
        /// counts.
        /// </summary>
        public SelectedContentType GetContentType()
        {
            return SelectedContentType.Multi;
        }
    }
}
