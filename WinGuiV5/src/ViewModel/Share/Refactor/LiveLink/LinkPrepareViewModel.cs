/*
 * Drives the first step of creating a shareable live link for a local file or folder, a cloud item
 * inside a tresor, or a whole tresor. Navigation subscribes to the core's transfer events,
 * InitializeAsync derives the item flags from the navigation parameter, and PrepareLinkAsync
 * checks policy before asking the core, on a background task, to initialise the link from local or
 * cloud. A local init starts a transfer group whose id is kept in _actualGroupId; group and
 * transfer events are filtered by it, drive upload progress and, once a link id is known, lead to
 * CreateTheLinkNowAsync. That method gathers a whitelist and password if policy demands them and
 * creates the link with userspace defaults. A new or already existing link then goes through
 * TriggerCreatedStateAsync, which copies the URL, logs metrics and hands over to the host's create
 * or modify flow. The three phase flags IsInitializing, IsUploading and IsCreating decide what
 * Header and UploadText show.
 */
using SmartFormat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Exceptions;
using WinGuiV5.Metrics;
using WinGuiV5.Metrics.LiveLink;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using UOResources = WinGuiV5.Properties.Resources;

namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink
{
    /// <summary>
    /// Members used here but not declared in this class, such as _host, TresorId, RelPath,
    /// MetricsSource, Metric and the ShowErrorState helpers, come from LinkViewModelBase.
    /// </summary>
    public class LinkPrepareViewModel : LinkViewModelBase, ICancelable
    {
        #region members

        /// <summary>
        /// _coreService supplies both the core calls and the cached userspace, tresor and live link
        /// state that nearly every step below reads.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Set by UpdateStateToFinished; the in-progress branch of HandleTransferGroupStateAsync
        /// checks it so a late state event after completion cannot start link creation for a
        /// directory.
        /// </summary>
        private bool _isFinished;
        /// <summary>
        /// Set once CreateLiveLinkAsync succeeds; if the transfer group finishes after that, as in
        /// the directory flow where creation starts before the upload ends, the finish handler
        /// shows a toast instead of preparing the link again.
        /// </summary>
        private bool _isLinkCreationSucceeded;
        /// <summary>
        /// Id of the transfer group started by a local init; while it is default, both event
        /// handlers ignore every event. UpdateStateToFinished resets it, which also stops later
        /// events for the same group.
        /// </summary>
        public Id _actualGroupId;
        /// <summary>
        /// Link id from the local group state or the cloud init result; TriggerCreatedStateAsync,
        /// CreateTheLinkNowAsync and the cancel paths that remove the prepared link all rely on it.
        /// </summary>
        public Id _preparedLinkId;
        /// <summary>
        /// Becomes true when directory link creation is started early; after that, progress updates
        /// are dropped and the finish handler does not call CreateTheLinkNowAsync a second time.
        /// </summary>
        private bool _isUploadProgressIgnored;
        private bool _isCreatingOrModifying;
        private bool _isUploading;
        private bool _isInitializing;
        private bool _isCreating;
        private bool _isTresor;
        private bool _isDirectory;
        /// <summary>
        /// Percentage from 1 to 100 as computed by UploadProgressChanged.
        /// </summary>
        private int _fileUploadProgress;
        private string _tresorName;
        private string _fsPath;
        /// <summary>
        /// Filled from the mandatory-password dialog; turned into a plain string only when it is
        /// passed to CreateLiveLinkAsync.
        /// </summary>
        private SecureString _password;
        /// <summary>
        /// Total size of the local item, computed only in InitializeAsync for existing rooted local
        /// paths; stays 0 otherwise.
        /// </summary>
        private ulong _itemSizeInBytes;

        #endregion members

        #region properties

        public bool IsCreatingOrModifying
        {
            get => _isCreatingOrModifying;
            set
            {
                // Like the setters below, this returns early on an unchanged value so bindings
                // receive no redundant notifications.
                if (_isCreatingOrModifying == value)
                {
                    return;
                }

                _isCreatingOrModifying = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A whole tresor shows its name; otherwise the file name is taken from FsPath for local
        /// items or from RelPath for cloud items, and the IsLocal flag is passed on so the right
        /// path style is used.
        /// </summary>
        public string GuiPathName => IsTresor ? TresorName : MyPath.GetFileName(IsLocal ? FsPath : RelPath, IsLocal);

        /// <summary>
        /// Chooses text by priority: the upload or initialising phase first, then tresor, directory
        /// and finally file; the last three switch to their activating variant while IsCreating is
        /// true.
        /// </summary>
        public string Header
        {
            get
            {
                if (IsUploading || IsInitializing)
                {
                    // Cloud items use the plain upload header; local items use the other-uploads
                    // header, formatted with both the item name and TresorName.
                    if (!IsLocal)
                    {
                        return Smart.Format(UOResources.LL_UploadHeader, GuiPathName);
                    }

                    return Smart.Format(UOResources.LL_UploadToOtherUploadsHeader, GuiPathName, TresorName);
                }

                if (IsTresor)
                {
                    return Smart.Format(IsCreating ? UOResources.LL_CreateTresorLinkHeader_Activating : UOResources.LL_CreateTresorLinkHeader, GuiPathName);
                }

                if (IsDirectory)
                {
                    return Smart.Format(IsCreating ? UOResources.LL_CreateFolderLinkHeader_Activating : UOResources.LL_CreateFolderLinkHeader, GuiPathName);
                }

                return Smart.Format(IsCreating ? UOResources.LL_CreateFileLinkHeader_Activating : UOResources.LL_CreateFileLinkHeader, GuiPathName);
            }
        }

        /// <summary>
        /// Header reads this flag, so its notification is raised as well.
        /// </summary>
        public bool IsUploading
        {
            get => _isUploading;
            set
            {
                if (_isUploading == value)
                {
                    return;
                }

                _isUploading = value;
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Both Header and UploadText depend on this flag, so both are notified on a change.
        /// </summary>
        public bool IsInitializing
        {
            get => _isInitializing;
            set
            {
                if (_isInitializing == value)
                {
                    return;
                }

                _isInitializing = value;
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged(nameof(UploadText));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// True only while the CreateLiveLinkAsync request is in flight, as set by SetGenerating;
        /// it switches Header to the activating text.
        /// </summary>
        public bool IsCreating
        {
            get => _isCreating;
            set
            {
                if (_isCreating == value)
                {
                    return;
                }

                _isCreating = value;
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Set only by InitializeAsync; GuiPathName and Header both read it, so they are notified
        /// too.
        /// </summary>
        public bool IsTresor
        {
            get => _isTresor;
            private set
            {
                if (_isTresor == value)
                {
                    return;
                }

                _isTresor = value;
                this.NotifyPropertyChanged(nameof(GuiPathName));
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Directories show an in-progress text in UploadText instead of a percentage, so
        /// UploadText is notified along with Header.
        /// </summary>
        public bool IsDirectory
        {
            get => _isDirectory;
            set
            {
                if (_isDirectory == value)
                {
                    return;
                }

                _isDirectory = value;
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged(nameof(UploadText));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// A non-empty FsPath marks a local item; the choice between local and cloud preparation in
        /// PrepareLinkAsync depends on this.
        /// </summary>
        public bool IsLocal => !string.IsNullOrEmpty(FsPath);

        public int FileUploadProgress
        {
            get => _fileUploadProgress;
            set
            {
                if (_fileUploadProgress == value)
                {
                    return;
                }

                _fileUploadProgress = value;
                this.NotifyPropertyChanged(nameof(UploadText));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Stays empty unless the link is for a whole tresor.
        /// </summary>
        public string TresorName
        {
            get => _tresorName;
            private set
            {
                // Ordinal comparison, so null and empty string count as different values and still
                // notify.
                if (string.Equals(_tresorName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _tresorName = value;
                this.NotifyPropertyChanged(nameof(GuiPathName));
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// IsLocal is computed from this path, so its notification is raised along with the name
        /// and header.
        /// </summary>
        public string FsPath
        {
            get => _fsPath;
            set
            {
                if (string.Equals(_fsPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fsPath = value;
                this.NotifyPropertyChanged(nameof(GuiPathName));
                this.NotifyPropertyChanged(nameof(Header));
                this.NotifyPropertyChanged(nameof(IsLocal));
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Subscription access is true only under the AllZenlavoUsers policy. It goes into the email
        /// whitelist sent on create.
        /// </summary>
        public bool WhiteListSubscriptionAccess => _coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.AllZenlavoUsers;

        /// <summary>
        /// Filled with the default whitelist when policy requires one and the list is still empty;
        /// sent as the email whitelist and consulted by CalculateDefaultTrackingState.
        /// </summary>
        public List<string> WhiteListEmailsAndDomains { get; } = new List<string>();

        public SecureString Password
        {
            get => _password;
            set
            {
                // SecureString does not override Equals, so this compares references and a new
                // instance with the same characters still notifies.
                if (Equals(_password, value))
                {
                    return;
                }

                _password = value;
                this.NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// While initialising or for a directory it shows a generic in-progress text; otherwise it
        /// shows the percentage and the item size formatted in KB, for example 38 and the formatted
        /// ItemSizeInBytes.
        /// </summary>
        public string UploadText
        {
            get
            {
                if (IsInitializing || IsDirectory)
                {
                    return UOResources.Misc_InProgress;
                }

                return Smart.Format(UOResources.LL_UploadProgress, FileUploadProgress, CommonUtils.FormatBytes(ItemSizeInBytes, "KB", true, true));
            }
        }

        /// <summary>
        /// UploadText shows this size, so it is notified on change.
        /// </summary>
        public ulong ItemSizeInBytes
        {
            get => _itemSizeInBytes;
            private set
            {
                if (_itemSizeInBytes == value)
                {
                    return;
                }

                _itemSizeInBytes = value;
                this.NotifyPropertyChanged(nameof(UploadText));
                this.NotifyPropertyChanged();
            }
        }

        #endregion properties

        /// <summary>
        /// The parameter is only validated here: either a TresorId or a non-empty FileSystemPath is
        /// required, otherwise a GuiException with the general error title is thrown. Its values
        /// are read again in InitializeAsync.
        /// </summary>
        public LinkPrepareViewModel(IShareHost host, ICoreService coreService, IUserSpecificObjectsService userSpecificObjectsService, IDialogService dialogService, ILiveLinkService liveLinkService, PrepareLiveLinkParameter parameter)
            : base(host)
        {
            if (!parameter.TresorId.HasValue && string.IsNullOrEmpty(parameter.FileSystemPath))
            {
                throw new GuiException(UOResources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Both TresorId and FileSystemPath were null");
            }

            _coreService = coreService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _liveLinkService = liveLinkService;
            _dialogService = dialogService;
        }

        public void OnCancel()
        {
        }

        /// <summary>
        /// Closing the view forwards a cancel to the share host.
        /// </summary>
        protected override void OnClose()
        {
            _host.Cancel();
        }

        /// <summary>
        /// Subscribes before preparing so events from the transfer group started during
        /// PrepareLinkAsync are not missed. Added and state events share one handler per payload
        /// type. Preparation waits for InitializeAsync because it depends on FsPath, TresorId,
        /// IsTresor and IsDirectory.
        /// </summary>
        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Throws a GuiException when the navigation parameter is not a
            // PrepareLiveLinkParameter.
            if (!(parameter is PrepareLiveLinkParameter liveLinkParameter))
            {
                throw new GuiException(UOResources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Navigation parameter type mismatch");
            }

            _coreService.Core.TransferGroupAddedEvent += TheCore_TransferGroupStateEvent;
            _coreService.Core.TransferGroupStateEvent += TheCore_TransferGroupStateEvent;
            _coreService.Core.TransferAddedEvent += TheCore_TransferStateEvent;
            _coreService.Core.TransferStateEvent += TheCore_TransferStateEvent;

            await InitializeAsync(liveLinkParameter);
            await PrepareLinkAsync();
        }

        /// <summary>
        /// Removes exactly the four subscriptions added on navigation; an event subscription keeps
        /// a reference to this view model, so leaving any of them would keep it reachable by the
        /// core and let it react to later transfers.
        /// </summary>
        public override void OnNavigatedFrom(object parameter)
        {
            _coreService.Core.TransferGroupAddedEvent -= TheCore_TransferGroupStateEvent;
            _coreService.Core.TransferGroupStateEvent -= TheCore_TransferGroupStateEvent;
            _coreService.Core.TransferAddedEvent -= TheCore_TransferStateEvent;
            _coreService.Core.TransferStateEvent -= TheCore_TransferStateEvent;
        }

        /// <summary>
        /// Enters the initialising phase, copies the parameter values and derives IsTresor,
        /// IsDirectory, TresorName and, for local items, ItemSizeInBytes.
        /// </summary>
        public async Task InitializeAsync(PrepareLiveLinkParameter parameters)
        {
            SetInitializing();

            TresorId = parameters.TresorId;
            RelPath = parameters.RelPath;
            MetricsSource = parameters.Source;
            WhiteListEmailsAndDomains.AddRange(Enumerable.Empty<string>());

            FsPath = parameters.FileSystemPath;
            // A whole tresor means a tresor id with no relative path; for example a tresor id with
            // RelPath "" is a tresor link, while the same id with a file path inside is an item
            // link.
            IsTresor = TresorId != default && string.IsNullOrEmpty(RelPath);

            // Cloud items are checked through the core; local items through the file system. For a
            // whole tresor FsPath is usually empty, and Directory.Exists returns false for null or
            // empty input, so IsDirectory stays false.
            IsDirectory = !string.IsNullOrEmpty(RelPath)
                ? await _coreService.Core.IsDirectoryExistsAsync(TresorId, RelPath)
                : Directory.Exists(FsPath);

            // Reads the name from the cached tresor state only for whole-tresor links.
            TresorName = IsTresor ? _coreService.Cache.Tresors[TresorId].Proto.Name : string.Empty;
            // Sizes only existing, rooted local paths longer than two characters; a bare drive
            // such as "C:" counts as rooted but has only two characters, so it is skipped.
            if (IsLocal && (File.Exists(FsPath) || Directory.Exists(FsPath)) && Path.IsPathRooted(FsPath) && FsPath.Length > 2)
            {
                ItemSizeInBytes = ContextEnvironment.GetSizeOfFilesAndDirs(new[] { FsPath });
            }
        }

        /// <summary>
        /// Each of the three phase methods sets all three flags, so exactly one phase is active
        /// after any of them runs.
        /// </summary>
        private void SetInitializing()
        {
            IsInitializing = true;
            IsUploading = false;
            IsCreating = false;
        }

        private void SetUploading()
        {
            IsInitializing = false;
            IsUploading = true;
            IsCreating = false;
        }

        private void SetGenerating()
        {
            IsInitializing = false;
            IsUploading = false;
            IsCreating = true;
        }

        /// <summary>
        /// Resetting _actualGroupId makes both event filters drop any further events for the
        /// finished group, and _isFinished blocks the early directory creation.
        /// </summary>
        private void UpdateStateToFinished(Error.Types.ErrorCode errorCode)
        {
            _actualGroupId = default;
            IsUploading = false;
            _isFinished = true;
        }

        /// <summary>
        /// Progress arrives as a fraction and is turned into a percentage plus one, capped at 100:
        /// 0.374 gives 38, 0 gives 1, 1.0 gives 101 and is capped to 100. A value lower than the
        /// current one is dropped, so the displayed progress never goes backwards.
        /// </summary>
        private void UploadProgressChanged(double progress)
        {
            if (_isUploadProgressIgnored)
            {
                return;
            }

            // The first progress event moves the view from initialising to uploading.
            SetUploading();
            var originalValue = FileUploadProgress;
            var newValue = Math.Min(100, (int)(progress * 100) + 1);
            if (originalValue <= newValue)
            {
                FileUploadProgress = newValue;
            }
        }

        /// <summary>
        /// The core raises events synchronously, so the asynchronous handling is started and not
        /// awaited; exceptions from it are swallowed by the fire-and-forget helper.
        /// </summary>
        private void TheCore_TransferGroupStateEvent(CoreBase core, ProtoWrapper<TransferGroupState> arg)
        {
            TaskUtilities.FireAndForgetQuietAsync(HandleTransferGroupStateEventAsync(arg));
        }

        private void TheCore_TransferStateEvent(CoreBase core, ProtoWrapper<TransferState> arg)
        {
            // Runs inside the shared error handler; it only forwards progress when a group is
            // tracked and the event's id matches _actualGroupId.
            Model.ErrorHandlers.ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (_actualGroupId == default || arg.Id != _actualGroupId)
                {
                    return;
                }

                UploadProgressChanged(arg.Proto.Progress);
            });
        }

        /// <summary>
        /// Marks the flow finished and maps the error code to the header and text of the error
        /// state; codes not listed keep the generic failed-to-activate texts.
        /// </summary>
        private async Task HandleTransferGroupFinishedWithErrorAsync(Error error)
        {
            // A missing error object is only logged; no error state is shown in that case.
            if (error == null)
            {
                await App.Current.Logger.LogErrorAsync("error was null at HandleTransferGroupFinishedWithErrorAsync");
                return;
            }

            UpdateStateToFinished(error.Code);

            var header = UOResources.LL_FailedToActivateHeader;
            var content = UOResources.LL_FailedToActivateDescription;

            switch (error.Code)
            {
                case Error.Types.ErrorCode.FileIoError:
                    content = UOResources.EncryptedLinkErrorMessage_UploadFailedOpen;
                    break;

                case Error.Types.ErrorCode.QuotaExceededError:
                    content = UOResources.EncryptedLinkErrorMessage_StorageLimit;
                    header = UOResources.EncryptedLinkErrorMessage_GeneralTitle;
                    break;

                case Error.Types.ErrorCode.FileLockedError:
                    // A locked file gets the already-open-in-another-application texts only when
                    // the cause message matches that marker; otherwise the generic texts stay.
                    if (error.Cause?.Message == "LFSFileOpenError")
                    {
                        header = UOResources.Error_FileAlreadyOpenInAnotherApplication_Title;
                        content = UOResources.Error_FileAlreadyOpenInAnotherApplication_Description;
                    }

                    break;
            }

            ShowErrorState(header, content);
        }

        /// <summary>
        /// Three outcomes: if the link was already created during the upload, only a success toast
        /// appears, with "1 item" when there is no name; an existing link goes to the modify flow;
        /// a new link is created now unless the directory branch already started it.
        /// </summary>
        private async Task HandleTransferGroupFinishedSuccessfullyAsync(InitLiveLinkResultInner theResult)
        {
            UpdateStateToFinished(Error.Types.ErrorCode.Ok);

            if (_isLinkCreationSucceeded)
            {
                var path = GuiPathName;
                ToastManager.Instance.ShowToastNotification(Smart.Format(UOResources.OtherUploads_UploadSuccessfulToast, path ?? "1 item"), MessageBoxIconTypes.Success);
                return;
            }

            _preparedLinkId = theResult.LinkIdWrapper;

            if (!theResult.AlreadyExists)
            {
                if (!_isUploadProgressIgnored)
                {
                    // Runs on the GUI thread because CreateTheLinkNowAsync may show dialogs and
                    // updates bound properties.
                    await DispatcherExtensions.RunOnGuiAsync<Task>(CreateTheLinkNowAsync);
                }
            }
            else
            {
                await TriggerCreatedStateAsync(true);
            }
        }

        /// <summary>
        /// A finished group is logged as a failure or handled as a success, then removed from the
        /// core when allowed; a group still in progress is used only to pick up the link id as soon
        /// as the init result is present.
        /// </summary>
        private async Task HandleTransferGroupStateAsync(ProtoWrapper<TransferGroupState> arg)
        {
            var retVal = arg.Proto.InitLiveLinkFromLocalResult;

            if (arg.Proto.State == TransferGroupState.Types.State.Finished)
            {
                if (arg.Proto.Error.IsError())
                {
                    new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                    await HandleTransferGroupFinishedWithErrorAsync(arg.Proto.Error);
                }
                else
                {
                    await HandleTransferGroupFinishedSuccessfullyAsync(retVal);
                }

                // Removal failures are only logged, since the link outcome has already been
                // handled above.
                if (arg.Proto.CanRemove)
                {
                    try
                    {
                        await _coreService.Core.RemoveTransferGroupAsync(arg.Id);
                    }
                    catch (Exception e)
                    {
                        await App.Current.Logger.LogErrorAsync("Failed to remove transfer group in share create live links model", e);
                    }
                }
            }
            else
            {
                // Until the core reports an init result there is no link id to act on.
                if (retVal == null)
                {
                    return;
                }

                _preparedLinkId = retVal.LinkIdWrapper;
                // Directories are linked as soon as the id is known, without waiting for the
                // upload. The flag is set before the call so repeated state events cannot start a
                // second creation, and _isFinished prevents a start after completion.
                if (!_isUploadProgressIgnored && IsDirectory && !_isFinished)
                {
                    _isUploadProgressIgnored = true;
                    await DispatcherExtensions.RunOnGui<Task>(CreateTheLinkNowAsync);
                }
            }
        }

        /// <summary>
        /// Shared filter for event and direct calls: nothing happens when no group is tracked or
        /// the state belongs to another group.
        /// </summary>
        private async Task HandleTransferGroupStateEventAsync(ProtoWrapper<TransferGroupState> arg)
        {
            if (_actualGroupId == default)
            {
                return;
            }

            if (_actualGroupId != arg.Id)
            {
                return;
            }

            await HandleTransferGroupStateAsync(arg);
        }

        /// <summary>
        /// Needs a prepared link id, otherwise it throws a GuiException; if the cached link state
        /// is missing, it logs and shows the generic error. Otherwise it copies the link URL to the
        /// clipboard on the GUI thread, logs the copy metric, fills the creation metric and hands
        /// the link to the host's modify or create flow.
        /// </summary>
        private async Task TriggerCreatedStateAsync(bool isExistingLink)
        {
            if (!_preparedLinkId.HasValue)
            {
                throw new GuiException(UOResources.EncryptedLinkErrorMessage_GeneralTitle, "", false, "Link must be prepared before triggering created state");
            }

            if (!_coreService.Cache.LiveLinks.TryGetValue(_preparedLinkId, out var linkState))
            {
                await App.Current.Logger.LogErrorAsync("failed to find LiveLinkState for prepared link");
                ShowErrorState(UOResources.LL_FailedToActivateHeader, UOResources.LL_FailedToActivateDescription);
                return;
            }

            var liveUrl = linkState.Proto.Url;

            await DispatcherExtensions.RunOnGuiAsync(() => CommonUtils.ClipboardSetText(liveUrl));

            var copyMetric = new LiveLinkMetrics.Types.Copied_Live_Link();
            await copyMetric.LoadDataFromLinkStateAsync(linkState);
            copyMetric.Log();

            await Metric.LoadDataFromLinkStateAsync(linkState);
            // An existing link opens the modify flow with its tresor id; a new link opens the
            // create flow.
            if (isExistingLink)
            {
                _host.ModifyLiveLink(new ModifyLiveLinkParameter(TresorId, _preparedLinkId, Metric, FlowType.Modify));
            }
            else
            {
                _host.CreateLiveLink(new CreateLiveLinkParameter(_preparedLinkId, Metric, FlowType.Create));
            }
        }

        /// <summary>
        /// Starts a fresh creation metric for each preparation, stops early when policy forbids
        /// live links or the tresor cannot be shared, and otherwise runs local or cloud preparation
        /// on a thread-pool task so core calls do not block the GUI.
        /// </summary>
        public async Task PrepareLinkAsync()
        {
            Metric = new LiveLinkMetrics.Types.Created_Live_Link();
            Metric.Source = MetricsSource.ConvertMetricsSource();

            if (!_coreService.Cache.UserspaceState.CanCreateLiveLinks())
            {
                ShowErrorState(UOResources.EncryptedLinkErrorMessage_Policy, UOResources.EncryptedLinkErrorMessage_PolicyDesc);
                return;
            }

            // Whole-tresor links are refused when no tresor id is set or the cached tresor is of
            // the Syncopen special type; a tresor missing from the cache passes this check.
            if (IsTresor && (TresorId == default || (_coreService.Cache.Tresors.ContainsKey(TresorId) && _coreService.Cache.Tresors[TresorId].Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.Syncopen)))
            {
                ShowErrorState(UOResources.ShareModel_ShareDisabledInOtherUploads, UOResources.ShareModel_ShareDisabledInOtherUploadsDescription);
                return;
            }

            await Task.Run(async () =>
            {
                try
                {
                    if (IsLocal)
                    {
                        await PrepareLocalLiveLinkAsync();
                    }
                    else
                    {
                        await PrepareCloudLiveLinkAsync();
                    }
                }
                catch (Exception e)
                {
                    new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                    await App.Current.Logger.LogAsync("Failed to prepare link! Exception!", e);
                    await DispatcherExtensions.RunOnGuiAsync(() => ShowErrorState(UOResources.LL_FailedToActivateHeader, UOResources.LL_FailedToActivateDescription));
                }
            });
        }

        /// <summary>
        /// Core failures are turned into a result carrying an Error, a CoreException keeping the
        /// core's error and any other exception mapping to Failed, so a single success or failure
        /// branch follows.
        /// </summary>
        private async Task PrepareLocalLiveLinkAsync()
        {
            InitLiveLinkFromLocalResult res;

            try
            {
                res = await _coreService.Core.InitLiveLinkFromLocalAsync(new[] { FsPath }, false);
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogErrorAsync("Init live link from local core exception", e);
                res = new InitLiveLinkFromLocalResult
                {
                    Error = e.Error
                };
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Init live link from local exception", e);
                res = new InitLiveLinkFromLocalResult
                {
                    Error = new Error { Code = Error.Types.ErrorCode.Failed }
                };
            }

            // On success the result is the transfer group id; it is stored before the current
            // group state is fetched, so events that arrive meanwhile already pass the filter.
            // Feeding the fetched state to the same handler covers a group that progressed or
            // finished before any event arrived, and the tresor id comes from that state because
            // local items start without one.
            if (!res.Error.IsError()) //// handle result
            {
                SetUploading();
                _actualGroupId = res.Result;

                try
                {
                    var state = await _coreService.Core.GetTransferGroupStateAsync(_actualGroupId);
                    TresorId = state.TresorId;
                    await HandleTransferGroupStateEventAsync(state);
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("could not get prepared link id", e);
                    ShowErrorState(UOResources.LL_FailedToActivateHeader, UOResources.LL_FailedToActivateDescription);
                }
            }
            else
            {
                // Failure texts are chosen on the GUI thread: a size error appends the maximum
                // link file size in MB, access denied uses the tresor-limit texts, quota uses the
                // storage-limit text and the limit error is formatted with the periodic creation
                // limit.
                await DispatcherExtensions.RunOnGuiAsync(() =>
                {
                    var header = UOResources.LL_FailedToActivateHeader;
                    var description = UOResources.LL_FailedToActivateDescription;

                    switch (res.Error.Code)
                    {
                        case Error.Types.ErrorCode.FileSizeError:
                            header = UOResources.EncryptedLinkErrorMessage_BigFile;
                            description = $"{UOResources.EncryptedLinkErrorMessage_BigFileDesc} {CommonUtils.FormatBytes(_coreService.Cache.UserspaceState.MaximumLiveLinkFileSize, "MB", true, true)}.";
                            break;

                        case Error.Types.ErrorCode.AccessDenied:
                            header = UOResources.EncryptedLinkErrorMessage_TresorLimit;
                            description = UOResources.EncryptedLinkErrorMessage_TresorLimitDesc;
                            break;

                        case Error.Types.ErrorCode.QuotaExceededError:
                            header = UOResources.EncryptedLinkErrorMessage_GeneralTitle;
                            description = UOResources.EncryptedLinkErrorMessage_StorageLimit;
                            break;

                        case Error.Types.ErrorCode.LimitReachedError:
                            header = UOResources.EncryptedLinkErrorMessage_GeneralTitle;
                            description = Smart.Format(UOResources.EncryptedLinkErrorMessage_MonthlyLinkLimitReached, _coreService.Cache.UserspaceState.MaximumPeriodicLiveLinkCreationLimit);
                            break;
                    }

                    new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                    ShowErrorState(header, description);
                });
            }
        }

        /// <summary>
        /// Same error conversion as the local path; on success the link id comes straight from the
        /// result and its cached state must exist.
        /// </summary>
        private async Task PrepareCloudLiveLinkAsync()
        {
            InitLiveLinkFromCloudResult res;

            try
            {
                res = await _coreService.Core.InitLiveLinkFromCloudAsync(TresorId, RelPath, LiveLinkState.Types.LinkUsage.Regular);
            }
            catch (CoreException e)
            {
                await App.Current.Logger.LogErrorAsync("Init live link core exception", e);
                res = new InitLiveLinkFromCloudResult
                {
                    Error = e.Error
                };
            }
            catch (Exception e)
            {
                await App.Current.Logger.LogErrorAsync("Init live link exception", e);
                res = new InitLiveLinkFromCloudResult
                {
                    Error = new Error() { Code = Error.Types.ErrorCode.Failed }
                };
            }

            if (!res.Error.IsError())
            {
                _preparedLinkId = new Id(res.Result.LinkId);
                var linkReady = _coreService.Cache.LiveLinks[_preparedLinkId].Proto.State == LiveLinkState.Types.State.Ready;
                // Only an existing link that is already Ready goes to the modify flow; anything
                // else is created now on the GUI thread without awaiting, so the background task
                // can end.
                if (res.Result.AlreadyExists && linkReady)
                {
                    await TriggerCreatedStateAsync(true);
                }
                else
                {
                    TaskUtilities.FireAndForgetQuietAsync(DispatcherExtensions.RunOnGuiAsync<Task>(async () => await CreateTheLinkNowAsync()));
                }
            }
            else
            {
                var header = UOResources.LL_FailedToActivateHeader;
                var description = UOResources.LL_FailedToActivateDescription;

                // A size error picks the business or standard text from the user-specific objects
                // and includes the item name and size limit in MB; a file I/O error uses the
                // sync-upload-in-progress text.
                switch (res.Error.Code)
                {
                    case Error.Types.ErrorCode.FileSizeError:
                        description = Smart.Format(_userSpecificObjectsService.UserSpecificObjects.IsBusiness ? UOResources.ELC_General_FileTooLarge_Business : UOResources.ELC_General_FileTooLarge, GuiPathName, CommonUtils.FormatBytes(_coreService.Cache.UserspaceState.MaximumLiveLinkFileSize, "MB", true, true));
                        break;

                    case Error.Types.ErrorCode.LimitReachedError:
                        description = Smart.Format(UOResources.EncryptedLinkErrorMessage_MonthlyLinkLimitReached, _coreService.Cache.UserspaceState.MaximumPeriodicLiveLinkCreationLimit);
                        header = UOResources.EncryptedLinkErrorMessage_GeneralTitle;
                        break;

                    case Error.Types.ErrorCode.FileIoError:
                        description = UOResources.ELC_SyncUploadInProgress;
                        break;
                }

                new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                ShowUpgradeErrorState(header, description);
            }
        }

        /// <summary>
        /// Collects what policy requires before creation, then calls CreateLiveLinkAsync with the
        /// userspace defaults and routes the result to the created state or an error. Cancelling
        /// the whitelist or password step logs a cancel metric, removes the prepared link and
        /// cancels the host.
        /// </summary>
        private async Task CreateTheLinkNowAsync()
        {
            var liveLinkPasswordMandatory = _coreService.Cache.UserspaceState.IsLiveLinkPasswordMandatory();
            // The default whitelist is fetched only when policy requires one and none has been
            // given; a null list means it was cancelled.
            if (_coreService.Cache.UserspaceState.LiveLinkSharingPolicy == UserspaceState.Types.SharingPolicy.WhitelistRequired && WhiteListEmailsAndDomains.Count == 0)
            {
                var list = await _liveLinkService.GetDefaultWhitelistAsync(IsDirectory);
                if (list is null)
                {
                    new LiveLinkMetrics.Types.Created_Live_Link_Cancel().Log();
                    await _coreService.Core.RemoveLiveLinkAsync(_preparedLinkId);
                    _host.Cancel();
                    return;
                }

                WhiteListEmailsAndDomains.Clear();
                WhiteListEmailsAndDomains.AddRange(list);
            }

            // password mandatory, but no password, display pw dialog
            if (liveLinkPasswordMandatory && (Password?.Length ?? 0) == 0)
            {
                var linkCreateGetPasswordDialogViewModel = new LinkCreateGetPasswordDialogViewModel(GuiPathName);
                var shareDialogParameter = new DialogParametersShareDialog(_coreService.Cache.UserspaceState);
                if ((await _dialogService.ShowDialogAsync(linkCreateGetPasswordDialogViewModel, shareDialogParameter)) != true)
                {
                    new LiveLinkMetrics.Types.Created_Live_Link_Cancel().Log();
                    await _coreService.Core.RemoveLiveLinkAsync(_preparedLinkId);
                    _host.Cancel();
                    return;
                }

                Password = linkCreateGetPasswordDialogViewModel.Password;
            }

            CreateLiveLinkResult res;
            try
            {
                var defaultOpenLimit = _coreService.Cache.UserspaceState.DefaultLiveLinkOpenLimit;
                // The expiry is now in UTC plus the default expiration in seconds; for example
                // 604800 gives one week from now. Both expiry and open limit are sent as 0 when
                // their default toggle is off.
                var defaultExpiringDate = DateTime.Now;
                defaultExpiringDate = defaultExpiringDate.ToUniversalTime();
                defaultExpiringDate = defaultExpiringDate.AddSeconds(_coreService.Cache.UserspaceState.DefaultLiveLinkExpirationTime);

                var defaultOpenLimitToggleState = _coreService.Cache.UserspaceState.DefaultOpenLimitToggleState;
                var defaultExpiringDateToggleState = _coreService.Cache.UserspaceState.DefaultExpirationTimeToggleState;

                var password = Password;

                // Directories and tresors always allow a watermark; a single file asks the core
                // for its size and checks the cached link's file name against that size.
                var isWatermarkSupported = IsDirectory || IsTresor;
                if (!isWatermarkSupported)
                {
                    var fileListResult = await _coreService.Core.GetRelPathInfoAsync(TresorId, RelPath);
                    var fileSize = fileListResult.Result.FileSize;
                    if (_coreService.Cache.LiveLinks[_preparedLinkId].Proto?.FileName?.IsWatermarkSupported(fileSize) == true)
                    {
                        isWatermarkSupported = true;
                    }
                }

                // Watermark settings are sent only when supported and at least one watermark
                // toggle is on; a null value also makes CalculateDefaultTrackingState fall back to
                // the userspace default.
                var watermarkSettings = isWatermarkSupported && (_coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkToggleState || _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkStaticTextToggleState)
                    ? _coreService.Cache.UserspaceState.DefaultLiveLinkWatermarkSettings
                    : null;

                var pageTracking = _coreService.Cache.UserspaceState.DefaultLiveLinkPageviewTracking;
                var linkTracking = pageTracking || _coreService.Cache.UserspaceState.DefaultLiveLinkDownloadProtectionState;
                var emailTracking = _coreService.Cache.UserspaceState.DefaultLiveLinkEmailNotificationState;

                var defaultTrackingState = CalculateDefaultTrackingState(_coreService.Cache.UserspaceState, watermarkSettings);

                // The activating header is shown only for the duration of the create request.
                SetGenerating();
                res = await _coreService.Core.CreateLiveLinkAsync(
                    id: _preparedLinkId,
                    tresorId: TresorId,
                    password: password == null ? string.Empty : password.ToStringFromSecureString(),
                    isOpenLimitSet: defaultOpenLimitToggleState,
                    openLimit: defaultOpenLimitToggleState ? defaultOpenLimit : 0,
                    isExpirationDateSet: defaultExpiringDateToggleState,
                    expirationDate: defaultExpiringDateToggleState ? defaultExpiringDate.ToUnixTime() : 0,
                    pageviewTracking: pageTracking,
                    isDownloadProtected: _coreService.Cache.UserspaceState.DefaultLiveLinkDownloadProtectionState,
                    emailNotification: emailTracking,
                    watermarkSettings: watermarkSettings,
                    emailWhitelist: new LiveLinkState.Types.EmailWhitelist
                    {
                        EmailOrDomain = { WhiteListEmailsAndDomains },
                        SubscriptionAccess = WhiteListSubscriptionAccess,
                        IsWritable = false
                    },
                    alternativeFilename: null,
                    trackingState: defaultTrackingState);

                // After a whole-tresor link is created, the tresor state is requested from the
                // core again.
                if (IsTresor && TresorId != default)
                {
                    await _coreService.Core.GetTresorStateAsync(TresorId);
                }
            }
            catch (CoreException ce)
            {
                await App.Current.Logger.LogErrorAsync("Create live link exception", ce);
                res = new CreateLiveLinkResult
                {
                    Error = ce.Error
                };
            }
            catch (Exception ce)
            {
                await App.Current.Logger.LogErrorAsync("Create live link exception", ce);
                res = new CreateLiveLinkResult
                {
                    Error = new Error { Code = Error.Types.ErrorCode.Failed }
                };
            }

            // The creation metric is filled from the cached link state when one exists; missing
            // link or tresor state is only logged and does not stop the flow.
            if (_coreService.Cache.LiveLinks.TryGetValue(_preparedLinkId, out var state))
            {
                await Metric.LoadDataFromLinkStateAsync(state);
                Metric.Result = Metrics.Result.Success;
            }
            else
            {
                await App.Current.Logger.LogErrorAsync("failed to find LiveLinkState to generate metrics");
            }

            if (_coreService.Cache.Tresors.TryGetValue(TresorId, out var tresorState))
            {
                Metric.ContainerId = tresorState.Proto.ContainerId;
            }
            else
            {
                await App.Current.Logger.LogErrorAsync("failed to find TresorState to get containerId");
            }

            // A successful creation is flagged first, so a later group finish only shows a toast,
            // and then moves to the created state as a new link.
            if (!res.Error.IsError())
            {
                _isLinkCreationSucceeded = true;
                await TriggerCreatedStateAsync(false);
            }
            else
            {
                // Not-subscribed errors show the policy texts, cancellation logs a cancel metric
                // and shows the generic error, and every other code goes through
                // ShowFileShareErrorDialog.
                switch (res.Error.Code)
                {
                    case Error.Types.ErrorCode.NotSubscribed:
                        new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                        ShowErrorState(UOResources.EncryptedLinkErrorMessage_Policy, UOResources.EncryptedLinkErrorMessage_PolicyDesc);
                        break;

                    default:
                        new LiveLinkMetrics.Types.Created_Live_Link_Failure().Log();
                        ShowFileShareErrorDialog(res.Error.Code, GuiPathName, _coreService.Cache.UserspaceState.MaximumLiveLinkFileSize, _coreService.Cache.UserspaceState.MaximumPeriodicLiveLinkCreationLimit, _coreService.Cache.UserspaceState.SubscriptionType);
                        break;

                    case Error.Types.ErrorCode.Canceled:
                        new LiveLinkMetrics.Types.Created_Live_Link_Cancel().Log();
                        await App.Current.Logger.LogErrorAsync("Link activation unhandled error", res.Error);
                        ShowErrorState(UOResources.LL_FailedToActivateHeader, UOResources.LL_FailedToActivateDescription);
                        break;
                }
            }
        }

        /// <summary>
        /// Without watermark settings the userspace default applies. A watermark with a dynamic
        /// field or static text forces RegistrationRequired; so does any whitelist entry or
        /// subscription access. For example, settings with no dynamic field, empty static text and
        /// one whitelist entry still return RegistrationRequired.
        /// </summary>
        private LiveLinkState.Types.TrackingState CalculateDefaultTrackingState(UserspaceState us, LiveLinkState.Types.WatermarkSettings watermarkSettings)
        {
            if (watermarkSettings == null)
            {
                return us.DefaultLiveLinkTrackingState;
            }

            var hasDynamicField = watermarkSettings.HasDynamicField;
            var hasStaticText = !string.IsNullOrEmpty(watermarkSettings.StaticText);
            if (hasDynamicField || hasStaticText)
            {
                return LiveLinkState.Types.TrackingState.RegistrationRequired;
            }

            if (WhiteListEmailsAndDomains?.Count > 0 || WhiteListSubscriptionAccess)
            {
                return LiveLinkState.Types.TrackingState.RegistrationRequired;
            }

            return us.DefaultLiveLinkTrackingState;
        }

        /// <summary>
        /// Maps the create error code to a single message: size and count limits pick the business
        /// variant for the business subscription and include the limit in MB or as a count, file
        /// I/O and not-authorized errors have fixed texts, and any other code shows the
        /// unknown-error text.
        /// </summary>
        private void ShowFileShareErrorDialog(Error.Types.ErrorCode ret, string fileName, ulong fileShareSizeLimit, ulong fileShareCountLimit, UserspaceState.Types.SubscriptionType subscription)
        {
            string errorText;
            switch (ret)
            {
                case Error.Types.ErrorCode.FileSizeError: //// MaximumLiveLinkFileSize
                    if (subscription == UserspaceState.Types.SubscriptionType.ZenlavoBusiness)
                    {
                        errorText = Smart.Format(UOResources.ELC_General_FileTooLarge_Business, fileName, CommonUtils.FormatBytes(fileShareSizeLimit, "MB", true, true));
                    }
                    else
                    {
                        errorText = Smart.Format(UOResources.ELC_General_FileTooLarge, fileName, CommonUtils.FormatBytes(fileShareSizeLimit, "MB", true, true));
                    }

                    break;

                case Error.Types.ErrorCode.FileIoError:
                    errorText = UOResources.ELC_General_FileNotFound;
                    break;

                case Error.Types.ErrorCode.LimitReachedError: //// MaximumPeriodicLiveLinkCreationLimit
                    if (subscription == UserspaceState.Types.SubscriptionType.ZenlavoBusiness)
                    {
                        errorText = Smart.Format(UOResources.ELC_General_CountLimit_Business, fileShareCountLimit);
                    }
                    else
                    {
                        errorText = Smart.Format(UOResources.ELC_General_CountLimit, fileShareCountLimit);
                    }

                    break;

                case Error.Types.ErrorCode.NotAuthorized:
                    errorText = UOResources.LL_LimitReached;
                    break;

                default:
                    errorText = UOResources.ELC_General_Unknown;
                    break;
            }

            ShowErrorState(errorText);
        }
    }
}
