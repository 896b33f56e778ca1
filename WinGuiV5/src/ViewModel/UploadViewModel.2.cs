/*
 * Drives an upload dialog that takes local paths into a tresor folder. It either sends them
 * through the core upload, or, when the target folder is synced locally, copies them straight into
 * the sync folder. When the core reports name conflicts, it switches the same dialog into a
 * conflict view. OnNavigatedToAsync must run first: it stores the tresor, paths, target folder and
 * reopen callback that every later step reads, sizes the input on a background thread, and then
 * starts either StartWorkAsync or the conflict-only path. Per-item and group updates from the
 * transfer service feed an averaged progress value, and conflicts are resolved by waiting on
 * UserResponseEvent for the user's choice and re-uploading the conflicting paths once. The cancel
 * and send-to-background commands share uploadId, isInterrupted and isClosed with that flow, and
 * both the upload and conflict-only paths close the last dialog in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using ExtensionMethods = WinGuiV5.Utilities.ExtensionMethods;

namespace WinGuiV5.ViewModel
{
    public class UploadViewModel : ViewModelBase
    {
        /// <summary>
        /// Wraps the group/item result pair from UploadItemsAsync so that a conflict can be handed
        /// to the reopen callback or handled in place.
        /// </summary>
        public class UploadConflictInfo
        {
            #region public,protected or internal properties

            /// <summary>
            /// Item1 carries the group state with any group-wide error, and Item2 carries the state
            /// of each transferred item; this is the same shape that UploadItemsAsync returns.
            /// </summary>
            public Tuple<TransferGroupState, List<TransferState>> Conflicts { get; set; }

            #endregion
        }

        private readonly ICoreService _coreService;
        private readonly ITransferService _transferService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IDialogService _dialogService;
        private readonly IAbTestService _abTestService;
        private readonly ITresorService _tresorService;

        /// <summary>
        /// True when more than one path was passed at navigation. ModalHeader uses it to pick the
        /// plural wording even before any progress entry exists.
        /// </summary>
        private bool isMoreItems;
        /// <summary>
        /// Starts at 1 so that, with no paths given, the header count still reads 1; ModalHeader
        /// shows the larger of this and the number of progress entries.
        /// </summary>
        private int initialItemCount = 1;
        /// <summary>
        /// Set by the cancel command before it removes the transfer group, so that StartWorkAsync
        /// drops the returned result instead of reporting it.
        /// </summary>
        private bool isInterrupted;
        /// <summary>
        /// Set by the send-to-background command; once true, conflicts found later are passed to
        /// requestReopen instead of being shown in this dialog.
        /// </summary>
        private bool isClosed;

        private TresorId tresorId;
        private TresorState tresor;

        /// <summary>
        /// True when navigation came in only to resolve conflicts from an earlier upload;
        /// StartWorkAsync is then never run.
        /// </summary>
        private bool isConflictMode = false;
        private List<string> fullPaths;
        private string targetRelPath;
        private Id uploadId;
        /// <summary>
        /// Callback supplied by the caller and used to show conflicts again after this dialog has
        /// been sent to the background; it may be null.
        /// </summary>
        private Func<UploadConflictInfo, Task> requestReopen;

        /// <summary>
        /// Filled only for file-locked failures in StartWorkAsync and cleared at the start of each
        /// StartWorkAsync run.
        /// </summary>
        private IList<ErrorModel> uploadErrors = new List<ErrorModel>();

        public IList<ErrorModel> UploadErrors
        {
            get => uploadErrors;
            private set
            {
                if (Equals(uploadErrors, value)) return;
                uploadErrors = value;
                NotifyPropertyChanged(nameof(UploadErrors));
            }
        }

        public string Header
        {
            // The count always comes from ConflictingFiles. IsOnlyFiles is tested before
            // IsOnlyFolders, and the combined wording is used when neither flag is set.
            get
            {
                if (IsOnlyFiles)
                    return Smart.Format(Resources.UploadConflict_Header_Files, ConflictingFiles.Count);
                if (IsOnlyFolders)
                    return Smart.Format(Resources.UploadConflict_Header_Folders, ConflictingFiles.Count);
                return Smart.Format(Resources.UploadConflict_Header_FilesAndFolders, ConflictingFiles.Count);
            }
        }

        public string HelpTooltipText
        {
            // LoadSizeAsync never sets both flags true, so the check order only matters when both
            // are false, which falls through to the mixed text.
            get
            {
                if (IsOnlyFolders)
                    return Resources.UploadConflict_Info_OnlyFolders;

                if (IsOnlyFiles)
                    return Resources.UploadConflict_Info_OnlyFiles;

                return Resources.UploadConflict_Info_FilesAndFolders;
            }
        }
        
        // We have this so that we can switch between conflict and upload mode on the same page.
        public string ModalHeader
        {
            get
            {
                // Returns an empty string in conflict view, so the upload header disappears while
                // ConflictingFiles is shown.
                if (!IsUploadMode)
                    return "";

                // With the simple-UI test active and the root tresor as target, only the item
                // count is shown. For example, 3 initial paths and 5 progress entries give 5.
                if (_abTestService.IsAbTestSimpleUi && tresorId == _tresorService.GetRootTresorId())
                    return Smart.Format(Resources.Upload_Header_SimpleViewRoot, Math.Max(initialItemCount, Progresses.Count));
                
                // Temporary uploads get their own wording. Either kind of target uses the plural
                // text when several items were given or when more than one progress entry has
                // arrived.
                if (tresor.SpecialTresorType == TresorState.Types.SpecialTresorType.Temp)
                {
                    if (isMoreItems || Progresses.Count > 1) // Just to be sure, when we receive more info than the initial item count.
                        return Smart.Format(Resources.Upload_Header_MultipleItemsToTemporaryUploads, Math.Max(initialItemCount, Progresses.Count));

                    return Smart.Format(Resources.Upload_Header_OneItemToTemporaryUploads, ItemNameIfOnlyOneItem ?? "");
                }

                if (isMoreItems || Progresses.Count > 1) // Just to be sure, when we receive more info than the initial item count.
                    return Smart.Format(Resources.Upload_Header_MultipleItemsToFolder, Math.Max(initialItemCount, Progresses.Count), DestinationTresorName ?? "");

                return Smart.Format(Resources.Upload_Header_OneItemToFolder, ItemNameIfOnlyOneItem ?? "", DestinationTresorName ?? "");
            }
        }

        public bool IsUploadMode
        {
            get => isUploadMode;
            set
            {
                // ModalHeader is raised as well because it returns nothing outside upload mode.
                if(isUploadMode == value) return;
                isUploadMode = value;

                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(IsUploadMode));
            }
        }

        /// <summary>
        /// Starts in upload mode; InitiateConflict switches it off, and HandleConflictsAsync and
        /// UploadItemsAsync switch it back on.
        /// </summary>
        private bool isUploadMode = true;

        private ObservableCollection<ConflictingFileViewModel> conflictingFiles = new ObservableCollection<ConflictingFileViewModel>();

        public ObservableCollection<ConflictingFileViewModel> ConflictingFiles {
            get => conflictingFiles;
            // Header and SingleFileText both read this collection, so they are raised with it.
            set
            {
                if (Equals(conflictingFiles, value)) return;
                conflictingFiles = value;

                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleFileText));
                NotifyPropertyChanged(nameof(ConflictingFiles));
            }
        }

        /// <summary>
        /// Progress per item, keyed by the item's relative path. Values are treated as fractions,
        /// since their average is multiplied by 100 to give UploadProgress. ResetProgress replaces
        /// the dictionary.
        /// </summary>
        public Dictionary<string, double> Progresses = new Dictionary<string, double>();

        private int uploadProgress = 0;

        /// <summary>
        /// Whole percent shown in UploadText; UpdateProgress keeps it from moving backwards.
        /// </summary>
        public int UploadProgress {
            get => uploadProgress;
            set
            {
                if (uploadProgress == value) return;
                uploadProgress = value;

                NotifyPropertyChanged(nameof(UploadText));
                NotifyPropertyChanged(nameof(UploadProgress));
            }
        }

        private ulong uploadedItems;
        /// <summary>
        /// Count of successfully finished items from the group state. The cancel command reads it
        /// to choose between its two toast texts.
        /// </summary>
        public ulong UploadedItems
        {
            get => uploadedItems;
            private set
            {
                if (uploadedItems == value) return;
                uploadedItems = value;
                NotifyPropertyChanged(nameof(UploadedItems));
            }
        }

        private ulong totalSizeInBytes;

        /// <summary>
        /// Total size of the input paths, set by LoadSizeAsync on a pool thread, or set to 0 when
        /// sizing throws.
        /// </summary>
        public ulong TotalSizeInBytes {
            get => totalSizeInBytes;
            set
            {
                if (totalSizeInBytes == value) return;
                totalSizeInBytes = value;

                NotifyPropertyChanged(nameof(UploadText));
                NotifyPropertyChanged(nameof(TotalSizeInBytes));
            }
        }

        private string specialText;

        public string SpecialText
        {
            get => specialText;
            set
            {
                // Uses an ordinal comparison, so a change in letter case alone still counts as a
                // change and raises both properties.
                if (String.Equals(specialText, value, StringComparison.Ordinal)) return;

                specialText = value;

                NotifyPropertyChanged(nameof(HasSpecialText));
                NotifyPropertyChanged(nameof(SpecialText));
            }
        }

        public bool HasSpecialText => !String.IsNullOrEmpty(SpecialText);

        private string destinationTresorName;

        public string DestinationTresorName {
            get => destinationTresorName;
            set
            {
                if (String.Equals(destinationTresorName, value, StringComparison.Ordinal)) return;
                destinationTresorName = value;

                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(DestinationTresorName));
            }
        }

        private string itemNameIfOnlyOneItem;

        public string ItemNameIfOnlyOneItem
        {
            get => itemNameIfOnlyOneItem;
            set
            {
                if (String.Equals(itemNameIfOnlyOneItem, value, StringComparison.Ordinal)) return;

                itemNameIfOnlyOneItem = value;

                NotifyPropertyChanged(nameof(ModalHeader));
                NotifyPropertyChanged(nameof(ItemNameIfOnlyOneItem));
            }
        }

        private bool isOnlyFiles;

        public bool IsOnlyFiles
        {
            get => isOnlyFiles;
            // IsSingleFileMode depends on this flag, so it is raised too.
            set
            {
                if (isOnlyFiles == value) return;
                isOnlyFiles = value;

                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(HelpTooltipText));
                NotifyPropertyChanged(nameof(IsSingleFileMode));
                NotifyPropertyChanged(nameof(IsOnlyFiles));
            }
        }

        private bool isOnlyFolders;

        public bool IsOnlyFolders
        {
            get => isOnlyFolders;
            set
            {
                if (isOnlyFolders == value) return;
                isOnlyFolders = value;

                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(HelpTooltipText));
                NotifyPropertyChanged(nameof(IsOnlyFolders));
            }
        }

        private bool isMixed;

        public bool IsMixed
        {
            get => isMixed;
            // The parameterless constructor sets this to true; LoadSizeAsync sets it to true only
            // when both files and folders were found.
            set
            {
                if (isMixed == value) return;
                isMixed = value;

                NotifyPropertyChanged(nameof(IsMixed));
            }
        }

        /// <summary>
        /// Starts with no permits and allows at most one. HandleConflictsAsync waits on it and
        /// UserResponseSignaled releases it, which lets the conflict flow pause until the user has
        /// answered.
        /// </summary>
        public SemaphoreSlim UserResponseEvent = new SemaphoreSlim(0, 1);

        #region conflict handling properties

        private ConflictResult chosenConflictResult;

        /// <summary>
        /// Read right after UserResponseEvent is released; HandleConflictsAsync maps it to the file
        /// and directory collision handling for the re-upload.
        /// </summary>
        public ConflictResult ChosenConflictResult
        {
            get => chosenConflictResult;
            set
            {
                if(chosenConflictResult == value) return;
            
                chosenConflictResult = value;

                NotifyPropertyChanged(nameof(ChosenConflictResult));
            }
        }

        private bool isForAll;

        public bool IsForAll
        {
            get => isForAll;
            set
            {
                if (isForAll == value) return;

                isForAll = value;

                NotifyPropertyChanged(nameof(IsForAll));
            }
        }
        
        #endregion

        /// <summary>
        /// Created in InitCommands during navigation.
        /// </summary>
        public ICommand SendToBackgroundCommand
        {
            get => sendToBackgroundCommand;
            set
            {
                if (Equals(sendToBackgroundCommand, value)) return;

                sendToBackgroundCommand = value;

                NotifyPropertyChanged(nameof(SendToBackgroundCommand));
            }
        }

        public ICommand CancelProgressCommand
        {
            get => cancelProgressCommand;
            set
            {
                if (Equals(cancelProgressCommand, value)) return;

                cancelProgressCommand = value;

                NotifyPropertyChanged(nameof(CancelProgressCommand));
            }
        }

        private ICommand sendToBackgroundCommand;
        private ICommand cancelProgressCommand;
        private bool modalDialogFirstResult;

        /// <summary>
        /// Progresses starts empty, so this stays false until exactly one progress entry has
        /// arrived for a files-only input.
        /// </summary>
        public bool IsSingleFileMode => IsOnlyFiles && Progresses.Count == 1;

        /// <summary>
        /// Names the first conflicting item when there is one; otherwise it falls back to the
        /// generic files-only explanation.
        /// </summary>
        public string SingleFileText => ConflictingFiles?.Count > 0
            ? Smart.Format(Resources.UploadConflict_SingleFileExplanation, ConflictingFiles.First().Name)
            : Resources.UploadConflict_Info_OnlyFiles;

        /// <summary>
        /// Combines the whole percent with the total size, formatted by CommonUtils.FormatBytes
        /// with "KB" as its unit argument.
        /// </summary>
        public string UploadText => Smart.Format(
            Resources.LL_UploadProgress,
            UploadProgress,
            CommonUtils.FormatBytes(TotalSizeInBytes, "KB", true, true, false));

        public bool ModalDialogFirstResult
        {
            get => modalDialogFirstResult;
            set
            {
                if (modalDialogFirstResult == value) return;
                
                modalDialogFirstResult = value;
                NotifyPropertyChanged(nameof(ModalDialogFirstResult));
            }
        }
        
        /// <summary>
        /// Sets none of the service fields. It refreshes Header and IsSingleFileMode whenever
        /// conflicting items are added or removed.
        /// </summary>
        public UploadViewModel()
        {
            ConflictingFiles.CollectionChanged += (sender, args) =>
            {
                NotifyPropertyChanged(() => Header);
                NotifyPropertyChanged(() => IsSingleFileMode);
            };

            IsMixed = true;
        }

        /// <summary>
        /// SimpleIoc uses this constructor when it resolves the view model. It does not attach the
        /// collection handler; OnNavigatedToAsync does that.
        /// </summary>
        [PreferredConstructor]
        public UploadViewModel(
            ICoreService coreService,
            ITransferService transferService,
            IUserSpecificObjectsService userSpecificObjectsService,
            IDialogService dialogService,
            IAbTestService abTestService,
            ITresorService tresorService)
        {
            _coreService = coreService;
            _transferService = transferService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _dialogService = dialogService;
            _abTestService = abTestService;
            _tresorService = tresorService;
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Any parameter other than UploadModelInputParameters, including null, throws
            // ArgumentException before any state is set.
            if (!(parameter is UploadModelInputParameters input))
                throw new ArgumentException("Wrong input parameters.", nameof(parameter));

            tresorId = input.TresorId;
            // The tresor must already be present in the user's tresor dictionary, because the
            // indexer lookup is not guarded.
            tresor = _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId];

            // With exactly one path this is that item's file name; otherwise it is the path count
            // as text, such as "3", or an empty string when no list was given.
            string itemNameIfOnlyOneItem = input.FullPaths?.Count == 1
                ? MyPath.GetFileName(input.FullPaths.First())
                : input.FullPaths?.Count.ToString() ?? "";

            // A null path list counts as one item, which matches the field's default.
            var initialItemCount = input.FullPaths?.Count ?? 1;

            isMoreItems = initialItemCount > 1;
            this.initialItemCount = initialItemCount;

            ItemNameIfOnlyOneItem = itemNameIfOnlyOneItem;
            DestinationTresorName = tresor.Name;

            // Keeps Header current as InitiateConflict adds items.
            ConflictingFiles.CollectionChanged += ConflictingFilesOnCollectionChanged;

            InitCommands();

            isConflictMode = input.IsConflictMode;
            requestReopen = input.RequestHandleConflicts;

            fullPaths = input.FullPaths;
            targetRelPath = input.TargetRelPath;

            // In conflict mode only the conflicting paths are sized, so the flags and size
            // describe what will be re-uploaded. The method returns before StartWorkAsync can run.
            if (isConflictMode)
            {
                await LoadSizeAsync(FilterToConflicts(input.Conflict.Conflicts.Item2));
                await HandleConflictOnlyAsync(input.Conflict);
                return;
            }

            IsUploadMode = true;
            
            // The size and file/folder flags are ready before the work starts, so UploadText and
            // the flag-based texts are filled during the upload.
            await LoadSizeAsync();
            await StartWorkAsync();
        }

        /// <summary>
        /// A null wrapper or proto counts as zero finished items.
        /// </summary>
        public void UpdateProgress(ProtoWrapper<TransferGroupState> groupState)
            => UploadedItems = groupState?.Proto?.SuccessfulItems ?? default;

        /// <summary>
        /// Items reporting an error are left out of Progresses, so a failed item does not hold the
        /// average down.
        /// </summary>
        public void UpdateProgress(ProtoWrapper<TransferState> itemState)
        {
            if (itemState.Proto.Error != null && itemState.Proto.Error.IsError()) return;
            
            UpdateProgress(itemState.Proto.RelPath, itemState.Proto.Progress);
        }

        /// <summary>
        /// Called before a conflict re-upload so that the second run's average is not mixed with
        /// entries from the first.
        /// </summary>
        public void ResetProgress()
        {
            Progresses = new Dictionary<string, double>();
            UploadProgress = 0;
        }

        /// <summary>
        /// Averages every item's fraction into a percent that never goes down. For example, items
        /// at 0.5 and 1.0 give 1.5 / 2 * 100 = 75. If a new item at 0 then drops the average to 50,
        /// the lower branch computes (int)(75 + 0.1) = 75, and the value stays at 75.
        /// </summary>
        private void UpdateProgress(string fileName, double progress)
        {
            Progresses[fileName] = progress;
            
            // Avg of all values
            var sum = Progresses.Values.Sum();
            var currentValue = UploadProgress;
            var newValue = sum / Progresses.Count * 100;
            
            if (newValue < currentValue)
            {
                // Casting the current value plus 0.1 gives the same whole number, so the value
                // holds where it is instead of dropping. The value is capped at 99 in this branch.
                var newValueInt = (int) (currentValue + 0.1);
                
                if (newValueInt <= 99)
                    UploadProgress = newValueInt;
            }
            else
            {
                // A rising average is truncated. For example, 66.7 becomes 66.
                UploadProgress = (int) newValue;
            }
        }

        public void UserResponseSignaled()
        {
            // Only one permit is released even when this is called several times, since releasing
            // past the semaphore's maximum of one would throw SemaphoreFullException.
            if (UserResponseEvent.CurrentCount < 1)
                UserResponseEvent.Release();
        }

        /// <summary>
        /// Shows the conflicting items by file name only, taken from their relative paths. Leaving
        /// upload mode also empties ModalHeader.
        /// </summary>
        public void InitiateConflict(IEnumerable<TransferState> errorItems)
        {
            foreach (var transferState in errorItems)
            {
                ConflictingFiles.Add(new ConflictingFileViewModel(MyPath.GetFileName(transferState.RelPath, absolute: false), transferState.IsDirectory));
            }

            IsUploadMode = false;
        }

        private void InitCommands()
        {
            CancelProgressCommand = new AsyncDelegateCommand(async sender =>
            {
                // Does nothing in conflict view or before UploadItemsAsync has stored an upload
                // id.
                if (!IsUploadMode || !uploadId.HasValue || uploadId == default)
                    return;

                try
                {
                    // Set before the removal call, so that StartWorkAsync, once its wait on the
                    // transfer service returns, skips all result handling.
                    isInterrupted = true;
                    await _coreService.Core.RemoveTransferGroupAsync(this.uploadId, this.tresorId);

                    // Uses the "zero done" wording when no item had finished before the cancel.
                    var message = UploadedItems > 0
                        ? Resources.Toast_UploadCancelled
                        : Resources.Toast_UploadCancelled_ZeroDone;

                    ToastManager.Instance.ShowToastNotification(message, MessageBoxIconTypes.Warning);
                }
                catch (CoreException e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to interrupt upload because of core exception.", e);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to interrupt upload!", e);

                    ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
                }
                finally
                {
                    // Closes the dialog with false whether or not the removal succeeded.
                    _dialogService.CloseLastDialog(false);
                }
            });

            this.SendToBackgroundCommand = new DelegateCommand(a =>
            {
                // Only the dialog closes. StartWorkAsync keeps awaiting the transfer, and this
                // flag makes any conflicts it finds go through requestReopen.
                isClosed = true;
                _dialogService.CloseLastDialog(true);
            });
        }

        /// <summary>
        /// Runs on the thread pool because sizing directory trees can take long. It sets the total
        /// size and the file/folder flags, and on any exception it sets the size to 0 and leaves
        /// the flags unchanged.
        /// </summary>
        private async Task LoadSizeAsync(List<string> toConflicts = null)
        {
            // Run in the background because it might take a long while!
            await Task.Run(() =>
            {
                try
                {
                    // With no conflict list given, the full navigation path list is sized.
                    var cpToCalcFrom = toConflicts ?? fullPaths;
                    var fileSize = ContextEnvironment.GetSizeOfFilesAndDirs(cpToCalcFrom);
                    TotalSizeInBytes = fileSize;
                    
                    var isFile = false;
                    var isDir = false;
                    var isFileC = 0;
                    var isDirC = 0;

                    // A path that is neither an existing file nor an existing directory is counted
                    // as neither. For example, 2 files and 1 folder give IsMixed true with the
                    // other two flags false, and an empty list sets all three flags to false.
                    foreach (var path in cpToCalcFrom)
                    {
                        var isFileT = File.Exists(path);
                        var isDirT = Directory.Exists(path);

                        if (isFileT)
                            isFileC++;

                        if (isDirT)
                            isDirC++;

                        isFile |= isFileT;
                        isDir |= isDirT;
                    }
                    
                    IsMixed = isFileC > 0 && isDirC > 0;
                    IsOnlyFiles = isFileC > 0 && isDirC == 0;
                    IsOnlyFolders = isFileC == 0 && isDirC > 0;
                }
                catch
                {
                    TotalSizeInBytes = 0;
                }
            });
        }

        private async Task StartWorkAsync()
        {
            // Clears errors from any earlier run so that only this run's file-locked errors are
            // shown.
            UploadErrors.Clear();

            var fileError = 0;
            var dirError = 0;
            
            // These counts only choose the wording of the success toast. Anything that is not an
            // existing directory is counted as a file, including a missing path.
            for (var i = 0; i < fullPaths.Count; i++)
            {
                if (Directory.Exists(fullPaths[i]))
                {
                    ++dirError;
                }
                else
                {
                    ++fileError;
                }
            }

            try
            {
                // The checks short-circuit, so the asynchronous synced-path check runs only when
                // sync is on and a sync path is set.
                var isSynced =
                    !isConflictMode &&
                    tresor.SyncIsOn() &&
                    !string.IsNullOrEmpty(tresor.SyncPath) &&
                    await tresor.CheckIfPathIsSyncedPathAsync(tresorId, targetRelPath);

                if (isSynced)
                {
                    // Local counterpart of the target folder inside the tresor's sync folder.
                    var syncTargetPath = MyPath.Combine(true, tresor.SyncPathNonUnc(), this.targetRelPath);

                    // The existing names are read once, before copying, and FixName uses that list
                    // for every item. This call is outside the inner try, so an exception here
                    // leaves the method after the dialog closes.
                    var folderContents = Directory.GetFileSystemEntries(syncTargetPath);
                    var itemNamesInTargetLocalFolder = folderContents.Select(x => MyPath.GetFileName(x)).ToArray();

                    try
                    {
                        var dirCpFail = false;
                        var isDir = false;

                        foreach (var fullPathAndFilename in fullPaths)
                        {
                            var shortFileName = MyPath.GetFileName(fullPathAndFilename);

                            var syncTargetPathItem = MyPath.Combine(true, syncTargetPath, shortFileName);

                            // Directories are merged into any existing folder of the same name,
                            // and FixName is supplied for renaming. Copy failures are reported
                            // through the callback rather than thrown, and each one is logged
                            // without being awaited.
                            if (Directory.Exists(fullPathAndFilename))
                            {
                                isDir = true;
                                CommonUtils.CopyDirectory(fullPathAndFilename, syncTargetPathItem, ex =>
                                {
                                    dirCpFail = true;
                                    TaskUtilities.FireAndForgetUnsafeAsync(App.Current.Logger.LogAsync("Failed to copy directory.", ex, Log.Types.Severity.Error));
                                }, chosenDirMode: Move.Types.DirectoryCollisionHandling.Merge, fixName: itm => FixName(itm, itemNamesInTargetLocalFolder));
                            }
                            else
                            {
                                // Files get a free name from FixName first, because File.Copy with
                                // overwrite false throws IOException when the target exists, which
                                // would go to the catch below.
                                syncTargetPathItem = FixName(syncTargetPathItem, itemNamesInTargetLocalFolder);
                                File.Copy(fullPathAndFilename, syncTargetPathItem, false);
                            }
                        }

                        // Check if there is an error with the directory.
                        if (dirCpFail)
                            ToastManager.Instance.ShowToastNotification(Resources.Toast_DirectoryCopyFailed, MessageBoxIconTypes.Error);
                        
                        var isPaused = false;
                        
                        // AKA copy success
                        if (!dirCpFail)
                        {
                            if (CoreBase.GlobalState.PauseSync)
                            {
                                var txt = Resources.Toast_FilesCopiedAsUploadButSyncPaused;

                                if (isDir)
                                    txt = Resources.Toast_FilesAndFoldersCopiedAsUploadButSyncPaused;

                                ToastManager.Instance.ShowToastNotification(Smart.Format(txt, fullPaths.Count), MessageBoxIconTypes.Warning);
                                isPaused = true;
                            }
                            else
                            {
                                var txt = Resources.Toast_FilesCopiedAsUpload;

                                if (isDir)
                                    txt = Resources.Toast_FilesAndFoldersCopiedAsUpload;

                                ToastManager.Instance.ShowToastNotification(Smart.Format(txt, fullPaths.Count), MessageBoxIconTypes.Success);
                            }
                        }

                        // The prompt runs on the UI thread at idle priority, after a 250 ms delay,
                        // and only when sync was found paused.
                        await DispatcherExtensions.RunOnGuiAsync(async () =>
                        {
                            if (isPaused)
                            {
                                // Ask user to resume sync immediately
                                await Task.Delay(250);

                                var result = await _dialogService.ShowMessageAsync(Resources.MessageBox_SyncPaused,
                                    "You need to resume syncing to upload copied files.",
                                    Resources.ResumeSyncButton, Resources.MessageBox_Skip,
                                    default(Error.Types.ErrorCode), false, false, null, null, MessageBoxIconTypes.Warning);

                                // A null result or a false result (skip) leaves sync paused.
                                if (result.HasValue && result.Value)
                                {
                                    await CoreBase.SetPauseSyncAsync(false);
                                }
                            }
                        }, DispatcherPriority.ApplicationIdle);
                    }
                    catch (Exception e)
                    {
                        await DispatcherExtensions.RunOnGuiAsync(async () =>
                        {
                            await Task.Delay(250);
                            await _dialogService.ShowMessageAsync(Resources.CloudBrowser_FailedToCopyFiles, null,
                                Resources.MessageBox_OK, null,
                                default(Error.Types.ErrorCode), false, false, null, null, MessageBoxIconTypes.Error);
                        }, DispatcherPriority.ApplicationIdle);

                        await App.Current.Logger.LogErrorAsync("Failed to copy files to their sync location!", e);
                    }
                }
                else
                {
                    // Collisions with existing files fail instead of being resolved, so they come
                    // back as Conflict errors for the conflict flow. Existing folders are merged.
                    var upload = await UploadItemsAsync(fullPaths, Move.Types.FileCollisionHandling.Fail, Move.Types.DirectoryCollisionHandling.Merge);
                    // A null result means UploadItemsAsync caught an exception and has already
                    // shown a toast.
                    if (upload == null)
                        return;

                    var (groupState, transferStates) = upload;

                    if (isInterrupted)
                        return;

                    // Keeps the group error only when it reports an actual error, so that later
                    // checks can test it for null.
                    var globalError = groupState?.Error?.TakeIf(error => error.IsError());
                    
                    // Handle possible error.
                    if (globalError?.Code == Error.Types.ErrorCode.StorageLimitExceeded && _coreService.Cache.UserspaceState.SubscriptionType != UserspaceState.Types.SubscriptionType.Premium)
                    {
                        if (await _dialogService.ShowMessageAsync(
                                Resources.FeatureLimit_Storage,
                                Smart.Format(
                                    Resources.FeatureLimit_StorageBalloonBody,
                                    CommonUtils.FormatBytes(_coreService.Cache.UserspaceState.MaximumStorage, "MB", true, true, false)),
                                Resources.MessageBox_Upgrade,
                                Resources.MessageBox_OK,
                                default(Error.Types.ErrorCode), false, false, null, null, MessageBoxIconTypes.Error) == true)
                        {
                            await CommonUtils.NavigateToUpgradeSiteAsync(App.Current.Global, UpgradeMetricsType.UpgradeMetrics_General, null);
                        }
                    }
                    else
                    {
                        HandleGlobalError(globalError);
                    }

                    // With no item states, success is announced only when there was also no group
                    // error.
                    if (transferStates.IsEmptyOrNull())
                    {
                        if (globalError == null)
                        {
                            var msg = GetSuccessToastMessage(fileError, dirError);
                            SimpleIoc.Default.GetInstance<IToastManager>().ShowToastNotification(msg, MessageBoxIconTypes.Success);
                        }
                    }
                    else if (transferStates.Any(transferState =>
                        transferState.Error.IsError() && transferState.Error.Code == Error.Types.ErrorCode.Conflict))
                    {
                        var conflinfo = new UploadConflictInfo { Conflicts = upload };
                        
                        // Another way of request reopening. Needed for handling.
                        if (isClosed)
                        {
                            await (requestReopen?.Invoke(conflinfo)).NullSafe();
                        }
                        else
                        {
                            await HandleConflictWithStartAsync(conflinfo);
                        }
                    }
                    else
                    {
                        // Only lock errors that name a locking process, with a nonzero process id,
                        // count here.
                        var lockedStates = transferStates.Where(transferState =>
                            transferState.Error?.Let(error => error.Code == Error.Types.ErrorCode.FileLocked && error.LockedByPid != 0) ?? false).ToList();

                        var fileSystemErrorCount = lockedStates.Count;

                        if (fileSystemErrorCount > 0)
                        {
                            // A single error model is built from the first locked item, and its
                            // wording depends on how many items were locked.
                            lockedStates
                                .FirstOrDefault()
                                ?.Let(state =>
                                {
                                    var model = new ErrorModel
                                    {
                                        AllItems = fullPaths.Count,
                                        FaultedItems = fileSystemErrorCount,
                                        ErrorCode = Error.Types.ErrorCode.FileLocked,
                                        ErrorDescription = state.Error.Cause?.Message,
                                        ErrorLockingProcess = state.Error.LockedByPid.ToString(),
                                        Type = state.Type
                                    };

                                    if (fileSystemErrorCount > 1)
                                    {
                                        model.Title = Resources.Error_MultipleFilesAlreadyOpenInAnotherApplication_Title;
                                        // For example, 2 locked items out of 5 paths fill the
                                        // description with 2 and 5.
                                        model.Description = Smart.Format(Resources.Error_MultipleFilesAlreadyOpenInAnotherApplication_Description, fileSystemErrorCount, fullPaths.Count);

                                        UploadErrors.Add(model);
                                    }
                                    else
                                    {
                                        model.FileName = state.RelPath;
                                        model.Title = Resources.Error_SpecifiedFileAlreadyOpenInAnotherApplication_Title.FormatSmart(new { state.RelPath });
                                        model.Description = Resources.Error_FileAlreadyOpenInAnotherApplication_Description;

                                        UploadErrors.Add(model);
                                    }
                                });
                        }
                        else
                        {
                            // Without lock errors, the first erroring item's error is shown
                            // through the same toast mapping as a group error.
                            var first = transferStates
                                .Distinct()
                                .Where(transferState => transferState.Error.IsError())
                                .Select(transferState => transferState.Error)
                                .FirstOrDefault();
                            
                            first?.Let(HandleGlobalError);
                        }

                        // This log runs for both the lock case and the other-error case, and it
                        // lists every erroring item.
                        await App.Current.Logger.LogErrorAsync("Some strange errors happened during upload.", 
                            transferStates.Distinct().Where(transferState => transferState.Error.IsError()).Select(transferState => transferState.Error).ToArray());
                    }
                }
            }
            finally
            {
                // Closes the dialog with true on every exit from the upload attempt, including
                // early returns and the conflict paths above.
                _dialogService.CloseLastDialog(true);
            }
        }

        /// <summary>
        /// Core.Upload.
        /// Result's item1 is <see cref="TransferGroupState"/>(contains group errors) and Item2 is a list of<see cref="TransferState"/>(of individual files).
        /// </summary>
        /// <param name="uploadList">Contents of the List must be fully qualified paths.</param>
        /// <param name="filCol"></param>
        /// <param name="dirCol"></param>
        /// <returns><see cref="TransferGroupState"/> with a list of <see cref="TransferState"/></returns>
        private async Task<Tuple<TransferGroupState, List<TransferState>>> UploadItemsAsync(List<string> uploadList, Move.Types.FileCollisionHandling filCol, Move.Types.DirectoryCollisionHandling dirCol)
        {
            // Switching back to upload mode brings ModalHeader back during a conflict re-upload.
            IsUploadMode = true;

            try
            {
                var items = new List<Upload.Types.Item>();

                foreach (var itm in uploadList)
                {
                    // Each item keeps its source file name and lands directly under the target
                    // folder.
                    items.Add(new Upload.Types.Item { SourcePath = itm, TargetName = MyPath.GetFileName(itm) });
                }

                var uploadGroup = await _coreService.Core.UploadAsync(tresorId, this.targetRelPath, items, dirCol, filCol, false);

                // Stored so that the cancel command can remove this transfer group.
                uploadId = uploadGroup.Result;

                // Wait for the result on the new transfer service!
                return await _transferService.WaitTransferResultAsync(
                    this.tresorId,
                    uploadGroup.Result,
                    UpdateProgress,
                    UpdateProgress
                );
            }
            catch (CoreException ce)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Core exception while uploading.", ce);
            }
            catch (Exception e)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("Exception while uploading.", e);
            }

            return null;
        }
        
        /// <summary>
        /// Returns the paths to re-upload with the chosen file and directory collision handling, or
        /// null when nothing should be retried. It waits for the user between splitting the errors
        /// and mapping the choice.
        /// </summary>
        public async Task<Tuple<List<string>, Move.Types.FileCollisionHandling, Move.Types.DirectoryCollisionHandling>> HandleConflictsAsync(
            Tuple<TransferGroupState, List<TransferState>> errors)
        {
            var c = Move.Types.FileCollisionHandling.Fail;
            var d = Move.Types.DirectoryCollisionHandling.Merge;

            var fileSystemError = false;

            // Items that failed only because of a name conflict; these are the ones offered to the
            // user.
            var rest = errors.Item2.Where(transferState => transferState.Error?.Code == Error.Types.ErrorCode.Conflict).ToList();

            // Every other item state, whatever its error, goes here.
            var potentialErrors = errors.Item2.Where(transferState => !(transferState.Error?.Code == Error.Types.ErrorCode.Conflict));

            var pe = potentialErrors as TransferState[] ?? potentialErrors.ToArray();

            // Other failures are reported and logged. If no conflicts are left, the method ends
            // here without asking the user.
            if (pe.Any())
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);

                var errors2 = pe.Distinct().Where(x => x.Error.IsError()).Select(x => x.Error).ToList();

                await App.Current.Logger.LogErrorAsync("Some strange errors happened during upload.", errors2.ToArray());

                // Return with empty list
                if (rest.Count == 0)
                    return null;
            }

            // reopen conflicts
            InitiateConflict(rest);

            // Await user response
            await UserResponseEvent.WaitAsync();

            // Execution resumes only after UserResponseSignaled, so ChosenConflictResult already
            // holds the user's choice here.
            IsUploadMode = true;

            var result = ChosenConflictResult;

            // KeepBoth renames the incoming files. Overwrite, MergeFolders and ResolveConflicts
            // overwrite them. All of these merge folders. Skip and None cancel the retry, and any
            // other value keeps the Fail/Merge defaults.
            switch (result)
            {
                case ConflictResult.KeepBoth:
                    c = Move.Types.FileCollisionHandling.Rename;
                    d = Move.Types.DirectoryCollisionHandling.Merge;
                    break;
                case ConflictResult.Overwrite:
                case ConflictResult.MergeFolders:
                case ConflictResult.ResolveConflicts:
                    c = Move.Types.FileCollisionHandling.Overwrite;
                    d = Move.Types.DirectoryCollisionHandling.Merge;
                    break;
                case ConflictResult.Skip:
                case ConflictResult.None:
                    fileSystemError = true;
                    break;
            }

            if (fileSystemError)
                return null;

            return new Tuple<List<string>, Move.Types.FileCollisionHandling, Move.Types.DirectoryCollisionHandling>(FilterToConflicts(rest), c, d);
        }

        /// <summary>
        /// Matches by file name alone, with a case-sensitive comparison. For example,
        /// C:\a\report.txt matches the relative path docs/report.txt, and two source paths with the
        /// same name would both match.
        /// </summary>
        private List<string> FilterToConflicts(List<TransferState> conflictErrors) =>
            fullPaths.Where(x => conflictErrors.Any(y => MyPath.GetFileName(x).Equals(MyPath.GetFileName(y.RelPath, absolute: false)))).ToList();

        /// <summary>
        /// Used when navigation comes in only for conflicts; the dialog is closed with true however
        /// the handling ends.
        /// </summary>
        private async Task HandleConflictOnlyAsync(UploadConflictInfo conflinfo)
        {
            try
            {
                await HandleConflictWithStartAsync(conflinfo);
            }
            finally
            {
                _dialogService.CloseLastDialog(true);
            }
        }

        private async Task HandleConflictWithStartAsync(UploadConflictInfo conflinfo)
        {
            var rerun = await HandleConflictsAsync(conflinfo.Conflicts);
            // Stops when the user skipped or when no source path matched the conflicting names.
            if (rerun == null || rerun.Item1.Count == 0)
                return;

            // Clears the first run's progress so that the re-upload's average starts from zero.
            ResetProgress();

            var upload = await UploadItemsAsync(rerun.Item1, rerun.Item2, rerun.Item3);
            if (upload == null)
                return;
            
            // Only a group error that actually reports an error is turned into a toast.
            HandleGlobalError(upload.Item1.Error.IsError() ? upload.Item1.Error : null);

            // Any item state still returned after the re-upload, whatever its error, is shown as a
            // generic failure and logged.
            if (upload?.Item2.Count > 0)
            {
                ToastManager.Instance.ShowToastNotification(Resources.Toast_UploadFailedGeneric, MessageBoxIconTypes.Error);
                await App.Current.Logger.LogErrorAsync("After conflict handling upload returned with conflicts!");
            }
        }
        
        /// <summary>
        /// Does nothing for null. Each known code has its own toast text, and every other code gets
        /// the unknown-error text.
        /// </summary>
        private static void HandleGlobalError(Error globalError)
        {
            if (globalError != null)
            {
                switch (globalError.Code)
                {
                    case Error.Types.ErrorCode.UploadFileSizeExceeded:
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.CloudBrowser_ErrorPanel_BigFile), MessageBoxIconTypes.Error);
                        break;
                    case Error.Types.ErrorCode.NetworkError:
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.CloudBrowser_ErrorPanel_Network), MessageBoxIconTypes.Error);
                        break;
                    case Error.Types.ErrorCode.TooManyFiles:
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.CloudBrowser_TooManyFilesError), MessageBoxIconTypes.Error);
                        break;
                    case Error.Types.ErrorCode.StorageLimitExceeded:
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.FeatureLimit_Storage), MessageBoxIconTypes.Error);
                        break;
                    default:
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.CloudBrowser_ErrorPanel_Unknown), MessageBoxIconTypes.Error);
                        break;
                }
            }
        }

        /// <summary>
        /// Picks plural wording from the counts made in StartWorkAsync. For example, 2 and 1 give
        /// the files-and-folders text, 3 and 0 give the files text, and 0 and 0 fall through to the
        /// folders text with 0.
        /// </summary>
        private static string GetSuccessToastMessage(int filesCount, int foldersCount)
        {
            if (filesCount > 0 && foldersCount > 0)
                return Resources.Toast_FilesAndFoldersUploaded.FormatSmart(filesCount, foldersCount);

            if (filesCount > 0)
                return Resources.Toast_FilesUploaded.FormatSmart(filesCount);

            return Resources.Toast_FoldersUploaded.FormatSmart(foldersCount);
        }

        private void ConflictingFilesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            NotifyPropertyChanged(() => Header);
        }

        /// <summary>
        /// Modified version of CommonUtils.GetNonExistantFileName for our spec purposes.
        /// </summary>
        private string FixName(string fullPathAndFilename, string[] itemNamesInTargetLocalFolder)
        {
            var dir = MyPath.GetDirectoryName(fullPathAndFilename);
            var name = MyPath.GetFileNameWithoutExtension(fullPathAndFilename);
            var ext = CommonUtils.GetTrueExtension(fullPathAndFilename);

            int ctr = 2;

            // Rebuilds the name from its base, an optional counter suffix, and the extension,
            // reading the current value of ctr on each call.
            string MagicName(bool withoutMagic) => name + (withoutMagic ? "" : MagicalName(ctr)) + "." + ext;

            while (itemNamesInTargetLocalFolder.Contains(MagicName(true)))
            {
                while (itemNamesInTargetLocalFolder.Contains(MagicName(false)))
                    ctr++;

                return MyPath.Combine(true, dir, MagicName(false));
            }

            return MyPath.Combine(true, dir, MagicName(true));
        }
        
        /// <summary>
        /// Builds the counter suffix used by FixName. For example, 2 gives " (2)".
        /// </summary>
        internal static string MagicalName(int i) => " ("
                         + i.ToString() + ")";
    }
}
