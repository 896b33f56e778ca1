/*
 * Runs the multi-step dialog that turns a PDF into a document-signing link, swapping the page
 * shown in `CurrentViewModel` between welcome, source and destination pickers, settings,
 * annotation, summary, link-sharing and sign-now steps. The step view models come from the
 * `SimpleIoc.Default` container, which is the shared state between them: `ClearInstances` resets
 * it so each dialog starts fresh, and `Dispose` resets it again. `CreateActionAsync` reads the
 * settings and annotation steps and, for a local source, uploads the file first. It then builds
 * the link through the core API, either directly from a normalized file or by having the WebView
 * prepare the document through `SignRequestJavascriptBridge`, and lands on the share step or an
 * error dialog. Scripts reach the WebView as one-shot values of `ScriptToExecute`, and reloads go
 * through `ReloadWebView`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Web.WebView2.Core;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.Windows.PdfAnnotation;
using ApiError = Zenlavo.AsyncApi.Messages.Error;
using Type = WinGuiV5.Windows.PdfAnnotation.Type;
using User = WinGuiV5.Windows.PdfAnnotation.User;

namespace WinGuiV5.ViewModel.SignRequest;

public class SignRequestCreateViewModel : DialogViewModel, ISignRequestCreateHost
{
    private readonly ICloudBrowserService _cloudBrowserService;
    private readonly ISignRequestService _signRequestService;
    private readonly IDialogService _dialogService;
    private readonly ITransferService _transferService;
    private readonly ICoreService _coreService;
    private readonly ILogger _logger;
    /// <summary>
    /// Fetched from the container after `ClearInstances` in the constructor, so each dialog records
    /// its steps into a new metrics instance.
    /// </summary>
    private readonly SignRequestCreationMetrics _signRequestCreateMetrics;
    private ViewModelBase _currentViewModel = null!;
    /// <summary>
    /// Holds a script only for the moment its change notification is raised; the setter then clears
    /// it again.
    /// </summary>
    private string _scriptToExecute = null!;
    private string _pathLocalSource = "";
    private bool _reloadWebView;
    private ProtoWrapper<LiveLinkState>? _linkState;
    /// <summary>
    /// Bridge object for the WebView. It is replaced on every creation attempt that takes the
    /// prepared-document path.
    /// </summary>
    private SignRequestJavascriptBridge? _hostObject = null!;
    /// <summary>
    /// Pdf-library usage script from `OnCoreWebView2InitializedAsync`. It is run later in the
    /// WebView to prepare the document for signing.
    /// </summary>
    private string? _scriptUsage;
    private bool _isLoading;
    private bool _isDisposing;

    public string ScriptToExecute
    {
        get => _scriptToExecute;
        set
        {
            // Ordinal comparison: assigning the same script twice raises no notification and so
            // does not run it again.
            if (string.Equals(_scriptToExecute, value, StringComparison.Ordinal))
            {
                return;
            }
            _scriptToExecute = value;
            NotifyPropertyChanged(nameof(ScriptToExecute));

            if (_scriptToExecute.IsNullOrEmpty())
            {
                return;
            }

            // Resets to empty right after notifying, so the binding sees the script once and the
            // same script can be sent again later. The recursive call stops at the empty check
            // above.
            ScriptToExecute = "";
        }
    }

    public bool ReloadWebView
    {
        get => _reloadWebView;
        set
        {
            if (_reloadWebView == value)
            {
                return;
            }

            _reloadWebView = value;
            NotifyPropertyChanged(nameof(ReloadWebView));

            if (!_reloadWebView)
            {
                return;
            }

            // Works like `ScriptToExecute`: true is a one-shot pulse that is reset to false at
            // once, so every assignment of true triggers a new reload.
            ReloadWebView = false;
        }
    }

    public SignRequestJavascriptBridge? HostObject
    {
        get => _hostObject;
        set
        {
            if (Equals(_hostObject, value))
            {
                return;
            }
            _hostObject = value;
            NotifyPropertyChanged(nameof(HostObject));
        }
    }

    private string? ScriptUsage
    {
        get => _scriptUsage;
        set
        {
            if (string.Equals(_scriptUsage, value, StringComparison.Ordinal))
            {
                return;
            }

            _scriptUsage = value;
            NotifyPropertyChanged(nameof(ScriptUsage));
        }
    }

    public ICommand CommandCoreWebView2Initialized { get; }

    public void CreateLink()
    {
        // Lets the UI start link creation without awaiting it. `CreateActionAsync` handles its own
        // outcome through `IsLoading`, `LinkState` and the error switch.
        TaskUtilities.FireAndForgetQuietAsync(CreateActionAsync());
    }
    
    /// <summary>
    /// Creates the signing link from the current settings and annotations. `errorCode` starts at Ok
    /// and each stage overwrites it before any early return, because the `finally` block reads it
    /// to choose which dialog or toast to show. A link counts as created only when `LinkState` is
    /// set; otherwise the uploaded copy is deleted.
    /// </summary>
    private async Task CreateActionAsync()
    {
        _signRequestCreateMetrics.LinkGenerationStarted();

        List<ElementPlaceholder> placeholderElements = new();
        List<Annotation> annotations = new();
        List<User> users = new();

        SignRequestCreateSettingsViewModel signRequestCreateSettingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>();

        // Reads every settings value up front so the later awaits work on one consistent snapshot.
        bool isFromLocal = signRequestCreateSettingsViewModel.IsFromLocal;        
        TresorId tresorId = signRequestCreateSettingsViewModel.TresorId;
        bool isExpirationDateSet = signRequestCreateSettingsViewModel.IsExpirationDateSet;
        DateTime expireDate = signRequestCreateSettingsViewModel.ExpireDate;
        string relPathCloudDestination = signRequestCreateSettingsViewModel.RelPathCloudDestination;

        string pathLocalSource = signRequestCreateSettingsViewModel.PathLocalSource;
        string normalizedTempPath = signRequestCreateSettingsViewModel.NormalizedTempPath;
        
        ApiError normalizeError = signRequestCreateSettingsViewModel.NormalizeError;
        string tempPath = signRequestCreateSettingsViewModel.TempPath;
        string tempPathDirectory = signRequestCreateSettingsViewModel.TempPathDirectory;
        bool isQesSet = signRequestCreateSettingsViewModel.IsQualifiedTypeSelected;
        
        SignRequestAnnotationViewModel signRequestAnnotationViewModel = SimpleIoc.Default.GetInstance<SignRequestAnnotationViewModel>();

        // Copies the annotation step's collections so later changes to that step do not affect
        // this run.
        users.AddRange(signRequestAnnotationViewModel.Users);
        placeholderElements.AddRange(signRequestAnnotationViewModel.PlaceholderElements);
        annotations.AddRange(signRequestAnnotationViewModel.Annotations);
        

        string pathToCleanUpOriginal = "";
        ApiError.Types.ErrorCode errorCode = ApiError.Types.ErrorCode.Ok;
        // Reset in the `finally` block on every path, including early returns and exceptions.
        IsLoading = true;
        try
        {
            if (isFromLocal)
            {
                (GroupId? groupId, ApiError? linkStartError) = await Core.UploadAsync(tresorId, relPathCloudDestination,
                    new List<Upload.Types.Item> {
                        new() {
                            SourcePath = pathLocalSource,
                            TargetName = MyPath.GetFileName(pathLocalSource, true)
                        }
                    }, Move.Types.DirectoryCollisionHandling.Rename, Move.Types.FileCollisionHandling.Rename, false).CallAsync<UploadResult, GroupId>();

                // Keeps Ok when the call returned no error. The same `?.Code ?? errorCode` pattern
                // is used after each core call below.
                errorCode = linkStartError?.Code ?? errorCode;
                if (errorCode.IsError())
                {
                    return;
                }

                // Blocks until the upload transfer group finishes, then reduces the group state to
                // a single error code.
                Tuple<TransferGroupState, List<TransferState>> transferResult = await _transferService.WaitTransferResultAsync(tresorId, groupId);
                (TransferGroupState state, List<TransferState> transferStates) = transferResult;

                ApiError.Types.ErrorCode uploadError = transferResult.GetOneErrorCode();
                errorCode = uploadError;

                if (errorCode.IsError())
                {
                    return;
                }

                // With rename collision handling the cloud name can differ from the local file
                // name, so the real path is taken from the first transfer state.
                string? finalRelativePath = transferStates.FirstOrDefault()?.FinalRelPath;

                bool relativePathWillExist = !finalRelativePath.IsNullOrEmpty();
                if (!relativePathWillExist)
                {
                    // An upload with no final path is treated as cancelled. The `finally` switch
                    // then takes its default branch and shows an unknown-error toast.
                    errorCode = ApiError.Types.ErrorCode.UploadTaskWasCanceled;
                    return;
                }

                // From here on, a failure before `LinkState` is set makes the `finally` block
                // permanently delete this uploaded file.
                pathToCleanUpOriginal = finalRelativePath!;

                string finalFilename = RelPathUtils.GetFileName(finalRelativePath!);
                try
                {
                    // Copies the local PDF into the temp directory under the uploaded name, so the
                    // file name sent to the core matches the cloud name. If the copy fails, for
                    // example because the target already exists, `tempPath` keeps the settings
                    // value.
                    string file = MyPath.Combine(tempPathDirectory, finalFilename, true);
                    File.Copy(pathLocalSource, file);
                    tempPath = file;
                }
                catch
                {
                    // ignored
                }
            }
            // One signer per recipient email, in user order. Each signer gets only the annotations
            // whose `RecipientEmail` equals that email.
            string[] emailRecipients = users.Select(a => a.Email).ToArray();

            List<DocumentSigningSigner> documentSigningSigners = emailRecipients.Select(email =>
            {
                DocumentSigningSigner documentSigningSigner = new DocumentSigningSigner {
                    Email = email
                }.Also(signer => {
                    signer.Field.AddRange(annotations
                        .Where(a => a.RecipientEmail == email)
                        .Select((a) => a.ToDocumentSigningField()));
                });

                return documentSigningSigner;
            }).ToList();

            string fileName = MyPath.GetFileName(tempPath, true);

            // For a signed-in user in one particular email domain, with a file name containing
            // "expired", the expiry is set to the current Unix time plus 60 seconds. In every
            // other case the chosen expire date is used. The result is only sent when an
            // expiration date is set; otherwise 0 is sent.
            long expireTime = (UserspaceState.Email.EndsWith("@staff.example") && fileName.ToLower().Contains("expired"))
                ? (int)DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds + 60 :
                expireDate.ToUnixTime();
            
            InitAndCreateDocumentSigningLiveLinkFromLocal initAndCreateDocumentSigningLiveLinkFromLocal = new InitAndCreateDocumentSigningLiveLinkFromLocal {
                IsExpirationDateSet = isExpirationDateSet,
                ExpirationDate = isExpirationDateSet ? expireTime : 0,
                OriginalPath = tempPath,
                NormalizedPath = normalizedTempPath,
                DoNotUploadOriginalFile = true,
                TargetDirectory = relPathCloudDestination,
                EsignType = isQesSet ? LiveLinkState.Types.EsignType.Qualified : LiveLinkState.Types.EsignType.Basic,
            }.Also(a => {
                a.Signer.AddRange(documentSigningSigners);
            });

            Id linkId = default;

            // A normalized temp file lets the core create the link directly. Without one, the
            // document is prepared inside the WebView and the result arrives through the bridge's
            // `Finished` event.
            if (!normalizedTempPath.IsNullOrEmpty())
            {
                (InitLiveLinkResultInner? initLiveLinkResult, ApiError? initError) = await Core.InitAndCreateDocumentSigningLiveLinkFromLocalAsync(tresorId, initAndCreateDocumentSigningLiveLinkFromLocal).CallAsync<InitAndCreateDocumentSigningLiveLinkFromLocalResult, InitLiveLinkResultInner>();
                errorCode = initError?.Code ?? errorCode;
                linkId = initLiveLinkResult?.LinkIdWrapper ?? default;
            }
            else
            {
                // Starts at zero with a maximum of one, so `WaitAsync` below blocks until the
                // `Finished` handler releases it exactly once.
                SemaphoreSlim semaphore = new(0, 1);
                HostObject = new SignRequestJavascriptBridge(tempPath, emailRecipients, annotations.ToArray());
                // The handler runs its work on a background thread and writes the captured
                // `errorCode` and `linkId`. The `finally` always releases the semaphore, so the
                // awaiting method resumes on success, on script error and on a core error.
                HostObject.Finished += (_, error) =>
                {
                    DispatcherExtensions.RunOnBg(async () =>
                    {
                        try
                        {
                            if (error.IsNotNullOrEmpty())
                            {
                                string lowerCase = error.ToLower();
                                // The script error text is lowercased and checked against known
                                // messages for PDFs with fields. A match becomes
                                // `InvalidPdfError`; any other text becomes Unknown.
                                errorCode = SignRequestCreationMetrics.ErrorMessagesForPdfWithFields.Any(lowerCase.Contains) ? ApiError.Types.ErrorCode.InvalidPdfError : ApiError.Types.ErrorCode.Unknown;
                                return;
                            }

                            (InitLiveLinkResultInner? initLiveLinkResult, ApiError? initError) = await Core.InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentAsync(tresorId, fileName, HostObject.Descriptor, initAndCreateDocumentSigningLiveLinkFromLocal).CallAsync<InitAndCreateDocumentSigningLiveLinkFromPreparedDocumentResult, InitLiveLinkResultInner>().ConfigureAwait(false);
                            errorCode = initError?.Code ?? errorCode;
                            if (errorCode.IsError())
                            {
                                return;
                            }

                            linkId = initLiveLinkResult!.LinkIdWrapper;
                        }
                        finally
                        {
                            semaphore.Release();
                        }
                    });
                };

                // Running the usage script in the WebView starts the preparation that ends in
                // `Finished`. `ScriptUsage` must already have been loaded by
                // `OnCoreWebView2InitializedAsync`.
                ScriptToExecute = ScriptUsage!;
                // If the bridge does not report within 180 seconds the attempt fails as Unknown. A
                // `Finished` that arrives later can still write the captured variables.
                if (await semaphore.WaitAsync(TimeSpan.FromSeconds(180)) == false)
                {
                    errorCode = ApiError.Types.ErrorCode.Unknown;
                    return;
                }
            }

            if (linkId.HasValue)
            {
                // A normalize error is only logged, and only when a link was created anyway.
                if (normalizeError is not null)
                {
                    TaskUtilities.FireAndForgetQuietAsync(_logger.LogErrorAsync("EsignNormalizeFailedInRustOnly", normalizeError));
                }

                (ProtoWrapper<LiveLinkState>? linkState, ApiError? liveLinkStateError) = await Core.GetLiveLinkStateAsync(linkId).CallAsync<LiveLinkState>().ConfigureAwait(false);

                errorCode = liveLinkStateError?.Code ?? errorCode;
                if (errorCode.IsError())
                {
                    return;
                }

                // Setting `LinkState` marks success: `Cancel`, the cleanup below and the metrics
                // all check it.
                LinkState = linkState;
                if (LinkState is not null)
                {
                    ShowCopy();
                }
            }
        }
        finally
        {
            // Runs on every exit path. It reloads the WebView and re-runs the initialization
            // command so that the scripts are loaded again for a possible next attempt.
            IsLoading = false;
            ReloadWebView = true;
            CommandCoreWebView2Initialized.Execute(null);

            if (LinkState is null)
            {
                // Only a failed attempt that had already uploaded a local file leaves a cloud
                // copy. It is deleted permanently from its parent folder without being awaited.
                if (pathToCleanUpOriginal.IsNotNullOrEmpty())
                {
                    string filename = RelPathUtils.GetFileName(pathToCleanUpOriginal);
                    string parent = RelPathUtils.GetParentRelPathOrEmpty(pathToCleanUpOriginal);

                    TaskUtilities.FireAndForgetQuietAsync(Core.DeletePermanentlyAsync(tresorId, parent, false, new[] { filename }));
                }
            }
            else
            {
                _signRequestCreateMetrics.LinkCreated();
            }

            // Ok falls through silently. Unknown and invalid-PDF errors show a dialog and close
            // the wizard, a file-size error shows the size warning and closes, and any other code
            // shows only a toast and keeps the dialog open.
            switch (errorCode)
            {
                case ApiError.Types.ErrorCode.Ok:
                    break;
                case ApiError.Types.ErrorCode.Unknown:
                case ApiError.Types.ErrorCode.InvalidPdfError:
                    {
                        bool isInvalidPdfFormat = errorCode == ApiError.Types.ErrorCode.InvalidPdfError;
                        // The invalid-PDF case is recorded as `PDFisInvalid` and shows the
                        // signed-PDF message. Unknown is recorded as `NoError` and shows the
                        // general invalid-PDF message.
                        _signRequestCreateMetrics.Error = isInvalidPdfFormat ? Error.PDFisInvalid : Error.NoError;
                        await _dialogService.ShowMessageErrorAsync(Resources.CreateSignRequest_InvalidPDF_Title, Resources.MessageBox_Close, isInvalidPdfFormat ? Resources.CreateSignRequest_SignedPDF_Message : Resources.CreateSignRequest_InvalidPDFNew_Message);
                        Cancel();
                        break;
                    }
                case ApiError.Types.ErrorCode.FileSizeLimitWouldBeReachedByThisUpload:
                    _signRequestCreateMetrics.Error = Error.FileSizeLimitReached;
                    
                    await _signRequestService.CheckForTooLargePdfAndShowWarningAsync(0, true);
                    Cancel();
                    break;
                default:
                    _signRequestCreateMetrics.Error = Error.UnknownError;
                    ToastManager.Instance.ShowToastNotification(Resources.ELC_General_Unknown, MessageBoxIconTypes.Error);
                    break;
            }
        }
    }

    /// <summary>
    /// Loads the e-sign scripts from the core and ignores the error part. On a null result nothing
    /// changes. Otherwise the usage script is stored for `CreateActionAsync`, and the library
    /// source, its imports and the bundled api script are joined and sent to the WebView as one
    /// execution.
    /// </summary>
    private async Task OnCoreWebView2InitializedAsync(object a)
    {
        (GetEsignScriptsResultInner? scripts, _) = await CoreBase.GetEsignScriptsAsync().CallAsync<GetEsignScriptsResult, GetEsignScriptsResultInner>();
        if (scripts is null)
        {
            return;
        }

        ScriptUsage = scripts.PdfLibUsage;
        ScriptToExecute = $@"{scripts.PdfLibSource}{scripts.PdfLibImports}{FileResources.api}";
    }

    /// <summary>
    /// Resolved through the core service on every access rather than cached.
    /// </summary>
    private CoreBase Core => _coreService.Core;

    private UserspaceState UserspaceState => _coreService.Cache.UserspaceState;

    public ViewModelBase CurrentViewModel
    {
        get => _currentViewModel;
        // Besides notifying, each change recomputes the step flags used by the header, records the
        // new step in the metrics, and resizes the dialog.
        private set
        {
            if (Equals(_currentViewModel, value))
            {
                return;
            }

            _currentViewModel = value;
            // The step flags are derived from `CurrentViewModel`, so each one is notified here
            // instead of in a setter of its own.
            NotifyPropertyChanged(nameof(IsSettingsSelected));
            NotifyPropertyChanged(nameof(IsHeaderVisible));
            NotifyPropertyChanged(nameof(IsAnnotationSelected));
            NotifyPropertyChanged(nameof(IsSummarySelected));
            NotifyPropertyChanged(nameof(IsAnnotationDone));

            NotifyPropertyChanged(nameof(CurrentViewModel));

            _signRequestCreateMetrics.AddState(_currentViewModel.StateFrom());

            // Waits 100 ms on a background task and then resizes on the UI thread, giving the view
            // for the new step time to load. Steps with a header take the full height and fit
            // width to content; the others fit height to content at a width of 500.
            Task.Run(async () =>
            {
                await Task.Delay(100);
                App.Current.Dispatcher.Invoke(() =>
                {
                    Window? dialog = _dialogService.GetDialog(true);
                    if (dialog == null)
                    {
                        return;
                    }

                    if (IsHeaderVisible)
                    {
                        dialog.SizeToContent = SizeToContent.Width;
                        dialog.Height = dialog.MaxHeight;

                    }
                    else
                    {
                        dialog.SizeToContent = SizeToContent.Height;
                        dialog.Width = 500;
                    }
                });
            });
        }
    }

    private string PathLocalSource
    {
        get => _pathLocalSource;
        set
        {
            if (string.Equals(_pathLocalSource, value, StringComparison.Ordinal))
            {
                return;
            }

            _pathLocalSource = value;
            NotifyPropertyChanged(nameof(PathLocalSource));
        }
    }

    private ProtoWrapper<LiveLinkState>? LinkState
    {
        get => _linkState;
        set
        {
            if (Equals(_linkState, value))
            {
                return;
            }

            _linkState = value;
            NotifyPropertyChanged(nameof(LinkState));
        }
    }

    /// <summary>
    /// The header is shown for the settings, annotation and summary steps. Summary here also covers
    /// the send-link step.
    /// </summary>
    public bool IsHeaderVisible => IsSettingsSelected || IsAnnotationSelected || IsSummarySelected;

    public bool IsSettingsSelected => CurrentViewModel is SignRequestCreateSettingsViewModel;

    /// <summary>
    /// The no-field warning step counts as part of annotation.
    /// </summary>
    public bool IsAnnotationSelected => CurrentViewModel is SignRequestAnnotationViewModel or SignRequestNoFieldViewModel;

    public bool IsSummarySelected => CurrentViewModel is SignRequestCreateSummaryViewModel or SignRequestSendLinkInEmailViewModel;

    /// <summary>
    /// Annotation counts as done once a summary-type step is shown.
    /// </summary>
    public bool IsAnnotationDone => IsSummarySelected;

    public bool IsLoading
    {
        get => _isLoading;
        set
        {
            if (_isLoading == value)
            {
                return;
            }

            _isLoading = value;
            NotifyPropertyChanged(nameof(IsLoading));
        }
    }

    /// <summary>
    /// Clears the container state from any earlier dialog before registering this instance as the
    /// host, so step view models resolved later see this dialog.
    /// </summary>
    public SignRequestCreateViewModel(
        ICloudBrowserService cloudBrowserService,
        ISignRequestService signRequestService,
        IDialogService dialogService,
        ITransferService transferService,
        ICoreService coreService,
        ILogger logger)
    {
        _cloudBrowserService = cloudBrowserService;
        _signRequestService = signRequestService;
        _dialogService = dialogService;
        _transferService = transferService;
        _coreService = coreService;
        _logger = logger;

        ClearInstances();
        // Registers a factory that returns this instance, so every resolve of the host interface
        // yields the current dialog.
        SimpleIoc.Default.Register<ISignRequestCreateHost>(() => this);
        _signRequestCreateMetrics = SimpleIoc.Default.GetInstance<SignRequestCreationMetrics>();

        CloseCommand = new DelegateCommand(_ =>
        {
            Cancel();
        });
        // Also invoked directly by `CreateActionAsync` after each attempt to reload the scripts.
        CommandCoreWebView2Initialized = new AsyncDelegateCommand(OnCoreWebView2InitializedAsync);
    }

    /// <summary>
    /// Drops the host registration and the cached step view models, factories and metrics, so the
    /// next resolve of each type builds a fresh instance.
    /// </summary>
    private static void ClearInstances()
    {
        SimpleIoc.Default.Unregister<ISignRequestCreateHost>();

        SimpleIoc.Default.ClearInstance<SignRequestCreateSettingsViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestCreateWelcomeViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestSendLinkInEmailViewModel.Factory>();
        SimpleIoc.Default.ClearInstance<SignRequestSignNowViewModel.Factory>();
        SimpleIoc.Default.ClearInstance<SignRequestDestinationPickerViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestSourcePickerViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestAnnotationViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestCreateSummaryViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestNoFieldViewModel>();
        SimpleIoc.Default.ClearInstance<SignRequestCreationMetrics>();
    }

    /// <summary>
    /// On the send-link step, if the signed-in user's own email is among the recipients, the dialog
    /// moves to the sign-now step instead of closing. In every other case it closes, first
    /// navigating to the new link when one exists.
    /// </summary>
    public void Cancel()
    {
        if (CurrentViewModel is SignRequestSendLinkInEmailViewModel)
        {
            ObservableCollectionFast<string> alreadyAdded = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>().EmailsAlreadyTokenized;
            string email = _coreService.Cache.UserspaceState.Email;
            if (alreadyAdded.Contains(email))
            {
                ShowSign();
                return;
            }
        }
        
        bool linkSuccess = LinkState != null;
        if (linkSuccess)
        {
            // A created welcome step leads to the link in the sign-request list. Otherwise the
            // cloud browser opens the link's parent folder with the file selected.
            if (SimpleIoc.Default.ContainsCreated<SignRequestCreateWelcomeViewModel>())
            {
                _signRequestService.NavigateAndSelectItem(LinkState!.Id, SourceNavigation.SignRequest);
            }
            else
            {
                TaskUtilities.FireAndForgetQuietAsync(_cloudBrowserService.ShowCloudBrowserAsync(LinkState.TresorId, RelPathUtils.GetParentRelPathOrEmpty(LinkState.Proto.RelPath), RelPathUtils.GetFileName(LinkState.Proto.RelPath).ToSingleList()));
            }
        }
        
        // Metrics record whether a link exists, then the dialog is closed on the UI thread.
        _signRequestCreateMetrics.Finish(linkSuccess);
        DispatcherExtensions.RunOnGui(CloseDialog);
    }

    /// <summary>
    /// An empty path means the file dialog was cancelled. The step is recorded and the current view
    /// stays; otherwise the flow continues to destination selection.
    /// </summary>
    public void InitFromLocal()
    {
        PathLocalSource = ShowLocalSourcePicker();
        if (PathLocalSource.IsNullOrEmpty())
        {
            _signRequestCreateMetrics.AddState(State.InitSelector);
            
            return;
        }

        ShowDestinationPicker();
    }

    public void InitFromCloud()
    {
        ShowCloudSourcePicker();
    }

    /// <summary>
    /// Each `Show...Init` entry point starts the metrics with the given source before showing its
    /// first step.
    /// </summary>
    public void ShowWelcomeInit(SourceCreate source)
    {
        _signRequestCreateMetrics.Start(source);
        
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateWelcomeViewModel>();
    }

    public void ShowCloudSourceInit(TresorId tresorId, string relPathCloudSource, SourceCreate source)
    {
        _signRequestCreateMetrics.Start(source);
        
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>().Also(model => model.SetCloudSource(tresorId, relPathCloudSource));
    }

    public void ShowLocalSourceInit(string pathLocalSource, SourceCreate source)
    {
        _signRequestCreateMetrics.Start(source);
        
        // The local path is kept here until a destination is chosen, at which point
        // `OnDestinationFolderSelected` passes it to the settings step.
        PathLocalSource = pathLocalSource;
        ShowDestinationPicker();
    }

    /// <summary>
    /// Shows a one-time notice when normalization flattened or removed form fields. If the
    /// signature type no longer matches the annotation step and signature or initials fields exist,
    /// the user must confirm removing them; declining returns without changing the step.
    /// </summary>
    public async Task ShowAnnotationAsync(string tempPath, string[] emails)
    {
        SignRequestCreateSettingsViewModel settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>();
        SignRequestAnnotationViewModel annotationsViewModel = SimpleIoc.Default.GetInstance<SignRequestAnnotationViewModel>();
        
        var flattenResultMessage = "";
        if (settingsViewModel.NormalizeResult is not null)
        {
            // Only the two flattening results produce a notice; any other value leaves the message
            // empty and skips the dialog.
            switch (settingsViewModel.NormalizeResult!.FlattenFormFieldsResult)
            {
                case NormalizeDocumentSigningFileResultInner.Types.FlattenFormFieldsResult.Flattened:
                    flattenResultMessage = Resources.CreateSignRequest_FlattenForms_Flattened_Message;
                    break;
                case NormalizeDocumentSigningFileResultInner.Types.FlattenFormFieldsResult.FormsRemovedOtherwiseFieldsFlattened:
                    flattenResultMessage = Resources.CreateSignRequest_FlattenForms_FlattenedOrRemoved_Message;
                    break;
            }
        }
        
        if (!flattenResultMessage.IsNullOrEmpty())
        {
            await _dialogService.ShowMessageAsync(
                Resources.CreateSignRequest_FlattenForms_Title,
                flattenResultMessage,
                Resources.WhatsNew_Okay, null);
        }

        bool changedto = settingsViewModel.IsQualifiedTypeSelected != annotationsViewModel.IsQualified;
        bool containsSignatureFields = annotationsViewModel.PlaceholderElements.Any(element => element.Type is Type.Initials or Type.Sign);
        
        if (changedto && containsSignatureFields)
        {
            var response = await _dialogService.ShowMessageAsync(
                Resources.SignRequest_QES_Create_Warn_ModifyType_Title, 
                Resources.SignRequest_QES_Create_Warn_ModifyType_Message, 
                Resources.SignRequest_QES_Create_Warn_ModifyType_PositiveButton, 
                Resources.MessageBox_Cancel);

            if (response == true)
            {
                // Only signature and initials placeholders are removed, together with their
                // remembered sizes. Other field types stay.
                annotationsViewModel.PlaceholderElements.RemoveAll(item => item.Type is Type.Initials or Type.Sign);
                annotationsViewModel.ClearPreviousSizes(new[] { Type.Initials, Type.Sign });
            }
            else
            {
                return;
            }
        }
        
        annotationsViewModel.IsQualified = settingsViewModel.IsQualifiedTypeSelected;
        annotationsViewModel.Path = tempPath;
        // Each user gets its position in the email list as index, e.g. the second email becomes
        // index 1.
        annotationsViewModel.UpdateUsers(emails
            .Select((a, i) => new User(a, i))
            .ToList());

        CurrentViewModel = annotationsViewModel;
    }

    /// <summary>
    /// Returns to the annotation step without changing its document or users, only syncing the
    /// signature type.
    /// </summary>
    public void ShowAnnotation()
    {
        SignRequestCreateSettingsViewModel settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>();

        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestAnnotationViewModel>().Also(model =>
        {
            model.IsQualified = settingsViewModel.IsQualifiedTypeSelected;
        });
    }

    /// <summary>
    /// Lists users who have no Sign-type element; initials alone do not count. For example, a user
    /// with only an initials field lands on the no-field step, unless `skipError` is true, in which
    /// case the summary is shown.
    /// </summary>
    public void ShowSummaryOrError(bool skipError)
    {
        List<ElementPlaceholder> elements = new();
        List<User> users = new();

        SignRequestCreateSettingsViewModel settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>();
        SignRequestAnnotationViewModel signRequestAnnotationViewModel = SimpleIoc.Default.GetInstance<SignRequestAnnotationViewModel>();
        users.AddRange(signRequestAnnotationViewModel.Users);
        elements.AddRange(signRequestAnnotationViewModel.PlaceholderElements);

        List<User> usersWithNoSignFields = users.Where(user => !elements.Any(element => element.User == user && element.Type == Type.Sign)).ToList();
        if (usersWithNoSignFields.IsNotEmpty() && skipError is false)
        {
            CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestNoFieldViewModel>().Also(model => model.Init(usersWithNoSignFields));
        }
        else
        {
            CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSummaryViewModel>().Also(model => model.Init(
                fileName: settingsViewModel.FileName,
                expirationDays: settingsViewModel.IsExpirationDateSet ? settingsViewModel.ExpireDaysInt : 0,
                expirationDateString: settingsViewModel.IsExpirationDateSet ? settingsViewModel.ExpireDateString : "",
                destination: settingsViewModel.DestinationString,
                users: users,
                elements: elements,
                isQualifiedTypeSelected: settingsViewModel.IsQualifiedTypeSelected)
            );
        }
    }

    public void ShowSettings()
    {
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>();
    }

    public void ShowCopy()
    {
        // Both link steps build their view model from `LinkState`, so `CreateActionAsync` sets it
        // before calling this.
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestSendLinkInEmailViewModel.Factory>().Create(LinkState);
    }

    public void ShowSign()
    {
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestSignNowViewModel.Factory>().Create(LinkState);
    }

    public void ShowDestinationPicker()
    {
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestDestinationPickerViewModel>();
    }

    private void ShowCloudSourcePicker()
    {
        CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestSourcePickerViewModel>();
    }

    /// <summary>
    /// Records the source-selector step and opens a PDF-only file dialog. Cancelling is recorded
    /// and returns an empty string.
    /// </summary>
    private string ShowLocalSourcePicker()
    {
        _signRequestCreateMetrics.AddState(State.SourceSelectorFromLocal);
        
        Microsoft.Win32.OpenFileDialog openFileDialog = new()
        {
            Filter = "Pdf files (*.pdf)|*.pdf"
        };

        bool isSuccess = openFileDialog.ShowDialog() == true;
        if (!isSuccess)
        {
            _signRequestCreateMetrics.FileSelectionCancelled();
        }

        return isSuccess ? openFileDialog.FileName : "";
    }

    public void OnCloudSourceFileSelected(TresorId tresorId, string relPathCloudSource)
    {
        // A default tresor id or an empty path means the picker was cancelled.
        bool success = tresorId != default && relPathCloudSource.IsNotNullOrEmpty();

        if (!success)
        {
            _signRequestCreateMetrics.FileSelectionCancelled();
        }
        
        // `onlyIfExists` avoids creating the settings step. An existing one receives the selection
        // even when it was cancelled; otherwise a new one is created only on success, and a
        // cancellation falls back to the welcome step, or closes the dialog when there is none.
        SignRequestCreateSettingsViewModel settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>(onlyIfExists: true);
        if (settingsViewModel != null)
        {
            CurrentViewModel = settingsViewModel;
            (CurrentViewModel as ISelectorReceiver)?.OnCloudSourceSelected(tresorId, relPathCloudSource);
        }
        else if (success)
        {
            CurrentViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>().Also(model => model.SetCloudSource(tresorId, relPathCloudSource));
        }
        else
        {
            SignRequestCreateWelcomeViewModel welcomeViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateWelcomeViewModel>(onlyIfExists: true);
            if (welcomeViewModel != null)
            {
                CurrentViewModel = welcomeViewModel;
            }
            else
            {
                Cancel();
            }
        }
    }

    public void OnDestinationFolderSelected(TresorId tresorId, string relPathCloudDestination)
    {
        // Same fallback order as cloud source selection. A new settings step is built from the
        // chosen destination and the local path kept in `PathLocalSource`.
        SignRequestCreateSettingsViewModel settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>(onlyIfExists: true);
        if (settingsViewModel != null)
        {
            CurrentViewModel = settingsViewModel;
            (CurrentViewModel as ISelectorReceiver)?.OnDestinationSelected(tresorId, relPathCloudDestination);
        }
        else if (tresorId != default)
        {
            CurrentViewModel = SimpleIoc.Default
            .GetInstance<SignRequestCreateSettingsViewModel>()
            .Also(model => model.SetLocalSourceAndCloudDestination(tresorId, relPathCloudDestination, PathLocalSource));
        }
        else
        {
            SignRequestCreateWelcomeViewModel welcomeViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateWelcomeViewModel>(onlyIfExists: true);
            if (welcomeViewModel != null)
            {
                CurrentViewModel = welcomeViewModel;
            }
            else
            {
                Cancel();
            }
        }
    }

    public override void Dispose()
    {
        // `base.Dispose` runs before the guard, so it runs on every call; the cleanup below runs
        // only once.
        base.Dispose();
        
        if (_isDisposing)
        {
            return;
        }
        _isDisposing = true;

        try
        {
            SignRequestCreateSettingsViewModel? settingsViewModel = SimpleIoc.Default.GetInstance<SignRequestCreateSettingsViewModel>(onlyIfExists: true);
            // Only the settings step knows the temp directory. `Directory.Delete` without the
            // recursive flag removes only an empty directory, and any exception is swallowed.
            var isTempPathExist = settingsViewModel?.TempPathDirectory?.IsNotNullOrEmpty() == true;
            if (isTempPathExist)
            {
                Directory.Delete(settingsViewModel!.TempPathDirectory!);
            }
        }
        catch
        {
            //noop
        }

        // Resets the container so a new dialog gets new step view models, including a new instance
        // of this class.
        ClearInstances();
        SimpleIoc.Default.ClearInstance<SignRequestCreateViewModel>();
    }
}
