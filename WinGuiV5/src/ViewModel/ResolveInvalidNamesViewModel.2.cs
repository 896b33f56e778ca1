/*
 * Drives a modal dialog that lists files or folders with invalid names and walks the user through
 * three views: resolve, confirm and progress, each marked by its own phase flag. The main
 * constructor accepts only invalid-relative-path errors, wraps each error file in an
 * InvalidItemNameViewModel, asks for a suggested name for each, and switches into single-item mode
 * when exactly one file is listed. Header, Description and the other computed texts come from
 * resources formatted with RealInvalidCount or the progress counters, so each setter they depend
 * on also raises PropertyChanged for them. Commands are wired last, and the host must set
 * CloseDialog before Cancel or Hide progress can run.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using Garrimex.Asyncapi.Messages;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
    public class ResolveInvalidNamesViewModel : ViewModelBase, IModalViewModel, IResolveInvalidNamesViewModel
    {
        #region Private Members
        /// <summary>
        /// Supplied by the host window. Both CancelCommand and HideProgressCommand invoke it with
        /// ModalDialogResult.Cancel.
        /// </summary>
        private Action<ModalDialogResult> closeDialog;
        private bool isDownload;
        private ObservableCollection<InvalidItemNameViewModel> invalidItems;
        private bool isSingleItem;
        private string singleItemName;
        private InvalidItemNameViewModel singleItem;
        /// <summary>
        /// The dialog opens in the resolve phase; the constructors set it again together with the
        /// other two phase flags.
        /// </summary>
        private bool resolveConflictPhase = true;
        private bool confirmPhase;
        private bool renameProgressPhase;
        private bool isRenamingSingle;
        /// <summary>
        /// Total number of invalid items reported by the caller. It can exceed the number of
        /// entries in InvalidItems, which is what IsShowLimitHit detects.
        /// </summary>
        private int realInvalidCount;
        private ICommand renameOneItemCommand;
        private ICommand autoRenameAllItemsCommand;
        private ICommand getHelpCommand;
        private ICommand renameItemCommand;
        private ICommand renameForSingleItemCommand;
        private ICommand proceedToConfirmCommand;
        private ICommand cancelCommand;
        private ICommand hideProgressCommand;
        private ICommand interruptRenameCommand;
        private ICommand learnMoreCommand;
        private string newName;
        private bool isAutoCorrectedVisible = true;
        /// <summary>
        /// These sample progress numbers are overwritten by both constructors, which reset
        /// RenameProgress and FinishedItems to 0 and TotalItems to RealInvalidCount.
        /// </summary>
        private int renameProgress = 33;
        private int finishedItems = 4;
        private int totalItems = 12;
        #endregion

        #region Public Members
        // common
        public Action<ModalDialogResult> CloseDialog
        {
            get
            {
                return closeDialog;
            }
            set
            {
                if (Equals(closeDialog, value)) return;
                closeDialog = value;
                NotifyPropertyChanged(nameof(CloseDialog));
            }
        }

        public bool IsDownload
        {
            get { return isDownload; }
            set
            {
                if (isDownload == value)
                    return;
                isDownload = value;
                NotifyPropertyChanged(nameof(IsDownload));
            }
        }

        public ObservableCollection<InvalidItemNameViewModel> InvalidItems
        {
            get { return invalidItems; }
            set
            {
                if (Equals(invalidItems, value))
                    return;
                invalidItems = value;
                // IsShowLimitHit, Header and SingleItemName_GUI all read the collection, so they
                // are announced along with it.
                NotifyPropertyChanged(nameof(IsShowLimitHit));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemName_GUI));
                NotifyPropertyChanged(nameof(InvalidItems));
            }
        }

        public bool IsSingleItem
        {
            get { return isSingleItem; }
            set
            {
                if (isSingleItem == value)
                    return;
                isSingleItem = value;
                // Single-item mode changes the header, the quoted name, the description and the OK
                // button text, so each of these is refreshed.
                NotifyPropertyChanged(nameof(IsShowLimitHit));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemName_GUI));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(OkText));
                NotifyPropertyChanged(nameof(IsSingleItem));
            }
        }

        public string SingleItemName
        {
            get { return singleItemName; }
            set
            {
                if (String.Equals(singleItemName, value, StringComparison.Ordinal))
                    return;
                singleItemName = value;
                NotifyPropertyChanged(nameof(SingleItemName));
            }
        }

        public InvalidItemNameViewModel SingleItem
        {
            get { return singleItem; }
            set
            {
                if (Equals(singleItem, value))
                    return;
                singleItem = value;
                // Description inspects this item's highlights, and SingleItemName_GUI prefers it
                // over the first list entry.
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemName_GUI));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(SingleItem));
            }
        }

        public bool ResolveConflictPhase
        {
            get { return resolveConflictPhase; }
            set
            {
                if (resolveConflictPhase == value)
                    return;
                resolveConflictPhase = value;
                NotifyPropertyChanged(nameof(ResolveConflictPhase));
            }
        }

        public bool ConfirmPhase
        {
            get { return confirmPhase; }
            set
            {
                if (confirmPhase == value)
                    return;
                confirmPhase = value;
                NotifyPropertyChanged(nameof(ConfirmPhase));
            }
        }

        public bool RenameProgressPhase
        {
            get { return renameProgressPhase; }
            set
            {
                if (renameProgressPhase == value)
                    return;
                renameProgressPhase = value;
                NotifyPropertyChanged(nameof(RenameProgressPhase));
            }
        }

        public bool IsRenamingSingle
        {
            get
            {
                return isRenamingSingle;
            }
            set
            {
                if (isRenamingSingle == value)
                    return;
                isRenamingSingle = value;
                NotifyPropertyChanged(nameof(IsRenamingSingle));
            }
        }

        public int RealInvalidCount
        {
            get { return realInvalidCount; }
            set
            {
                if (realInvalidCount == value)
                    return;
                realInvalidCount = value;
                // Header, ConfirmHeader, ConfirmDescription and ProgressHeader all format this
                // count, so they are refreshed with it.
                NotifyPropertyChanged(nameof(IsShowLimitHit));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ConfirmHeader));
                NotifyPropertyChanged(nameof(ConfirmDescription));
                NotifyPropertyChanged(nameof(ProgressHeader));
                NotifyPropertyChanged(nameof(RealInvalidCount));
            }
        }

        /// <summary>
        /// True when more items are invalid than are listed, and never in single-item mode. For
        /// example, 250 real items with 100 listed gives true. When InvalidItems is null the
        /// comparison is against 1.
        /// </summary>
        public bool IsShowLimitHit => RealInvalidCount > (InvalidItems?.Count ?? 1) && !IsSingleItem;
        public ICommand RenameOneItemCommand
        {
            get { return renameOneItemCommand; }
            set
            {
                if (Equals(renameOneItemCommand, value))
                    return;
                renameOneItemCommand = value;
                NotifyPropertyChanged(nameof(RenameOneItemCommand));
            }
        }

        public ICommand AutoRenameAllItemsCommand
        {
            get { return autoRenameAllItemsCommand; }
            set
            {
                if (Equals(autoRenameAllItemsCommand, value))
                    return;
                autoRenameAllItemsCommand = value;
                NotifyPropertyChanged(nameof(AutoRenameAllItemsCommand));
            }
        }

        public ICommand GetHelpCommand
        {
            get { return getHelpCommand; }
            set
            {
                if (Equals(getHelpCommand, value))
                    return;
                getHelpCommand = value;
                NotifyPropertyChanged(nameof(GetHelpCommand));
            }
        }

        public ICommand RenameItemCommand
        {
            get { return renameItemCommand; }
            set
            {
                if (Equals(renameItemCommand, value))
                    return;
                renameItemCommand = value;
                NotifyPropertyChanged(nameof(RenameItemCommand));
            }
        }

        public ICommand RenameForSingleItemCommand
        {
            get { return renameForSingleItemCommand; }
            set
            {
                if (Equals(renameForSingleItemCommand, value))
                    return;
                renameForSingleItemCommand = value;
                NotifyPropertyChanged(nameof(RenameForSingleItemCommand));
            }
        }

        public ICommand ProceedToConfirmCommand
        {
            get { return proceedToConfirmCommand; }
            set
            {
                if (Equals(proceedToConfirmCommand, value))
                    return;
                proceedToConfirmCommand = value;
                NotifyPropertyChanged(nameof(ProceedToConfirmCommand));
            }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set
            {
                if (Equals(cancelCommand, value))
                    return;
                cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        public ICommand HideProgressCommand
        {
            get { return hideProgressCommand; }
            set
            {
                if (Equals(hideProgressCommand, value))
                    return;
                hideProgressCommand = value;
                NotifyPropertyChanged(nameof(HideProgressCommand));
            }
        }

        public ICommand InterruptRenameCommand
        {
            get { return interruptRenameCommand; }
            set
            {
                if (Equals(interruptRenameCommand, value))
                    return;
                interruptRenameCommand = value;
                NotifyPropertyChanged(nameof(InterruptRenameCommand));
            }
        }

        public ICommand LearnMoreCommand
        {
            get { return learnMoreCommand; }
            set
            {
                if (Equals(learnMoreCommand, value))
                    return;
                learnMoreCommand = value;
                NotifyPropertyChanged(nameof(LearnMoreCommand));
            }
        }

        ////resolve

        public string Header
        {
            get
            {
                // Single mode uses a fixed header; otherwise the count is formatted into the
                // multi-item header.
                if (IsSingleItem)
                {
                    return Resources.ResolveInvalidNames_SingleItemRenameHeader;
                }
                else
                    return Smart.Format(Resources.ResolveInvalidNames_MultiItemsHeader, RealInvalidCount);
            }
        }

        public string SingleItemName_GUI
        {
            get
            {
                if (!IsSingleItem)
                    return "";
                // Uses the selected item if there is one, else the first listed item, else an
                // empty name. The result is always wrapped in double quotes, even when the name is
                // empty.
                string singleItemName = (SingleItem ?? InvalidItems?.FirstOrDefault())?.OriginalName ?? "";
                return "\"" + singleItemName + "\"";
            }
        }

        public string Description
        {
            get
            {
                if (IsSingleItem)
                {
                    // No item is selected yet, so the generic single-item description is shown.
                    if (SingleItem == null)
                        return Resources.ResolveInvalidNames_SingleItemDescription;

                    // Item2 of each highlight is that part's validity. Parts marked Valid are
                    // skipped below.
                    var selectedFullInvalidity = SingleItem.Highlights.Select(x => x.Item2);

                    DetailedHighlightedString.Types.Validity checkedValidity = DetailedHighlightedString.Types.Validity.Valid;
                    bool hasHadOneValidity = false;
                    bool isDifferentValidityName = false;
                    // Looks for one consistent error kind. For example, [Valid, InvalidCharacter,
                    // InvalidCharacter] leaves checkedValidity at InvalidCharacter, while
                    // [InvalidCharacter, TooLong] stops at TooLong with the mixed flag set.
                    foreach (var highlightValidity in selectedFullInvalidity)
                    {
                        if (highlightValidity == DetailedHighlightedString.Types.Validity.Valid)
                            continue;

                        // A second, different invalid kind means no single reason fits.
                        if (hasHadOneValidity && checkedValidity != highlightValidity)
                        {
                            // different error types => "invalid name"
                            isDifferentValidityName = true;
                            break;
                        }
                        else if (highlightValidity != checkedValidity)
                        {
                            // Records the first invalid kind. Later parts of the same kind match
                            // neither branch and leave the state as it is.
                            checkedValidity = highlightValidity;
                            hasHadOneValidity = true;
                        }
                    }

                    // Mixed error kinds fall back to the generic description.
                    if (isDifferentValidityName)
                        return Resources.ResolveInvalidNames_SingleItemDescription;

                    // When every part is Valid, checkedValidity stays Valid and maps to an empty
                    // string, so the text is a single space followed by the enter-new-name prompt.
                    return GetErrorTextFromValidity(checkedValidity) + " " + Resources.ResolveInvalidNames_EnterNewName;
                }
                else
                {
                    return Resources.ResolveInvalidNames_MultiItemsDescription;
                }
            }
        }

        /// <summary>
        /// Maps one validity value to its resource message. TechError and any unlisted value both
        /// give the unexpected-error text, and Valid gives an empty string. The position of the
        /// default label among the cases has no effect on which case matches.
        /// </summary>
        public static string GetErrorTextFromValidity(DetailedHighlightedString.Types.Validity validity)
        {
            switch (validity)
            {
                case DetailedHighlightedString.Types.Validity.InvalidCharacter:
                    return Resources.ResolveInvalidNames_InvalidCharacter;
                case DetailedHighlightedString.Types.Validity.InvalidEnding:
                    return Resources.ResolveInvalidNames_InvalidEnding;
                case DetailedHighlightedString.Types.Validity.TooLong:
                    return Resources.ResolveInvalidNames_TooLong;
                case DetailedHighlightedString.Types.Validity.ReservedPrefix:
                    return Resources.ResolveInvalidNames_ReservedPrefix;
                case DetailedHighlightedString.Types.Validity.ReservedName:
                    return Resources.ResolveInvalidNames_ReservedName;
                case DetailedHighlightedString.Types.Validity.TechError:
                    return Resources.ResolveInvalidNames_Unexpected;
                default:
                    return Resources.ResolveInvalidNames_Unexpected;
                case DetailedHighlightedString.Types.Validity.Valid:
                    return String.Empty;
            }
        }

        public string CancelText => Resources.MessageBox_Cancel;

        /// <summary>
        /// The OK button reads "Rename" for one item and "Auto rename all" for a list.
        /// </summary>
        public string OkText => IsSingleItem
            ? Resources.ResolveInvalidNames_Rename
            : Resources.ResolveInvalidNames_AutoRenameAll;

        public string NewName
        {
            get { return newName; }
            set
            {
                if (String.Equals(newName, value, StringComparison.Ordinal))
                    return;
                newName = value;
                NotifyPropertyChanged(nameof(NewName));
            }
        }

        /// <summary>
        /// Starts true and is set true again after each rename or suggestion update, which drives
        /// the autocorrected label.
        /// </summary>
        public bool IsAutoCorrectedVisible
        {
            get { return isAutoCorrectedVisible; }
            set
            {
                if (isAutoCorrectedVisible == value)
                    return;
                isAutoCorrectedVisible = value;
                NotifyPropertyChanged(nameof(IsAutoCorrectedVisible));
            }
        }

        // confirm

        public string ConfirmHeader => Smart.Format(Resources.ResolveInvalidNames_ConfirmHeader, RealInvalidCount);
        public string ConfirmDescription => Smart.Format(Resources.ResolveInvalidNames_ConfirmDescription, RealInvalidCount);
        public string ConfirmDescriptionWarning => Resources.ResolveInvalidNames_ConfirmWarning;
        public string ConfirmCancelText => Resources.MessageBox_Cancel;
        public string ConfirmOkText => Resources.ResolveInvalidNames_Rename;

        //progress

        public string ProgressHeader => Smart.Format(Resources.ResolveInvalidNames_ProgressHeader, RealInvalidCount);
        /// <summary>
        /// Reads both progress counters, which is why FinishedItems and TotalItems announce it in
        /// their setters.
        /// </summary>
        public string ProgressDescription => Smart.Format(Resources.ResolveInvalidNames_ProgressStatus, FinishedItems, TotalItems);
        public string ProgressOkText => Resources.ResolveInvalidNames_HideProgress;

        public int RenameProgress
        {
            get { return renameProgress; }
            set
            {
                if (renameProgress == value)
                    return;
                renameProgress = value;
                NotifyPropertyChanged(nameof(RenameProgress));
            }
        }

        public int FinishedItems
        {
            get { return finishedItems; }
            set
            {
                if (finishedItems == value)
                    return;
                finishedItems = value;
                // ProgressDescription is refreshed before FinishedItems itself, so its text
                // already holds the new count.
                NotifyPropertyChanged(nameof(ProgressDescription));
                NotifyPropertyChanged(nameof(FinishedItems));
            }
        }

        public int TotalItems
        {
            get { return totalItems; }
            set
            {
                if (totalItems == value)
                    return;
                totalItems = value;
                NotifyPropertyChanged(nameof(ProgressDescription));
                NotifyPropertyChanged(nameof(TotalItems));
            }
        }

        #endregion

        #region Constructors

        public ResolveInvalidNamesViewModel()
        {
            // Designer or empty instance: the list is empty, so IsSingleItem is false,
            // RealInvalidCount stays 0, and no commands are created.
            InvalidItems = new ObservableCollection<InvalidItemNameViewModel>();

            IsSingleItem = InvalidItems.Count == 1;

            ResolveConflictPhase = true;
            ConfirmPhase = false;
            RenameProgressPhase = false;

            // RealInvalidCount is still 0 here, so TotalItems becomes 0.
            TotalItems = RealInvalidCount;
            RenameProgress = 0;
            FinishedItems = 0;
        }

        public ResolveInvalidNamesViewModel(FilesInErrorType errorFiles, int theRealInvalidItemCount,
            Func<string, Task<string>> getSuggestedName)
        {
            // Set before the error-code check, so the count is stored even when the constructor
            // then throws.
            RealInvalidCount = theRealInvalidItemCount;
            // Only the invalid-relative-path error kind can be shown here; any other kind throws
            // InvalidOperationException.
            if (errorFiles.ErrorCode != KnownSyncFilesInErrorTypes.InvalidRelPath)
            {
                throw new InvalidOperationException(
                    "Cannot show invalid rel path error window for other error types.");
            }

            InvalidItems = new ObservableCollection<InvalidItemNameViewModel>();
            foreach (ErrorFile errorFile in errorFiles.FileNamesInError)
            {
                // Each error file gets its icon, name, directory flag and a list copy of its
                // highlight parts. This instance is passed in as the parent, and HasSuggestion
                // starts false.
                var vm = new InvalidItemNameViewModel(
                    FsFileViewModel.TryGetSmallImageOrDefault(errorFile.Name, errorFile.IsDirectory),
                    errorFile.Name,
                    errorFile.IsDirectory,
                    errorFile.Highlights.Part.ToList(),
                    this)
                {
                    HasSuggestion = false,
                };
                InvalidItems.Add(vm);

                // The suggestion request is started without awaiting, so the constructor does not
                // wait for any suggested names.
                vm.UpdateSuggestedName(getSuggestedName);
            }

            // Exactly one listed item switches the dialog into single-item mode; zero or several
            // items keep it in list mode.
            IsSingleItem = InvalidItems.Count == 1;

            if (IsSingleItem)
            {
                // In single mode the only item becomes both the selected item and the source of
                // the quoted name.
                var fst = InvalidItems.First();

                SingleItemName = fst.OriginalName;
                SingleItem = fst;

                // Runs in the background so the constructor returns at once. NewName is filled in
                // only after the suggestion arrives.
                Task.Run(async () =>
                {
                    // one time autocorrect
                    await fst.UpdateSuggestedName(getSuggestedName);

                    NewName = fst.SuggestedName;

                    // animate autocorrected in label - 150ms delay for grid to first update with NewName without animation
                    await Task.Delay(150);
                    IsAutoCorrectedVisible = true;
                });
            }

            // Whatever happened above, the dialog starts in the resolve view with the other two
            // views hidden.
            ResolveConflictPhase = true;
            ConfirmPhase = false;
            RenameProgressPhase = false;

            // The progress counters start at 0 of RealInvalidCount.
            TotalItems = RealInvalidCount;
            RenameProgress = 0;
            FinishedItems = 0;

            // Called last, after the items and flags are set up. Only five commands are created
            // here: rename item, cancel, proceed to confirm, learn more and hide progress.
            initCommands();
        }
        private void initCommands()
        {
            // Runs when a row is picked from the list. It switches the dialog into single-item
            // mode for that row, which refreshes the header, description and OK text through the
            // setters.
            RenameItemCommand = new DelegateCommand(arg =>
            {
                var vm = arg as InvalidItemNameViewModel;
                SingleItemName = vm.OriginalName;
                SingleItem = vm;
                IsSingleItem = true;

                // A null or empty suggestion is replaced by a fixed resource text, so NewName is
                // never left empty by this command.
                NewName = String.IsNullOrEmpty(vm.SuggestedName)
                    ? Resources.ResolveInvalidNames_SuggestionForUnsuggested
                    : vm.SuggestedName;

                IsAutoCorrectedVisible = true;
            });

            CancelCommand = new DelegateCommand(arg =>
            {
                CloseDialog(ModalDialogResult.Cancel);
            });

            // Moves from the resolve view to the confirm view, leaving only ConfirmPhase true.
            ProceedToConfirmCommand = new DelegateCommand(arg =>
            {
                ConfirmPhase = true;
                ResolveConflictPhase = false;
                RenameProgressPhase = false;
            });

            // Opens the help page about invalid file names in the browser.
            LearnMoreCommand = new DelegateCommand(arg =>
            {
                CommonUtils.NavigateToWebsite("https://support.example/faq/invalid-file-names-conflict");
            });

            // Closes the dialog with the same Cancel result as CancelCommand.
            HideProgressCommand = new DelegateCommand(arg =>
            {
                CloseDialog(ModalDialogResult.Cancel);
            });
        }
        #endregion
    }
}
