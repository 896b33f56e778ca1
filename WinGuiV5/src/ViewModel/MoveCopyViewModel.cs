/*
 * Runs a dialog that moves or copies files, folders or a whole tresor to a destination picked in a
 * tree, then starts the transfer through the core and tracks it until it ends. OnNavigatedToAsync
 * stores the source, builds the tree, computes warnings and picks a view state; ItemChosen or
 * ProceedCommand then lead to ExecuteAsync. ExecuteAsync calls CallActionInnerAsync, which picks a
 * transfer path and waits for its result, then branches to conflict handling, error handling or
 * success. Core_TransferGroupStateEvent feeds progress from the group ids that the start methods
 * store. OnNavigatedToAsync must run first, because most properties read the source lists it
 * fills.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.CloudItemViewModels;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Holds all dialog state for one move or copy. The same instance can run ExecuteAsync several
    /// times, once per conflict resolution, so several fields persist across attempts.
    /// </summary>
    public class MoveCopyViewModel : SelectorViewModelBase
    {
        private readonly ITransferService _transferService;
        private readonly IAbTestService _abTestService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set once in the constructor. When it is false, a move shows only the source tresor in
        /// the tree, so the destination is limited to that tresor.
        /// </summary>
        private readonly bool _canUseMoveBetweenTresors;
        private TresorId _sourceTresorId;
        private string _sourceFolderPath;
        private List<string> _sourceFileNames;
        private List<string> _sourceFolderNames;
        /// <summary>
        /// The items handed to the core. At first they are every selected file and then every
        /// folder. After a collision they are replaced by only the conflicted names, so a retry
        /// resends just those. In the mixed-to-root path they are narrowed to files only.
        /// </summary>
        private List<Item> _currentItems;
        /// <summary>
        /// Used by NavigateToSourceAsync to find a subfolder parent node, whose tresor id is
        /// default, by container instead of by tresor id.
        /// </summary>
        private string _sourceContainerId;
        private MetricsSource _source;
        /// <summary>
        /// Filled by HandleWarnings only when MaxFileCount is 1. A non-empty value makes
        /// FileNamesGui and ShowToast name that item instead of showing a count.
        /// </summary>
        private string _oneItemName;
        /// <summary>
        /// Default means no specific tresor and is treated as the root level.
        /// StartTransferBetweenTresorsAsync overwrites a default value with the root tresor id, so
        /// code that runs afterwards sees that id.
        /// </summary>
        private TresorId _targetTresorId;
        /// <summary>
        /// Holds the transfer group the dialog is waiting on. CallActionInnerAsync resets it to
        /// default once WaitTransferResultAsync returns. CancelAsync removes a group only while the
        /// value is non-default, and the state event uses it to filter single-group progress.
        /// </summary>
        private Id _currentTranferGroudId;
        /// <summary>
        /// Filled only by StartTransferFoldersToRootAsync, with one group per folder that becomes a
        /// new tresor. When it holds more than one group, progress is summed over all of them and
        /// cancelling removes each one.
        /// </summary>
        private List<ProtoWrapper<TransferGroupState>> _ongoingTransfers;
        /// <summary>
        /// Set on success or after error handling. OnNavigatedFromAsync cancels only when it is
        /// still false.
        /// </summary>
        private bool _isFinished;
        /// <summary>
        /// Ensures LogMetric sends at most once per instance, whichever path finishes first.
        /// </summary>
        private bool _isMetricsSent;
        private readonly ITresorService _tresorService;
        private int _conflictedFilesCount;
        private int _conflictedFoldersCount;
        private string _targetFolder;
        private ICommand _selectCommand;
        private ICommand _proceedCommand;
        private ICommand _hideCommand;
        private double _progressPercentage;
        private string _tresorName;
        private Mode _viewState;
        private bool _isMoveCopyEnabled;
        private MoveCopyOperation _operation;
        private bool _isLinkWarning;
        private bool _isSignLinkWarning;
        private bool _isLockWarning;
        private bool _isTrashWarning;
        private bool _isDragAndDropped;
        private bool _isDataLocationWarning;
        private bool _isSharedMoveBetweenSubfoldersWarning;
        private bool _isSourceFolderShared;
        private bool _isTargetFolderShared;
        private int _maxFileCount;
        private ICommand _cancelCommand;
        private ICommand _conflictResolveKeepBoth;
        private ICommand _conflictResolveSkip;
        private ICommand _conflictResolveResolve;
        private bool _conflictDetectedMode;
        private string _dragAndDropWarningMessageText;
        private TimeSpan _remainingTime;
        private ulong _allItemsCount;
        private ulong _completedItemsCount;
        /// <summary>
        /// The conflict choice reported in the metric: "rename", "skip" or "resolve". It stays
        /// empty when no choice was made.
        /// </summary>
        private string _conflictResponse = "";
        /// <summary>
        /// Started on the first transfer attempt and never restarted on conflict retries. It is
        /// stopped when the metric is logged, so "time" spans from the first attempt to the
        /// outcome.
        /// </summary>
        private readonly Stopwatch _stopwatch = new Stopwatch();

        /// <summary>
        /// Filled on the GUI thread by HandleConflictsAsync, with one entry per conflicted transfer
        /// state.
        /// </summary>
        public ObservableCollectionFast<ConflictingFileViewModel> ConflictingFiles { get; } =
            new ObservableCollectionFast<ConflictingFileViewModel>();

        public int ConflictedFilesCount
        {
            get => _conflictedFilesCount;
            set
            {
                if (_conflictedFilesCount == value)
                {
                    return;
                }

                _conflictedFilesCount = value;
                // ConflictedItemsCount has no setter of its own, so each count setter raises its
                // change too.
                NotifyPropertyChanged(nameof(ConflictedItemsCount));
                NotifyPropertyChanged(nameof(ConflictedFilesCount));
            }
        }

        public int ConflictedFoldersCount
        {
            get => _conflictedFoldersCount;
            set
            {
                if (_conflictedFoldersCount == value)
                {
                    return;
                }

                _conflictedFoldersCount = value;
                NotifyPropertyChanged(nameof(ConflictedItemsCount));
                NotifyPropertyChanged(nameof(HasConflictedFolder));
                NotifyPropertyChanged(nameof(ConflictedFoldersCount));
            }
        }

        public int ConflictedItemsCount => ConflictedFilesCount + ConflictedFoldersCount;
        public bool HasConflictedFolder => ConflictedFoldersCount > 0;

        /// <summary>
        /// Null means no destination has been chosen yet, and the dialog then stays in Select mode.
        /// An empty string means the top level of the target tresor, which counts as root when the
        /// target tresor is default or is the root tresor. The setter raises every root-related
        /// property that reads this value.
        /// </summary>
        public string TargetFolder
        {
            get => _targetFolder;
            set
            {
                if (string.Equals(_targetFolder, value, StringComparison.Ordinal))
                {
                    return;
                }

                _targetFolder = value;
                NotifyPropertyChanged(nameof(IsMoveToRoot));
                NotifyPropertyChanged(nameof(IsMoveFolderToRoot));
                NotifyPropertyChanged(nameof(DataLocationWarningText));
                NotifyPropertyChanged(nameof(IsMoveMixedItemsToRoot));
                NotifyPropertyChanged(nameof(IsCopyToRoot));
                NotifyPropertyChanged(nameof(IsCopyFolderToRoot));
                NotifyPropertyChanged(nameof(IsCopyMixedItemsToRoot));
                NotifyPropertyChanged(nameof(TargetName));
                NotifyPropertyChanged(nameof(TargetFolder));
            }
        }

        public ICommand SelectCommand
        {
            get => _selectCommand;
            set
            {
                if (Equals(_selectCommand, value))
                {
                    return;
                }

                _selectCommand = value;
                NotifyPropertyChanged(nameof(SelectCommand));
            }
        }

        public ICommand ProceedCommand
        {
            get => _proceedCommand;
            set
            {
                if (Equals(_proceedCommand, value))
                {
                    return;
                }

                _proceedCommand = value;
                NotifyPropertyChanged(nameof(ProceedCommand));
            }
        }

        public ICommand HideCommand
        {
            get => _hideCommand;
            set
            {
                if (Equals(_hideCommand, value))
                {
                    return;
                }

                _hideCommand = value;
                NotifyPropertyChanged(nameof(HideCommand));
            }
        }

        /// <summary>
        /// Written from Core_TransferGroupStateEvent on the GUI thread as a whole percentage.
        /// </summary>
        public double ProgressPercentage
        {
            get => _progressPercentage;
            set
            {
                if (_progressPercentage == value)
                {
                    return;
                }

                _progressPercentage = value;
                NotifyPropertyChanged();
            }
        }

        public string TresorName
        {
            get => _tresorName;
            set
            {
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tresorName = value;
                NotifyPropertyChanged(nameof(TargetName));
                NotifyPropertyChanged(nameof(TresorName));
            }
        }

        public string Header
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.CloudBrowser_FileContextMenu_Move;
                    case MoveCopyOperation.Copy:
                        return Resources.CloudBrowser_FileContextMenu_Copy;
                    default:
                        return Resources.MoveCopy_WindowTitle;
                }
            }
        }

        public string ButtonText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.CloudBrowser_FileContextMenu_Move;
                    case MoveCopyOperation.Copy:
                        return Resources.CloudBrowser_FileContextMenu_Copy;
                    default:
                        return Resources.MoveCopy_SelectButton;
                }
            }
        }

        /// <summary>
        /// Which panel the dialog shows. HandleWarnings picks the starting value and ExecuteAsync
        /// switches to Progress.
        /// </summary>
        private enum Mode
        {
            Warning,
            Select,
            Progress,
            DragAndDrop
        }

        /// <summary>
        /// Private, but the setter still raises the Is*Mode flags that the view binds to.
        /// </summary>
        private Mode ViewState
        {
            get => _viewState;
            set
            {
                if (_viewState == value)
                {
                    return;
                }

                _viewState = value;
                NotifyPropertyChanged(nameof(IsWarningMode));
                NotifyPropertyChanged(nameof(IsDragAndDropMode));
                NotifyPropertyChanged(nameof(IsSelectMode));
                NotifyPropertyChanged(nameof(IsProgressMode));
                NotifyPropertyChanged(nameof(ViewState));
            }
        }

        public bool IsWarningMode => ViewState == Mode.Warning;
        public bool IsDragAndDropMode => ViewState == Mode.DragAndDrop;
        public bool IsSelectMode => ViewState == Mode.Select;
        public bool IsProgressMode => ViewState == Mode.Progress;

        public bool IsMoveCopyEnabled
        {
            get => _isMoveCopyEnabled;
            set
            {
                if (_isMoveCopyEnabled == value)
                {
                    return;
                }

                _isMoveCopyEnabled = value;
                NotifyPropertyChanged(nameof(IsMoveCopyEnabled));
            }
        }

        /// <summary>
        /// Builds the header from the lower-cased operation word. Either the single item name
        /// follows it, or, for example with MaxFileCount 3, the continuation text formatted with 3.
        /// </summary>
        public string FileNamesGui
        {
            get
            {
                var op = IsCopy
                    ? Resources.CloudBrowser_FileContextMenu_Copy.ToLower()
                    : Resources.CloudBrowser_FileContextMenu_Move.ToLower();
                var text = Resources.MoveCopy_WindowHeader.FormatSmart(op);
                if (MaxFileCount == 1)
                {
                    return text + _oneItemName;
                }

                return text + Resources.MoveCopy_MoreFilesHeaderContinuation.FormatSmart(MaxFileCount);
            }
        }

        /// <summary>
        /// Many texts and root flags depend on the operation, so all of them are raised when it
        /// changes.
        /// </summary>
        public MoveCopyOperation Operation
        {
            get => _operation;
            set
            {
                if (_operation == value)
                {
                    return;
                }

                _operation = value;
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ButtonText));
                NotifyPropertyChanged(nameof(IsCopy));
                NotifyPropertyChanged(nameof(FileNamesGui));
                NotifyPropertyChanged(nameof(IsCopyTresorIntoAnother));
                NotifyPropertyChanged(nameof(IsCopyToRoot));
                NotifyPropertyChanged(nameof(IsCopyFolderToRoot));
                NotifyPropertyChanged(nameof(DataLocationWarningText));
                NotifyPropertyChanged(nameof(IsCopyMixedItemsToRoot));
                NotifyPropertyChanged(nameof(IsMove));
                NotifyPropertyChanged(nameof(IsMoveTresorIntoAnother));
                NotifyPropertyChanged(nameof(IsMoveToRoot));
                NotifyPropertyChanged(nameof(IsMoveFolderToRoot));
                NotifyPropertyChanged(nameof(IsMoveMixedItemsToRoot));
                NotifyPropertyChanged(nameof(SharedMoveBetweenSubfoldersWarningText));
                NotifyPropertyChanged(nameof(DragAndDropWarningProceedButtonText));
                NotifyPropertyChanged(nameof(FirstLineText));
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(Operation));
            }
        }

        public bool IsCopy => Operation == MoveCopyOperation.Copy;
        public bool IsMove => Operation == MoveCopyOperation.Move;

        /// <summary>
        /// True only for moving a whole tresor into another one. A target tresor must be set, the
        /// source folder path must be empty, and the item list must be empty or hold only items
        /// with empty names. Source and target tresors must also differ. For example, a move with
        /// source path "" and no items into another tresor qualifies, while any named file does
        /// not.
        /// </summary>
        private bool IsMoveTresorIntoAnother
        {
            get
            {
                if (!IsMove)
                {
                    return false;
                }

                if (_targetTresorId == default(TresorId) ||
                    _sourceFolderPath != string.Empty ||
                    (_currentItems.Count != 0 &&
                    !_currentItems.All(item => item.SourceName.IsNullOrEmpty() && item.TargetName.IsNullOrEmpty())))
                {
                    return false;
                }

                return _sourceTresorId != _targetTresorId;
            }
        }

        /// <summary>
        /// The copy counterpart of IsMoveTresorIntoAnother, with the same conditions.
        /// </summary>
        private bool IsCopyTresorIntoAnother
        {
            get
            {
                if (!IsCopy)
                {
                    return false;
                }

                if (_targetTresorId == default(TresorId) ||
                    _sourceFolderPath != string.Empty ||
                    (_currentItems.Count != 0 &&
                    !_currentItems.All(item => item.SourceName.IsNullOrEmpty() && item.TargetName.IsNullOrEmpty())))
                {
                    return false;
                }

                return _sourceTresorId != _targetTresorId;
            }
        }

        /// <summary>
        /// Root means the target tresor is default or is the root tresor from ITresorService, and
        /// TargetFolder is empty. A non-empty folder in the root tresor is not root.
        /// </summary>
        private bool IsMoveToRoot
        {
            get
            {
                if (!IsMove)
                {
                    return false;
                }

                if (_targetTresorId == default(TresorId) ||
                    _targetTresorId == SimpleIoc.Default.GetInstance<ITresorService>().GetRootTresorId())
                {
                    return TargetFolder == string.Empty;
                }

                return false;
            }
        }

        private bool IsCopyToRoot
        {
            get
            {
                if (!IsCopy)
                {
                    return false;
                }

                if (_targetTresorId == default(TresorId) ||
                    _targetTresorId == SimpleIoc.Default.GetInstance<ITresorService>().GetRootTresorId())
                {
                    return TargetFolder == string.Empty;
                }

                return false;
            }
        }

        /// <summary>
        /// At least one folder and no files. Files only to root match neither this nor the mixed
        /// flag and take the plain between-tresors path.
        /// </summary>
        private bool IsMoveFolderToRoot => IsMoveToRoot && (_sourceFolderNames.Count >= 1 &&
                                                            _sourceFileNames.Count == 0);

        private bool IsCopyFolderToRoot => IsCopyToRoot && (_sourceFolderNames.Count >= 1 &&
                                                            _sourceFileNames.Count == 0);

        /// <summary>
        /// At least one folder and at least one file. Folders then become new tresors while files
        /// go into the root tresor.
        /// </summary>
        private bool IsMoveMixedItemsToRoot => IsMoveToRoot && (_sourceFolderNames.Count >= 1 &&
                                                                _sourceFileNames.Count >= 1);

        private bool IsCopyMixedItemsToRoot => IsCopyToRoot && (_sourceFolderNames.Count >= 1 &&
                                                                _sourceFileNames.Count >= 1);

        /// <summary>
        /// A default target against a non-default source counts as different. That is how root
        /// destinations reach the between-tresors branches of CallActionInnerAsync.
        /// </summary>
        private bool IsTransferingIntoDifferentTresor => _sourceTresorId != _targetTresorId;

        public bool IsLinkWarning
        {
            get => _isLinkWarning;
            private set
            {
                if (_isLinkWarning == value)
                {
                    return;
                }

                _isLinkWarning = value;
                NotifyPropertyChanged(nameof(IsLinkWarning));
            }
        }

        public bool IsSignLinkWarning
        {
            get => _isSignLinkWarning;
            private set
            {
                if (_isSignLinkWarning == value)
                {
                    return;
                }

                _isSignLinkWarning = value;
                NotifyPropertyChanged(nameof(IsSignLinkWarning));
            }
        }

        public bool IsLockWarning
        {
            get => _isLockWarning;
            private set
            {
                if (_isLockWarning == value)
                {
                    return;
                }

                _isLockWarning = value;
                NotifyPropertyChanged(nameof(IsLockWarning));
            }
        }

        public bool IsTrashWarning
        {
            get => _isTrashWarning;
            private set
            {
                if (_isTrashWarning == value)
                {
                    return;
                }

                _isTrashWarning = value;
                NotifyPropertyChanged(nameof(IsTrashWarning));
            }
        }

        public bool IsDragAndDropped
        {
            get => _isDragAndDropped;
            private set
            {
                if (_isDragAndDropped == value)
                {
                    return;
                }

                _isDragAndDropped = value;
                NotifyPropertyChanged(nameof(IsDragAndDropped));
            }
        }

        /// <summary>
        /// DataLocationWarningText depends on this flag, so it is raised as well.
        /// </summary>
        public bool IsDataLocationWarning
        {
            get => _isDataLocationWarning;
            private set
            {
                if (_isDataLocationWarning == value)
                {
                    return;
                }

                _isDataLocationWarning = value;
                NotifyPropertyChanged(nameof(DataLocationWarningText));
                NotifyPropertyChanged(nameof(IsDataLocationWarning));
            }
        }

        public bool IsSharedMoveBetweenSubfoldersWarning
        {
            get => _isSharedMoveBetweenSubfoldersWarning;
            private set
            {
                if (_isSharedMoveBetweenSubfoldersWarning == value)
                {
                    return;
                }

                _isSharedMoveBetweenSubfoldersWarning = value;
                NotifyPropertyChanged(nameof(IsSharedMoveBetweenSubfoldersWarning));
            }
        }

        /// <summary>
        /// HandleWarnings sets this. The warning text also depends on it, so that text is raised
        /// too.
        /// </summary>
        public bool IsSourceFolderShared
        {
            get => _isSourceFolderShared;
            set
            {
                if (_isSourceFolderShared == value)
                {
                    return;
                }

                _isSourceFolderShared = value;
                NotifyPropertyChanged(nameof(SharedMoveBetweenSubfoldersWarningText));
                NotifyPropertyChanged(nameof(IsSourceFolderShared));
            }
        }

        public bool IsTargetFolderShared
        {
            get => _isTargetFolderShared;
            set
            {
                if (_isTargetFolderShared == value)
                {
                    return;
                }

                _isTargetFolderShared = value;
                NotifyPropertyChanged(nameof(SharedMoveBetweenSubfoldersWarningText));
                NotifyPropertyChanged(nameof(IsTargetFolderShared));
            }
        }

        /// <summary>
        /// Empty when there is no warning or no source tresor. Otherwise the target data center
        /// name depends on how items land. With mixed items at root, the root tresor and current
        /// data center names are joined when they differ: root tresor in "A" and current "B" give
        /// "A, B". Folders alone use the current data center, because they become new tresors. A
        /// copy to root, or a move to root with at least one file, uses the root tresor. Every
        /// other case uses the target tresor.
        /// </summary>
        public string DataLocationWarningText
        {
            get
            {
                if (!IsDataLocationWarning || _sourceTresorId == default(TresorId))
                {
                    return string.Empty;
                }

                var sourceDcName = _coreService.Cache.Tresors[_sourceTresorId].Proto.GetLocalizedDataCenterName();
                var rootDcName =
                    _coreService.Cache.UserspaceState.DataCenter
                        .First(dc => dc.Status == UserspaceState.Types.DataCenter.Types.DataCenterStatus.Current)
                        .GetLocalizedDataCenterName();

                var rootTresorId = _tresorService.GetRootTresorId();
                // With no root tresor, the current userspace data center stands in for it.
                var rootTresor = rootTresorId == default(TresorId)
                    ? rootDcName
                    : _coreService.Cache.Tresors[_tresorService.GetRootTresorId()].Proto.GetLocalizedDataCenterName();
                string targetDcName;

                if (IsCopyMixedItemsToRoot || IsMoveMixedItemsToRoot)
                {
                    targetDcName = rootTresor != rootDcName ? rootTresor + ", " + rootDcName : rootTresor;
                }
                else if (IsCopyFolderToRoot || IsMoveFolderToRoot)
                {
                    targetDcName = rootDcName;
                }
                else if (IsCopyToRoot || IsMoveToRoot && _sourceFileNames.Count > 0)
                {
                    targetDcName = rootTresor;
                }
                else
                {
                    targetDcName = _coreService.Cache.Tresors[_targetTresorId].Proto.GetLocalizedDataCenterName();
                }

                // A bullet prefix is added, and the move or copy template is chosen, each filled
                // with source then target names.
                return "● " + (IsMove
                           ? Resources.MoveCopy_DataLocationWarning.FormatSmart(sourceDcName, targetDcName)
                           : Resources.MoveCopy_DataLocationWarning_Copy.FormatSmart(sourceDcName, targetDcName));
            }
        }

        /// <summary>
        /// When both sides are shared, the shared-to-shared text for move or copy is used. When
        /// only the source is shared, the move-from-shared text is used for both operations.
        /// Otherwise the move-to-shared or copy variant is used. A bullet prefix is added.
        /// </summary>
        public string SharedMoveBetweenSubfoldersWarningText => "● " + (IsSourceFolderShared
                                                                    && IsTargetFolderShared
                                                                    ? (IsMove
                                                                      ? Resources
                                                                         .Subfolder_MoveCopy_Warning_MoveFromSharedToShared
                                                                      : Resources
                                                                         .Subfolder_MoveCopy_Warning_MoveFromSharedToShared_Copy)
                                                                    : IsSourceFolderShared
                                                                       ? Resources
                                                                          .Subfolder_MoveCopy_Warning_MoveFromShared
                                                                       : (IsMove
                                                                         ? Resources
                                                                            .Subfolder_MoveCopy_Warning_MoveToShared
                                                                         : Resources
                                                                            .Subfolder_MoveCopy_Warning_MoveToShared_Copy));

        /// <summary>
        /// Counts the selected files and folders, and is never below 1. FileNamesGui and
        /// FirstLineText format it, so both are raised.
        /// </summary>
        public int MaxFileCount
        {
            get => _maxFileCount;
            set
            {
                if (_maxFileCount == value)
                {
                    return;
                }

                _maxFileCount = value;
                NotifyPropertyChanged(nameof(FileNamesGui));
                NotifyPropertyChanged(nameof(FirstLineText));
                NotifyPropertyChanged(nameof(MaxFileCount));
            }
        }

        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value))
                {
                    return;
                }

                _cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        public ICommand ConflictResolveKeepBoth
        {
            get => _conflictResolveKeepBoth;
            set
            {
                if (Equals(_conflictResolveKeepBoth, value))
                {
                    return;
                }

                _conflictResolveKeepBoth = value;
                NotifyPropertyChanged(nameof(ConflictResolveKeepBoth));
            }
        }

        public ICommand ConflictResolveSkip
        {
            get => _conflictResolveSkip;
            set
            {
                if (Equals(_conflictResolveSkip, value))
                {
                    return;
                }

                _conflictResolveSkip = value;
                NotifyPropertyChanged(nameof(ConflictResolveSkip));
            }
        }

        public ICommand ConflictResolveResolve
        {
            get => _conflictResolveResolve;
            set
            {
                if (Equals(_conflictResolveResolve, value))
                {
                    return;
                }

                _conflictResolveResolve = value;
                NotifyPropertyChanged(nameof(ConflictResolveResolve));
            }
        }

        /// <summary>
        /// Turning this on shows the conflict panel. NoConflict is its inverse and is raised with
        /// it.
        /// </summary>
        public bool ConflictDetectedMode
        {
            get => _conflictDetectedMode;
            set
            {
                if (_conflictDetectedMode == value)
                {
                    return;
                }

                _conflictDetectedMode = value;
                NotifyPropertyChanged(nameof(NoConflict));
                NotifyPropertyChanged(nameof(ConflictDetectedMode));
            }
        }

        public bool NoConflict => !ConflictDetectedMode;

        public string FirstLineText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.MoveCopy_MovingItems.FormatSmart(MaxFileCount);
                    case MoveCopyOperation.Copy:
                        return Resources.MoveCopy_CopyingItems.FormatSmart(MaxFileCount);
                    default:
                        return "";
                }
            }
        }

        public string DragAndDropWarningMessageText
        {
            get => _dragAndDropWarningMessageText;
            set
            {
                if (string.Equals(_dragAndDropWarningMessageText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _dragAndDropWarningMessageText = value;
                NotifyPropertyChanged(nameof(DragAndDropWarningMessageText));
            }
        }

        public string DragAndDropWarningProceedButtonText
        {
            get { return IsMove ? Resources.CloudBrowser_FileContextMenu_Move : Resources.CloudBrowser_FileContextMenu_Copy; }
        }

        /// <summary>
        /// A chosen folder gives its last path segment. Otherwise a private target tresor shows the
        /// navigation label and any other tresor shows TresorName. When the target tresor is not in
        /// the cache, it is not treated as private.
        /// </summary>
        public string TargetName
        {
            get
            {
                bool isPrivateTresor = false;
                if (_coreService.Cache.Tresors.TryGetValue(_targetTresorId, out var tresorState))
                {
                    isPrivateTresor = tresorState.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Private;
                }

                if (!string.IsNullOrEmpty(TargetFolder))
                {
                    return RelPathUtils.GetFileName(TargetFolder);
                }

                if (isPrivateTresor)
                {
                    return Resources.MainWindow_Navigation_Tresors;
                }

                return TresorName;
            }
        }

        public string ProgressText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.MoveCopyRename_Items_Moved.FormatSmart(CompletedItemsCount, AllItemsCount);
                    case MoveCopyOperation.Copy:
                        return Resources.MoveCopyRename_Items_Copied.FormatSmart(CompletedItemsCount, AllItemsCount);
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Hidden until the core reports a non-zero item total.
        /// </summary>
        public bool IsProgressTextVisible => AllItemsCount != 0;

        /// <summary>
        /// Under one second shows the estimating text. Above 60 seconds shows minutes through
        /// Math.Round, which rounds halves to even: 150 s is 2.5 min and shows as 2. Exactly 60 s
        /// still shows seconds.
        /// </summary>
        public string RemainingTimeText
        {
            get
            {
                if (RemainingTime.TotalSeconds < 1)
                {
                    return Resources.MoveCopyRename_Estimating;
                }

                if (RemainingTime.TotalSeconds > 60)
                {
                    return Resources.MoveCopyRename_TimeLeft_Min.FormatSmart(Math.Round(RemainingTime.TotalMinutes));
                }

                return Resources.MoveCopyRename_TimeLeft_Sec.FormatSmart(RemainingTime.TotalSeconds);
            }
        }

        public TimeSpan RemainingTime
        {
            get => _remainingTime;
            set
            {
                if (TimeSpan.Equals(_remainingTime, value))
                {
                    return;
                }

                _remainingTime = value;
                NotifyPropertyChanged(nameof(RemainingTimeText));
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// ProgressText and IsProgressTextVisible read this total, so both are raised.
        /// </summary>
        public ulong AllItemsCount
        {
            get => _allItemsCount;
            private set
            {
                if (_allItemsCount == value)
                {
                    return;
                }

                _allItemsCount = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged(nameof(IsProgressTextVisible));
                NotifyPropertyChanged();
            }
        }

        public ulong CompletedItemsCount
        {
            get => _completedItemsCount;
            private set
            {
                if (_completedItemsCount == value)
                {
                    return;
                }

                _completedItemsCount = value;
                NotifyPropertyChanged(nameof(ProgressText));
                NotifyPropertyChanged();
            }
        }

        // For design mode only
        public MoveCopyViewModel()
            : base(null)
        {
            // Sample values for the designer. The base gets a null core service here, so nothing
            // in this constructor may touch _coreService.
            ViewState = Mode.Select;
            MaxFileCount = 7;
            TargetFolder = "Folder";
            ConflictDetectedMode = true;
        }

        /// <summary>
        /// SimpleIoc uses this attribute to pick this constructor when it resolves the view model.
        /// </summary>
        [PreferredConstructor]
        public MoveCopyViewModel(ICoreService coreService, ITransferService transferService,
            IDialogService dialogService, IAbTestService abTestService, ITresorService tresorService)
            : base(coreService)
        {
            _transferService = transferService;
            _dialogService = dialogService;
            _abTestService = abTestService;
            _tresorService = tresorService;
            // Moves between tresors are allowed only when CanDeletePermanently reports no error.
            _canUseMoveBetweenTresors = !_coreService.Cache.UserspaceState.CanDeletePermanently.IsError();
            // Unsubscribed in OnNavigatedFromAsync, so every transfer state event reaches this
            // instance until the dialog is left.
            _coreService.Core.TransferGroupStateEvent += Core_TransferGroupStateEvent;

            InitCommands();
        }

        private void InitCommands()
        {
            // Called through the command, CancelAsync gets the command parameter. Transfer groups
            // are removed only when that parameter is the boolean true.
            CancelCommand = new AsyncDelegateCommand(CancelAsync);
            ProceedCommand = new DelegateCommand(_ =>
            {
                // Reached from the Warning and DragAndDrop panels. With a known target,
                // ExecuteAsync switches to Progress itself. Without one, the tree stays shown so
                // the user can pick a destination.
                ViewState = Mode.Select;
                if (TargetFolder != null)
                {
                    TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(), new MoveCopyErrorHandler(VmId));
                }
            });
            ConflictResolveKeepBoth = new AsyncDelegateCommand(async (a) =>
            {
                // The response is stored before ExecuteAsync runs, so the metric logged at the end
                // reports it. KeepBoth applies to files and folders alike.
                _conflictResponse = "rename";
                ConflictDetectedMode = false;
                // Task.Run starts ExecuteAsync off the GUI thread. ExecuteAsync is passed to
                // FireAndForgetSafeAsync with this dialog's error handler instead of being awaited
                // here.
                await Task.Run(() =>
                {
                    TaskUtilities.FireAndForgetSafeAsync(
                        ExecuteAsync(FileCollisionHandling.Keepboth, DirectoryCollisionHandling.Keepboth),
                        new MoveCopyErrorHandler(VmId));
                });
            });
            ConflictResolveSkip = new AsyncDelegateCommand(async (a) =>
            {
                _conflictResponse = "skip";
                // Skip does not call ExecuteAsync again. The conflicted items stay untransferred
                // and the dialog closes with a true result.
                LogMetric("skip");
                await DispatcherExtensions.RunOnGuiAsync(() => { _dialogService.CloseLastDialog(true); },
                    DispatcherPriority.ApplicationIdle);
            });
            ConflictResolveResolve = new AsyncDelegateCommand(async (_) =>
            {
                // Unlike KeepBoth, folder collisions use Rename, while file collisions still keep
                // both.
                _conflictResponse = "resolve";
                ConflictDetectedMode = false;
                await Task.Run(() =>
                {
                    TaskUtilities.FireAndForgetSafeAsync(
                        ExecuteAsync(FileCollisionHandling.Keepboth, DirectoryCollisionHandling.Rename),
                        new MoveCopyErrorHandler(VmId));
                });
            });
            // A node that is still being renamed is chosen only after RenameFinished, with its
            // final path. Root and IsZenlaVoem nodes map to an empty relPath.
            SelectCommand = new DelegateCommand(_ =>
            {
                var selectedItem = ClassicTreeItemViewModel.FindSelectedItemViewModel(Items);
                if (selectedItem == null)
                {
                    return;
                }

                if (selectedItem.IsAlreadyRenaming)
                {
                    // Editing stays disabled until Item_RenameFinished turns it back on.
                    IsModifyEnabled = false;
                    selectedItem.RenameFinished += Item_RenameFinished;
                    return;
                }

                var relPath = (selectedItem.IsRoot || selectedItem.IsZenlaVoem)
                    ? string.Empty
                    : selectedItem.RelPath;
                ItemChosen(selectedItem.TresorId, relPath);
            });
            HideCommand = new DelegateCommand(_ => { _dialogService.CloseLastDialog(); });
        }

        private void Item_RenameFinished(TreeViewItemViewModelBase sender, string obj)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Detached first, so the handler runs once per rename and a later rename of the
                // same node does not pick it again.
                sender.RenameFinished -= Item_RenameFinished;
                var relPath = sender.IsRoot
                    ? string.Empty
                    : sender.RelPath;
                ItemChosen(sender.TresorId, relPath);
                IsModifyEnabled = true;
            }, new CommonErrorHandler());
        }

        /// <summary>
        /// Returns early and leaves the view empty when the parameter has the wrong type or the
        /// source tresor is not cached. Operation and the source lists are set before TargetFolder,
        /// so the properties its setter raises have their inputs. HandleWarnings runs only after
        /// every warning flag is set, because it reads them to choose the view state.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            if (!(parameter is MoveCopyModelInputParameters inputParameters) ||
                !_coreService.Cache.Tresors.ContainsKey(inputParameters.SourceTresorId))
            {
                return;
            }

            Initializing = true;
            Operation = inputParameters.Operation;
            _sourceTresorId = inputParameters.SourceTresorId;
            _sourceFolderPath = inputParameters.SourceFolderPath;
            _sourceFileNames = inputParameters.SourceFileNames;
            _sourceFolderNames = inputParameters.SourceFolderNames;
            _source = inputParameters.Source;
            // Each name becomes an item with the same source and target name, files first and then
            // folders.
            _currentItems = _sourceFileNames.Select(NameToItem).ToList();
            _currentItems.AddRange(_sourceFolderNames.Select(NameToItem).ToList());
            _targetTresorId = inputParameters.TargetTresorId;
            TargetFolder = inputParameters.TargetFolder;

            // A whole tresor or a bare source folder with no names counts as one item. For
            // example, 0 files and 0 folders give 1, and 2 files and 1 folder give 3.
            MaxFileCount = Math.Max(_sourceFileNames.Count + _sourceFolderNames.Count, 1);
            var tresorState = _coreService.Cache.Tresors[_sourceTresorId];
            _sourceContainerId = tresorState.Proto.ContainerId;
            // Link, sign-link and lock warnings apply only to moves, because a copy leaves the
            // source in place.
            IsLinkWarning = IsMove &&
                            (inputParameters.HasActiveLiveLinkInSource ||
                             inputParameters.HasActiveInvitationLinkInSource);
            IsSignLinkWarning = IsMove && inputParameters.HasActiveSignLinkInSource;
            IsLockWarning = IsMove && inputParameters.HasActiveLockInSource;
            // Only a whole-tresor move, with no folder path and no items, warns about a non-empty
            // trash.
            IsTrashWarning = IsMove && _sourceFolderPath == string.Empty
                                    && _currentItems.Count == 0 && tresorState.Proto.TrashSize != 0UL;
            IsDragAndDropped = inputParameters.Source == MetricsSource.DragAndDrop;
            HandleWarnings(tresorState);

            // The tree is built only when no target came in. Copies, and moves that may cross
            // tresors, list every tresor; other moves list only the source tresor.
            if (TargetFolder == null)
            {
                if (IsMove && _canUseMoveBetweenTresors || IsCopy)
                {
                    LoadAllTresors();
                }
                else
                {
                    LoadSourceTresor();
                }
            }

            await NavigateToSourceAsync();
            Initializing = false;

            // For 2 or more items the title shows the count, for one item it names that file or
            // folder, and for none it names the source tresor.
            if (IsDragAndDropped)
            {
                int count = _sourceFileNames.Count + _sourceFolderNames.Count;
                if (count > 1)
                {
                    DragAndDropWarningMessageText = IsMove
                        ? Resources.MoveConfirm_Title_MultipleItems.FormatSmart(count)
                        : Resources.CopyConfirm_Title_MultipleItems.FormatSmart(count);
                }
                else if (count == 1)
                {
                    DragAndDropWarningMessageText = IsMove
                        ? Resources.MoveConfirm_Title.FormatSmart(
                            _sourceFileNames.Count == 0 ? _sourceFolderNames[0] : _sourceFileNames[0])
                        : Resources.CopyConfirm_Title.FormatSmart(
                            _sourceFileNames.Count == 0 ? _sourceFolderNames[0] : _sourceFileNames[0]);
                }
                else if (count == 0)
                {
                    DragAndDropWarningMessageText = IsMove
                        ? Resources.MoveConfirm_Title.FormatSmart(_coreService.Cache.Tresors[_sourceTresorId].Proto.Name)
                        : Resources.CopyConfirm_Title.FormatSmart(_coreService.Cache.Tresors[_sourceTresorId].Proto.Name);
                } 
            }
            
            // HandleWarnings left the dialog in Progress only with a known target, no listed
            // warnings and no drag-and-drop, so the transfer starts right away.
            if (IsProgressMode)
            {
                TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(), new MoveCopyErrorHandler(VmId));
            }
        }

        /// <summary>
        /// Recomputes the shared-folder and data-location flags, the single item name and the view
        /// state. Both navigation and ItemChosen call it, the latter with isAfterSelect set to
        /// true.
        /// </summary>
        private void HandleWarnings(ProtoWrapper<TresorState> sourceTresor, bool isAfterSelect = false)
        {
            if (_sourceFolderNames.Count > 0)
            {
                foreach (var folderName in _sourceFolderNames)
                {
                    // ORed with the previous value, so once a source folder is found shared, the
                    // flag stays true for this instance. The loop stops at the first shared
                    // folder.
                    IsSourceFolderShared = IsSourceFolderShared ||
                                           SubfolderUtil.IsThisOrParentShared(_sourceTresorId,
                                               $"{_sourceFolderPath}/{folderName}");
                    if (IsSourceFolderShared)
                    {
                        break;
                    }
                }
            }
            else
            {
                IsSourceFolderShared = SubfolderUtil.IsThisOrParentShared(_sourceTresorId, _sourceFolderPath);
            }

            // Only for a cached target tresor. When source and target share the tresor and the
            // same parent subfolder, the shared flags are left unchanged. Otherwise a move warns
            // when either side is shared, and a copy only when the target is shared.
            if (_targetTresorId != default(TresorId) && _coreService.Cache.Tresors.ContainsKey(_targetTresorId))
            {
                var targetTresor = _coreService.Cache.Tresors[_targetTresorId];
                IsDataLocationWarning = sourceTresor.Proto.DatacenterId != targetTresor.Proto.DatacenterId;
                var sourceParentSubfolder = SubfolderUtil.GetParentSubfolder(_sourceTresorId, _sourceFolderPath, true);
                var targetParentSubfolder = SubfolderUtil.GetParentSubfolder(_targetTresorId, TargetFolder, true);
                if (_sourceTresorId != _targetTresorId || sourceParentSubfolder != targetParentSubfolder)
                {
                    IsTargetFolderShared = SubfolderUtil.IsThisOrParentShared(_targetTresorId, TargetFolder);
                    IsSharedMoveBetweenSubfoldersWarning = IsMove
                        ? (IsSourceFolderShared || IsTargetFolderShared)
                        : IsTargetFolderShared;
                }
            }
            else if (isAfterSelect)
            {
                // The branch for a default target tresor, that is the root, after the user has
                // picked it.
                var rootDatacenterId = _coreService.Cache.UserspaceState.DataCenter.First(dc =>
                    dc.Status == UserspaceState.Types.DataCenter.Types.DataCenterStatus.Current).DatacenterId;
                // Files go into the root tresor, so they are compared against its data center, or
                // the current one when there is no root tresor. Folders become new tresors, so
                // they are compared against the current data center. For example, source in "X",
                // root tresor in "X", current "Y" and one folder give a warning.
                var rootTresorDatacenterId =
                    _tresorService.GetRootTresorId() != default(TresorId)
                        ? _coreService.Cache.Tresors[_tresorService.GetRootTresorId()].Proto?.DatacenterId
                        : rootDatacenterId;
                var isFileCopiedToDifferentPlace = _sourceFileNames.Count > 0 &&
                                                   (rootTresorDatacenterId != sourceTresor.Proto.DatacenterId);
                var isFolderCopiedToDifferentPlace = _sourceFolderNames.Count > 0 &&
                                                     (rootDatacenterId != sourceTresor.Proto.DatacenterId);
                IsDataLocationWarning = isFileCopiedToDifferentPlace || isFolderCopiedToDifferentPlace;
                // At root there is no target subfolder, so only a shared source can raise this
                // warning, and only for a move.
                IsSharedMoveBetweenSubfoldersWarning = IsMove && IsSourceFolderShared;
            }

            // The single name comes from the file, else the folder, else the last segment of the
            // source path, else the tresor name.
            if (MaxFileCount == 1)
            {
                if (_sourceFileNames.Count == 1)
                {
                    _oneItemName = _sourceFileNames[0];
                }
                else if (_sourceFolderNames.Count == 1)
                {
                    _oneItemName = _sourceFolderNames[0];
                }
                else if (!string.IsNullOrEmpty(_sourceFolderPath))
                {
                    _oneItemName = RelPathUtils.GetFileName(_sourceFolderPath);
                }
                else
                {
                    _oneItemName = sourceTresor.Proto.Name;
                }
            }

            // Priority: no target means Select, any of the listed warnings means Warning,
            // drag-and-drop means DragAndDrop, and everything else means Progress.
            if (TargetFolder == null)
            {
                ViewState = Mode.Select;
            }
            else if (IsLinkWarning || IsLockWarning || IsTrashWarning ||
                     IsSharedMoveBetweenSubfoldersWarning || IsDataLocationWarning)
            {
                ViewState = Mode.Warning;
            }
            else if(IsDragAndDropped)
            {
                ViewState = Mode.DragAndDrop;
            }
            else
            {
                ViewState = Mode.Progress;
            }
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            if (!_isFinished)
            {
                // Passing false closes the dialog and logs the cancel metric, but leaves any
                // transfer groups running.
                await CancelAsync(false);
            }

            _coreService.Core.TransferGroupStateEvent -= Core_TransferGroupStateEvent;
        }

        /// <summary>
        /// Closes this dialog by VmId. Transfer groups are removed only for a true argument while a
        /// group is being waited on. With several folder-to-root groups, each is removed and
        /// failures are ignored. Otherwise only the current group is removed.
        /// </summary>
        private async Task CancelAsync(object arg)
        {
            _dialogService.CloseLastDialog<MoveCopyViewModel>(vmId: VmId);
            if (arg is bool isLogged && isLogged)
            {
                if (_currentTranferGroudId != default(Id))
                {
                    if (_ongoingTransfers != null && _ongoingTransfers.Count > 1)
                    {
                        foreach (var transfer in _ongoingTransfers)
                        {
                            try
                            {
                                await _coreService.Core.RemoveTransferGroupAsync(transfer.Id);
                            }
                            catch (Exception)
                            {
                                //Do nothing.
                            }
                        }
                    }
                    else
                    {
                        await _coreService.Core.RemoveTransferGroupAsync(_currentTranferGroudId);
                    }
                }
            }

            // The metric label follows the panel that was shown when the user cancelled. LogMetric
            // ignores it when a result was already sent, or when the operation is a copy.
            var dialog = string.Empty;
            switch (ViewState)
            {
                case Mode.Select:
                    dialog = "destination_chooser_canceled";
                    break;
                case Mode.Warning:
                case Mode.DragAndDrop:
                    dialog = "warning_canceled";
                    break;
                case Mode.Progress:
                    dialog = "cancel";
                    break;
            }

            LogMetric(dialog);
        }

        /// <summary>
        /// The first attempt uses Cancel for both kinds of collision, so clashes come back as
        /// TresorCollision states instead of being resolved. The conflict commands call it again
        /// with other handling.
        /// </summary>
        private async Task ExecuteAsync(FileCollisionHandling collisionHandlingFile = FileCollisionHandling.Cancel,
            DirectoryCollisionHandling collisionHandlingFolder = DirectoryCollisionHandling.Cancel)
        {
            if (TargetFolder == null)
            {
                return;
            }

            // Without a cached target tresor, which is the root level, the navigation label is
            // used as the target name.
            TresorName = _coreService.Cache.Tresors.ContainsKey(_targetTresorId)
                ? _coreService.Cache.Tresors[_targetTresorId].Proto.Name
                : Resources.MainWindow_Navigation_Tresors;
            ViewState = Mode.Progress;

            var tupleResult = await CallActionInnerAsync(collisionHandlingFile, collisionHandlingFolder);
            var (_, transferStates) = tupleResult;
            // Any TresorCollision state routes to the conflict panel, even when other states carry
            // different errors.
            var conflictedItems = transferStates.Where(x => x.Error.Code == ErrorCode.TresorCollision)
                .ToList();
            if (conflictedItems.Count > 0)
            {
                // Each conflicted state is reduced to its last path segment, so a retry resends
                // only those names.
                _currentItems = conflictedItems.Select(TransferStateToItem).ToList();
                await HandleConflictsAsync(conflictedItems);
            }
            else if (tupleResult.GetOneError().IsError())
            {
                await HandleErrorsAsync(tupleResult);
            }
            else
            {
                // After a successful whole-tresor move, the now emptied source tresor is removed.
                if (IsMoveTresorIntoAnother)
                {
                    await SimpleIoc.Default.GetInstance<ITresorService>()
                        .RemoveTresorSilentlyAsync(_sourceTresorId);
                }

                LogMetric("success");
                _isFinished = true;
                // The dialog closes on the GUI thread with a true result before the success toast
                // is shown.
                await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.CloseLastDialog<MoveCopyViewModel>(true, VmId),
                    DispatcherPriority.ApplicationIdle);

                ShowToast();
            }
        }

        /// <summary>
        /// Used when source and target tresor are the same. Choosing the source folder itself
        /// throws a MoveCopyException. MoveAsync gets the target tresor id and CopyAsync the source
        /// id, which are equal on this path. CopyAsync receives only the file collision mode.
        /// </summary>
        private async Task StartTransferInTresorAsync(FileCollisionHandling collisionHandling, DirectoryCollisionHandling directoryCollisionHandling)
        {
            if (TargetFolder == _sourceFolderPath)
            {
                throw new MoveCopyException(GetMoveErrorTitle(), Resources.MoveCopy_SameFolderSelectedError);
            }

            if (IsMove)
            {
                var tuple = await _coreService.Core.MoveAsync(_targetTresorId, _sourceFolderPath, TargetFolder,
                    _currentItems.AsReadOnly(), collisionHandling, directoryCollisionHandling);
                _currentTranferGroudId = tuple.Result;
            }
            else
            {
                var tuple = await _coreService.Core.CopyAsync(_sourceTresorId, _sourceFolderPath, TargetFolder,
                    _currentItems.AsReadOnly(), collisionHandling);
                _currentTranferGroudId = tuple.Result;
            }

            return;
        }
        
        private async Task StartTransferBetweenTresorsAsync(FileCollisionHandling fileCollisionHandling, DirectoryCollisionHandling directoryCollisionHandling)
        {
            // A root destination arrives as a default id and is replaced by the root tresor id.
            // The field keeps the new value, so the wait in CallActionInnerAsync and later checks
            // use it.
            if (_targetTresorId == default(TresorId))
            {
                _targetTresorId = SimpleIoc.Default.GetInstance<ITresorService>().GetRootTresorId();
            }

            if (IsMove)
            {
                var tuple = await _coreService.Core.MoveBetweenTresorsAsync(_sourceTresorId.Value, _sourceFolderPath,
                    _targetTresorId.Value, TargetFolder, _currentItems.AsReadOnly(), fileCollisionHandling, directoryCollisionHandling);
                _currentTranferGroudId = tuple.Result; 
            }
            else
            {
                var tuple = await _coreService.Core.CopyBetweenTresorsAsync(_sourceTresorId.Value, _sourceFolderPath,
                    _targetTresorId.Value, TargetFolder, _currentItems.AsReadOnly(), fileCollisionHandling, directoryCollisionHandling);
                _currentTranferGroudId = tuple.Result;
            }

            return;
        }

        /// <summary>
        /// The whole source tresor becomes a folder named after it inside TargetFolder of the
        /// target tresor. The name is first passed through SuggestValidPathElementAsync. The path
        /// returned by CreateDirectoryWithCollisionHandlingAsync, not the requested one, is the
        /// transfer destination. Returns false only when creating that folder hit TresorCollision;
        /// any other core error is rethrown.
        /// </summary>
        private async Task<bool> StartTransferTresorIntoAnotherAsync(FileCollisionHandling fileCollisionHandling, DirectoryCollisionHandling directoryCollisionHandling)
        {
            var tresorName = _coreService.Cache.Tresors[_sourceTresorId].Proto.Name;

            tresorName = (await CoreBase.SuggestValidPathElementAsync(tresorName)).Result.Path;
            try
            {
                var tuple = await _coreService.Core.CreateDirectoryWithCollisionHandlingAsync(_targetTresorId, RelPathUtils.Combine(TargetFolder, tresorName), directoryCollisionHandling);
              
                if (IsMove)
                {
                    var transferResult = await _coreService.Core.MoveBetweenTresorsAsync(_sourceTresorId.Value, _sourceFolderPath,
                        _targetTresorId.Value, tuple.Result.Path, fileCollisionHandling: fileCollisionHandling, directoryCollisionHandling: directoryCollisionHandling);
                    _currentTranferGroudId = transferResult.Result;
                }
                else
                {
                    var transferResult = await _coreService.Core.CopyBetweenTresorsAsync(_sourceTresorId.Value, _sourceFolderPath,
                        _targetTresorId.Value, tuple.Result.Path, fileCollisionHandling: fileCollisionHandling, directoryCollisionHandling: directoryCollisionHandling);
                    _currentTranferGroudId = transferResult.Result;
                }
            }
            catch (CoreException x)
            {
                if (x.Result.Topic.Type == Topic.Types.Type.CreateDirectoryWithCollisionHandlingResult
                    && x.Error.Code == ErrorCode.TresorCollision)
                {
                    return false;
                }

                throw;
            }

            return true;

        }

        /// <summary>
        /// Each selected folder becomes a new tresor named after it, and that folder's contents are
        /// moved or copied into it. A free-plan ban throws before anything is created, and the
        /// tresor limit is checked before each creation. All groups are awaited together. Any task
        /// with an exception is logged, and the method then throws. The returned tuple is empty, so
        /// ExecuteAsync sees no conflicts or errors.
        /// </summary>
        private async Task<Tuple<TransferGroupState, List<TransferState>>> StartTransferFoldersToRootAsync(FileCollisionHandling fileCollisionHandling, DirectoryCollisionHandling directoryCollisionHandling)
        {
            _ongoingTransfers = new List<ProtoWrapper<TransferGroupState>>();
            var us = _coreService.Cache.UserspaceState;
            if (us.CanCreateTresor == ErrorCode.ProhibitTresorCreationFreePlan)
            {
                throw new MoveCopyException(Resources.Tresor_Create_PolicyConflict, Resources.Tresor_Create_PolicyConflictDesc);
            }

            var tuple = new Tuple<TransferGroupState, List<TransferState>>(new TransferGroupState(),
                new List<TransferState>());
            foreach (var folderName in _sourceFolderNames)
            {
                if (us.CanCreateTresor == ErrorCode.TresorLimitReached)
                {
                    throw new MoveCopyException(GetMoveErrorTitle(), Resources.FeatureLimit_TresorLimit.FormatSmart(us.MaximumTresorCount));
                }
                var createTresorTuple = await _coreService.Core.CreateTresorAsync(folderName);

                if (IsMove)
                {
                    var moveTuple = await _coreService.Core.MoveBetweenTresorsAsync(_sourceTresorId.Value, RelPathUtils.Combine(_sourceFolderPath, folderName),
                                createTresorTuple.Result, fileCollisionHandling: fileCollisionHandling, directoryCollisionHandling: directoryCollisionHandling);
                    // With one folder, _ongoingTransfers has a single entry, so progress uses this
                    // id. With several, the last id is kept here and the list drives progress.
                    _currentTranferGroudId = moveTuple.Result;
                    _ongoingTransfers.Add(await _coreService.Core.GetTransferGroupStateAsync(moveTuple.Result));
                }
                else
                {
                    var copyTuple = await _coreService.Core.CopyBetweenTresorsAsync(_sourceTresorId.Value, RelPathUtils.Combine(_sourceFolderPath, folderName),
                                createTresorTuple.Result, fileCollisionHandling: fileCollisionHandling, directoryCollisionHandling: directoryCollisionHandling);
                    _currentTranferGroudId = copyTuple.Result;
                    _ongoingTransfers.Add(await _coreService.Core.GetTransferGroupStateAsync(copyTuple.Result));
                }
                
            }
            var tasks = new List<Task>();
            foreach (var transfer in _ongoingTransfers)
            {
                tasks.Add(_transferService.WaitTransferResultAsync(_targetTresorId, transfer.Id));
            }

            await Task.WhenAll(tasks);
            bool fail = false;
            foreach (var task in tasks)
            {
                if (task.Exception != null)
                {
                    fail = true;
                    await App.Current.Logger.LogErrorAsync("failed to move some folders to root", task.Exception);
                }
            }

            if (fail)
            {
                throw new MoveCopyException(GetMoveErrorTitle());
            }

            return tuple;
        }

        /// <summary>
        /// Picks the transfer path. Same tresor goes in-tresor. A whole tresor goes into another
        /// tresor, but not into the root level. Folders only to root return the folders-to-root
        /// result directly. Mixed items to root first make tresors from folders, then send the
        /// files. Everything else goes between tresors. All paths except folders-only then wait on
        /// _currentTranferGroudId.
        /// </summary>
        private async Task<Tuple<TransferGroupState, List<TransferState>>> CallActionInnerAsync(FileCollisionHandling collisionHandlingFile, DirectoryCollisionHandling collisionHandlingFolder)
        {
            if (!_stopwatch.IsRunning)
            {
                _stopwatch.Start();
            }
            if (!IsTransferingIntoDifferentTresor)
            {
                await StartTransferInTresorAsync(collisionHandlingFile, collisionHandlingFolder);
            }
            else if (IsCopyTresorIntoAnother || IsMoveTresorIntoAnother)
            {
                if (_targetTresorId == default(TresorId) || _targetTresorId == _tresorService.GetRootTresorId())
                {
                    throw new MoveCopyException(GetMoveErrorTitle(), Resources.MoveCopy_SameFolderSelectedError);
                }

                bool hasSucceeded = await StartTransferTresorIntoAnotherAsync(collisionHandlingFile, collisionHandlingFolder);
                if (!hasSucceeded)
                {
                    // A folder collision is turned into a synthetic directory TresorCollision
                    // state, so ExecuteAsync shows the conflict panel instead of an error.
                    return new Tuple<TransferGroupState, List<TransferState>>(new TransferGroupState(), new List<TransferState>() {
                            new TransferState() {
                                FinalRelPath = RelPathUtils.Combine(
                                    _coreService.Cache.Tresors[_sourceTresorId].Proto.Name, TargetFolder),
                                IsDirectory = true,
                                Error = new Error { Code = ErrorCode.TresorCollision }
                            }
                        });
                }

            }
            else
            {
                if (IsMoveFolderToRoot || IsCopyFolderToRoot)
                {
                    return await StartTransferFoldersToRootAsync(collisionHandlingFile, collisionHandlingFolder);
                }

                if (IsMoveMixedItemsToRoot || IsCopyMixedItemsToRoot)
                {
                    await StartTransferFoldersToRootAsync(collisionHandlingFile, collisionHandlingFolder);
                    // For example, with 2 folders and 3 files, two new tresors are created, then
                    // one transfer sends the 3 files into the root tresor. Clearing the folder
                    // list makes later checks and the metric see files only.
                    _currentItems = _sourceFileNames.Select(NameToItem).ToList();
                    _sourceFolderNames = new List<string>();
                    await StartTransferBetweenTresorsAsync(collisionHandlingFile, collisionHandlingFolder);
                }
                else
                {
                    if (IsMoveToRoot || IsCopyToRoot)
                    {
                        // Moving or copying a whole tresor as items to the root level is rejected
                        // as the same location.
                        if (_sourceFolderPath == string.Empty && _currentItems.Count == 0)
                        {
                            throw new MoveCopyException(GetMoveErrorTitle(), Resources.MoveCopy_SameFolderSelectedError);
                        }
                    }
                    await StartTransferBetweenTresorsAsync(collisionHandlingFile, collisionHandlingFolder);
                }
            }

            var returnTuple = await _transferService.WaitTransferResultAsync(_targetTresorId, _currentTranferGroudId);
            _currentTranferGroudId = default(Id);
            return returnTuple;
        }

        /// <summary>
        /// Core events may arrive off the GUI thread, so the bound values are set through RunOnGui.
        /// With several ongoing groups, the matching entry is replaced, totals are summed and the
        /// largest remaining time wins. For example, 4 of 10 done with 20 s left and 6 of 30 done
        /// with 50 s left give 10 of 40, 25 % and 50 s. Otherwise only events for the current group
        /// count. The Floor turns 2 of 3 into 66.
        /// </summary>
        private void Core_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            if (_ongoingTransfers?.Count > 1)
            {
                for (var i = 0; i < _ongoingTransfers.Count; i++)
                {
                    if (arg.Id == _ongoingTransfers[i].Id)
                    {
                        _ongoingTransfers[i] = arg;
                    }
                }
                ulong allItems = 0;
                ulong completedItems = 0;
                UInt64 timeRemaining = 0;

                foreach (var task in _ongoingTransfers)
                {
                    allItems += task.Proto.AllItems;
                    completedItems += task.Proto.CompletedItems;
                    if (timeRemaining < task.Proto.RemainingTime)
                    {
                        timeRemaining = task.Proto.RemainingTime;
                    }
                }
                DispatcherExtensions.RunOnGui(() =>
                {
                    ProgressPercentage = Math.Floor((completedItems / (double)allItems) * 100);
                    RemainingTime = TimeSpan.FromSeconds(timeRemaining);
                    AllItemsCount = allItems;
                    CompletedItemsCount = completedItems;
                });
            }
            else if (arg?.Id == _currentTranferGroudId)
            {
                DispatcherExtensions.RunOnGui(() =>
                {
                    ProgressPercentage = Math.Floor((arg.Proto.CompletedItems / (double)arg.Proto.AllItems) * 100);
                    RemainingTime = TimeSpan.FromSeconds(arg.Proto.RemainingTime);
                    AllItemsCount = arg.Proto.AllItems;
                    CompletedItemsCount = arg.Proto.CompletedItems;
                });
            }

            // Raised for every event, including events for unrelated groups.
            NotifyPropertyChanged(nameof(ProgressPercentage));
            NotifyPropertyChanged(nameof(ProgressText));
            NotifyPropertyChanged(nameof(RemainingTime));
        }

        /// <summary>
        /// Builds a single root node labelled as tresors, with a default id and an empty path. Its
        /// children are the visible, normal, top-level tresors that are not of the listed special
        /// types, plus one node per subfolder parent folder. Each tresor node is enabled through
        /// CanTransferInto. The combined list is sorted by name, ignoring case.
        /// </summary>
        private void LoadAllTresors()
        {
            if (!_coreService.Cache.Tresors.ContainsKey(_sourceTresorId))
            {
                return;
            }
            var tresors = _coreService.Cache.Tresors.Values.ToList();
            tresors.Sort((a, b) => string.Compare(a.Proto.Name, b.Proto.Name, StringComparison.CurrentCultureIgnoreCase));
            var root = CreateItem(null, default(TresorId), Resources.MainWindow_Navigation_Tresors, string.Empty);
            root.InitEmptyChildren();
            root.IsExpanded = true;
            var children = new List<ClassicTreeItemViewModel>();
            foreach (var tresor in tresors)
            {
                if (tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Sharedwithme &&
                    tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Simplesharedwithme &&
                    tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Archived &&
                    tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Private &&
                    tresor.Proto.SpecialTresorType != TresorState.Types.SpecialTresorType.Attachment &&
                    !tresor.Proto.IsHidden &&
                    tresor.Proto.State == TresorState.Types.State.Normal &&
                    string.IsNullOrEmpty(tresor.Proto.ParentPath)
                    )
                {
                    var item = CreateItem(root, tresor.TresorId, tresor.Proto.Name, string.Empty,
                        isEnabled: CanTransferInto(tresor, string.Empty));
                    children.Add(item);
                }
            }

            foreach (var parentFolder in _tresorService.GetSubfolderParentFolders())
            {
                var item = CreateSubfolderParentItem(root, parentFolder.ContainerId, parentFolder.Name,
                    parentFolder.RelPath);
                children.Add(item);
            }
            children.Sort((a, b) => string.Compare(a.OnlyName, b.OnlyName, StringComparison.CurrentCultureIgnoreCase));
            // The tree collections are bound to the view, so they are filled on the GUI thread.
            DispatcherExtensions.RunOnGui(() =>
            {
                root.Children.AddRange(children);
                Items.Add(root);
            });
        }

        /// <summary>
        /// The tree has only the source tresor as its root. Its children load without being
        /// awaited, and errors in that loading are not passed on.
        /// </summary>
        private void LoadSourceTresor()
        {
            if (!_coreService.Cache.Tresors.ContainsKey(_sourceTresorId))
            {
                return;
            }

            var sourceTresor = _coreService.Cache.Tresors[_sourceTresorId];
            var rootItem = CreateItem(null, sourceTresor.TresorId, sourceTresor.Proto.Name, string.Empty,
                isEnabled: CanTransferInto(sourceTresor, string.Empty));
            DispatcherExtensions.RunOnGui(() => { Items.Add(rootItem); });
            TaskUtilities.FireAndForgetQuietAsync(LoadItemAsync(rootItem));
        }

        /// <summary>
        /// Expands the tree down to the source folder. It needs exactly one root node. A root that
        /// IsZenlaVoem is used as is. Otherwise the child with the source tresor id is used, or a
        /// subfolder parent node with the source container id. Each path segment is matched by
        /// name, ignoring case, and the walk stops at the first segment it cannot find.
        /// </summary>
        private async Task NavigateToSourceAsync()
        {
            if (Items == null || Items.Count != 1 || !Items[0].IsRoot)
            {
                return;
            }

            var root = Items[0];

            ClassicTreeItemViewModel currentItemViewModel;
            if (root.IsZenlaVoem)
            {
                currentItemViewModel = root;
            }
            else
            {
                if (!(root.Children
                        .FirstOrDefault(x =>
                        {
                            if (!(x is ClassicTreeItemViewModel item))
                            {
                                return false;
                            }

                            if (item.TresorId == _sourceTresorId)
                            {
                                return true;
                            }

                            return item.TresorId == default(TresorId) && item.ContainerId == _sourceContainerId;
                        }) is ClassicTreeItemViewModel vm))
                {
                    return;
                }

                currentItemViewModel = vm;
            }

            currentItemViewModel.IsExpanded = true;
            await LoadItemAsync(currentItemViewModel);

            string parentPath = string.Empty;
            if (!string.IsNullOrEmpty(currentItemViewModel.ContainerId))
            {
                var tresorStats = _coreService.Cache.Tresors[_sourceTresorId].Proto;
                parentPath = tresorStats.ParentPath;

                // For a subfolder tresor, the first element of ParentPath is dropped and the
                // tresor name is appended. For example, ParentPath "a/b/c" and name "t" give
                // "b/c/t", and the source folder path is then walked below that.
                if (!string.IsNullOrEmpty(parentPath))
                {
                    var parentSegments = RelPathUtils.GetAllRelPathElements(parentPath);
                    parentSegments.RemoveAt(0);
                    parentSegments.Add(tresorStats.Name);
                    parentPath = RelPathUtils.Combine(parentSegments.ToArray());
                }
            }

            var folders = RelPathUtils.GetAllRelPathElements(RelPathUtils.Combine(parentPath, _sourceFolderPath));
            for (var index = 0; index < folders.Count; index++)
            {
                if (!(currentItemViewModel.Children.FirstOrDefault(x =>
                            x is ClassicTreeItemViewModel vm &&
                            x.OnlyName.Equals(folders[index], StringComparison.OrdinalIgnoreCase)) is
                        ClassicTreeItemViewModel folder))
                {
                    return;
                }

                currentItemViewModel = folder;
                currentItemViewModel.IsExpanded = true;
                await LoadItemAsync(currentItemViewModel);
            }
        }

        /// <summary>
        /// A null path means nothing was chosen. Otherwise warnings are recomputed for the new
        /// target, and the transfer starts at once when they leave the dialog in Progress.
        /// </summary>
        protected override void ItemChosen(TresorId tresorId, string relPath)
        {
            _targetTresorId = tresorId;
            TargetFolder = relPath;
            if (TargetFolder == null)
            {
                return;
            }

            var tresorState = _coreService.Cache.Tresors[_sourceTresorId];
            HandleWarnings(tresorState, true);

            if (IsProgressMode)
            {
                TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(), new MoveCopyErrorHandler(VmId));
            }
        }

        /// <summary>
        /// Called by the base class for each tree node. It reads the tresor by id straight from the
        /// cache.
        /// </summary>
        protected override bool IsItemEnabled(ClassicTreeItemViewModel parent, TresorId tresorId, string relPath,
            bool isDirectory)
        {
            var tresor = _coreService.Cache.Tresors[tresorId];
            return CanTransferInto(tresor, relPath);
        }

        /// <summary>
        /// Subfolder parent nodes stay enabled so the user can open them. The tresors below them
        /// are checked by IsItemEnabled.
        /// </summary>
        protected override bool IsSubfolderParentEnabled(ClassicTreeItemViewModel parent, string containerId, string relPath)
        {
            return true;
        }

        /// <summary>
        /// A target without edit rights is refused. Another tresor accepts any copy, but a move
        /// only with CanMbtTo. Within the source tresor, a whole-tresor transfer into itself is
        /// refused. A folder target is refused when CommonUtils.IsHostDirForRelPaths matches it
        /// against any selected folder.
        /// </summary>
        private bool CanTransferInto(ProtoWrapper<TresorState> targetTresor, string targetRelPath)
        {
            if (!targetTresor.Proto.CanEdit)
            {
                return false;
            }

            if (_sourceTresorId != targetTresor.TresorId)
            {
                return IsCopy || targetTresor.Proto.CanMbtTo;
            }

            if (_sourceFolderNames.Count == 0 && _sourceFileNames.Count == 0 && _sourceFolderPath == string.Empty)
            {
                return false;
            }

            return !_sourceFolderNames.Any(folderName =>
                CommonUtils.IsHostDirForRelPaths(RelPathUtils.Combine(_sourceFolderPath, folderName),
                    targetRelPath));
        }

        /// <summary>
        /// Counts must be set before the panel shows, since the view and LogMetric read them. For a
        /// whole-tresor move, each row shows TargetFolder plus the source tresor name. In every
        /// other case it shows the conflict's final path.
        /// </summary>
        private async Task HandleConflictsAsync(List<TransferState> conflictedItems)
        {
            ConflictedFilesCount = conflictedItems.Count(transferState => !transferState.IsDirectory);
            ConflictedFoldersCount = conflictedItems.Count(transferState => transferState.IsDirectory);

            await DispatcherExtensions.RunOnGuiAsync(() =>
            {
                ConflictingFiles.Clear();
                ConflictingFiles.AddRange(conflictedItems.Select(conflict => new ConflictingFileViewModel(
                    IsMoveTresorIntoAnother ? TargetFolder : conflict.FinalRelPath, conflict.IsDirectory, TresorName,
                    IsMoveTresorIntoAnother
                        ? _coreService.Cache.Tresors.GetOrNull(_sourceTresorId)?.Proto?.Name
                        : null)).ToList());
                ConflictDetectedMode = true;
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// The metric is "failure" when every selected item has an error state, or when none is
        /// reported. Otherwise it is "mixed": 4 selected items with 1 error state give "mixed". A
        /// CryptoConflict shows the deletion-rule toast. Any other error shows a message dialog
        /// with one error code.
        /// </summary>
        private async Task HandleErrorsAsync(Tuple<TransferGroupState, List<TransferState>> errorsTuple)
        {
            await App.Current.Logger.LogAsync($"Failed to {(IsCopy ? "copy" : "move")} files.");
            int numFilesAndFolders = _sourceFileNames.Count + _sourceFolderNames.Count;
            LogMetric(numFilesAndFolders == errorsTuple.Item2.Count || errorsTuple.Item2.Count == 0
                ? "failure"
                : "mixed");
            _isFinished = true;
            DispatcherExtensions.RunOnGui(() => _dialogService.CloseLastDialog<MoveCopyViewModel>(false, VmId));
            var errorTitle = IsCopy ? Resources.Copy_FailedToCopy : Resources.Toast_FailedToMoveFiles;
            if (errorsTuple.Item2.Any(x => x.Error.Code == ErrorCode.CryptoConflict))
            {
                ToastManager.Instance.ShowToastNotification(Resources.CloudBrowser_Directory_Error_FolderHasDeletionRule,
                    MessageBoxIconTypes.Error);
            }
            else
            {
                await DispatcherExtensions.RunOnGuiAsync(async () =>
                {
                    await _dialogService.ShowMessageAsync(errorTitle, errorCode: errorsTuple.GetOneErrorCode());
                }, DispatcherPriority.ApplicationIdle);
            }

        }

        private void LogMetric(string result)
        {
            // Only the first qualifying call sends anything. For copies, only "success" is sent,
            // and other copy results do not mark the metric as sent.
            if (_isMetricsSent || IsCopy && result != "success")
            {
                return;
            }

            _isMetricsSent = true;
            if (_stopwatch.IsRunning)
            {
                _stopwatch.Stop();
            }

            // The stored choice wins. Without one, "close_modal" is used while the conflict panel
            // is showing, else an empty value.
            var conflict = string.IsNullOrEmpty(_conflictResponse)
                ? ConflictDetectedMode ? "close_modal" : string.Empty
                : _conflictResponse;

            var additionalData = new Dictionary<string, string>()
            {
                {"files",  _sourceFileNames.Count.ToString()},
                {"folders",  _sourceFolderNames.Count.ToString()},
                {"time",  _stopwatch.ElapsedMilliseconds.ToString()},
                {"conflicted_files",  ConflictedFilesCount.ToString()},
                {"conflicted_folders",  ConflictedFoldersCount.ToString()},
                {"conflict_response",  conflict},
                {"conflicts",  ConflictedFilesCount.ToString()}
            };

            // The source, result, tresor flag and destination fields go only into move metrics.
            // The destination is "root" for folders only to root, "same_tresor" within one tresor,
            // empty for a default target, and "different_tresor" otherwise.
            if (IsMove)
            {
                additionalData.Add("source",  _source.SourceToString());
                additionalData.Add("result", result);
                additionalData.Add("tresors", IsMoveTresorIntoAnother ? "1" : "0");
                if (IsMoveFolderToRoot || IsCopyFolderToRoot)
                {
                    additionalData.Add("destination", "root");
                } else if (!IsTransferingIntoDifferentTresor)
                {
                    additionalData.Add("destination", "same_tresor");
                }
                else if (_targetTresorId == default(TresorId))
                {
                    additionalData.Add("destination", string.Empty);
                }
                else
                {
                    additionalData.Add("destination", "different_tresor");
                }
                
            }

            if (IsCopy)
            {
                additionalData.Add("is_duplicate", "false");
            }

            var copyOrMove = IsCopy ? ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Copied : ExtendedMetricsType.ExtendedMetrics_MoveCopyRename_Moved;
            UserSessionLogger.Instance.LogMetricAlways(copyOrMove, additionalData);
        }

        /// <summary>
        /// A non-empty single item name picks the one-item text. Otherwise the count and target
        /// name are shown.
        /// </summary>
        private void ShowToast()
        {
            if (!string.IsNullOrEmpty(_oneItemName))
            {
                ToastManager.Instance.ShowToastNotification(
                    (IsCopy
                        ? Resources.Copy_SuccessToast_OneItem
                        : Resources.Move_SuccessToast_OneItem).FormatSmart(
                        _oneItemName, TargetName), MessageBoxIconTypes.Success);
            }
            else
            {
                ToastManager.Instance.ShowToastNotification((IsCopy
                    ? Resources.Copy_SuccessToast_MultipleItems
                    : Resources.Move_SuccessToast_MultipleItems).FormatSmart(MaxFileCount, TargetName),
                    MessageBoxIconTypes.Success);
            }
        }

        /// <summary>
        /// Picks the copy or move error title, using the single form when MaxFileCount is at most
        /// 1.
        /// </summary>
        private string GetMoveErrorTitle()
        {
            if (!IsMove)
            {
                if (MaxFileCount <= 1)
                {
                    return Resources.Copy_EttorTitle_Single;
                }

                return Resources.Copy_EttorTitle_More;
            }

            if (MaxFileCount <= 1)
            {
                return Resources.Move_ErrorTitle_Single;
            }

            return Resources.Move_ErrorTitle_More;
        }

        private static Item NameToItem(string name)
        {
            return new Item() { SourceName = name, TargetName = name };
        }

        /// <summary>
        /// Only the last path segment is kept, so a conflicted "a/b/c.txt" becomes an item named
        /// "c.txt".
        /// </summary>
        private static Item TransferStateToItem(TransferState state)
        {
            return NameToItem(RelPathUtils.GetFileName(state.RelPath));
        }
    }
}
