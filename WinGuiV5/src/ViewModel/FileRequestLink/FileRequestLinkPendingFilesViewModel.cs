/*
 * Drives a dialog that lists the files uploaded to one file request link that are still pending,
 * and lets the user download, accept into the link's destination, or discard the checked ones.
 * Navigation hands parameters to OnNavigatedToAsync, which loads the link from the core cache,
 * prepares the destination-fix view model and asks the core for file states. The rows themselves
 * arrive through core events that add or remove entries on the GUI thread. Each action reads the
 * checked rows, sends a metric, calls the inner link view model and then moves State among the
 * pending, progress, success, error and broken-destination values. Dispose detaches the core and
 * fix-view-model handlers wired in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Metrics.FileRequest;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using SmartFormat;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    /// <summary>
    /// Dispose only detaches the event handlers attached by the injecting constructor.
    /// </summary>
    public sealed class FileRequestLinkPendingFilesViewModel :
        ViewModelBase,
        IDisposable
    {
        private readonly ICoreService coreService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Tresor snapshot read from the cache once, during initialization; CheckPreconditionsAsync
        /// reads its CanEdit flag, and nothing here refreshes it afterwards.
        /// </summary>
        private TresorState tresorState;

        /// <summary>
        /// True only while InitializeAsync runs; CreateFileViewModel uses it to pre-check rows that
        /// arrive during the initial load when no session id was given.
        /// </summary>
        private bool _isInitializing;

        private FileRequestLinkViewModel innerViewModel;

        /// <summary>
        /// The setter also raises Title, because Title is computed from the inner view model and
        /// has no backing field of its own.
        /// </summary>
        private FileRequestLinkViewModel InnerViewModel
        {
            get { return innerViewModel; }
            set
            {
                if (Equals(innerViewModel, value)) return;
                innerViewModel = value;
                this.NotifyPropertyChanged(() => Title);
                this.NotifyPropertyChanged(() => InnerViewModel);
            }
        }

        /// <summary>
        /// Falls back to an empty title while no link has been loaded yet, for example under the
        /// designer constructor.
        /// </summary>
        public string Title => Resources.FRL_PendingModal_Title.FormatSmart(
            new { Title = InnerViewModel?.Title ?? string.Empty }
        );

        /// <summary>
        /// Rows are added and removed through RunOnGui in the core event handlers;
        /// UpdateSortDescriptions sorts the default collection view over this list, not the list
        /// itself.
        /// </summary>
        public ObservableCollection<FileRequestLinkPendingFileViewModel> PendingFilesList { get; }

        /// <summary>
        /// Latches to true once any added file has an unverified uploader; nothing here sets it
        /// back, even when that file is removed.
        /// </summary>
        private bool hasUnverifiedUploader;

        public bool HasUnverifiedUploader
        {
            get { return hasUnverifiedUploader; }
            private set
            {
                if (hasUnverifiedUploader == value) return;
                hasUnverifiedUploader = value;
                this.NotifyPropertyChanged(() => HasUnverifiedUploader);
            }
        }

        public ICommand DownloadSelectedCommand { get; }
        public ICommand AcceptSelectedCommand { get; }
        public ICommand DiscardSelectedCommand { get; }

        /// <summary>
        /// Starts true and is recomputed by UpdateAllSelectedState; SetSelectAll changes
        /// IsAtLeastOneSelected but leaves this flag alone.
        /// </summary>
        private bool isAllSelectedChecked = true;

        public bool IsAllSelectedChecked
        {
            get { return isAllSelectedChecked; }
            set
            {
                if (isAllSelectedChecked == value) return;
                isAllSelectedChecked = value;
                this.NotifyPropertyChanged(() => IsAllSelectedChecked);
            }
        }

        /// <summary>
        /// Starts true so that the action buttons bound to it begin enabled before the first
        /// recompute.
        /// </summary>
        private bool isAtLeastOneSelected = true;

        public bool IsAtLeastOneSelected
        {
            get { return isAtLeastOneSelected; }
            set
            {
                if (isAtLeastOneSelected == value) return;
                isAtLeastOneSelected = value;
                this.NotifyPropertyChanged(() => IsAtLeastOneSelected);
            }
        }

        /// <summary>
        /// Default ordering is newest upload first; changing SortingBy or SortDirection does not
        /// re-sort on its own, so UpdateSortDescriptions must be called after.
        /// </summary>
        private FileRequestLinkPendingFilesColumns sortingBy =
            FileRequestLinkPendingFilesColumns.UploadDate;

        public FileRequestLinkPendingFilesColumns SortingBy
        {
            get { return sortingBy; }
            set
            {
                if (sortingBy == value) return;
                sortingBy = value;
                this.NotifyPropertyChanged(() => SortingBy);
            }
        }

        private ListSortDirection sortDirection = ListSortDirection.Descending;

        public ListSortDirection SortDirection
        {
            get { return sortDirection; }
            set
            {
                if (sortDirection == value) return;
                sortDirection = value;
                this.NotifyPropertyChanged(() => SortDirection);
            }
        }

        private MetricsSource metricsSource;

        public MetricsSource MetricsSource
        {
            get { return metricsSource; }
            private set
            {
                if (metricsSource == value) return;
                metricsSource = value;
                this.NotifyPropertyChanged(() => MetricsSource);
            }
        }

        /// <summary>
        /// Set by the selected-download, single-file download, accept and discard paths, including
        /// accept attempts that then fail their preconditions.
        /// </summary>
        private bool didTakeAction;

        public bool DidTakeAction
        {
            get { return didTakeAction; }
            private set
            {
                if (didTakeAction == value) return;
                didTakeAction = value;
                this.NotifyPropertyChanged(() => DidTakeAction);
            }
        }

        /// <summary>
        /// Raised at the end of InitializeAsync, once the file-state request has been awaited; rows
        /// pushed by later events do not raise it.
        /// </summary>
        public event Action AllItemsLoaded;

        /// <summary>
        /// The value that selects which screen of the dialog is active: pending list, progress,
        /// accept success, error or broken destination.
        /// </summary>
        private FileRequestLinkPendingFilesState state;

        public FileRequestLinkPendingFilesState State
        {
            get { return state; }
            set
            {
                if (state == value) return;
                state = value;
                this.NotifyPropertyChanged(() => State);
            }
        }

        /// <summary>
        /// Placeholder with an empty message; SetUpSuccessView replaces it with a box that carries
        /// the real message and the view/done commands.
        /// </summary>
        private ZenlavoMessageBoxViewModel acceptSuccessViewModel =
            new ZenlavoMessageBoxViewModel(
                string.Empty,
                Resources.FRL_Action_ViewFiles,
                Resources.MessageBox_Done,
                false,
                MessageBoxIconTypes.Success
            );

        public ZenlavoMessageBoxViewModel AcceptSuccessViewModel
        {
            get { return acceptSuccessViewModel; }
            private set
            {
                if (Equals(acceptSuccessViewModel, value)) return;
                acceptSuccessViewModel = value;
                this.NotifyPropertyChanged(() => AcceptSuccessViewModel);
            }
        }

        /// <summary>
        /// Compared ordinally, so only an exact text change raises the notification.
        /// </summary>
        private string progressTitle = string.Empty;

        public string ProgressTitle
        {
            get { return progressTitle; }
            set
            {
                if (string.Equals(progressTitle, value, StringComparison.Ordinal)) return;
                progressTitle = value;
                this.NotifyPropertyChanged(() => ProgressTitle);
            }
        }

        /// <summary>
        /// Null means no session filter: CreateFileViewModel then checks rows only during
        /// initialization; otherwise it checks only rows whose session id matches.
        /// </summary>
        private string sessionId;

        private string SessionId
        {
            get { return sessionId; }
            set
            {
                if (string.Equals(sessionId, value, StringComparison.Ordinal)) return;
                sessionId = value;
                this.NotifyPropertyChanged(() => SessionId);
            }
        }

        /// <summary>
        /// Default error box; each Show... method replaces it, and the discard warning reuses this
        /// same property for its confirmation.
        /// </summary>
        private ZenlavoMessageBoxViewModel errorViewModel = new ZenlavoMessageBoxViewModel(
            string.Empty,
            Resources.MessageBox_OK,
            string.Empty,
            true,
            MessageBoxIconTypes.None
        );

        public ZenlavoMessageBoxViewModel ErrorViewModel
        {
            get { return errorViewModel; }
            private set
            {
                if (Equals(errorViewModel, value)) return;
                errorViewModel = value;
                this.NotifyPropertyChanged(() => ErrorViewModel);
            }
        }

        /// <summary>
        /// A new instance from the container per dialog, so the FixedSuccessfully subscription made
        /// below belongs to this view model alone.
        /// </summary>
        public ModifyFileRequestTargetViewModel ModifyDestinationViewModel { get; }

        /// <summary>
        /// Obsolete with error set to true, so any code call fails to compile; it fills four blank
        /// rows and leaves the services null, so no action member works on such an instance.
        /// </summary>
        [Obsolete("Only for the designer!", true)]
        [SuppressMessage("ReSharper", "UnusedMember.Global")]
        [SuppressMessage("ReSharper", "ConvertToPrimaryConstructor")]
        public FileRequestLinkPendingFilesViewModel()
        {
            PendingFilesList = new ObservableCollection<FileRequestLinkPendingFileViewModel>();
            PendingFilesList.Add(new FileRequestLinkPendingFileViewModel());
            PendingFilesList.Add(new FileRequestLinkPendingFileViewModel());
            PendingFilesList.Add(new FileRequestLinkPendingFileViewModel());
            PendingFilesList.Add(new FileRequestLinkPendingFileViewModel());
        }

        /// <summary>
        /// PreferredConstructor tells SimpleIoc which constructor to use when it builds this type.
        /// </summary>
        [PreferredConstructor]
        public FileRequestLinkPendingFilesViewModel(
            ICoreService coreServ,
            IDialogService dialogService
        )
        {
            coreService = coreServ;
            _dialogService = dialogService;
            
            PendingFilesList = new ObservableCollection<FileRequestLinkPendingFileViewModel>();

            // Every subscription made from here on is mirrored in Dispose.
            ModifyDestinationViewModel = SimpleIoc.Default.GetNewInstance<ModifyFileRequestTargetViewModel>();
            ModifyDestinationViewModel.FixedSuccessfully +=
                FixBrokenDestinationViewModel_FixedSuccessfully;

            coreService.Core.FileRequestLinkStateEvent += Core_FileRequestLinkStateEvent;
            coreService.Core.FileRequestLinkRemovedEvent += Core_FileRequestLinkRemovedEvent;

            // Added and state-change events share one handler, which ignores file ids already in
            // the list, so a state update for a known file never adds a second row.
            coreService.Core.FileRequestLinkFileAddedEvent += Core_FileRequestLinkFileStateEvent;
            coreService.Core.FileRequestLinkFileStateEvent += Core_FileRequestLinkFileStateEvent;
            coreService.Core.FileRequestLinkFileRemovedEvent += Core_FileRequestLinkFileRemovedEvent;

            // Both async commands wrap the private tasks; no can-execute predicate is given, so
            // enabling them is left to bindings such as IsAtLeastOneSelected.
            DownloadSelectedCommand = new AsyncDelegateCommand(async _ => await DownloadSelectedAsync());

            AcceptSelectedCommand = new AsyncDelegateCommand(async _ => await AcceptSelectedAsync());

            // A plain command because it only opens the confirmation; the actual discard runs from
            // that confirmation's OK command.
            DiscardSelectedCommand = new DelegateCommand(_ => ShowDiscardWarning());
        }

        /// <summary>
        /// Order matters: the flag is set before rows can arrive, the link and tresor are read from
        /// the cache before anything uses InnerViewModel or tresorState, and the flag is cleared
        /// only after the file-state request has been awaited.
        /// </summary>
        private async Task InitializeAsync(Id fileRequestId, MetricsSource source, string sessionId)
        {
            _isInitializing = true;
            ProtoWrapper<FileRequestLinkState> fileRequest =
                coreService.Cache.FileRequests[fileRequestId];
            InnerViewModel = new FileRequestLinkViewModel(fileRequest);
            MetricsSource = source;
            SessionId = sessionId;

            // The tresor is looked up with the link's own TresorId, so the permission check
            // applies to the tresor the link uploads into.
            tresorState = coreService.Cache.Tresors[fileRequest.TresorId].Proto;

            // Sort descriptions are applied before any file row is requested.
            UpdateSortDescriptions();

            // The destination name is wrapped in double quotes, so a destination named Reports
            // appears as "Reports" in the header.
            string header = Resources.FRL_DestinationBroken_Header.FormatSmart(
                new { DestinationName = "\"" + InnerViewModel.DestinationName + "\"" }
            );
            string message = Resources.FRL_DestinationBroken_Warning;
            await ModifyDestinationViewModel.InitializeAsync(InnerViewModel, header, message);

            // This call returns no list; rows come through the FileAdded and FileState handlers,
            // and rows created while _isInitializing is still true start checked when no session
            // id is set.
            await coreService.Core.GetFileRequestLinkFileStatesAsync(fileRequest.TresorId, fileRequestId);

            // Recomputes both selection flags from whatever rows exist once the request returns.
            UpdateAllSelectedState();
            AllItemsLoaded?.Invoke();
            // Cleared last, so rows that arrive later without a session filter start unchecked.
            _isInitializing = false;
        }

        /// <summary>
        /// Removes each subscription made in the constructor in reverse order; the FileAdded
        /// removal names the shared state handler, matching how it was attached.
        /// </summary>
        public void Dispose()
        {
            coreService.Core.FileRequestLinkFileRemovedEvent -= Core_FileRequestLinkFileRemovedEvent;
            coreService.Core.FileRequestLinkFileStateEvent -= Core_FileRequestLinkFileStateEvent;
            coreService.Core.FileRequestLinkFileAddedEvent -= Core_FileRequestLinkFileStateEvent;
            coreService.Core.FileRequestLinkRemovedEvent -= Core_FileRequestLinkRemovedEvent;
            coreService.Core.FileRequestLinkStateEvent -= Core_FileRequestLinkStateEvent;

            ModifyDestinationViewModel.FixedSuccessfully -= FixBrokenDestinationViewModel_FixedSuccessfully;
        }

        /// <summary>
        /// The parameter must be a FileRequestPendingFilesModelParameters, or the cast throws; when
        /// both flags are set, download-all wins and accept-all is skipped.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            FileRequestPendingFilesModelParameters args =
                (FileRequestPendingFilesModelParameters)parameter;

            await InitializeAsync(args.FileRequestId, args.MetricsSource, args.SessionId);

            if (args.DownloadAllPendingFiles)
            {
                await DownloadAllAsync();
            }
            else if (args.AcceptAllPendingFiles)
            {
                await AcceptAllAsync();
            }
        }

        /// <summary>
        /// Checks every row, shows the progress state and closes the dialog on success; on failure
        /// it shows the unknown-error box. With three rows, the progress title and the metric both
        /// get the count 3, with downloadAll true.
        /// </summary>
        public async Task DownloadAllAsync()
        {
            SetSelectAll(isSelected: true);

            List<DownloadFileRequestLinkFiles.Types.Item> items = GetSelectedItems();

            SetUpDownloadProgressView(items.Count);

            FileRequestAction metrics = new FileRequestAction(
                MetricsSource,
                FileRequestAction.ActionType.Download,
                downloadAll: true,
                count: items.Count);
            metrics.Send();

            Error error = await InnerViewModel.DownloadPendingFilesAsync(items);
            if (!error.IsError())
            {
                CloseDialog();
            }
            else
            {
                ShowUnknownError(error.Code);
            }
        }

        /// <summary>
        /// Unlike DownloadAllAsync, this keeps the list visible and marks each checked row as busy
        /// instead of switching to the progress state.
        /// </summary>
        private async Task DownloadSelectedAsync()
        {
            DidTakeAction = true;
            // The row list is captured before the await, so the rows that are reset afterwards are
            // the ones that were marked, even if the checks change meanwhile.
            List<FileRequestLinkPendingFileViewModel> vms = GetSelectedViewModels();
            foreach (FileRequestLinkPendingFileViewModel vm in vms)
            {
                vm.IsBeingDownloaded = true;
            }

            List<DownloadFileRequestLinkFiles.Types.Item> items = GetSelectedItems();

            // Counts against every row: 4 checked of 4 gives true, 3 of 4 gives false.
            bool isDownloadAll = items.Count == PendingFilesList.Count;

            FileRequestAction metrics = new FileRequestAction(
                MetricsSource,
                FileRequestAction.ActionType.Download,
                downloadAll: isDownloadAll,
                count: items.Count);

            metrics.Send();

            Error error = await InnerViewModel.DownloadPendingFilesAsync(items);

            bool wasSuccessful = !error.IsError();

            // One result is applied to all rows, so a failed call leaves every selected row not
            // downloaded.
            foreach (FileRequestLinkPendingFileViewModel vm in vms)
            {
                vm.IsBeingDownloaded = false;
                vm.HasBeenDownloaded = wasSuccessful;
            }

            if (!wasSuccessful)
            {
                ShowUnknownError(error.Code);
            }
        }

        /// <summary>
        /// Downloads a single row regardless of its check state; this is the command
        /// CreateFileViewModel attaches to each row.
        /// </summary>
        private async Task DownloadOneItemAsync(FileRequestLinkPendingFileViewModel item)
        {
            List<DownloadFileRequestLinkFiles.Types.Item> items =
                new List<DownloadFileRequestLinkFiles.Types.Item>
                {
                    new DownloadFileRequestLinkFiles.Types.Item
                    {
                        FileId = item.FileId.Value,
                        TargetFileName = item.FileName,
                    }
                };

            FileRequestAction metrics = new FileRequestAction(
                MetricsSource,
                FileRequestAction.ActionType.Download,
                downloadAll: false,
                count: 1);
            metrics.Send();

            DidTakeAction = true;
            item.IsBeingDownloaded = true;
            Error error = await InnerViewModel.DownloadPendingFilesAsync(items);
            item.IsBeingDownloaded = false;
            // On failure only HasBeenDownloaded stays false; no error box is opened on this path.
            item.HasBeenDownloaded = !error.IsError();
        }

        private void SetUpDownloadProgressView(int itemsCount)
        {
            ProgressTitle = Resources.FRL_DownloadProgress.FormatSmart(new { ItemsCount = itemsCount });
            State = FileRequestLinkPendingFilesState.InProgress;
        }

        /// <summary>
        /// Uses the temporary path from the fix-destination flow when given, otherwise the link's
        /// own path. An empty path selects the tresor-only wording; for example, a path of
        /// In/Uploads selects the folder wording with the tresor name and path combined.
        /// </summary>
        private void SetUpAcceptProgressView(int itemsCount, string temporaryTargetRelPath = null)
        {
            string relPath = temporaryTargetRelPath ?? InnerViewModel.RelPath;
            string tresorPathFormatted = MyPath.Combine(false, InnerViewModel.TresorName, relPath);
            if (relPath.IsNullOrEmpty())
            {
                ProgressTitle = Resources.FRL_AcceptProgress_Tresor.FormatSmart(new
                {
                    ItemsCount = itemsCount,
                    TresorPathFormatted = tresorPathFormatted
                });
            }
            else
            {
                ProgressTitle = Resources.FRL_AcceptProgress.FormatSmart(new
                {
                    ItemsCount = itemsCount,
                    TresorPathFormatted = tresorPathFormatted
                });
            }

            State = FileRequestLinkPendingFilesState.InProgress;
        }

        /// <summary>
        /// Uses result.TargetRelPath rather than the link's path, so after a destination fix the
        /// message and the browser open the folder the files were actually accepted into.
        /// </summary>
        private void SetUpSuccessView(
            int itemsCount,
            FileRequestLinkViewModel.AcceptPendingFilesResult result)
        {
            string tresorPathFormatted = MyPath.Combine(false, InnerViewModel.TresorName, result.TargetRelPath);
            string message = Resources.FRL_AcceptSuccess.FormatSmart(new
            {
                ItemsCount = itemsCount,
                TresorPathFormatted = tresorPathFormatted
            });

            // Closes the dialog first, then opens the cloud browser at the target folder with the
            // accepted file names.
            AsyncDelegateCommand okCommand = new AsyncDelegateCommand(async _ =>
            {
                CloseDialog();
                await InnerViewModel.OpenInCloudBrowserAsync(
                    MetricsSource.Accept,
                    result.TargetRelPath,
                    result.FileNames
                );
            });

            // Done returns to the list while the link still has pending files; otherwise it closes
            // the dialog.
            DelegateCommand cancelCommand = new DelegateCommand(
                _ =>
                {
                    if (InnerViewModel.HasPendingFiles)
                    {
                        State = FileRequestLinkPendingFilesState.PendingFiles;
                    }
                    else
                    {
                        CloseDialog();
                    }
                }
            );

            // Only the box is built through RunOnGui; the State assignment below runs on the
            // calling thread.
            DispatcherExtensions.RunOnGui(
                () =>
                {
                    AcceptSuccessViewModel = new ZenlavoMessageBoxViewModel(
                        message,
                        Resources.FRL_Action_ViewFiles,
                        Resources.MessageBox_Done,
                        false,
                        MessageBoxIconTypes.Success,
                        Error.Types.ErrorCode.NoError,
                        string.Empty,
                        string.Empty,
                        null,
                        okCommand,
                        cancelCommand
                    );
                }
            );


            State = FileRequestLinkPendingFilesState.AcceptSuccess;
        }

        /// <summary>
        /// Returns false after switching to the broken-destination or error state. The destination
        /// is checked first, against the override path when one is given; then CanEdit on the
        /// cached tresor.
        /// </summary>
        private async Task<bool> CheckPreconditionsAsync(string temporaryTargetRelPath = null)
        {
            if (await InnerViewModel.IsDestinationBrokenAsync(temporaryTargetRelPath))
            {
                ShowFixBrokenDestinationError();
                return false;
            }

            if (!tresorState.CanEdit)
            {
                await App.Current.Logger.LogAsync("No permission on tresor to accept pending files");
                await ShowNoPermissionToUploadErrorAsync();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks every row, so AcceptSelectedAsync sees all of them and its metric reports an
        /// accept of all.
        /// </summary>
        public async Task AcceptAllAsync()
        {
            SetSelectAll(isSelected: true);
            await AcceptSelectedAsync();
        }

        /// <summary>
        /// modifiedTargetRelPath is non-null only when called from the fix-destination handler, and
        /// it flows into the precondition check, the progress title and the accept call.
        /// </summary>
        private async Task AcceptSelectedAsync(string modifiedTargetRelPath = null)
        {
            DidTakeAction = true;

            // On failure the state set by the check stays; no progress view or metric is produced.
            if (!await CheckPreconditionsAsync(modifiedTargetRelPath)) return;
            
            List<DownloadFileRequestLinkFiles.Types.Item> items = GetSelectedItems();

            SetUpAcceptProgressView(items.Count, modifiedTargetRelPath);

            // Reported through the downloadAll argument of the accept metric; equal counts, such
            // as 5 of 5, mean all.
            bool acceptAll = items.Count == PendingFilesList.Count;
            FileRequestAction metrics = new FileRequestAction(
                MetricsSource,
                FileRequestAction.ActionType.Accept,
                downloadAll: acceptAll,
                count: items.Count
            );
            metrics.Send();

            FileRequestLinkViewModel.AcceptPendingFilesResult result =
                await InnerViewModel.AcceptPendingFilesAsync(items, modifiedTargetRelPath);

            // A LinkNoPermission code shows the permission box; any other error shows the
            // unknown-error box.
            if (result.Error.IsError())
            {
                await ShowAcceptErrorAsync(result.Error.Code);
            }
            else
            {
                SetUpSuccessView(items.Count, result);
            }
        }

        /// <summary>
        /// Hosts the confirmation in ErrorViewModel with the Error state: OK runs the discard, and
        /// Cancel returns to the pending list.
        /// </summary>
        private void ShowDiscardWarning()
        {
            AsyncDelegateCommand okCommand = new AsyncDelegateCommand(async _ =>
            {
                await DiscardSelectedAsync();
            });

            DelegateCommand cancelCommand = new DelegateCommand(
                _ => { State = FileRequestLinkPendingFilesState.PendingFiles; }
            );

            // The count in the title is taken now; DiscardSelectedAsync reads the selection again
            // when OK is pressed.
            string title = Resources.FRL_DiscardPendingWarning_Title.FormatSmart(
                new { ItemsCount = GetSelectedItems().Count }
            );
            string second = Resources.FRL_DiscardPendingWarning_Description;

            DispatcherExtensions.RunOnGui(
                () =>
                {
                    ErrorViewModel = new ZenlavoMessageBoxViewModel(
                        title,
                        Resources.MessageBox_Discard,
                        Resources.MessageBox_Cancel,
                        false,
                        MessageBoxIconTypes.Error,
                        Error.Types.ErrorCode.NoError,
                        second,
                        string.Empty,
                        null,
                        okCommand,
                        cancelCommand
                    );
                }
            );

            State = FileRequestLinkPendingFilesState.Error;
        }

        private async Task DiscardSelectedAsync()
        {
            DidTakeAction = true;
            List<DownloadFileRequestLinkFiles.Types.Item> items = GetSelectedItems();

            ProgressTitle = Resources.FRL_DiscardingProgressTitle.FormatSmart(
                new { Destination = InnerViewModel.Destination }
            );
            State = FileRequestLinkPendingFilesState.InProgress;

            // Passed positionally into the same all-flag slot the download and accept metrics use.
            bool discardAll = items.Count == PendingFilesList.Count;
            FileRequestAction metrics = new FileRequestAction(
                MetricsSource,
                FileRequestAction.ActionType.Discard,
                discardAll,
                items.Count
            );
            metrics.Send();

            Error error = await InnerViewModel.DiscardPendingFilesAsync(items);

            // Returns before the toast, so a failed discard shows only the error box.
            if (error.IsError())
            {
                ShowDiscardError(error.Code);
                return;
            }

            // Decides by the inner view model's HasPendingFiles, not by the rows currently in
            // PendingFilesList.
            if (InnerViewModel.HasPendingFiles)
            {
                State = FileRequestLinkPendingFilesState.PendingFiles;
            }
            else
            {
                CloseDialog();
            }

            // The toast follows either outcome above, so it appears after the dialog has closed
            // when no files remain.
            ToastManager.Instance.ShowToastNotification(
                Resources.FRL_Toast_DiscardFilesSuccess.FormatSmart(
                    new { TotalItems = items.Count }
                ),
                MessageBoxIconTypes.Success
            );
        }

        /// <summary>
        /// Reads the tresor state and member list fresh from the core rather than the cache. The
        /// owner is the first member with Owner permission; if the calls fail or no owner exists,
        /// the exception is logged and rethrown, and no error box is shown.
        /// </summary>
        private async Task ShowNoPermissionToUploadErrorAsync()
        {
            string tresorName;
            User tresorOwner;
            try
            {
                // This local tresorState hides the cached field of the same name; the field is
                // left unchanged.
                ProtoWrapper<TresorState> tresorState = await coreService.Core.GetTresorStateAsync(InnerViewModel.TresorId);
                tresorName = tresorState.Proto.Name;
                List<ProtoWrapper<TresorMemberState>> members =
                    await coreService.Core.GetTresorMemberStatesAsync(InnerViewModel.TresorId);
                tresorOwner = members.First(x => x.Proto.Permission == TresorMemberState.Types.Permission.Owner)
                    .Proto.User;
            }
            catch (Exception ex)
            {
                await App.Current.Logger.LogErrorAsync("Could not get tresor info to accept pending files", ex);
                throw;
            }

            FileRequestLinkPendingFilesAcceptNoPermissionErrorViewModel errorVm =
                new FileRequestLinkPendingFilesAcceptNoPermissionErrorViewModel(
                    tresorName,
                    tresorOwner
                );

            DispatcherExtensions.RunOnGui(
                () =>
                {
                    ErrorViewModel = new ZenlavoMessageBoxViewModel(
                        Resources.FRL_PermissionError,
                        Resources.MessageBox_OK,
                        string.Empty,
                        true,
                        icon: MessageBoxIconTypes.Error,
                        errorCode: Error.Types.ErrorCode.NoError,
                        secondLine: string.Empty,
                        tickText: string.Empty,
                        content: errorVm
                    );
                }
            );
            State = FileRequestLinkPendingFilesState.Error;
        }

        /// <summary>
        /// The OK command closes the whole dialog, not just the box; the error code is handed to
        /// the box.
        /// </summary>
        private void ShowUnknownError(Error.Types.ErrorCode errorCode)
        {
            DispatcherExtensions.RunOnGui(
                () =>
                {
                    ErrorViewModel = new ZenlavoMessageBoxViewModel(
                        Resources.UnknownError,
                        Resources.MessageBox_OK,
                        string.Empty,
                        true,
                        MessageBoxIconTypes.None,
                        okCommand: new DelegateCommand(_ => { CloseDialog(); }),
                        errorCode: errorCode
                    );
                }
            );

            State = FileRequestLinkPendingFilesState.Error;
        }

        /// <summary>
        /// Only LinkNoPermission gets a dedicated message; every other code falls through to the
        /// generic box.
        /// </summary>
        private async Task ShowAcceptErrorAsync(Error.Types.ErrorCode errorCode)
        {
            if (errorCode == Error.Types.ErrorCode.LinkNoPermission)
            {
                await ShowNoPermissionToUploadErrorAsync();
                return;
            }

            ShowUnknownError(errorCode);
        }

        /// <summary>
        /// Discard errors currently go to the same generic box as any other unknown error.
        /// </summary>
        private void ShowDiscardError(Error.Types.ErrorCode errorCode)
        {
            ShowUnknownError(errorCode);
        }

        /// <summary>
        /// Logs the fix-destination metric with source accept, then moves to BrokenDestination;
        /// when the fix succeeds, FixedSuccessfully restarts the accept with the chosen path.
        /// </summary>
        private void ShowFixBrokenDestinationError()
        {
            ExtendedMetricsType eventType = ExtendedMetricsType.FileRequestFixDestination;
            Dictionary<string, string> additional = new Dictionary<string, string> { { "source", "accept" } };
            UserSessionLogger.Instance.LogMetricAlways(eventType, additional);

            State = FileRequestLinkPendingFilesState.BrokenDestination;
        }

        /// <summary>
        /// Sets IsAtLeastOneSelected directly, even for an empty list, and leaves
        /// IsAllSelectedChecked as it was.
        /// </summary>
        public void SetSelectAll(bool isSelected)
        {
            IsAtLeastOneSelected = isSelected;

            foreach (FileRequestLinkPendingFileViewModel file in PendingFilesList)
            {
                file.IsChecked = isSelected;
            }
        }

        private List<FileRequestLinkPendingFileViewModel> GetSelectedViewModels()
        {
            return PendingFilesList.Where(x => x.IsChecked).ToList();
        }

        /// <summary>
        /// Items come in PendingFilesList insertion order, not in the sorted view order.
        /// </summary>
        private List<DownloadFileRequestLinkFiles.Types.Item> GetSelectedItems()
        {
            return PendingFilesList
                   .Where(x => x.IsChecked)
                   .Select(
                       x => new DownloadFileRequestLinkFiles.Types.Item
                       {
                           FileId = x.FileId.Value,
                           TargetFileName = x.FileName
                       }
                   )
                   .ToList();
        }

        /// <summary>
        /// With an empty list, Any gives false and All gives true, so nothing counts as selected
        /// while the all-selected flag is set.
        /// </summary>
        public void UpdateAllSelectedState()
        {
            IsAtLeastOneSelected = PendingFilesList.Any(file => file.IsChecked);
            IsAllSelectedChecked = PendingFilesList.All(file => file.IsChecked);
        }

        /// <summary>
        /// Check rule: with no session id, a row starts checked only during initialization; with
        /// session id s1, only rows uploaded in session s1 start checked, at any time.
        /// </summary>
        private FileRequestLinkPendingFileViewModel CreateFileViewModel(
            ProtoWrapper<FileRequestLinkFileState> file
        )
        {
            FileRequestLinkPendingFileViewModel ret = new FileRequestLinkPendingFileViewModel(file)
            {
                IsChecked = SessionId == null
                    ? _isInitializing
                    : SessionId == file.Proto.SessionId
            };

            // The lambda captures ret, so each row's command downloads that row.
            ret.DownloadCommand = new AsyncDelegateCommand(x => DownloadOneItemAsync(ret));
            return ret;
        }

        public void UpdateSortDescriptions()
        {
            // The cast relies on WPF giving an ObservableCollection a ListCollectionView as its
            // default view.
            ListCollectionView defaultView =
                (ListCollectionView)CollectionViewSource.GetDefaultView(PendingFilesList);
            // Cleared first so that the switch below defines the whole ordering.
            defaultView.SortDescriptions.Clear();
            // Name, uploader and size add newest upload as a tiebreaker; upload date is the only
            // key for its own column. Size sorts on SizeSort. An unknown value logs and leaves the
            // view unsorted.
            switch (SortingBy)
            {
                case FileRequestLinkPendingFilesColumns.FileName:
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.FileName),
                            SortDirection
                        )
                    );
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.UploadDateTime),
                            ListSortDirection.Descending
                        )
                    );

                    break;
                case FileRequestLinkPendingFilesColumns.Uploader:
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.Uploader),
                            SortDirection
                        )
                    );
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.UploadDateTime),
                            ListSortDirection.Descending
                        )
                    );

                    break;
                case FileRequestLinkPendingFilesColumns.UploadDate:
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.UploadDateTime),
                            SortDirection
                        )
                    );
                    break;
                case FileRequestLinkPendingFilesColumns.Size:
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.SizeSort),
                            SortDirection
                        )
                    );
                    defaultView.SortDescriptions.Add(
                        new SortDescription(
                            nameof(FileRequestLinkPendingFileViewModel.UploadDateTime),
                            ListSortDirection.Descending
                        )
                    );

                    break;
                default:
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("default case"), "default case");
                    break;
            }

            // Refresh re-applies the new descriptions to rows already in the view.
            defaultView.Refresh();
        }

        /// <summary>
        /// Runs on the GUI thread through the event handlers; the verification latch is set before
        /// the row becomes visible.
        /// </summary>
        private void AddFile(FileRequestLinkPendingFileViewModel item)
        {
            if (!HasUnverifiedUploader && !item.IsUploaderVerified)
            {
                HasUnverifiedUploader = true;
            }

            PendingFilesList.Add(item);
        }

        /// <summary>
        /// Closes whichever dialog the service opened last.
        /// </summary>
        public void CloseDialog()
        {
            _dialogService.CloseLastDialog();
        }

        private void FixBrokenDestinationViewModel_FixedSuccessfully(
            object sender,
            ModifyFileRequestTargetViewModel.TargetChangedEventArgs eventArgs
        )
        {
            // Fire-and-forget, because the event handler cannot await; the accept uses the checked
            // rows as they are when it runs.
            TaskUtilities.FireAndForgetQuietAsync(AcceptSelectedAsync(eventArgs.RelPath), null);
        }

        /// <summary>
        /// Filters on the link id, so state events for other links are ignored.
        /// </summary>
        private void Core_FileRequestLinkStateEvent(
            CoreBase a,
            ProtoWrapper<FileRequestLinkState> arg
        )
        {
            ErrorHandlerUtils.HandleExceptions(
                () => { if (arg.Id == InnerViewModel.LinkId) InnerViewModel.UpdateState(arg.Proto); },
                handler: null
            );
        }

        /// <summary>
        /// arg.Id is the link id and arg.Id2 the file id. The duplicate test runs on the event's
        /// thread, while the add itself is queued to the GUI thread.
        /// </summary>
        private void Core_FileRequestLinkFileStateEvent(
            CoreBase a,
            ProtoWrapper<FileRequestLinkFileState> arg
        )
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    if (arg.Id != InnerViewModel.LinkId)
                    {
                        return;
                    }

                    bool contains = PendingFilesList.Any(x => x.FileId == arg.Id2);
                    if (contains)
                    {
                        return;
                    }

                    DispatcherExtensions.RunOnGui(() => { AddFile(CreateFileViewModel(arg)); });
                },
                handler: null
            );
        }

        /// <summary>
        /// Matches the row by file id alone; an id with no matching row is ignored.
        /// </summary>
        private void Core_FileRequestLinkFileRemovedEvent(
            CoreBase a,
            ProtoWrapper<Empty> arg
        )
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    DispatcherExtensions.RunOnGui(
                        () =>
                        {
                            FileRequestLinkPendingFileViewModel item = PendingFilesList
                                .FirstOrDefault(x => x.FileId == arg.Id2);
                            if (item != null)
                            {
                                PendingFilesList.Remove(item);
                            }
                        }
                    );
                },
                handler: null
            );
        }

        /// <summary>
        /// When this link is removed, the dialog closes; removals of other links are ignored.
        /// </summary>
        private void Core_FileRequestLinkRemovedEvent(
            CoreBase a,
            ProtoWrapper<Empty> arg
        )
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    if (arg.Id != InnerViewModel.LinkId)
                    {
                        return;
                    }

                    CloseDialog();
                },
                handler: null
            );
        }
    }
}
