/*
 * Drives a modal dialog for emptying the trash of several tresors, shown in one of three modes:
 * confirm, progress or error. The mode is picked by which constructor is called. Changing State
 * raises change notifications for every property computed from it. In confirm mode there are two
 * rounds: the first okay press switches the header and recomputes FullSize from the selected
 * tresors, and the second closes with Yes. Every command closes through the CloseDialog delegate,
 * so the host must assign it first. The isClosed and IsInterrupted flags let CloseIfNeeded skip a
 * dialog that a command has already closed or interrupted.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SmartFormat;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel
{
    public class EmptyTrashesViewModel : ViewModelBase, IModalViewModel
    {
        /// <summary>
        /// The enum's default value until a constructor assigns State; because the setter returns
        /// early on an unchanged value, assigning that same value raises no notifications.
        /// </summary>
        private EmptyTrashesWindowStates state;
        /// <summary>
        /// Every parameterized constructor replaces this initial header with one that fits its
        /// mode.
        /// </summary>
        private string header = Resources.MessageBox_Delete;
        private bool isSuccess;
        private bool isAlert;
        private ICommand okayCommand;
        private ICommand cancelCommand;
        private ICommand exitCommand;
        /// <summary>
        /// Starts true; the selection constructor recomputes it through RefreshOkayEnabled from the
        /// tresors' IsSelected flags.
        /// </summary>
        private bool isOkayEnabled = true;
        private ulong fullSize;
        private ulong sharedTresorSize;
        private bool isWarningDescription;
        /// <summary>
        /// True until the first okay press in confirm mode, which makes the next press the final,
        /// closing one.
        /// </summary>
        private bool isConfirmRoundOne = true;
        private bool isOnlyReader;
        private int totalTresorCount;
        private int remainingTresorCount;
        private string progressText;
        private ICommand interruptCommand;
        /// <summary>
        /// Set only by InterruptCommand and cleared by SetIsOpened; CloseIfNeeded refuses to close
        /// while it is true.
        /// </summary>
        private bool isInterrupted;
        /// <summary>
        /// Set by every command just before it calls CloseDialog, so a later CloseIfNeeded does not
        /// close the dialog a second time.
        /// </summary>
        private bool isClosed;
        private string errorText;
        private ObservableCollection<FailedTresorViewModel> failedTresors;
        private ObservableCollection<ToEmptyTresorViewModel> toEmptyTresors;
        private Action<ModalDialogResult> closeDialog;

        public EmptyTrashesWindowStates State
        {
            get { return state; }
            // The computed properties below have no setters, so this setter must raise their
            // notifications; a new property derived from State needs its own notification added
            // here.
            set
            {
                if (state == value)
                    return;
                state = value;
                NotifyPropertyChanged("IsConfirmState");
                NotifyPropertyChanged("IsProgressState");
                NotifyPropertyChanged("IsErrorState");
                NotifyPropertyChanged("IsCancelVisible");
                NotifyPropertyChanged("IsOkayVisible");
                NotifyPropertyChanged("OkayText");
                NotifyPropertyChanged("State");
            }
        }

        public bool IsConfirmState
        {
            get { return State == EmptyTrashesWindowStates.Confirm; }
        }

        public bool IsProgressState
        {
            get { return State == EmptyTrashesWindowStates.Progress; }
        }

        public bool IsErrorState
        {
            // Both error modes count here; the reader/generic split affects only which ErrorText
            // the error constructor chooses.
            get { return State == EmptyTrashesWindowStates.GenericError || State == EmptyTrashesWindowStates.ReaderError; }
        }

        public string Header
        {
            get { return header; }
            set
            {
                if (string.Equals(header, value, StringComparison.Ordinal))
                    return;
                header = value;
                NotifyPropertyChanged("Header");
            }
        }

        public bool IsSuccess
        {
            get { return isSuccess; }
            set
            {
                if (isSuccess == value)
                    return;
                isSuccess = value;
                NotifyPropertyChanged("IsSuccess");
            }
        }

        public bool IsAlert
        {
            get { return isAlert; }
            set
            {
                if (isAlert == value)
                    return;
                isAlert = value;
                NotifyPropertyChanged("IsAlert");
            }
        }

        public ICommand OkayCommand
        {
            get { return okayCommand; }
            set
            {
                if (Equals(okayCommand, value))
                    return;

                okayCommand = value;
                NotifyPropertyChanged("OkayCommand");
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
                NotifyPropertyChanged("CancelCommand");
            }
        }

        public ICommand ExitCommand
        {
            get { return exitCommand; }
            set
            {
                if (Equals(exitCommand, value))
                    return;

                exitCommand = value;
                NotifyPropertyChanged("ExitCommand");
            }
        }

        public bool IsCancelVisible
        {
            // Cancel is offered only while confirming; progress and error modes close through
            // okay, exit or interrupt.
            get { return State == EmptyTrashesWindowStates.Confirm; }
        }

        public bool IsOkayVisible
        {
            get
            {
                // In the confirm state the okay button appears only for a user who is not a reader;
                // for a reader only the cancel button is offered in that state.
                return State != EmptyTrashesWindowStates.Confirm || !this.IsOnlyReader;
            }
        }

        public bool IsOkayEnabled
        {
            get { return isOkayEnabled; }
            set
            {
                if (isOkayEnabled == value)
                    return;
                isOkayEnabled = value;
                NotifyPropertyChanged("IsOkayEnabled");
            }
        }

        public string OkayText
        {
            get
            {
                // For example, in Confirm with IsConfirmRoundOne true the button shows the confirm
                // caption, and after the first press the remove caption; the IsConfirmRoundOne
                // setter raises the OkayText notification so the caption refreshes.
                switch (State)
                {
                    case EmptyTrashesWindowStates.Confirm:
                        return IsConfirmRoundOne ? Resources.EmptyAllTrashes_ConfirmButton : Resources.MessageBox_Remove;
                    case EmptyTrashesWindowStates.Progress:
                        return Resources.ResolveInvalidNames_HideProgress;
                    case EmptyTrashesWindowStates.GenericError:
                    case EmptyTrashesWindowStates.ReaderError:
                        return Resources.MessageBox_OK;
                    default:
                        return "";
                }
            }
        }

        public string Description
        {
            get
            {
                // Recomputed on every read from FullSize formatted with unit "B"; the FullSize
                // setter raises the Description notification for that reason.
                return Smart.Format(Resources.EmptyAllTrashes_Description,
                    CommonUtils.FormatBytes(this.FullSize, "B", true));
            }
        }

        /// <summary>
        /// Set first from the constructor argument, then replaced on the first okay press by the
        /// sum of the selected tresors' sizes.
        /// </summary>
        public ulong FullSize
        {
            get { return fullSize; }
            set
            {
                if (fullSize == value)
                    return;
                fullSize = value;
                NotifyPropertyChanged("Description");
                NotifyPropertyChanged("FullSize");
            }
        }

        public ulong SharedTresorSize
        {
            get { return sharedTresorSize; }
            set
            {
                if (sharedTresorSize == value)
                    return;
                sharedTresorSize = value;
                NotifyPropertyChanged("SharedTresorSize");
            }
        }

        public bool IsWarningDescription
        {
            get { return isWarningDescription; }
            // Set true by the selection constructor only when lonelyTresors is zero.
            set
            {
                if (isWarningDescription == value)
                    return;
                isWarningDescription = value;
                NotifyPropertyChanged("IsWarningDescription");
            }
        }

        public bool IsConfirmRoundOne
        {
            get { return isConfirmRoundOne; }
            set
            {
                if (isConfirmRoundOne == value)
                    return;
                isConfirmRoundOne = value;
                NotifyPropertyChanged("OkayText");
                NotifyPropertyChanged("IsConfirmRoundOne");
            }
        }

        public bool IsOnlyReader
        {
            get { return isOnlyReader; }
            // IsOkayVisible depends on this value in Confirm mode, so the setter raises that
            // notification as well.
            set
            {
                if (isOnlyReader == value)
                    return;
                isOnlyReader = value;
                NotifyPropertyChanged("IsOkayVisible");
                NotifyPropertyChanged("IsOnlyReader");
            }
        }

        public int TotalTresorCount
        {
            get { return totalTresorCount; }
            set
            {
                if (totalTresorCount == value)
                    return;
                totalTresorCount = value;
                NotifyPropertyChanged("TotalTresorCount");
            }
        }

        public int RemainingTresorCount
        {
            get { return remainingTresorCount; }
            set
            {
                if (remainingTresorCount == value)
                    return;
                remainingTresorCount = value;
                NotifyPropertyChanged("RemainingTresorCount");
            }
        }

        public string ProgressText
        {
            get { return progressText; }
            set
            {
                if (string.Equals(progressText, value, StringComparison.Ordinal))
                    return;
                progressText = value;
                NotifyPropertyChanged("ProgressText");
            }
        }

        public ICommand InterruptCommand
        {
            get { return interruptCommand; }
            set
            {
                if (Equals(interruptCommand, value))
                    return;

                interruptCommand = value;
                NotifyPropertyChanged("InterruptCommand");
            }
        }

        public bool IsInterrupted
        {
            get { return isInterrupted; }
            set
            {
                if (isInterrupted == value)
                    return;
                isInterrupted = value;
                NotifyPropertyChanged("IsInterrupted");
            }
        }

        public string ErrorText
        {
            get { return errorText; }
            set
            {
                if (string.Equals(errorText, value, StringComparison.Ordinal))
                    return;
                errorText = value;
                NotifyPropertyChanged("ErrorText");
            }
        }

        public ObservableCollection<FailedTresorViewModel> FailedTresors
        {
            get { return failedTresors; }
            set
            {
                if (Equals(failedTresors, value))
                    return;

                failedTresors = value;
                NotifyPropertyChanged("FailedTresors");
            }
        }

        public ObservableCollection<ToEmptyTresorViewModel> ToEmptyTresors
        {
            get { return toEmptyTresors; }
            set
            {
                if (Equals(toEmptyTresors, value))
                    return;

                toEmptyTresors = value;
                NotifyPropertyChanged("ToEmptyTresors");
            }
        }

        /// <summary>
        /// Sets only State, so commands, collections and texts stay unset.
        /// </summary>
        [Obsolete("Usage allowed only for designer!")]
        public EmptyTrashesViewModel()
        {
            State = EmptyTrashesWindowStates.Confirm;
        }

        public EmptyTrashesViewModel(EmptyTrashesWindowStates desiredState, int sharedTresors, int lonelyTresors,
            ulong fullSize, ulong sharedTresorSize, ToEmptyTresorViewModel[] tresors, bool onlyReader)
        {
            State = desiredState;
            IsOnlyReader = onlyReader;
            Header = Resources.EmptyAllTrashes_SelectTresorsHeader;
            FullSize = fullSize;
            SharedTresorSize = sharedTresorSize;
            IsWarningDescription = lonelyTresors == 0;
            // Largest trash first: tresors with deleted sizes 5, 20 and 10 are listed as 20, 10,
            // 5.
            ToEmptyTresors =
                new ObservableCollection<ToEmptyTresorViewModel>(
                    tresors.ToList()
                        .OrderByDescending(x => x.DeletedItemInBytes));
            initCommands();
            // Must come after ToEmptyTresors is assigned, because the check reads that collection.
            RefreshOkayEnabled();
        }

        /// <summary>
        /// Progress mode; the text starts at 0 of tresorCount, and ToEmptyTresors stays unset.
        /// </summary>
        public EmptyTrashesViewModel(EmptyTrashesWindowStates desiredState, int tresorCount)
        {
            State = desiredState;
            Header = Resources.EmptyAllTrashes_ProgressHeader;
            updateProgressText(0, tresorCount);
            initCommands();
        }

        /// <summary>
        /// Error mode; failedTresors must be non-null, or the ObservableCollection constructor
        /// throws ArgumentNullException.
        /// </summary>
        public EmptyTrashesViewModel(EmptyTrashesWindowStates desiredState, bool isReader,
            FailedTresorViewModel[] failedTresors)
        {
            State = desiredState;
            Header = Resources.EmptyAllTrashes_ErrorHeader;
            if (isReader)
                ErrorText = Resources.EmptyAllTrashes_ReaderErrorDescription;
            else
            {
                ErrorText = Resources.EmptyAllTrashes_GenericErrorDescription;
            }
            FailedTresors = new ObservableCollection<FailedTresorViewModel>(failedTresors);
            initCommands();
        }

        private void initCommands()
        {
            // The same okay command serves every mode; only Confirm round one keeps the dialog
            // open.
            OkayCommand = new DelegateCommand(a =>
            {
                if (State == EmptyTrashesWindowStates.Confirm && IsConfirmRoundOne)
                {
                    // The round-one press changes the header, flips the caption to remove, and
                    // resizes FullSize (and so Description) to the current selection. For example,
                    // selected trashes of 300 and 200 bytes give 500.
                    Header = Resources.EmptyAllTrashes_ConfirmHeader;
                    IsConfirmRoundOne = false;
                    FullSize = updateSize();
                }
                else
                {
                    // Flag before closing, so a CloseIfNeeded call made afterwards sees the dialog
                    // as already closed.
                    isClosed = true;
                    CloseDialog(ModalDialogResult.Yes);
                }
            });
            CancelCommand = new DelegateCommand(a =>
            {
                isClosed = true;
                CloseDialog(ModalDialogResult.No);
            });
            ExitCommand = new DelegateCommand(a =>
            {
                isClosed = true;
                CloseDialog(ModalDialogResult.Exit);
            });
            // Closes with the same Exit result as ExitCommand but also sets IsInterrupted, which
            // is the only way a caller can tell the two apart.
            InterruptCommand = new DelegateCommand(a =>
            {
                isClosed = true;
                IsInterrupted = true;
                CloseDialog(ModalDialogResult.Exit);
            });
        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and IsOkayEnabled changes later on a
        /// pool thread. If no tresor is selected the button is disabled. Any exception, such as a
        /// null ToEmptyTresors, is swallowed and leaves the previous value in place.
        /// </summary>
        public async void RefreshOkayEnabled()
        {
            await Task.Run(() =>
            {
                try
                {
                    this.IsOkayEnabled = ToEmptyTresors.Any(x => x.IsSelected);
                }
                catch
                {
                }
            });
        }

        /// <summary>
        /// Sums DeletedItemInBytes over the selected tresors only and returns 0 when none is
        /// selected.
        /// </summary>
        private ulong updateSize()
        {
            ulong size = 0;
            foreach (var tresor in ToEmptyTresors)
            {
                if (tresor.IsSelected)
                {
                    size += tresor.DeletedItemInBytes;
                }
            }
            return size;
        }

        /// <summary>
        /// Closes with Yes only when no command has closed the dialog and no interrupt has happened
        /// since the last SetIsOpened.
        /// </summary>
        public void CloseIfNeeded()
        {
            if (!IsInterrupted && !isClosed)
            {
                CloseDialog(ModalDialogResult.Yes);
            }
        }

        /// <summary>
        /// Clears both flags so a reused instance can again be closed by CloseIfNeeded and by the
        /// commands' bookkeeping.
        /// </summary>
        public void SetIsOpened()
        {
            IsInterrupted = false;
            isClosed = false;
        }

        public void UpdateProgress(int finished, int total)
        {
            // Clamps only the upper bound: 7 of 5 is shown as 5 of 5, while a negative finished
            // count passes through unchanged.
            if (finished > total)
            {
                finished = total;
            }
            updateProgressText(finished, total);
        }

        private void updateProgressText(int finished, int total)
        {
            // finished is format argument 0 and total is argument 1 of the resource template.
            this.ProgressText = Smart.Format(Resources.EmptyAllTrashes_ProgressText, finished, total);
        }

        /// <summary>
        /// Supplied by the dialog host; every command and CloseIfNeeded invoke it directly, so it
        /// must be set before any of them runs.
        /// </summary>
        public Action<ModalDialogResult> CloseDialog
        {
            get { return closeDialog; }
            set
            {
                if (Equals(closeDialog, value))
                    return;

                closeDialog = value;
                NotifyPropertyChanged("CloseDialog");
            }
        }
    }
}
