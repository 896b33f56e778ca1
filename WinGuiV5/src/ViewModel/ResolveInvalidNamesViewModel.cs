/*
 * Drives a dialog that lists sync items whose relative paths were rejected as invalid names, and
 * renames them. The user can rename one item at a time with a name they type, or all at once with
 * generated suggestions. OnNavigatedToAsync fills InvalidItems from the navigation parameter and
 * switches to single-item mode when exactly one entry arrives. The three phase flags move the view
 * from the list to a confirm step and then to a progress step, while the bulk rename reloads every
 * invalid entry from the core's transfer states and issues one MoveAsync per parent folder,
 * feeding FinishedItems and RenameProgress. tresorId and groupId are shared by the rename and
 * interrupt commands, so InterruptRenameCommand removes whichever transfer group was started last.
 */
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.DetailedHighlightedString.Types;
using static Zenlavo.AsyncApi.Messages.Move.Types;
using static Zenlavo.AsyncApi.Messages.RelPathChanged.Types;
using static Zenlavo.AsyncApi.Messages.TransferState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Most state is plain properties whose setters skip unchanged values and also raise
    /// notifications for the computed texts that read them, so bindings to Header, Description or
    /// the progress texts refresh when their inputs change.
    /// </summary>
    public class ResolveInvalidNamesViewModel : ViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly ITransferService _transferService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Set from the navigation parameter; every core call in this class (moves, transfer state
        /// queries, waits) targets this tresor.
        /// </summary>
        private TresorId tresorId;

        /// <summary>
        /// Holds the transfer group id returned by the most recent MoveAsync; it is overwritten per
        /// folder during the bulk rename and read by InterruptRenameCommand to remove that group.
        /// </summary>
        private Id groupId;

        /// <summary>
        /// Set by InterruptRenameCommand and never cleared; the bulk rename checks it only before
        /// each folder group, so a move already started is not stopped by the flag alone.
        /// </summary>
        private bool interrupted;

        private bool _isDownload;
        public bool IsDownload
        {
            get => _isDownload;
            set
            {
                if (_isDownload == value)
                    return;

                _isDownload = value;
                NotifyPropertyChanged(nameof(IsDownload));
            }
        }

        private ObservableCollection<InvalidItemNameViewModel> _invalidItems;
        public ObservableCollection<InvalidItemNameViewModel> InvalidItems
        {
            get => _invalidItems;
            set
            {
                if (Equals(_invalidItems, value))
                    return;

                _invalidItems = value;
                NotifyPropertyChanged(nameof(IsShowLimitHit)); //Real invalid count or InvalidItems changed
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemNameGui));
                NotifyPropertyChanged(nameof(InvalidItems));
            }
        }

        private bool _isSingleItem;
        /// <summary>
        /// True when exactly one entry is being handled, either because navigation delivered one
        /// item or because RenameItemCommand picked one from the list; it switches Header,
        /// Description and OkText to their single-item texts and forces IsShowLimitHit to false.
        /// </summary>
        public bool IsSingleItem
        {
            get => _isSingleItem;
            set
            {
                if (_isSingleItem == value)
                    return;

                _isSingleItem = value;
                NotifyPropertyChanged(nameof(IsShowLimitHit));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemNameGui));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(OkText));
                NotifyPropertyChanged(nameof(IsSingleItem));
            }
        }

        private string _singleItemName;        
        public string SingleItemName
        {
            get => _singleItemName;
            set
            {
                if (string.Equals(_singleItemName, value))
                    return;

                _singleItemName = value;
                NotifyPropertyChanged(nameof(SingleItemName));
            }
        }

        private InvalidItemNameViewModel _singleItem;
        public InvalidItemNameViewModel SingleItem
        {
            get => _singleItem;
            set
            {
                if (Equals(_singleItem, value))
                    return;

                _singleItem = value;
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(SingleItemNameGui));
                NotifyPropertyChanged(nameof(Description));
                NotifyPropertyChanged(nameof(SingleItem));
            }
        }

        /// <summary>
        /// Three phase flags pick which part of the dialog is active; the commands set all three
        /// together so only one is true after each switch, starting with the conflict list.
        /// </summary>
        private bool resolveConflictPhase = true;
        public bool ResolveConflictPhase
        {
            get => resolveConflictPhase;
            set
            {
                if (resolveConflictPhase == value)
                    return;

                resolveConflictPhase = value;
                NotifyPropertyChanged(nameof(ResolveConflictPhase));
            }
        }

        private bool _confrimPhase;
        public bool ConfirmPhase
        {
            get => _confrimPhase;
            set
            {
                if (_confrimPhase == value)
                    return;

                _confrimPhase = value;
                NotifyPropertyChanged(nameof(ConfirmPhase));
            }
        }

        private bool _renameProgressPhase;
        public bool RenameProgressPhase
        {
            get => _renameProgressPhase;
            set
            {
                if (_renameProgressPhase == value)
                    return;

                _renameProgressPhase = value;
                NotifyPropertyChanged(nameof(RenameProgressPhase));
            }
        }

        private bool _isRenamingSingle;
        public bool IsRenamingSingle
        {
            get => _isRenamingSingle;
            set
            {
                if (_isRenamingSingle == value)
                    return;

                _isRenamingSingle = value;
                NotifyPropertyChanged(nameof(IsRenamingSingle));
            }
        }

        /// <summary>
        /// Total number of invalid entries from the navigation parameter, which can exceed the
        /// entries in InvalidItems; it drives the count texts and the progress percentage, and a
        /// successful single rename decrements it.
        /// </summary>
        private int _realInvalidCount;
        public int RealInvalidCount
        {
            get => _realInvalidCount;
            set
            {
                if (_realInvalidCount == value)
                    return;

                _realInvalidCount = value;
                NotifyPropertyChanged(nameof(IsShowLimitHit));
                NotifyPropertyChanged(nameof(Header));
                NotifyPropertyChanged(nameof(ConfirmHeader));
                NotifyPropertyChanged(nameof(ConfirmDescription));
                NotifyPropertyChanged(nameof(ProgressHeader));
                NotifyPropertyChanged(nameof(ProgressDescription));
                NotifyPropertyChanged(nameof(RealInvalidCount));
            }
        }

        /// <summary>
        /// Example: RealInvalidCount 250 with 100 listed items gives true in list mode; with
        /// InvalidItems null the comparison is against 1, and single-item mode always gives false.
        /// </summary>
        public bool IsShowLimitHit => RealInvalidCount > (InvalidItems?.Count ?? 1) && !IsSingleItem;

        private ICommand renameOneItemCommand;
        public ICommand RenameOneItemCommand
        {
            get => renameOneItemCommand;
            set
            {
                if (Equals(renameOneItemCommand, value))
                    return;

                renameOneItemCommand = value;
                NotifyPropertyChanged(nameof(RenameOneItemCommand));
            }
        }

        private ICommand autoRenameAllItemsCommand;
        public ICommand AutoRenameAllItemsCommand
        {
            get => autoRenameAllItemsCommand;
            set
            {
                if (Equals(autoRenameAllItemsCommand, value))
                    return;

                autoRenameAllItemsCommand = value;
                NotifyPropertyChanged(nameof(AutoRenameAllItemsCommand));
            }
        }

        private ICommand getHelpCommand;
        public ICommand GetHelpCommand
        {
            get => getHelpCommand;
            set
            {
                if (Equals(getHelpCommand, value))
                    return;

                getHelpCommand = value;
                NotifyPropertyChanged(nameof(GetHelpCommand));
            }
        }

        private ICommand renameItemCommand;
        public ICommand RenameItemCommand
        {
            get => renameItemCommand;
            set
            {
                if (Equals(renameItemCommand, value))
                    return;

                renameItemCommand = value;
                NotifyPropertyChanged(nameof(RenameItemCommand));
            }
        }
        
        private ICommand renameForSingleItemCommand;
        public ICommand RenameForSingleItemCommand
        {
            get => renameForSingleItemCommand;
            set
            {
                if (Equals(renameForSingleItemCommand, value))
                    return;

                renameForSingleItemCommand = value;
                NotifyPropertyChanged(nameof(RenameForSingleItemCommand));
            }
        }

        private ICommand proceedToConfirmCommand;
        public ICommand ProceedToConfirmCommand
        {
            get => proceedToConfirmCommand;
            set
            {
                if (Equals(proceedToConfirmCommand, value))
                    return;

                proceedToConfirmCommand = value;
                NotifyPropertyChanged(nameof(ProceedToConfirmCommand));
            }
        }

        private ICommand cancelCommand;
        public ICommand CancelCommand
        {
            get => cancelCommand;
            set
            {
                if (Equals(cancelCommand, value))
                    return;

                cancelCommand = value;
                NotifyPropertyChanged(nameof(CancelCommand));
            }
        }

        private ICommand hideProgressCommand;
        public ICommand HideProgressCommand
        {
            get => hideProgressCommand;
            set
            {
                if (Equals(hideProgressCommand, value))
                    return;

                hideProgressCommand = value;
                NotifyPropertyChanged(nameof(HideProgressCommand));
            }
        }

        private ICommand interruptRenameCommand;
        public ICommand InterruptRenameCommand
        {
            get => interruptRenameCommand;
            set
            {
                if (Equals(interruptRenameCommand, value))
                    return;

                interruptRenameCommand = value;
                NotifyPropertyChanged(nameof(InterruptRenameCommand));
            }
        }

        private ICommand learnMoreCommand;
        public ICommand LearnMoreCommand
        {
            get => learnMoreCommand;
            set
            {
                if (Equals(learnMoreCommand, value))
                    return;

                learnMoreCommand = value;
                NotifyPropertyChanged(nameof(LearnMoreCommand));
            }
        }

        public string Header
        {
            get
            {
                if (IsSingleItem)
                {
                    return Resources.ResolveInvalidNames_SingleItemRenameHeader;
                }
                else
                {
                    // SmartFormat inserts RealInvalidCount into the resource template, so the
                    // header shows the full count rather than the number of listed entries.
                    return Smart.Format(Resources.ResolveInvalidNames_MultiItemsHeader, RealInvalidCount);
                }
            }
        }

        public string SingleItemNameGui
        {
            get
            {
                if (IsSingleItem == false)
                    return "";

                // Prefers the chosen SingleItem and falls back to the first listed entry, which
                // covers navigation setting IsSingleItem before SingleItem.
                string name = SingleItem?.OriginalName ?? InvalidItems?.FirstOrDefault()?.OriginalName ?? "";
                return "\"" + name + "\"";
            }
        }

        public string Description
        {
            get
            {
                if (IsSingleItem)
                {
                    if (SingleItem == null)
                        return Resources.ResolveInvalidNames_SingleItemDescription;

                    // Collects the validity kind of each highlighted name part to decide whether
                    // one specific error message applies to the whole name.
                    var vs = SingleItem.Highlights.Select(x => x.Item2);
                    Validity ov = Validity.Valid;
                    bool ovv = false;
                    bool noSurgestion = false;
                    // The first non-valid kind is stored in ov; a second, different non-valid kind
                    // sets noSurgestion. Example: InvalidCharacter, InvalidCharacter gives the
                    // invalid-character text, while InvalidCharacter then TooLong falls back to
                    // the generic description.
                    foreach (var v in vs)
                    {
                        if (v != Validity.Valid)
                        {
                            if (ovv && ov != v)
                            {
                                noSurgestion = true;
                                break;
                            }
                            else if (v != ov)
                            {
                                ov = v;
                                ovv = true;
                            }
                        }
                    }

                    if (noSurgestion)
                        return Resources.ResolveInvalidNames_SingleItemDescription;
                    else
                        return GetErrorTextFromValidity(ov) + " " + Resources.ResolveInvalidNames_EnterNewName;
                }
                else
                {
                    return Resources.ResolveInvalidNames_MultiItemsDescription;
                }
            }
        }

        public string CancelText => Resources.MessageBox_Cancel;

        public string OkText
        {
            get
            {
                if (IsSingleItem == false)
                {
                    return Resources.ResolveInvalidNames_AutoRenameAll;
                }
                else
                {
                    return Resources.ResolveInvalidNames_Rename;
                }
            }
        }

        private string newName;
        public string NewName
        {
            get => newName;
            set
            {
                if (string.Equals(newName, value))
                    return;

                newName = value;
                NotifyPropertyChanged(nameof(NewName));
            }
        }

        /// <summary>
        /// Starts true and is set to true again whenever a new suggestion is placed in NewName;
        /// nothing in this class sets it to false.
        /// </summary>
        private bool isAutoCorrectedVisible = true;
        public bool IsAutoCorrectedVisible
        {
            get => isAutoCorrectedVisible;
            set
            {
                if (isAutoCorrectedVisible == value)
                    return;

                isAutoCorrectedVisible = value;
                NotifyPropertyChanged(nameof(IsAutoCorrectedVisible));
            }
        }

        public string ConfirmHeader => Smart.Format(Resources.ResolveInvalidNames_ConfirmHeader, RealInvalidCount);

        public string ConfirmDescription => Smart.Format(Resources.ResolveInvalidNames_ConfirmDescription, RealInvalidCount);

        public string ConfirmDescriptionWarning => Resources.ResolveInvalidNames_ConfirmWarning;

        public string ConfirmCancelText => Resources.MessageBox_Cancel;

        public string ConfirmOkText => Resources.ResolveInvalidNames_Rename;

        public string ProgressHeader => Smart.Format(Resources.ResolveInvalidNames_ProgressHeader, RealInvalidCount);

        /// <summary>
        /// Example: FinishedItems 30 of RealInvalidCount 120 fills the status template with 30 and
        /// 120; the FinishedItems setter raises this property on every change.
        /// </summary>
        public string ProgressDescription => Smart.Format(Resources.ResolveInvalidNames_ProgressStatus, FinishedItems, RealInvalidCount);

        public string ProgressOkText => Resources.ResolveInvalidNames_HideProgress;

        /// <summary>
        /// Percentage computed by UpdateProgress from FinishedItems and RealInvalidCount, not set
        /// directly by the commands.
        /// </summary>
        private int _renameProgress = 0;
        public int RenameProgress
        {
            get => _renameProgress;
            set
            {
                if (_renameProgress == value)
                    return;

                _renameProgress = value;
                NotifyPropertyChanged(nameof(RenameProgress));
            }
        }

        private int _finishedItems = 0;
        public int FinishedItems
        {
            get => _finishedItems;
            set
            {
                if (_finishedItems == value)
                    return;

                _finishedItems = value;
                NotifyPropertyChanged(nameof(ProgressDescription));
                NotifyPropertyChanged(nameof(FinishedItems));
            }
        }

        /// <summary>
        /// Leaves the services and commands unset; InvalidItems starts empty, so IsSingleItem stays
        /// false.
        /// </summary>
        public ResolveInvalidNamesViewModel()
        {
            InvalidItems = new ObservableCollection<InvalidItemNameViewModel>();
            IsSingleItem = InvalidItems.Count == 1;
        }

        /// <summary>
        /// SimpleIoc builds the view model through this constructor and injects the services; the
        /// commands are created once here and capture this instance's fields.
        /// </summary>
        [PreferredConstructor]
        public ResolveInvalidNamesViewModel(ICoreService coreService, ITransferService transferService, IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService)
        {
            _coreService = coreService;
            _transferService = transferService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _dialogService = dialogService;

            InitCommands();
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // A parameter of any other type is ignored and leaves the current state untouched.
            if (!(parameter is ResolveInvalidNamesModelInputParameters param))
                return;

            tresorId = param.TresorId;
            RealInvalidCount = param.RealInvalidItemCount;

            // The check runs after tresorId and RealInvalidCount are assigned, so a rejected
            // parameter has already changed them when the exception is thrown.
            if (param.Invalids.ErrorCode != KnownSyncFilesInErrorTypes.InvalidRelPath)
                throw new InvalidOperationException("Cannot show invalid rel path error window for other error types.");

            InvalidItems = new ObservableCollection<InvalidItemNameViewModel>();
            foreach (var item in param.Invalids.FileNamesInError)
            {
                // Each entry starts with HasSuggestion false and an icon chosen from its name and
                // directory flag; the suggestion request is started without awaiting, so list
                // entries receive their suggestions as the requests complete.
                var vmForViewing = new InvalidItemNameViewModel(
                    FsFileViewModel.TryGetSmallImageOrDefault(item.Name, item.IsDirectory),
                    item.Name,
                    item.IsDirectory,
                    item.Highlights.Part.ToList(),
                    this
                    )
                { HasSuggestion = false };

                InvalidItems.Add(vmForViewing);

                vmForViewing.UpdateSuggestedNameAsync();
            };

            // Exactly one entry switches the dialog to single-item mode; zero entries stay in list
            // mode with an empty list.
            IsSingleItem = InvalidItems.Count == 1;

            if (IsSingleItem)
            {

                var item = InvalidItems.First();

                SingleItemName = item.OriginalName;
                SingleItem = item;

                // In single-item mode the suggestion is awaited on a worker task and copied to
                // NewName, then after a short delay the auto-corrected indicator is set visible.
                await Task.Run(async () =>
                {
                    await item.UpdateSuggestedNameAsync();
                    NewName = item.SuggestedName;

                    await Task.Delay(150);
                    IsAutoCorrectedVisible = true;
                }); 
            }
        }

        /// <summary>
        /// Maps a validation kind to its user-facing message; Valid maps to an empty string and any
        /// kind not listed maps to the unexpected-error text.
        /// </summary>
        public static string GetErrorTextFromValidity(Validity validity)
        {
            switch (validity)
            {
                case Validity.InvalidCharacter:
                    return Resources.ResolveInvalidNames_InvalidCharacter;
                case Validity.TooLong:
                    return Resources.ResolveInvalidNames_TooLong;
                case Validity.ReservedName:
                    return Resources.ResolveInvalidNames_ReservedName;
                case Validity.Valid:
                    return string.Empty;
                default:
                    return Resources.ResolveInvalidNames_Unexpected;
            }
        }

        private void InitCommands()
        {
            // Bulk rename: switches to the progress phase, reloads all invalid entries from the
            // core, and renames them folder by folder using their suggested names.
            AutoRenameAllItemsCommand = new AsyncDelegateCommand(async (arg) =>
            {
                RenameProgressPhase = true;
                ConfirmPhase = false;
                ResolveConflictPhase = false;

                // Grouping by parent path lets each MoveAsync use the same folder as source and
                // target, so items are renamed in place; entries are reloaded here rather than
                // taken from InvalidItems, which can hold fewer than RealInvalidCount.
                var groups = (await GetAllInvalidsAsync()).GroupBy(x => x.RelPathWithoutName);

                bool hadErrors = false;

                foreach (var group in groups)
                {
                    // Returning here skips the success toast and the dialog close;
                    // InterruptRenameCommand closes the dialog itself.
                    if (interrupted)
                        return;

                    var vars = group.ToArray();

                    List<Item> itm = new List<Item>(vars.Length);
                    foreach (var invalid in vars)
                    {
                        itm.Add(new Item {  SourceName = invalid.OriginalName, TargetName = invalid.SuggestedName });
                    }

                    try
                    {
                        // Remembers the count before this group so the progress callback can add
                        // this group's completed items on top. Example: 40 done before a group of
                        // 10 reporting 3 completed gives 43, and Math.Min keeps a larger reported
                        // count from going past 50.
                        int oldFinis = FinishedItems;

                        // Keepboth means that if the target name already exists in that folder,
                        // the item gets a free name instead; the existing entry is neither
                        // replaced nor merged.
                        var res = await _coreService.Core.MoveAsync(tresorId, group.Key, group.Key, itm, FileCollisionHandling.Keepboth, DirectoryCollisionHandling.Keepboth);
                        // Stored in the field so InterruptRenameCommand can remove the group that
                        // is currently running.
                        groupId = (Id)res.Result;
                        var r = await _transferService.WaitTransferResultSlimAsync(tresorId, groupId, groupProgressAct: (x) => 
                        {
                            FinishedItems = oldFinis + Math.Min(itm.Count, (int)x.Proto.CompletedItems);

                            UpdateProgress();
                        });
                        // An error result is logged and reported by toast, but the loop continues
                        // with the next folder.
                        if (r.IsError())
                        {
                            await App.Current.Logger.LogErrorAsync("Failed to rename invalid items.", r);

                            ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_FailedToRenameMoreItems, MessageBoxIconTypes.Error);

                            hadErrors = true;
                        }

                        // The group is counted as fully finished even when its result was an
                        // error, so progress still advances; an exception skips this step for its
                        // group.
                        FinishedItems = oldFinis + itm.Count;
                        UpdateProgress();
                    }
                    catch (Exception ex)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to rename invalid items.", ex);

                        hadErrors = true;

                        ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_FailedToRenameMoreItems, MessageBoxIconTypes.Error);
                    }
                }

                // Success is announced only if no folder failed; the dialog closes with false
                // either way.
                if (hadErrors == false)
                    ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_RenameSuccess, MessageBoxIconTypes.Success);

                _dialogService.CloseLastDialog(false);
            });

            // Sets interrupted first so the bulk rename stops before its next folder, then removes
            // the current transfer group if one is recorded.
            InterruptRenameCommand = new AsyncDelegateCommand(async (arg) =>
            {
                ToastManager.Instance.ShowToastNotification(Resources.WebDav_CancellingDialogMessage, MessageBoxIconTypes.Success);

                interrupted = true;

                // With groupId.Value zero, the dialog closes without calling
                // RemoveTransferGroupAsync.
                if (groupId.Value == 0)
                {
                    _dialogService.CloseLastDialog(false);
                    return;
                }

                try
                {
                    await _coreService.Core.RemoveTransferGroupAsync(groupId);
                    _dialogService.CloseLastDialog(false);

                    ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_Interrupted, MessageBoxIconTypes.Success);
                }
                catch (Exception ex)
                {
                    // If removal throws, the dialog stays open, a generic error is shown and the
                    // exception is logged.
                    ToastManager.Instance.ShowToastNotification(Resources.Registration_Failed_UnknownError, MessageBoxIconTypes.Error);

                    await App.Current.Logger.LogErrorAsync("Failed to interupt rename", ex);
                }
            });

            // Renames SingleItem to NewName inside its own folder after validating the name;
            // SingleItem is captured first so later changes to the property do not affect this
            // run.
            RenameForSingleItemCommand = new AsyncDelegateCommand(async (arg) =>
            {
                var singleItem = SingleItem;

                try
                {
                    bool valid = await ValidateAsync(NewName);

                    if (!valid)
                    {
                        ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_NewNameIsInvalid, MessageBoxIconTypes.Error);
                        return;
                    }

                    IsRenamingSingle = true;

                    List<Item> items = new List<Item> { new Item { SourceName = singleItem.OriginalName, TargetName = NewName } };
                    // Cancel reports a name that already exists in the folder as a failure, so the
                    // existing entry is neither replaced nor merged.
                    var res = await _coreService.Core.MoveAsync(tresorId, singleItem.RelPathWithoutName, singleItem.RelPathWithoutName, items, FileCollisionHandling.Cancel, DirectoryCollisionHandling.Cancel);
                    // Recorded so InterruptRenameCommand targets this move as well.
                    groupId = (Id)res.Result;

                    bool failed = (await _transferService.WaitTransferResultSlimAsync(tresorId, groupId)).IsError();
                    if (failed)
                    {
                        ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.ResolveInvalidNames_FailedToRenameSingle, singleItem.OriginalName), MessageBoxIconTypes.Error);
                    }
                    else
                    {
                        // Only a successful move removes the entry and lowers RealInvalidCount,
                        // which refreshes the count texts.
                        InvalidItems.Remove(singleItem);
                        RealInvalidCount--;
                        ToastManager.Instance.ShowToastNotification(Resources.ResolveInvalidNames_RenameSingleItemSuccess, MessageBoxIconTypes.Success);
                    }

                    IsRenamingSingle = false;

                    // Closes with true once no listed entries remain; otherwise returns to list
                    // mode whether the rename succeeded or failed. Example: three listed entries
                    // and one success leave two and show the list again.
                    if (InvalidItems.Count <= 0)
                    {
                        _dialogService.CloseLastDialog(true);
                    }
                    else
                    {
                        IsSingleItem = false;
                        SingleItem = null;
                        SingleItemName = null;
                    }
                }
                catch (Exception exx)
                {
                    // Clears the busy flag on any exception so the view leaves its renaming state.
                    IsRenamingSingle = false;

                    await App.Current.Logger.LogErrorAsync("Failed to rename invalid item.", exx);

                    ToastManager.Instance.ShowToastNotification(Smart.Format(Resources.ResolveInvalidNames_FailedToRenameSingle, singleItem.OriginalName), MessageBoxIconTypes.Error);
                }
            });
            
            // Receives the chosen list entry as argument, switches to single-item mode, and
            // prefills NewName with its suggestion or with a placeholder resource text when it has
            // none.
            RenameItemCommand = new DelegateCommand((arg) =>
            {
                var singleItem = arg as InvalidItemNameViewModel;

                SingleItemName = singleItem.OriginalName;
                SingleItem = singleItem;
                IsSingleItem = true;
                NewName = string.IsNullOrEmpty(singleItem.SuggestedName) ? Resources.ResolveInvalidNames_SuggestionForUnsuggested : singleItem.SuggestedName;
                IsAutoCorrectedVisible = true;
            });

            CancelCommand = new DelegateCommand((arg) =>
            {
                _dialogService.CloseLastDialog(false);
            });

            // Moves from the conflict list to the confirm step; the bulk rename later moves on to
            // progress.
            ProceedToConfirmCommand = new DelegateCommand((arg) =>
            {
                ConfirmPhase = true;
                ResolveConflictPhase = false;
                RenameProgressPhase = false;
            });

            LearnMoreCommand = new DelegateCommand((arg) =>
            {
                // Opens the help page through CommonUtils, tagged with the app as UTM source.
                CommonUtils.NavigateToWebsite("https://help.example/faq/invalid-file-names-conflict", UTMsource.App);
            });

            // Closes the dialog without setting interrupted or removing the transfer group.
            HideProgressCommand = new DelegateCommand((arg) =>
            {
                _dialogService.CloseLastDialog(false);
            });
        }

        /// <summary>
        /// Queries the transfer states of the tresor's sync transfer group, keeps those failing
        /// with InvalidRelPath and builds a view model for each with no icon; it returns only after
        /// every suggestion request has finished, so SuggestedName is set before the moves use it.
        /// </summary>
        private async Task<List<InvalidItemNameViewModel>> GetAllInvalidsAsync()
        {
            IEnumerable<ProtoWrapper<TransferState>> ers = null;

            List<InvalidItemNameViewModel> ret = new List<InvalidItemNameViewModel>();
            List<Task> waitForMePkz = new List<Task>();

            await Task.Run(async () =>
            {
                // The tresor's entry in UserSpecificObjects supplies the sync transfer group id
                // and is read directly through the indexer.
                var transferStateList = await _coreService.Core.GetTransferStatesAsync(tresorId, _userSpecificObjectsService.UserSpecificObjects.Tresors[tresorId].SyncTransferGroupIdWrapper);

                ers = transferStateList.Where(x => x.Proto.Error.IsError() && x.Proto.Error.Code == Error.Types.ErrorCode.InvalidRelPath);

                foreach (var er in ers)
                {
                    var vmForModel = new InvalidItemNameViewModel(null, er.Proto.RelPath, er.Proto.IsDirectory, er.Proto.ValidationErrors.Part.ToList(), this);

                    waitForMePkz.Add(vmForModel.UpdateSuggestedNameAsync());

                    ret.Add(vmForModel);
                }
            });

            // The tasks are collected inside Task.Run but awaited here, after the worker task has
            // finished adding them.
            await Task.WhenAll(waitForMePkz.ToArray());

            return ret;
        }

        private void UpdateProgress()
        {
            // Example: 30 finished of 120 gives 25; the division is done in double and truncated
            // by the cast, so 119 of 120 gives 99.
            RenameProgress = (int)(100.0 * ((double)FinishedItems / RealInvalidCount));
        }

        /// <summary>
        /// Returns false for an empty name, a slash or backslash, any character Path reports as
        /// invalid in file names, a name the core rejects, or a core call that throws; the leading
        /// delay runs first in every case.
        /// </summary>
        private async Task<bool> ValidateAsync(string newName)
        {
            await Task.Delay(250);

            if (string.IsNullOrEmpty(newName))
                return false;

            if (newName.Contains('/'))
                return false;

            if (newName.Contains('\\'))
                return false;

            if (newName.Any(x => Path.GetInvalidFileNameChars().Contains(x)))
                return false;
            try
            {
                // The name is appended to a drive root to form a full path for the core's
                // file-system path validation.
                var resp = await CoreBase.ValidateFileSystemPathAsync(new FSPath { Path = @"c:\" + newName });

                if (resp.Error.IsError())
                    return false;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("New item name is not valid.", ex);
                return false;
            }

            return true;
        }
    }
}
