/*
 * Drives a modal move-or-copy dialog through warning, folder-selection, progress and conflict
 * states, each shown by its own boolean flag. The parameterized constructor picks the starting
 * state from whether the warning was dismissed and whether a target folder is already known.
 * ProceedCommand then moves from the warning either to folder selection or straight to progress by
 * running SelectCommand with that folder. When an item conflicts, the caller must call
 * InitiateConflict, then ShowConflict or ShowMultiConflict, then block in
 * WaitForConflictResolution. One of the three conflict commands records the choice in
 * ActualConflictResult and ActualApplyAll and releases the caller through ResetConflict.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using SmartFormat;
using System.Windows;
using WinGuiV5.Dialogs;
using System.Threading;

namespace WinGuiV5.ViewModel
{
    public class MoveCopyViewModel : ViewModelBase, IModalViewModel
    {
        private Action<ModalDialogResult> _closeDialog;

        public Action<ModalDialogResult> CloseDialog
        {
            get { return _closeDialog; }
            set { SetField(ref _closeDialog, value); }
        }
        private bool _isProgressMode;

        public bool IsProgressMode
        {
            get { return _isProgressMode; }
            set { SetField(ref _isProgressMode, value); }
        }
        private ObservableCollection<ClassicTreeItemViewModel> _rootItem;

        public ObservableCollection<ClassicTreeItemViewModel> RootItem
        {
            get { return _rootItem; }
            set { SetField(ref _rootItem, value); }
        }
        private ICommand _expandItemCommand;

        public ICommand ExpandItemCommand
        {
            get { return _expandItemCommand; }
            set { SetField(ref _expandItemCommand, value); }
        }
        private ICommand _selectCommand;

        public ICommand SelectCommand
        {
            get { return _selectCommand; }
            set { SetField(ref _selectCommand, value); }
        }
        private ICommand _proceedCommand;

        public ICommand ProceedCommand
        {
            get { return _proceedCommand; }
            set { SetField(ref _proceedCommand, value); }
        }
        private string _tresorName;

        public string TresorName
        {
            get { return _tresorName; }
            set { SetField(ref _tresorName, value); }
        }
        private string _selectedFolder;

        public string SelectedFolder
        {
            get { return _selectedFolder; }
            set { SetField(ref _selectedFolder, value); }
        }
        private bool _myDialogResult;

        public bool MyDialogResult
        {
            get { return _myDialogResult; }
            set { SetField(ref _myDialogResult, value); }
        }
        private ObservableCollection<ConflictingFileViewModel> _conflictingFiles;

        public ObservableCollection<ConflictingFileViewModel> ConflictingFiles
        {
            get { return _conflictingFiles; }
            set { SetField(ref _conflictingFiles, value); }
        }
        private bool _hasConflictingFiles;

        public bool HasConflictingFiles
        {
            get { return _hasConflictingFiles; }
            set { SetField(ref _hasConflictingFiles, value); }
        }
        /// <summary>
        /// Falls back to the generic window title when Operation is neither Move nor Copy.
        /// </summary>
        public String Header
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.CloudBrowser_FileContextMenu_Move;
                    case MoveCopyOperation.Copy:
                        return Resources.CloudBrowser_FileContextMenu_Copy;
                }
                return Resources.MoveCopy_WindowTitle;
            }
        }
        /// <summary>
        /// Uses the same fallback rule as Header, with the generic select caption for any other
        /// operation.
        /// </summary>
        public String ButtonText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Resources.CloudBrowser_FileContextMenu_Move;
                    case MoveCopyOperation.Copy:
                        return Resources.CloudBrowser_FileContextMenu_Copy;
                }
                return Resources.MoveCopy_SelectButton;
            }
        }
        private bool _isWarningMode;

        public bool IsWarningMode
        {
            get { return _isWarningMode; }
            set { SetField(ref _isWarningMode, value); }
        }
        private bool _isSelectMode;

        public bool IsSelectMode
        {
            get { return _isSelectMode; }
            set { SetField(ref _isSelectMode, value); }
        }

        private bool _isDontShowChecked;

        public bool IsDontShowChecked
        {
            get { return _isDontShowChecked; }
            set { SetField(ref _isDontShowChecked, value); }
        }
        private bool isMoveCopyEnabled;

        public bool IsMoveCopyEnabled
        {
            get { return isMoveCopyEnabled; }
            set { SetField(ref isMoveCopyEnabled, value); }
        }
        /// <summary>
        /// Starts as true, so a tree bound to it is treated as loading until the owner sets it to
        /// false.
        /// </summary>
        private bool _initializingTree = true;

        public bool InitializingTree
        {
            get { return _initializingTree; }
            set { SetField(ref _initializingTree, value); }
        }

        /// <summary>
        /// Fills the dialog with sample values for the designer: progress reads 2 of 7 and the
        /// target is "Folder". In design mode it opens in selection mode instead of warning mode.
        /// Its ProceedCommand logs metrics and switches to selection, but persists nothing.
        /// </summary>
        public MoveCopyViewModel()
        {
            RootItem = new ObservableCollection<ClassicTreeItemViewModel>();
            IsWarningMode = true;
            IsSelectMode = false;

            if (App.IsDesignTime)
            {
                IsWarningMode = false;
                IsSelectMode = true;
            }

            FinishedFileCount = 2;
            MaxFileCount = 7;
            TargetFolder = "Folder";
            ConflictDetectedMode = true;
            IsOnlyOneItem = false;
            IsDontShowChecked = false;
            ProceedCommand = new DelegateCommand((arg) =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_WarningProceeded);
                if (IsDontShowChecked)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_WarningDontShowChecked);
                }
                IsWarningMode = false;
                IsSelectMode = true;
            });
        }

        private string[] _fileRelPaths;

        /// <summary>
        /// The setter also notifies FileNames_GUI, because that header text depends on how many
        /// paths there are and on the first path.
        /// </summary>
        public string[] FileRelPaths
        {
            get { return _fileRelPaths; }
            set { 
                SetField(ref _fileRelPaths, value);
                NotifyPropertyChanged(nameof(FileNames_GUI));
            }
        }
        /// <summary>
        /// Needs FileRelPaths to be set, since it reads Length. With one path such as "a/b.txt" the
        /// header ends in the file name "b.txt". With three paths the continuation text is
        /// formatted with 3.
        /// </summary>
        public string FileNames_GUI
        {
            get
            {
                return Smart.Format(Resources.MoveCopy_WindowHeader, moveCopyText) + (FileRelPaths.Length == 1 ? MyPath.GetFileName(FileRelPaths[0], false) : Smart.Format(Resources.MoveCopy_MoreFilesHeaderContinuation, FileRelPaths.Length));
            }
        }
        /// <summary>
        /// Any operation other than Copy is treated as Move. The text is lower-cased so it can sit
        /// inside the header sentence.
        /// </summary>
        private string moveCopyText
        {
            get
            {
                if (Operation == MoveCopyOperation.Copy)
                {
                    return Resources.CloudBrowser_FileContextMenu_Copy.ToLower();
                }
                else //Move
                {
                    return Resources.CloudBrowser_FileContextMenu_Move.ToLower();
                }
            }
        }
        /// <summary>
        /// TargetFolder is assigned before setupModes, because setupModes reads it to decide
        /// between selection and progress. FileRelPaths is set before Operation, so bindings that
        /// re-read FileNames_GUI after Operation's notification find the paths already present. A
        /// null fileRelPaths throws when its length is read further down.
        /// </summary>
        public MoveCopyViewModel(String tresorName, String[] fileRelPaths, bool warningDontShown, Action<bool> saveDontshow, MoveCopyOperation operation, String targetFolder = null)
        {
            TargetFolder = targetFolder;
            FileRelPaths = fileRelPaths;
            TresorName = tresorName;

            // All mode flags are cleared first, and setupModes then sets exactly one of them.
            IsDontShowChecked = false;
            IsWarningMode = false;
            IsSelectMode = false;
            IsProgressMode = false;
            setupModes(warningDontShown);
            MyDialogResult = false;

            // Saves the checkbox state through the saveDontshow callback. Without a target folder
            // it goes to selection. With a target it goes to progress and immediately executes
            // SelectCommand with that folder, so SelectCommand must already be assigned by then.
            ProceedCommand = new DelegateCommand(arg =>
            {
                saveDontshow(IsDontShowChecked);
                IsWarningMode = false;
                IsSelectMode = TargetFolder == null;
                IsProgressMode = !IsSelectMode;
                if (IsProgressMode)
                {
                    SelectCommand.Execute(TargetFolder);
                }
            });

            var filesCount = fileRelPaths.Length;

            IsOnlyOneItem = filesCount == 1;

            Operation = operation;

            // For three paths, FirstLineText is formatted with 3 and DetailsText with 0 until the
            // owner raises FinishedFileCount.
            MaxFileCount = filesCount;
            FinishedFileCount = 0;
            ConflictDetectedMode = false;
            // ActualConflictResult and ActualApplyAll are written before ResetConflict runs.
            // ResetConflict clears ApplyAllSet and wakes the waiting caller, which then reads both
            // results.
            ConflictResolveKeepBoth = new DelegateCommand(arg =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_KeepBothClicked);
                if (ApplyAllSet)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_ApplyToAllChecked);
                }
                ActualConflictResult = ConflictResult.KeepBoth;
                ActualApplyAll = ApplyAllSet;
                ConflictDetectedMode = false;
                ResetConflict();
            });
            // Records Overwrite in the same order as the other two resolution commands, so the
            // waiting caller sees the choice before it is released.
            ConflictResolveReplace = new DelegateCommand(arg =>
            {
                ActualConflictResult = ConflictResult.Overwrite;
                ActualApplyAll = ApplyAllSet;
                ConflictDetectedMode = false;
                ResetConflict();
            });
            // Skip copies the apply-to-all checkbox the same way, so a checked box lets the caller
            // reuse the choice for later conflicts.
            ConflictResolveSkip = new DelegateCommand(arg =>
            {
                UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_SkipClicked);
                if (ApplyAllSet)
                {
                    UserSessionLogger.Instance.LogMetricAlways(ExtendedMetricsType.ExtendedMetrics_v3_MoveCopyRename_ApplyToAllChecked);
                }
                ActualConflictResult = ConflictResult.Skip;
                ActualApplyAll = ApplyAllSet;
                ConflictDetectedMode = false;
                ResetConflict();
            });
        }

        /// <summary>
        /// If the warning is still shown, only warning mode is set. If it was dismissed, selection
        /// mode is set when there is no target, and progress mode when a target is given. For
        /// example, warningDontShown true with target "X" sets only IsProgressMode.
        /// </summary>
        private void setupModes(bool warningDontShown)
        {
            IsWarningMode = !warningDontShown;
            IsSelectMode = warningDontShown && TargetFolder == null;
            IsProgressMode = warningDontShown && TargetFolder != null;
        }

        private MoveCopyOperation _operation;

        /// <summary>
        /// Besides its own change, the setter notifies every derived text and flag that switches on
        /// Operation, so the bound labels refresh when it is set.
        /// </summary>
        public MoveCopyOperation Operation
        {
            get { return _operation; }
            set
            {
                SetField(ref _operation, value);
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ButtonText));
                NotifyPropertyChanged(nameof(moveCopyText));
                NotifyPropertyChanged(nameof(FileNames_GUI));
                NotifyPropertyChanged(nameof(IsMove));
                NotifyPropertyChanged(nameof(IsOnlyOneItemOrMove));
                NotifyPropertyChanged(nameof(IsCopy));
                NotifyPropertyChanged(nameof(FirstLineText));
                NotifyPropertyChanged(nameof(DetailsText));
                NotifyPropertyChanged(nameof(Operation));
            }
        }

        public bool IsMove
        {
            get { return Operation == MoveCopyOperation.Move; }
        }

        public bool IsCopy
        {
            get { return Operation == MoveCopyOperation.Copy; }
        }

        private string _targetFolder;

        public string TargetFolder
        {
            get { return _targetFolder; }
            set { SetField(ref _targetFolder, value); }
        }

        private int _maxFileCount;

        /// <summary>
        /// Notifies both progress texts, because FirstLineText shows the total count.
        /// </summary>
        public int MaxFileCount
        {
            get { return _maxFileCount; }
            set { 
                SetField(ref _maxFileCount, value);
                NotifyPropertyChanged(nameof(FirstLineText));
                NotifyPropertyChanged(nameof(DetailsText));
            }
        }

        private int _finishedFileCount;

        /// <summary>
        /// The owner raises this value as items finish. DetailsText is formatted with it, so 2
        /// finished items show the completion text with 2.
        /// </summary>
        public int FinishedFileCount
        {
            get { return _finishedFileCount; }
            set { 
                SetField(ref _finishedFileCount, value);
                NotifyPropertyChanged(nameof(DetailsText));
                NotifyPropertyChanged(nameof(FirstLineText));
            }
        }

        private ICommand _cancelCommand;

        public ICommand CancelCommand
        {
            get { return _cancelCommand; }
            set { SetField(ref _cancelCommand, value); }
        }
        private bool _conflictDetectedMode;

        /// <summary>
        /// Also notifies NoConflict, which is its inverse, so bindings on either flag stay
        /// consistent.
        /// </summary>
        public bool ConflictDetectedMode
        {
            get { return _conflictDetectedMode; }
            set { 
                SetField(ref _conflictDetectedMode, value);
                NotifyPropertyChanged(nameof(NoConflict));
            }
        }
        private ICommand _conflictResolveKeepBoth;

        public ICommand ConflictResolveKeepBoth
        {
            get { return _conflictResolveKeepBoth; }
            set { SetField(ref _conflictResolveKeepBoth, value); }
        }
        private ICommand _conflictResolveReplace;

        public ICommand ConflictResolveReplace
        {
            get { return _conflictResolveReplace; }
            set { SetField(ref _conflictResolveReplace, value); }
        }
        private ICommand _conflictResolveSkip;

        public ICommand ConflictResolveSkip
        {
            get { return _conflictResolveSkip; }
            set { SetField(ref _conflictResolveSkip, value); }
        }
        private bool _applyAllSet;

        /// <summary>
        /// Holds the apply-to-all checkbox only while a conflict is open. ResetConflict clears it,
        /// and the resolution commands copy it into ActualApplyAll first.
        /// </summary>
        public bool ApplyAllSet
        {
            get { return _applyAllSet; }
            set { SetField(ref _applyAllSet, value); }
        }
        private string _conflictFileName;

        public string ConflictFileName
        {
            get { return _conflictFileName; }
            set { SetField(ref _conflictFileName, value); }
        }
        public String ConflictingFileTextBegin
        {
            get { return Resources.Move_DescriptionOnConflict; }
        }
        public bool NoConflict
        {
            get { return !ConflictDetectedMode; }
        }
        /// <summary>
        /// Shows the total (MaxFileCount) rather than the progress. It is empty for any operation
        /// other than Move or Copy.
        /// </summary>
        public string FirstLineText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Smart.Format(Resources.MoveCopy_MovingItems, MaxFileCount);
                    case MoveCopyOperation.Copy:
                        return Smart.Format(Resources.MoveCopy_CopyingItems, MaxFileCount);
                }
                return "";
            }
        }
        /// <summary>
        /// Both operations use the same completion resource. The switch only makes other operations
        /// yield an empty string.
        /// </summary>
        public string DetailsText
        {
            get
            {
                switch (Operation)
                {
                    case MoveCopyOperation.Move:
                        return Smart.Format(Resources.MoveCopy_ItemsComplete, FinishedFileCount);
                    case MoveCopyOperation.Copy:
                        return Smart.Format(Resources.MoveCopy_ItemsComplete, FinishedFileCount);
                }
                return "";
            }
        }

        /// <summary>
        /// Shows the single-file conflict view with just the file name taken from the relative
        /// path.
        /// </summary>
        internal void ShowConflict(string sourceRel)
        {
            ConflictDetectedMode = true;
            ConflictFileName = MyPath.GetFileName(sourceRel, false);
        }
        /// <summary>
        /// Replaces the collection on every call instead of appending to the previous one. Nothing
        /// here sets HasConflictingFiles back to false.
        /// </summary>
        internal void ShowMultiConflict(List<ConflictingFileViewModel> conflicts)
        {
            ConflictDetectedMode = true;
            ConflictingFiles = new ObservableCollection<ConflictingFileViewModel>();
            ConflictingFiles.AddRange(conflicts);
            HasConflictingFiles = true;
        }
        /// <summary>
        /// InitiateConflict creates a new, unsignaled event for each conflict. This prevents the
        /// previous conflict's Set from letting the next wait pass immediately. ResetConflict and
        /// WaitForConflictResolution dereference it, so InitiateConflict must run before either of
        /// them.
        /// </summary>
        private ManualResetEventSlim resetEvent;
        internal void InitiateConflict()
        {
            resetEvent = new ManualResetEventSlim(false);
        }
        /// <summary>
        /// Signals the waiting caller, then unticks apply-to-all and clears the name so the next
        /// conflict starts blank.
        /// </summary>
        internal void ResetConflict()
        {
            resetEvent.Set();
            ApplyAllSet = false;
            ConflictFileName = "";
        }
        /// <summary>
        /// Blocks until a conflict command calls ResetConflict. Calling it on the thread that
        /// executes those commands would leave it waiting forever.
        /// </summary>
        internal void WaitForConflictResolution()
        {
            resetEvent.Wait();
        }

        private ConflictResult _actualConflictResult;
        public ConflictResult ActualConflictResult
        {
            get
            {
                return this._actualConflictResult;
            }
            set
            {
                // Uses the SetField overload that takes the property name explicitly.
                this.SetField(ref this._actualConflictResult, nameof(ActualConflictResult), value);
            }
        }
        private bool _actualApplyAll;
        public bool ActualApplyAll
        {
            get
            {
                return this._actualApplyAll;
            }
            set
            {
                this.SetField(ref this._actualApplyAll, nameof(ActualApplyAll), value);
            }
        }
        
        /// <summary>
        /// The constructor sets this to true when exactly one path is given.
        /// </summary>
        private bool _isOnlyOneItem;
        public bool IsOnlyOneItem
        {
            get
            {
                return _isOnlyOneItem;
            }
            set
            {
                this.SetField(ref this._isOnlyOneItem, nameof(IsOnlyOneItem), value);
                NotifyPropertyChanged(nameof(IsOnlyOneItemOrMove));
            }
        }

        /// <summary>
        /// True for any move, and for a copy of a single item. For example, copying three items
        /// gives false, while moving three gives true.
        /// </summary>
        public bool IsOnlyOneItemOrMove
        {
            get
            {
                return IsOnlyOneItem || IsMove;
            }
        }
    }
}
