/*
 * Drives a dialog for emptying tresor trashes through four states: Confirm, Progress, GenericError
 * and ReaderError. OnNavigatedToAsync has to run first. It stores the navigation parameter, takes
 * State from it, fills in the data for that parameter's subtype, and then builds the commands.
 * Confirm takes two Okay presses: the first changes the header and recomputes FullSize from the
 * selected tresors, and the second closes the dialog with true. Progress is pushed in from outside
 * through UpdateProgress. The isClosed and IsInterrupted flags are shared by the commands,
 * CloseIfNeeded and SetIsOpened, so the dialog is closed at most once per opening.
 */
namespace WinGuiV5.ViewModel
{
  using System;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows.Input;
  using Model.Commands;
  using Properties;
  using Services;
  using SmartFormat;
  using Utilities;

  /// <summary>
  /// Each setter returns early when the value is unchanged, so no notification fires for it.
  /// Setters of values that other read-only properties are computed from also notify those
  /// dependent properties by name.
  /// </summary>
  public class EmptyTrashesViewModel : ViewModelBase
  {
    private readonly IDialogService _dialogService;
    private string header = Resources.MessageBox_Delete;
    private EmptyTrashesWindowStates state;
    private bool isSuccess;

    private bool isAlert;

    private ICommand okayCommand;

    private ICommand cancelCommand;
    private ICommand exitCommand;
    private ulong fullSize;
    private ulong sharedTresorSize;
    private bool isWarningDescription;
    private bool isOkayEnabled = true;
    /// <summary>
    /// Starts true so that the first Okay press in Confirm state is the first round; only the Okay
    /// command sets it to false in this class.
    /// </summary>
    private bool isConfirmRoundOne = true;
    private bool isOnlyReader;
    private int totalTresorCount;
    private int remainingTresorCount;
    private string progressText;
    private bool isInterrupted;
    private double progress;

    private string errorText;
    private ObservableCollection<FailedTresorViewModel> failedTresors;
    private ObservableCollection<ToEmptyTresorViewModel> toEmptyTresors;
    private ICommand interruptCommand;
    /// <summary>
    /// Set by every command before it closes the dialog, read by CloseIfNeeded, and reset by
    /// SetIsOpened.
    /// </summary>
    private bool isClosed;
    private EmptyTrashesViewModelNavigationParameterBase parameter;

    public EmptyTrashesWindowStates State
    {
      get => this.state;
      set
      {
        if (this.state == value)
        {
          return;
        }

        // The Is…State flags, IsCancelVisible, IsOkayVisible and OkayText have no backing fields
        // and are computed from State. They are notified here, or bound views would keep stale
        // values.
        this.state = value;
        this.NotifyPropertyChanged(nameof(this.IsConfirmState));
        this.NotifyPropertyChanged(nameof(this.IsProgressState));
        this.NotifyPropertyChanged(nameof(this.IsErrorState));
        this.NotifyPropertyChanged(nameof(this.IsCancelVisible));
        this.NotifyPropertyChanged(nameof(this.IsOkayVisible));
        this.NotifyPropertyChanged(nameof(this.OkayText));
        this.NotifyPropertyChanged(nameof(this.State));
      }
    }

    public bool IsConfirmState => this.State == EmptyTrashesWindowStates.Confirm;

    public bool IsProgressState => this.State == EmptyTrashesWindowStates.Progress;

    /// <summary>
    /// Both error variants share one error layout; only ErrorText differs between them.
    /// </summary>
    public bool IsErrorState => this.State == EmptyTrashesWindowStates.GenericError || this.State == EmptyTrashesWindowStates.ReaderError;
    public string Header
    {
      get => this.header;
      set
      {
        if (string.Equals(this.header, value, StringComparison.Ordinal))
        {
          return;
        }

        this.header = value;
        this.NotifyPropertyChanged(nameof(this.Header));
      }
    }

    public bool IsSuccess
    {
      get => this.isSuccess;
      set
      {
        if (this.isSuccess == value)
        {
          return;
        }

        this.isSuccess = value;
        this.NotifyPropertyChanged(nameof(this.IsSuccess));
      }
    }

    public bool IsAlert
    {
      get => this.isAlert;
      set
      {
        if (this.isAlert == value)
        {
          return;
        }

        this.isAlert = value;

        this.NotifyPropertyChanged(nameof(this.IsAlert));
      }
    }

    public ICommand OkayCommand
    {
      get => this.okayCommand;
      set
      {
        if (Equals(this.okayCommand, value))
        {
          return;
        }

        this.okayCommand = value;

        this.NotifyPropertyChanged(nameof(this.OkayCommand));
      }
    }

    public ICommand CancelCommand
    {
      get => this.cancelCommand;
      set
      {
        if (Equals(this.cancelCommand, value))
        {
          return;
        }

        this.cancelCommand = value;

        this.NotifyPropertyChanged(nameof(this.CancelCommand));
      }
    }

    public ICommand ExitCommand
    {
      get => this.exitCommand;
      set
      {
        if (Equals(this.exitCommand, value))
        {
          return;
        }

        this.exitCommand = value;

        this.NotifyPropertyChanged(nameof(this.ExitCommand));
      }
    }

    /// <summary>
    /// Cancel shows only while confirming; in Progress and error states the single Okay button is
    /// the way out.
    /// </summary>
    public bool IsCancelVisible => this.State == EmptyTrashesWindowStates.Confirm;

    /// <summary>
    /// In Confirm state Okay shows only for write access; in every other state it always shows.
    /// </summary>
    public bool IsOkayVisible => this.State != EmptyTrashesWindowStates.Confirm || !this.IsOnlyReader;
    public bool IsOkayEnabled
    {
      get => this.isOkayEnabled;
      set
      {
        if (this.isOkayEnabled == value)
        {
          return;
        }

        this.isOkayEnabled = value;

        this.NotifyPropertyChanged(nameof(this.IsOkayEnabled));
      }
    }

    public string OkayText
    {
      get
      {
        switch (this.State)
        {
          case EmptyTrashesWindowStates.Confirm:
            // Round one shows the confirm label, and the second round shows the remove label for
            // the final press.
            return this.IsConfirmRoundOne ? Resources.EmptyAllTrashes_ConfirmButton : Resources.MessageBox_Remove;
          case EmptyTrashesWindowStates.Progress:
            return Resources.ResolveInvalidNames_HideProgress;
          case EmptyTrashesWindowStates.GenericError:
          case EmptyTrashesWindowStates.ReaderError:
            return Resources.MessageBox_OK;
          default:
            // States not listed above get an empty label.
            return "";
        }
      }
    }
    /// <summary>
    /// Formats the resource text with FullSize rendered by FormatBytes, so it changes whenever
    /// FullSize changes.
    /// </summary>
    public string Description => Smart.Format(Resources.EmptyAllTrashes_Description, CommonUtils.FormatBytes(this.FullSize));

    public ulong FullSize
    {
      get => this.fullSize;
      set
      {
        if (this.fullSize == value)
        {
          return;
        }

        this.fullSize = value;

        // Description depends on FullSize, so it is notified together with FullSize.
        this.NotifyPropertyChanged(nameof(this.Description));
        this.NotifyPropertyChanged(nameof(this.FullSize));
      }
    }
    public ulong SharedTresorSize
    {
      get => this.sharedTresorSize;
      set
      {
        if (this.sharedTresorSize == value)
        {
          return;
        }

        this.sharedTresorSize = value;

        this.NotifyPropertyChanged(nameof(this.SharedTresorSize));
      }
    }

    public bool IsWarningDescription
    {
      get => this.isWarningDescription;
      set
      {
        if (this.isWarningDescription == value)
        {
          return;
        }

        this.isWarningDescription = value;

        this.NotifyPropertyChanged(nameof(this.IsWarningDescription));
      }
    }
    public bool IsConfirmRoundOne
    {
      get => this.isConfirmRoundOne;
      set
      {
        if (this.isConfirmRoundOne == value)
        {
          return;
        }

        this.isConfirmRoundOne = value;
        // The Okay label in Confirm depends on this flag, so it is refreshed too.
        this.NotifyPropertyChanged(nameof(this.OkayText));
        this.NotifyPropertyChanged(nameof(this.IsConfirmRoundOne));
      }
    }
    public bool IsOnlyReader
    {
      get => this.isOnlyReader;
      set
      {
        if (this.isOnlyReader == value)
        {
          return;
        }

        this.isOnlyReader = value;
        // IsOkayVisible hides Okay for read-only access in Confirm state, so it must be
        // re-evaluated when this changes.
        this.NotifyPropertyChanged(nameof(this.IsOkayVisible));
        this.NotifyPropertyChanged(nameof(this.IsOnlyReader));
      }
    }
    public int TotalTresorCount
    {
      get => this.totalTresorCount;
      set
      {
        if (this.totalTresorCount == value)
        {
          return;
        }

        this.totalTresorCount = value;

        this.NotifyPropertyChanged(nameof(this.TotalTresorCount));
      }
    }

    public int RemainingTresorCount
    {
      get => this.remainingTresorCount;
      set
      {
        if (this.remainingTresorCount == value)
        {
          return;
        }

        this.remainingTresorCount = value;

        this.NotifyPropertyChanged(nameof(this.RemainingTresorCount));
      }
    }
    public string ProgressText
    {
      get => this.progressText;
      set
      {
        if (string.Equals(this.progressText, value, StringComparison.Ordinal))
        {
          return;
        }

        this.progressText = value;

        this.NotifyPropertyChanged(nameof(this.ProgressText));
      }
    }
    public ICommand InterruptCommand
    {
      get => this.interruptCommand;
      set
      {
        if (Equals(this.interruptCommand, value))
        {
          return;
        }

        this.interruptCommand = value;

        this.NotifyPropertyChanged(nameof(this.InterruptCommand));
      }
    }
    public bool IsInterrupted
    {
      get => this.isInterrupted;
      set
      {
        if (this.isInterrupted == value)
        {
          return;
        }

        this.isInterrupted = value;

        this.NotifyPropertyChanged(nameof(this.IsInterrupted));
      }
    }
    public double Progress
    {
      get => this.progress;
      set
      {
        if (this.progress == value)
        {
          return;
        }

        this.progress = value;

        this.NotifyPropertyChanged(nameof(this.Progress));
      }
    }
    public string ErrorText
    {
      get => this.errorText;
      set
      {
        if (string.Equals(this.errorText, value, StringComparison.Ordinal))
        {
          return;
        }

        this.errorText = value;

        this.NotifyPropertyChanged(nameof(this.ErrorText));
      }
    }
    public ObservableCollection<FailedTresorViewModel> FailedTresors
    {
      get => this.failedTresors;
      set
      {
        if (Equals(this.failedTresors, value))
        {
          return;
        }

        this.failedTresors = value;

        this.NotifyPropertyChanged(nameof(this.FailedTresors));
      }
    }
    public ObservableCollection<ToEmptyTresorViewModel> ToEmptyTresors
    {
      get => this.toEmptyTresors;
      set
      {
        if (Equals(this.toEmptyTresors, value))
        {
          return;
        }

        this.toEmptyTresors = value;

        this.NotifyPropertyChanged(nameof(this.ToEmptyTresors));
      }
    }
    public EmptyTrashesViewModelNavigationParameterBase Parameter
    {
      get => this.parameter;
      // Private setter: it is only assigned from OnNavigatedToAsync.
      private set
      {
        if (Equals(this.parameter, value))
        {
          return;
        }

        this.parameter = value;

        this.NotifyPropertyChanged(nameof(this.Parameter));
      }
    }

    public EmptyTrashesViewModel(IDialogService dialogService)
    {
      this._dialogService = dialogService;
    }

    public override System.Threading.Tasks.Task OnNavigatedToAsync(object parameter)
    {
      // Any other parameter type returns at once, leaving State and data untouched and the
      // commands not built.
      if (!(parameter is EmptyTrashesViewModelNavigationParameterBase param))
      {
        return CompletedTask;
      }

      this.Parameter = param;
      // The state comes from DesiredState; the subtype switch below only fills in the data that
      // state shows.
      this.State = param.DesiredState;

      switch (param)
      {
        case EmptyTrashesViewModelNavigationParameterLonelyTresors @lonelyTresors:
          {
            this.IsOnlyReader = lonelyTresors.OnlyReader;
            this.Header = Resources.EmptyAllTrashes_SelectTresorsHeader;
            this.FullSize = lonelyTresors.FullSize;
            this.SharedTresorSize = lonelyTresors.SharedTresorSize;
            // The warning text is used when the parameter reports zero in LonelyTresors.
            this.IsWarningDescription = lonelyTresors.LonelyTresors == 0;
            // Largest trash first, for example tresors with 500, 200 and 10 deleted bytes appear
            // in that order.
            this.ToEmptyTresors = new ObservableCollection<ToEmptyTresorViewModel>(lonelyTresors.Tresors.ToList().OrderByDescending(x => x.DeletedItemInBytes));

            // Must run after ToEmptyTresors is assigned, because it reads the selection of that
            // list.
            this.RefreshOkayEnabled();
            break;
          }

        case EmptyTrashesViewModelNavigationParameterTresorCount tresorCount:
          {
            this.Header = Resources.EmptyAllTrashes_ProgressHeader;
            // Shows a starting text of 0 out of TresorCount before any progress is reported.
            this.UpdateProgressText(0, tresorCount.TresorCount);
            break;
          }

        case EmptyTrashesViewModelNavigationParameterFailedTresor failedTresor:
          {
            this.Header = Resources.EmptyAllTrashes_ErrorHeader;
            if (failedTresor.IsReader)
            {
              this.ErrorText = Resources.EmptyAllTrashes_ReaderErrorDescription;
            }
            else
            {
              this.ErrorText = Resources.EmptyAllTrashes_GenericErrorDescription;
            }

            // Copies the reported failures into a new observable collection for binding.
            this.FailedTresors = new ObservableCollection<FailedTresorViewModel>(failedTresor.FailedTresors);
            break;
          }
      }

      // Runs on each successful navigation, so a later navigation replaces the earlier command
      // instances.
      this.InitCommands();

      return CompletedTask;
    }
    private void InitCommands()
    {
      this.OkayCommand = new DelegateCommand(a =>
      {
        // In Confirm, the first press only advances to the second round; every other press,
        // including the second confirm, closes the dialog with true.
        if (this.State == EmptyTrashesWindowStates.Confirm)
        {
          if (this.IsConfirmRoundOne)
          {
            this.Header = Resources.EmptyAllTrashes_ConfirmHeader;
            this.IsConfirmRoundOne = false;

            // Recomputes FullSize from the current selection so the second round describes what
            // will actually be removed. For example, selecting tresors with 300 and 200 bytes
            // gives 500, and Description then reports that size.
            this.FullSize = this.UpdateSize();

            return;
          }
        }

        // Marked before closing so that a later CloseIfNeeded does not close the dialog a second
        // time.
        this.isClosed = true;
        this._dialogService.CloseLastDialog(true);
      });

      // Cancel and Exit do the same thing: they close the dialog with false.
      this.CancelCommand = new DelegateCommand(a =>
      {
        this.isClosed = true;
        this._dialogService.CloseLastDialog(false);
      });

      this.ExitCommand = new DelegateCommand(a =>
      {
        this.isClosed = true;
        this._dialogService.CloseLastDialog(false);
      });

      this.InterruptCommand = new DelegateCommand(a =>
      {
        this.isClosed = true;
        // Records that the user stopped the operation, which CloseIfNeeded checks, then closes
        // with false.
        this.IsInterrupted = true;
        this._dialogService.CloseLastDialog(false);
      });
    }

    public void RefreshOkayEnabled()
    {
      // If ToEmptyTresors is null, LINQ's Any throws and the catch leaves IsOkayEnabled at its
      // previous value.
      try
      {
        this.IsOkayEnabled = this.ToEmptyTresors.Any(x => x.IsSelected);
      }
      catch
      {
        // Ignored
      }
    }

    /// <summary>
    /// Sums DeletedItemInBytes over the selected tresors only; with no selection the result is 0.
    /// </summary>
    private ulong UpdateSize()
    {
      ulong fullSize = 0;
      foreach (ToEmptyTresorViewModel emptyTresor in this.ToEmptyTresors)
      {
        if (emptyTresor.IsSelected)
        {
          fullSize += emptyTresor.DeletedItemInBytes;
        }
      }

      return fullSize;
    }

    /// <summary>
    /// Closes with true only when no command has closed the dialog and no interrupt happened, for
    /// example when the operation finishes while the progress dialog is still open.
    /// </summary>
    public void CloseIfNeeded()
    {
      if (!this.IsInterrupted && !this.isClosed)
      {
        this._dialogService.CloseLastDialog(true);
      }
    }

    /// <summary>
    /// Clears both flags for a new opening of the dialog; without this, CloseIfNeeded would keep
    /// skipping after the first close.
    /// </summary>
    public void SetIsOpened()
    {
      this.IsInterrupted = false;
      this.isClosed = false;
    }

    public void UpdateProgress(int finished, int total)
    {
      // Clamps overshooting counts, so finished 7 of total 5 is shown as 5 of 5 and 100 percent.
      if (finished > total)
      {
        finished = total;
      }

      this.UpdateProgressText(finished, total);
      // The cast comes before the division to avoid integer division. For example, 3 of 4 gives
      // 0.75 × 100 = 75, where integer math would give 0.
      this.Progress = (double)finished / total * 100;
    }

    private void UpdateProgressText(int finished, int total)
    {
      // Fills the two placeholders of the resource text with finished and total, and updates
      // ProgressText through its setter.
      this.ProgressText = Smart.Format(Resources.EmptyAllTrashes_ProgressText, finished, total);
    }
  }
}
