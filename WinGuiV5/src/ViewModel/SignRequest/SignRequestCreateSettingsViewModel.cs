/*
 * Drives the settings step of creating a sign request: it holds the source document (a cloud file,
 * or a local file with a cloud destination folder), the invitee emails, the signature type and the
 * expiry period, and hands a prepared local PDF to the host. A caller first picks a source through
 * SetCloudSource or SetLocalSourceAndCloudDestination, which check the file in the background and
 * call the host's Cancel when it is unusable. Init fills the email suggestions and reads defaults
 * and limits from the cached userspace state through Update. The ExpireDays setter and
 * UpdateExpirationDate keep the expiry days, date and limits in step. ContinueActionAsync copies
 * or downloads the file into a temp folder, normalizes it when needed and opens annotation with
 * the collected emails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows.Threading;
using SmartFormat;
using Zenlavo.AsyncApi.Messages;
using static Zenlavo.AsyncApi.Messages.Error.Types;
using static Zenlavo.AsyncApi.Messages.GetAccountPortalUrl.Types;
using static Zenlavo.AsyncApi.Messages.LiveLinkState.Types;
using static Zenlavo.AsyncApi.Messages.UserspaceState.Types;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.Utilities.Observables;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.View.Tutorials;
using static WinGuiV5.View.Tutorials.SignRequestTutorial.Types;
using WinGuiV5.ViewModel.Share;
using WinGuiV5.ViewModel.Share.Refactor;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreateSettingsViewModel : ViewModelBase, ISelectorReceiver
    {
        public TresorId TresorId
        {
            get => _tresorId;
            private set
            {
                if (_tresorId == value)
                    return;

                _tresorId = value;
                NotifyPropertyChanged(nameof(TresorId));
            }
        }

        public string RelPathCloudSource
        {
            get => _relPathCloudSource;
            private set
            {
                if (string.Equals(_relPathCloudSource, value, StringComparison.Ordinal))
                    return;

                _relPathCloudSource = value;
                NotifyPropertyChanged(nameof(RelPathCloudSource));
            }
        }

        public string PathLocalSource
        {
            get => _pathLocalSource;
            private set
            {
                if (string.Equals(_pathLocalSource, value, StringComparison.Ordinal))
                    return;

                _pathLocalSource = value;
                NotifyPropertyChanged(nameof(PathLocalSource));
            }
        }

        public string RelPathCloudDestination
        {
            get => _relPathCloudDestination;
            private set
            {
                if (string.Equals(_relPathCloudDestination, value, StringComparison.Ordinal))
                    return;

                _relPathCloudDestination = value;
                NotifyPropertyChanged(nameof(RelPathCloudDestination));
            }
        }

        /// <summary>
        /// Setting this also raises a change for IsFromLocal, because that property is derived from
        /// this one.
        /// </summary>
        public bool IsFromCloud
        {
            get => _isFromCloud;
            private set
            {
                if (_isFromCloud == value)
                    return;

                _isFromCloud = value;
                NotifyPropertyChanged(nameof(IsFromLocal));
                NotifyPropertyChanged(nameof(IsFromCloud));
            }
        }
        public bool IsFromLocal => !IsFromCloud;

        /// <summary>
        /// Holds the output path of a successful normalization. NormalizePdfAsync resets it to
        /// empty first, so an empty value makes ContinueActionAsync fall back to TempPath.
        /// </summary>
        public string NormalizedTempPath
        {
            get => _normalizedTempPath;
            private set
            {
                if (string.Equals(_normalizedTempPath, value, StringComparison.Ordinal))
                    return;
                _normalizedTempPath = value;
                NotifyPropertyChanged(nameof(NormalizedTempPath));
            }
        }

        public NormalizeDocumentSigningFileResultInner NormalizeResult
        {
            get => _normalizeResult;
            private set
            {
                if (Equals(_normalizeResult, value))
                    return;

                _normalizeResult = value;
                NotifyPropertyChanged(nameof(NormalizeResult));
            }
        }

        /// <summary>
        /// Only set when normalization failed with an error other than an encrypted or
        /// DRM-restricted file, before the PdfSharp fallback check runs.
        /// </summary>
        public Zenlavo.AsyncApi.Messages.Error NormalizeError
        {
            get => _normalizeError;
            private set
            {
                if (Equals(_normalizeError, value))
                    return;

                _normalizeError = value;
                NotifyPropertyChanged(nameof(NormalizeError));
            }
        }

        /// <summary>
        /// Resolved lazily through CommonUtils.GetTempPathAsync on first use and then reused for
        /// both the normalized file and the copied or downloaded file.
        /// </summary>
        public string TempPathDirectory
        {
            get => _tempPathDirectory;
            private set
            {
                if (string.Equals(_tempPathDirectory, value, StringComparison.Ordinal))
                    return;

                _tempPathDirectory = value;
                NotifyPropertyChanged(nameof(TempPathDirectory));
            }
        }

        public string TempPath
        {
            get => _tempPath;
            private set
            {
                if (string.Equals(_tempPath, value, StringComparison.Ordinal))
                    return;

                _tempPath = value;
                NotifyPropertyChanged(nameof(TempPath));
            }
        }


        private CoreBase Core => _coreService.Core;

        private UserspaceState UserSpaceState => _coreService.Cache.UserspaceState;

        /// <summary>
        /// The operators give (any tokenized email or any typed text) and the count not reached.
        /// For example, no tokens but "bob@" typed and 5 signatures left gives true; 6 tokens with
        /// 5 signatures left gives false.
        /// </summary>
        public bool IsContinueEnabled =>
            EmailsAlreadyTokenized.IsNotEmpty() &&
            !IsAvailableEsignCountReached ||
            TextNotYetTokenized.IsNotNullOrEmpty() &&
            !IsAvailableEsignCountReached;

        public string FileName
        {
            get => _fileName;
            protected set
            {
                if (string.Equals(_fileName, value, StringComparison.Ordinal))
                    return;

                _fileName = value;
                NotifyPropertyChanged(nameof(FileName));
            }
        }

        public string DestinationLabel
        {
            get => _destinationLabel;
            protected set
            {
                if (string.Equals(_destinationLabel, value, StringComparison.Ordinal))
                    return;

                _destinationLabel = value;
                NotifyPropertyChanged(nameof(DestinationLabel));
            }
        }

        public string DestinationString
        {
            get => _destinationString;
            protected set
            {
                if (string.Equals(_destinationString, value, StringComparison.Ordinal))
                    return;

                _destinationString = value;
                NotifyPropertyChanged(nameof(DestinationString));
            }
        }

        public bool IsExpirationDateSet
        {
            get => _isExpirationDateSet;
            set
            {
                if (_isExpirationDateSet == value) return;
                _isExpirationDateSet = value;
                NotifyPropertyChanged(nameof(IsExpirationDateSet));
            }
        }

        /// <summary>
        /// Defaults to true when the userspace state carries no e-sign state.
        /// </summary>
        public bool IsExpirationDateSettingEnabled => UserSpaceState.EsignState?.CanModifyExpirationTimeToggle ?? true;

        /// <summary>
        /// Every property derived from the type is notified here, and the choice is copied into the
        /// creation metrics so that they always report the current type.
        /// </summary>
        public EsignType SelectedType
        {
            get => _selectedType;
            private set
            {
                if (_selectedType == value)
                    return;

                _selectedType = value;
                NotifyPropertyChanged(nameof(IsQualifiedTypeSelected));
                NotifyPropertyChanged(nameof(AvailableEsignCount));
                NotifyPropertyChanged(nameof(IsAvailableEsignCountReached));
                NotifyPropertyChanged(nameof(IsContinueEnabled));
                NotifyPropertyChanged(nameof(IsSimpleTypeSelected));
                NotifyPropertyChanged(nameof(SelectedType));

                _signRequestCreateMetrics.EsignType = _selectedType;
            }
        }

        public bool IsQualifiedTypeSelected => SelectedType == EsignType.Qualified;
        public bool IsSimpleTypeSelected => SelectedType == EsignType.Simple;
        public bool IsTypeSettingVisible => UserSpaceState.IsQualifiedDocumentSigningEnabled() && UserSpaceState.HasQualifiedSignRequestFeatureFlag();

        public bool HasPackaging2024VisibleFeatureFlag => UserSpaceState.HasPackaging2024VisibleFeatureFlag();

        /// <summary>
        /// Update sets this to 1 when the expiry days may be changed, and otherwise to the smaller
        /// of the default days and ExpireDaysLimit.
        /// </summary>
        public int ExpireDaysMinLimit
        {
            get => _expireDaysMinLimit;
            private set
            {
                if (_expireDaysMinLimit == value)
                    return;
                _expireDaysMinLimit = value;
                NotifyPropertyChanged(nameof(ExpireDaysMinLimit));
            }
        }

        /// <summary>
        /// Also notifies ExpireDaysInt, because that property returns this limit whenever
        /// ExpireDays does not parse as an integer.
        /// </summary>
        public int ExpireDaysLimit
        {
            get => _expireDaysLimit;
            private set
            {
                if (_expireDaysLimit == value)
                    return;
                _expireDaysLimit = value;
                NotifyPropertyChanged(nameof(ExpireDaysInt));
                NotifyPropertyChanged(nameof(ExpireDaysLimit));
            }
        }

        /// <summary>
        /// A missing e-sign state compares as not greater than zero, so both of these are false in
        /// that case.
        /// </summary>
        public bool HasAnyAvailableQualifiedEsign => UserSpaceState.EsignState?.AvailableQualifiedEsignCount > 0;
        public bool HasAnyAvailableSimpleEsign => UserSpaceState.EsignState?.AvailableSimpleEsignCount > 0;

        /// <summary>
        /// Assigned users and co-admins are excluded, so SetTypeActionAsync opens the upsell portal
        /// only for the remaining user types.
        /// </summary>
        public bool CanUpgrade =>
            UserSpaceState.GetUserType() != SignRequestTutorial.Types.UserType.Assigned &&
            UserSpaceState.GetUserType() != SignRequestTutorial.Types.UserType.CoAdmin;

        public bool IsAssigned => UserSpaceState.IsAssignedUser();

        /// <summary>
        /// Uses the count of whichever type is selected, and is 0 when the e-sign state is missing.
        /// </summary>
        public int AvailableEsignCount
        {
            get
            {
                return IsQualifiedTypeSelected ?
                    (int)(UserSpaceState.EsignState?.AvailableQualifiedEsignCount ?? 0) :
                    (int)(UserSpaceState.EsignState?.AvailableSimpleEsignCount ?? 0);
            }
        }

        /// <summary>
        /// True only when more emails are listed than signatures of the selected type remain; for
        /// example 3 left and 4 emails gives true, while 0 left and 0 emails gives false.
        /// </summary>
        public bool IsAvailableEsignCountReached => AvailableEsignCount < EmailsAlreadyTokenized.Count;

        /// <summary>
        /// Unlike the other setters, this one stores and notifies even when the value is unchanged,
        /// and only the recalculation of the date depends on a change.
        /// </summary>
        public string ExpireDays
        {
            get => _expireDays;
            set
            {
                var update = _expireDays != value;

                _expireDays = value;
                NotifyPropertyChanged(nameof(ExpireDaysInt));
                NotifyPropertyChanged(nameof(ExpireDays));
                
                //Datepicker calls doubled events if value is not changed but need the call for updating calendar date
                if(update)
                    UpdateExpirationDate();
            }
        }

        /// <summary>
        /// A null or non-numeric text counts as the maximum; for example "abc" with a 30-day limit
        /// gives 30.
        /// </summary>
        public int ExpireDaysInt => int.TryParse(ExpireDays, out var i) ? i : ExpireDaysLimit;

        public string ExpireDateString
        {
            get => _expireDateString;
            set
            {
                if (string.Equals(_expireDateString, value, StringComparison.Ordinal))
                    return;
                _expireDateString = value;
                NotifyPropertyChanged(nameof(ExpireWholeText));
                NotifyPropertyChanged(nameof(ExpireDateString));
            }
        }

        public DateTime ExpireDate
        {
            get => _expireDate;
            set
            {
                if (DateTime.Equals(_expireDate, value))
                    return;
                _expireDate = value;
                NotifyPropertyChanged(nameof(ExpireDate));
            }
        }

        public bool ExpireLimitSettingExceeded
        {
            get => _expireLimitSetingExceeded;
            set
            {
                if (_expireLimitSetingExceeded == value)
                    return;
                _expireLimitSetingExceeded = value;
                NotifyPropertyChanged(nameof(ExpireLimitSettingExceeded));
            }
        }

        public string ExpireRelatedErrorText
        {
            get => _expireRelatedErrorText;
            set
            {
                if (string.Equals(_expireRelatedErrorText, value, StringComparison.Ordinal))
                    return;
                _expireRelatedErrorText = value;
                NotifyPropertyChanged(nameof(ExpireRelatedErrorText));
            }
        }

        /// <summary>
        /// Depends on ExpireDateString, whose setter raises the change for this property.
        /// </summary>
        public string ExpireWholeText => Smart.Format(Resources.LL_ExpiresDays, ExpireDateString);

        /// <summary>
        /// Changes are observed by OnEmailsAlreadyTokenizedCollectionChanged, which enforces the
        /// 50-invitee cap and refreshes the continue and count state.
        /// </summary>
        public ObservableCollectionFast<string> EmailsAlreadyTokenized { get; } = new ObservableCollectionFast<string>();

        public ObservableCollectionFast<CompletingUserViewModel> EmailsSuggestions { get; } =
            new ObservableCollectionFast<CompletingUserViewModel>();

        /// <summary>
        /// Handed to the tokenizing text box; InnerValidatorEmailAsync returns true with the email
        /// as given.
        /// </summary>
        public TokenizedAutocompleteTextBox.ValidatorDelegate ValidatorEmail => InnerValidatorEmailAsync;
        public TokenizedAutocompleteTextBox.CanAddDelegate ValidatorCanAddEmail => InnerValidatorCanAddEmail;

        public bool IsLastTokenizationFailed
        {
            get => _isLastTokenizationFailed;
            set
            {
                if (_isLastTokenizationFailed == value)
                    return;
                _isLastTokenizationFailed = value;
                NotifyPropertyChanged(nameof(IsLastTokenizationFailed));
            }
        }

        /// <summary>
        /// Raised synchronously by ContinueActionAsync, which reads IsLastTokenizationFailed
        /// straight after, so a handler has to set that flag during the call.
        /// </summary>
        public event EventHandler TriggerForceTokenization;

        public string TextNotYetTokenized
        {
            get => _textNotYetTokenized;
            set
            {
                if (string.Equals(_textNotYetTokenized, value, StringComparison.Ordinal))
                    return;

                // Detects the change from empty to non-empty text, so the invitee cap is checked
                // once when the user starts typing a new address rather than on every key.
                var isFirstLetter = _textNotYetTokenized.IsNullOrEmpty() && value.IsNotNullOrEmpty();
                _textNotYetTokenized = value;
                NotifyPropertyChanged(nameof(IsContinueEnabled));
                NotifyPropertyChanged(nameof(TextNotYetTokenized));

                if (!isFirstLetter)
                    return;

                // Passing true counts the address being typed, so with 50 emails already listed
                // the text is cleared and the limit toast is shown.
                CheckEmailsListLimitReached(true);
            }
        }

        public ICommand ExpireMaximumHitCommand { get; }
        public ICommand CommandChangeDestinationFolder { get; }
        public ICommand CommandContinue { get; }
        public ICommand CommandChangeToSes { get; }
        public ICommand CommandChangeToQes { get; }
        public ICommand LearnMoreQualifiedCommand { get; }
        public ICommand LearnMoreSimpleCommand { get; }

        #region Private fields

        private readonly ISignRequestCreateHost _host;
        private readonly ISignRequestService _signRequestService;
        private readonly ICoreService _coreService;
        private readonly IContactService _contactService;
        private readonly IDialogService _dialogService;
        private readonly IFileOpenerService _fileOpenerService;
        private readonly ITransferService _transferService;

        /// <summary>
        /// Shared with the rest of the creation flow; this class writes the selected type, file
        /// info, signer additions and error reasons into it.
        /// </summary>
        private readonly SignRequestCreationMetrics _signRequestCreateMetrics;

        private TresorId _tresorId;
        private string _normalizedTempPath;
        private NormalizeDocumentSigningFileResultInner _normalizeResult;
        private Zenlavo.AsyncApi.Messages.Error _normalizeError;

        private string _tempPathDirectory;
        private string _tempPath;
        private string _fileName = string.Empty;
        private string _destinationLabel = string.Empty;
        private string _destinationString = string.Empty;
        private string _relPathCloudSource;
        private string _pathLocalSource;
        private string _relPathCloudDestination;
        /// <summary>
        /// Starts as an empty string so the first-letter check in TextNotYetTokenized sees a change
        /// from empty.
        /// </summary>
        private string _textNotYetTokenized = "";
        private string _expireDays;
        private bool _isFromCloud;
        /// <summary>
        /// Overwritten by Update with the default toggle state from the e-sign settings.
        /// </summary>
        private bool _isExpirationDateSet = true;
        private DateTime _expireDate = DateTime.Now;
        private EsignType _selectedType;
        private int _expireDaysLimit;
        private int _expireDaysMinLimit;
        private string _expireDateString;
        private bool _expireLimitSetingExceeded;
        private string _expireRelatedErrorText;
        private bool _isLastTokenizationFailed;

        #endregion

        /// <summary>
        /// The commands are built before Init runs, and Init is called last so that every service
        /// field is assigned when it reads the contacts and the userspace state.
        /// </summary>
        public SignRequestCreateSettingsViewModel(ISignRequestCreateHost host,
            ISignRequestService signRequestService,
            ICoreService coreService,
            IContactService contactService,
            IDialogService dialogService,
            IFileOpenerService fileOpenerService,
            ITransferService transferService, 
            SignRequestCreationMetrics signRequestCreateMetrics)
        {
            _host = host;
            _signRequestService = signRequestService;
            _coreService = coreService;
            _contactService = contactService;
            _dialogService = dialogService;
            _fileOpenerService = fileOpenerService;
            _transferService = transferService;
            _signRequestCreateMetrics = signRequestCreateMetrics;


            CommandChangeDestinationFolder = new DelegateCommand(ChangeDestinationFolderAction);
            CommandContinue = new AsyncDelegateCommand(_ => ContinueActionAsync());

            ExpireMaximumHitCommand = new DelegateCommand(ExpireMaximumHitAction);
            CommandChangeToSes = new AsyncDelegateCommand(_ => SetTypeActionAsync(EsignType.Simple));
            CommandChangeToQes = new AsyncDelegateCommand(_ => SetTypeActionAsync(EsignType.Qualified));
            LearnMoreQualifiedCommand = new DelegateCommand(LearnMoreQualifiedAction);
            LearnMoreSimpleCommand = new DelegateCommand(LearnMoreSimpleAction);

            Init();
        }

        /// <summary>
        /// Builds the suggestion list from the contacts, adds the current user when no contact has
        /// the same email, subscribes to token changes and then applies the cached userspace
        /// settings.
        /// </summary>
        protected virtual void Init()
        {
            var emailList = _contactService.GetContactsForLiveLinkWhitelist().ToList();

            if (emailList.All(a => a.Email != UserSpaceState.Email))
                emailList.Add(new CompletingUserViewModel(
                    UserSpaceState.FirstName,
                    UserSpaceState.LastName,
                    UserSpaceState.Email));

            EmailsSuggestions.AddRange(emailList);

            EmailsAlreadyTokenized.CollectionChanged += OnEmailsAlreadyTokenizedCollectionChanged;

            Update(_coreService.Cache.UserspaceState);
        }

        /// <summary>
        /// Marks the source as a cloud file and uses its parent folder as the destination. The file
        /// name and size check run asynchronously on the GUI thread, so FileName stays at its old
        /// value until the download name is resolved.
        /// </summary>
        public void SetCloudSource(TresorId tresorId, string relPathCloudSource)
        {
            IsFromCloud = true;
            TresorId = tresorId;
            RelPathCloudSource = relPathCloudSource;
            RelPathCloudDestination = RelPathUtils.GetParentRelPathOrEmpty(relPathCloudSource);

            DispatcherExtensions.RunOnGui(async () =>
            {
                var (fileName, extension) = await _fileOpenerService.GetDownloadFileNameAndExtensionAsync(TresorId, RelPathCloudSource, false);

                FileName = fileName + extension;

                var (relPathInfo, _) = await Core.GetRelPathInfoAsync(TresorId, RelPathCloudSource, false).CallAsync<GetRelPathInfoResult, RelPathInfo>();
                // Without path info there is no size to check, so the request is left open.
                if (relPathInfo == null)
                    return;

                var validFileSize = await _signRequestService.CheckForTooLargePdfAndShowWarningAsync(relPathInfo.FileSize, false);

                if (!validFileSize)
                {
                    _signRequestCreateMetrics.Error = Error.FileSizeLimitReached;
                    // An oversized file records the reason in the metrics and cancels the whole
                    // creation through the host.
                    _host.Cancel();
                }
            });

            UpdateDestinationLabel();
        }

        /// <summary>
        /// The local file name is taken from the path at once, and OnDestinationSelected sets the
        /// destination; it does nothing when tresorId is the default value.
        /// </summary>
        public void SetLocalSourceAndCloudDestination(TresorId tresorId, string relPathCloudDestination, string pathLocalSource)
        {
            IsFromCloud = false;
            PathLocalSource = pathLocalSource;
            FileName = MyPath.GetFileName(PathLocalSource, true);


            OnDestinationSelected(tresorId, relPathCloudDestination);

            // Validation runs on a thread pool task: first the PDF is checked or normalized, then
            // its size on disk is checked against the limit, and the host is cancelled when either
            // check fails.
            TaskUtilities.FireAndForgetQuietAsync(Task.Run(async () =>
            {
                var isValidPdf = await NormalizePdfAsync(PathLocalSource);

                if (!isValidPdf)
                {
                    _host.Cancel();
                }

                var isAllowedFileSize =
                    await _signRequestService.CheckForTooLargePdfAndShowWarningAsync(
                        (ulong)new FileInfo(PathLocalSource).Length, false);

                if (!isAllowedFileSize)
                {
                    _signRequestCreateMetrics.Error = Error.FileSizeLimitReached;
                    _host.Cancel();
                }
            }));
        }

        /// <summary>
        /// Opens the file with PdfSharp only to prove that it is readable and to record the page
        /// count, file size and first page size in points.
        /// </summary>
        private async Task<bool> CheckForInvalidPdfAsync(string path)
        {
            try
            {
                using (var pdfDoc = PdfSharp.Pdf.IO.PdfReader.Open(path))
                {
                    _signRequestCreateMetrics.SetFileInfo(pdfDoc.Pages.Count, pdfDoc.FileSize, (long)pdfDoc.Pages[0].Height.Point, (long)pdfDoc.Pages[0].Width.Point);
                }
                return true;
            }
            catch (Exception e)
            {
                // Password-protected files are told apart from broken ones by searching the
                // lowercased exception message for the known fragments in
                // ErrorMessagesForPasswordProtectedPdf.
                var isEncrypted = SignRequestCreationMetrics.ErrorMessagesForPasswordProtectedPdf.Any(a =>
                    e.Message.ToLower().Contains(a));

                _signRequestCreateMetrics.Error = isEncrypted ? Error.PDFisEncrypted : Error.PDFisInvalid;

                // The dialog is queued on the GUI dispatcher at ApplicationIdle priority, so this
                // method may be called from a background thread.
                await DispatcherExtensions.RunOnGuiAsync(() => _dialogService.ShowMessageErrorAsync(
                        Resources.CreateSignRequest_InvalidPDF_Title,
                        Resources.MessageBox_Close,
                        isEncrypted
                            ? Resources.CreateSignRequest_EncryptedPDF_Message
                            : Resources.CreateSignRequest_InvalidPDFNew_Message,
                        null, ErrorCode.Success, false),
                    DispatcherPriority.ApplicationIdle);
                return false;
            }
        }

        /// <summary>
        /// Returns whether the file can be used. Without the document-signing feature flag it only
        /// runs the PdfSharp check; with it, the core writes a normalized copy named "normalized-"
        /// plus FileName into the temp directory.
        /// </summary>
        private async Task<bool> NormalizePdfAsync(string path)
        {
            // Cleared first so that a failed or skipped normalization never leaves a path to an
            // earlier file.
            NormalizedTempPath = "";

            if (!UserSpaceState.HasDocumentSigningRustClientFeatureFlag())
            {
                return await CheckForInvalidPdfAsync(path);
            }

            TempPathDirectory ??= await CommonUtils.GetTempPathAsync();
            var normalizedTempPath = MyPath.Combine(TempPathDirectory, "normalized-" + FileName, true);

            var (normalizeResult, normalizeError) = await Core.NormalizeDocumentSigningFileAsync(
                path, 
                normalizedTempPath, 
                null,
                true)
            .CallAsync<NormalizeDocumentSigningFileResult, NormalizeDocumentSigningFileResultInner>();
                        
            if (!normalizeError.IsError())
            {
                NormalizedTempPath = normalizedTempPath;
                NormalizeResult = normalizeResult;
                var fileSize = new FileInfo(path).Length;
                // Page height and width come from the first page's metadata and are truncated to
                // whole numbers for the metrics.
                var metadata = NormalizeResult.Metadata.Page.FirstOrDefault();
                _signRequestCreateMetrics.SetFileInfo(NormalizeResult.Metadata.Page.Count, fileSize, (long)metadata.Height, (long)metadata.Width);
                return true;
            }
            
            // Encrypted and DRM-restricted files get their own message and end the check; any
            // other core error falls back to the PdfSharp check, whose result is returned.
            var errorMessage = "";
            switch (normalizeError.Code)
            {
                case ErrorCode.NormalizeDocumentSigningEncryptedFileError:
                    _signRequestCreateMetrics.Error = Error.PDFisEncrypted;
                    errorMessage = Resources.CreateSignRequest_EncryptedPDF_Message;
                    break;
                case ErrorCode.NormalizeDocumentSigningDrmRestrictedFileError:
                    _signRequestCreateMetrics.Error = Error.PDFisSigned;
                    errorMessage = Resources.CreateSignRequest_SignedPDF_Message;
                    break;
                default:
                    NormalizeError = normalizeError;
                    return await CheckForInvalidPdfAsync(path);
            }

            await DispatcherExtensions.RunOnGuiAsync(() =>
                _dialogService.ShowMessageErrorAsync(
                    Resources.CreateSignRequest_InvalidPDF_Title,
                    Resources.MessageBox_Close,
                    errorMessage,
                    null, ErrorCode.Success, false), DispatcherPriority.ApplicationIdle
            );
            return false;
        }

        /// <summary>
        /// Ignores a default tresor id, which leaves the earlier destination and label unchanged.
        /// </summary>
        public void OnDestinationSelected(TresorId tresorId, string relPathCloudDestinationFolder)
        {
            if (tresorId == default)
                return;
            IsFromCloud = false;
            RelPathCloudDestination = relPathCloudDestinationFolder;
            TresorId = tresorId;
            UpdateDestinationLabel();
        }

        public void OnCloudSourceSelected(TresorId tresorId, string relPathCloudSource)
        {
            SetCloudSource(tresorId, relPathCloudSource);
        }

        /// <summary>
        /// Joins the all-files label, the tresor name (empty when the tresor is not in the cache)
        /// and the destination path, then spaces each slash, so "Contracts/Signed" is shown as
        /// "Contracts / Signed".
        /// </summary>
        private void UpdateDestinationLabel()
        {
            DestinationString = Resources.CreateSignRequest_DestinationLabel_AllFiles
                .Combine(_coreService.Cache.Tresors.GetOrNull(TresorId)?.Proto?.Name ?? "")
                .Combine(RelPathCloudDestination).Replace("/", " / ");

            DestinationLabel = Resources.CreateSignRequest_DestinationLabel + " " + DestinationString;
        }

        private void ChangeDestinationFolderAction(object obj)
        {
            _host.ShowDestinationPicker();
        }

        private void LearnMoreQualifiedAction(object a)
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
        }

        private void LearnMoreSimpleAction(object a)
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/r/esignature", UTMsource.App);
        }

        /// <summary>
        /// Returns true and clears the typed text when the cap of 50 would be exceeded. With
        /// addPossible the pending address is counted too: 50 listed plus 1 gives 51, which exceeds
        /// 50, whereas 50 listed without it does not.
        /// </summary>
        private bool CheckEmailsListLimitReached(bool addPossible = false)
        {
            const int maxInviteesPerSigningRequest = 50;
            if(EmailsAlreadyTokenized.Count + (addPossible ? 1 : 0) <= maxInviteesPerSigningRequest)
                return false;

            TextNotYetTokenized = "";
            ToastManager.Instance.ShowToastNotification(
                Smart.Format(Resources.Toast_MaxInviteesCountLimitReached, maxInviteesPerSigningRequest),
                MessageBoxIconTypes.Error);
            return true;
        }

        /// <summary>
        /// When new tokens push the list over the cap, they are removed again in a later GUI task;
        /// the Task.Yield lets the current collection change finish before the list is changed
        /// again.
        /// </summary>
        private void OnEmailsAlreadyTokenizedCollectionChanged(object a, NotifyCollectionChangedEventArgs args)
        {
            if (args.NewItems?.Count > 0)
                if (CheckEmailsListLimitReached())
                    DispatcherExtensions.RunInGuiTask(async () =>
                    {
                        await Task.Yield();
                        foreach (var arg in args.NewItems)
                            EmailsAlreadyTokenized.Remove(arg as string);
                    });

            // Any non-empty list after a change is reported to the metrics, including changes that
            // remove an email.
            if (EmailsAlreadyTokenized.IsNotEmpty())
                _signRequestCreateMetrics.SignerWasAdded();


            NotifyPropertyChanged(nameof(IsAvailableEsignCountReached));
            NotifyPropertyChanged(nameof(IsContinueEnabled));
        }

        /// <summary>
        /// When no signatures of the requested type remain, the selection stays as it was. Assigned
        /// users are sent to request signatures, users who can upgrade get the upsell portal, and
        /// co-admins get nothing.
        /// </summary>
        private async Task SetTypeActionAsync(EsignType type)
        {
            switch (type)
            {
                case EsignType.Qualified when !HasAnyAvailableQualifiedEsign:
                case EsignType.Simple when !HasAnyAvailableSimpleEsign:
                    if (IsAssigned)
                        _signRequestService.RequestSignaturesAction();
                    else if (CanUpgrade)
                        TaskUtilities.FireAndForgetQuietAsync(ShowAccountPortalAsync());
                    return;
                default:
                    SelectedType = type;
                    return;
            }
        }

        /// <summary>
        /// Requests the upsell page URL from the core and adds an open-esign-trial query parameter;
        /// a failed request returns a null URL and nothing opens.
        /// </summary>
        private async Task ShowAccountPortalAsync()
        {
            var (url, _) =
                await _coreService.Core
                    .GetAccountPortalUrlAsync(Subpage.Upsell)
                    .CallAsync<GetAccountPortalUrlResult, Url>();

            if (url == null)
            {
                return;
            }

            CommonUtils.NavigateToWebsite(
                new Uri(url.Url_).ExtendQuery(new Dictionary<string, string>
                {
                    { "open-esign-trial", "Upsell" },
                }).ToString(),
                UTMsource.App);
        }

        private void ExpireMaximumHitAction(object a)
        {
            ExpireLimitSettingExceeded = true;
        }

        /// <summary>
        /// Reads the expiry defaults and limits from the e-sign state, falling back to the
        /// live-link default time in seconds, and switches to the other signature type when none of
        /// the selected type remain.
        /// </summary>
        private void Update(UserspaceState userSpaceState)
        {
            IsExpirationDateSet = userSpaceState.EsignState?.DefaultExpirationTimeToggleState ?? true;


            // The e-sign maximum is used only when the days may be changed, which is also assumed
            // when no e-sign state exists; otherwise the live-link default is the maximum.
            var maximumOfExpire = userSpaceState.EsignState?.CanModifyExpirationTimeDays ?? true
                ? userSpaceState.EsignState?.MaximumExpirationTime ?? userSpaceState.DefaultLiveLinkExpirationTime
                : userSpaceState.DefaultLiveLinkExpirationTime; 
                
            // Seconds are rounded to whole days; for example 2592000 seconds gives 30 days.
            ExpireDaysLimit = (int)Math.Round(TimeSpan.FromSeconds(maximumOfExpire).TotalDays, 0);
            // The limit is set before this line because ExpireDaysInt falls back to
            // ExpireDaysLimit, and this setter already recalculates the date.
            ExpireDays = ((int)Math.Round(TimeSpan.FromSeconds(userSpaceState.EsignState?.DefaultExpirationTime ?? userSpaceState.DefaultLiveLinkExpirationTime).TotalDays, 0)).ToString(CultureInfo.InvariantCulture);
            // For example, with fixed days, a 7-day default and a 30-day limit, the minimum is 7,
            // so the user cannot go below the default.
            ExpireDaysMinLimit = userSpaceState.EsignState?.CanModifyExpirationTimeDays ?? true ? 1 : Math.Min(ExpireDaysInt, ExpireDaysLimit);
            ExpireRelatedErrorText = Smart.Format(Resources.LL_ExpireDaysReaced_Business, ExpireDaysLimit);


            // Clamps the default into the minimum and maximum range; the setter then recalculates
            // the date for the clamped value.
            if (ExpireDaysInt > ExpireDaysLimit)
                ExpireDays = ExpireDaysLimit.ToString(CultureInfo.InvariantCulture);
            else
            if (ExpireDaysInt < ExpireDaysMinLimit)
                ExpireDays = ExpireDaysMinLimit.ToString(CultureInfo.InvariantCulture);

            // Each case switches only once and returns, so when neither type has signatures left
            // the type flips just once per update.
            switch (SelectedType)
            {
                case EsignType.Simple when !HasAnyAvailableSimpleEsign:
                    SelectedType = EsignType.Qualified;
                    return;
                case EsignType.Qualified when !HasAnyAvailableQualifiedEsign:
                {
                    SelectedType = EsignType.Simple;
                    return;
                }
            }
        }

        /// <summary>
        /// Clears the exceeded flag once the days drop below the limit, raises a non-zero value
        /// below the minimum to the minimum, and then dates the expiry that many days from now.
        /// </summary>
        private void UpdateExpirationDate()
        {
            if (ExpireDaysInt < ExpireDaysLimit)
                ExpireLimitSettingExceeded = false;

            if (ExpireDaysInt != 0 && ExpireDaysInt < ExpireDaysMinLimit)
                ExpireDays = ExpireDaysMinLimit.ToString(CultureInfo.InvariantCulture);

            ExpireDate = DateTime.Now + TimeSpan.FromDays(ExpireDaysInt);
            ExpireDateString = DateTimeFormatter.ToYearMonthDayWithNumbers(ExpireDate);
        }

        /// <summary>
        /// Returns each email paired with an error text, or with null when it may be added. Each
        /// email goes through the global validator synchronously, and a valid email that is already
        /// listed gets the "already on the list" text with the address.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> InnerValidatorCanAddEmail(IEnumerable<string> emails)
        {
           var emailsChecked = emails.Select(email => new KeyValuePair<string, string>(email,Task.Run(async () =>
               await App.Current.Global.Validator.ValidateEmailAsync(email)).AsSync()
                ? EmailsAlreadyTokenized.Contains(email)
                    ? $"{Resources.Members_AlreadyOnTheList} ({email})"
                    : null
                : Resources.Members_InviteInvalidEmail)).ToList();

            // Several failures give one general toast, and a single failure shows its own message;
            // the 100 ms delay runs in a GUI task before the toast appears.
            if (emailsChecked.Count(a => a.Value != null) > 1)
                DispatcherExtensions.RunInGuiTask(async () =>
                {
                    await Task.Delay(100);
                    ToastManager.Instance.ShowToastNotification(Resources.Members_SomeEmailsFailedToAdd, MessageBoxIconTypes.Error);
                });
            else
            if (emailsChecked.Count(a => a.Value != null) > 0)
                DispatcherExtensions.RunInGuiTask(async () =>
                {
                    await Task.Delay(100);
                    var errors = (emailsChecked.FirstOrDefault(i => i.Value != null)).Value ?? "";
                    ToastManager.Instance.ShowToastNotification(errors,MessageBoxIconTypes.Error);
                });

            return emailsChecked;
        }

        /// <summary>
        /// Prepares a local copy of the document and opens annotation with the listed emails. The
        /// loading flag is cleared in the finally block on every path, and an unusable PDF cancels
        /// the whole request there.
        /// </summary>
        private async Task ContinueActionAsync()
        {
            TempPathDirectory ??= await CommonUtils.GetTempPathAsync();
            // The temp copy keeps the document's file name, so an earlier copy at that path is
            // reused and no new copy or download is made.
            TempPath = MyPath.Combine(TempPathDirectory, FileName, true);

            var errorCode = ErrorCode.Success;
            _host.IsLoading = true;
            try
            {
                if (TextNotYetTokenized.IsNotNullOrEmpty())
                {
                    //check new email before continue
                    TriggerForceTokenization?.Invoke(this, null);
                    // A typed address that the tokenizer rejects stops the step: a toast is shown
                    // and the text is cleared so the user can type again.
                    if (IsLastTokenizationFailed)
                    {
                        ToastManager.Instance.ShowToastNotification(Resources.Members_InviteInvalidEmail, MessageBoxIconTypes.Error);
                        TextNotYetTokenized = "";
                        return;
                    }
                }
                
                if (!System.IO.File.Exists(TempPath))
                {
                    if (IsFromLocal)
                        try
                        {
                            // A failed copy is ignored on purpose, because the check below then
                            // tries a download from RelPathCloudSource.
                            System.IO.File.Copy(PathLocalSource, TempPath);
                        }
                        catch
                        {
                            //copy was unsuccessful
                            //try to download from cloud, if source is in cloud
                            //or fail
                        }

                    if (!System.IO.File.Exists(TempPath))
                    {
                        var (downloadFileResult, downloadFileError) = await Core.DownloadFileAsync(
                            TresorId,
                            RelPathCloudSource,
                            false,
                            TempPath,
                            0, null
                        ).CallAsync<DownloadFileResult, GroupId>();

                        // A download error or a failed transfer keeps its own error code and
                        // returns; only the finally block runs, and it does not cancel the host
                        // for these codes.
                        errorCode = downloadFileError?.Code ?? errorCode;
                        if (errorCode.IsError())
                            return;

                        var transferResult = await _transferService.WaitTransferResultSlimAsync(TresorId, downloadFileResult);
                        errorCode = transferResult?.Code ?? errorCode;
                        if (errorCode.IsError())
                            return;

                        var isValidPdf = await NormalizePdfAsync(TempPath);
                        // An unusable downloaded PDF is mapped to Tcl16NoSupportedRenderer, which
                        // the finally block takes as the signal to cancel the host.
                        errorCode = !isValidPdf ? ErrorCode.Tcl16NoSupportedRenderer : errorCode;
                        if (errorCode.IsError())
                            return;
                    }
                }

                // Prefers the normalized copy when normalization produced one, and otherwise uses
                // the plain temp copy.
                var localPath = string.IsNullOrEmpty(NormalizedTempPath) ? TempPath : NormalizedTempPath;
                TaskUtilities.FireAndForgetQuietAsync(
                    _host.ShowAnnotationAsync(
                        localPath,
                        EmailsAlreadyTokenized.ToArray()
                    )
                );
            }
            finally
            {
                _host.IsLoading = false;
                if (errorCode == ErrorCode.Tcl16NoSupportedRenderer)
                {
                    _host.Cancel();
                }
            }
        }

        public async Task<Tuple<bool, string>> InnerValidatorEmailAsync(string email)
        {
            return true.To(email);
        }
    }
}
