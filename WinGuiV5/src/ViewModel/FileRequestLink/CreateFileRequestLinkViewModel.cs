/*
 * Runs a modal flow that creates a file request link. The user sets up the link, picking a
 * destination first if none was given, and the core service then creates it. The view moves on to
 * an email step, or closes after copying the URL, or shows an error box. State selects which step
 * the view shows; callbacks from the settings and picker view models, the commands and the
 * creation task each set it. OnNavigatedToAsync must call Initialize before creation can run, and
 * a FileRequestCreated metric object records the user's choices throughout.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Metrics.FileRequest;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.EmailLink;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.EmailLink;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class CreateFileRequestLinkViewModel : ViewModelBase, IModalViewModel
    {
        public string Url
        {
            get => _url;
            set
            {
                // Ordinal comparison, so a value that differs only in case still counts as a
                // change and raises a notification.
                if (string.Equals(_url, value, StringComparison.Ordinal))
                    return;

                _url = value;
                NotifyPropertyChanged(nameof(Url));
            }
        }

        public Id LinkId
        {
            get => _linkId;
            set
            {
                if (_linkId == value)
                    return;

                _linkId = value;
                NotifyPropertyChanged(nameof(LinkId));
            }
        }

        /// <summary>
        /// Only this class sets the state; each real change notifies the view so it switches to the
        /// matching step.
        /// </summary>
        public CreateFileRequestLinkState State
        {
            get => _state;
            private set
            {
                if (_state == value)
                    return;

                _state = value;
                NotifyPropertyChanged(nameof(State));
            }
        }

        public FileRequestLinkSettingsViewModel FileRequestLinkSettingsViewModel
        {
            get => _fileRequestLinkSettingsViewModel;
            set
            {
                if (Equals(_fileRequestLinkSettingsViewModel, value))
                    return;

                _fileRequestLinkSettingsViewModel = value;
                NotifyPropertyChanged(nameof(FileRequestLinkSettingsViewModel));
            }
        }

        public FileRequestLinkDestinationPickerViewModel DestinationPickerViewModel
        {
            get => _destinationPickerViewModel;
            set
            {
                if (Equals(_destinationPickerViewModel, value))
                    return;

                _destinationPickerViewModel = value;
                NotifyPropertyChanged(nameof(DestinationPickerViewModel));
            }
        }

        /// <summary>
        /// Built once in the constructor; SetErrorStrings rewrites its texts before State becomes
        /// Error.
        /// </summary>
        public ZenlavoMessageBoxViewModel ErrorViewModel { get; }

        public EmailLinkViewModel EmailLinkViewModel
        {
            get => _emailLinkViewModel;
            set
            {
                if (Equals(_emailLinkViewModel, value))
                    return;

                _emailLinkViewModel = value;
                NotifyPropertyChanged(nameof(EmailLinkViewModel));
            }
        }

        /// <summary>
        /// CloseFlow invokes this with Ok before it closes the dialog through the dialog service.
        /// </summary>
        public Action<ModalDialogResult> CloseDialog
        {
            get => _closeDialog;
            set
            {
                if (Equals(_closeDialog, value))
                    return;

                _closeDialog = value;
                NotifyPropertyChanged(nameof(CloseDialog));
            }
        }

        public FileRequestCreated Metric
        {
            get => _metric;
            private set
            {
                if (Equals(_metric, value))
                    return;

                _metric = value;
                NotifyPropertyChanged(nameof(Metric));
            }
        }

        public ICommand EmailLinkCommand { get; }
        public ICommand DoNotSendCommand { get; }

        private readonly IDialogService _dialogService;
        private readonly ICoreService _coreService;
        private readonly ITresorService _tresorService;

        private string _url;
        private Id _linkId;
        private CreateFileRequestLinkState _state;
        /// <summary>
        /// Created in the field initializer so Initialize can call InitializeCreate on it at once.
        /// </summary>
        private FileRequestLinkSettingsViewModel _fileRequestLinkSettingsViewModel = new FileRequestLinkSettingsViewModel();
        private FileRequestLinkDestinationPickerViewModel _destinationPickerViewModel;
        private EmailLinkViewModel _emailLinkViewModel;

        private Action<ModalDialogResult> _closeDialog;

        /// <summary>
        /// Initialize replaces this instance through Metric once the userspace expiration settings
        /// are known.
        /// </summary>
        private FileRequestCreated _metric = new FileRequestCreated("30");

        public CreateFileRequestLinkViewModel(IDialogService dialogService, ICoreService coreService, ITresorService tresorService)
        {
            _dialogService = dialogService;
            _coreService = coreService;
            _tresorService = tresorService;

            // A picked destination goes to ChangeDestination; the second callback only switches
            // back to SettingUp.
            DestinationPickerViewModel = new FileRequestLinkDestinationPickerViewModel(coreService, _tresorService,
                ChangeDestination, () => State = CreateFileRequestLinkState.SettingUp);

            EmailLinkCommand = new DelegateCommand(EmailLink);

            DoNotSendCommand = new DelegateCommand(DoNotSend);

            // The error box's OK command is CloseFlow, so confirming an error ends the whole flow.
            ErrorViewModel = new ZenlavoMessageBoxViewModel(string.Empty, Resources.MessageBox_OK, string.Empty,
                true, MessageBoxIconTypes.Error, default(Error.Types.ErrorCode), "", "", null, new DelegateCommand(CloseFlow));
        }

        /// <summary>
        /// Prepares the settings step. With a default tresorId the user must choose a destination,
        /// so the picker loads in the background; otherwise the given tresor and path are preset.
        /// </summary>
        public void Initialize(TresorId tresorId, string tresorName, string relPath)
        {
            // If no tresorId given, start with picking destination
            if (tresorId.Equals(default(TresorId)))
            {
                // Setup destination picker
                FileRequestLinkSettingsViewModel.InitializeCreate(_metric, _ => CreateFileRequestAsync(), () =>
                {
                    // Send metrics about event
                    _metric.ChooseDestination.Value = "pressed";

                    State = CreateFileRequestLinkState.PickingDestination;
                });

                // Not awaited, so Initialize returns while the picker's data is still loading.
                TaskUtilities.FireAndForgetBackgroundAsync(DestinationPickerViewModel.InitializeAsync());
            }
            else
            {
                // No choose-destination callback is passed here, because the destination is
                // already fixed.
                FileRequestLinkSettingsViewModel.InitializeCreate(tresorId, tresorName, relPath, _metric,
                    _ => CreateFileRequestAsync());
            }

            var userSpaceState = _coreService.Cache.UserspaceState;
            // Server values are in seconds and become whole days. For example 604800 s gives 7,
            // and 129600 s (1.5 days) gives 2, since Math.Round rounds halves to the even number.
            int defaultExpiration = (int)Math.Round(TimeSpan.FromSeconds(userSpaceState.DefaultFileRequestLinkExpirationTime).TotalDays, 0);
            int maximumExpiration = (int)Math.Round(TimeSpan.FromSeconds(userSpaceState.MaximumFileRequestLinkExpirationTime).TotalDays, 0);
            
            // Send metrics about event
            Metric = new FileRequestCreated(userSpaceState.DefaultFileRequestLinkExpirationTimeToggleState ? defaultExpiration.ToString() : "unlimited");

            // Arguments in order: whether expiration is on, default days, minimum of 1 day,
            // maximum days, whether the user may change the toggle, whether the user may change
            // the day count, and the metric field to record into.
            FileRequestLinkSettingsViewModel.ExpirationViewModel.Initialize(
                userSpaceState.DefaultFileRequestLinkExpirationTimeToggleState,
                defaultExpiration,
                1,
                maximumExpiration,

                userSpaceState.CanModifyFileRequestLinkExpirationTimeToggle,
                userSpaceState.CanModifyFileRequestLinkExpirationTimeDays,

                _metric.Expiration);

            // Send metrics about event
            _metric.Source.Value = MetricsSource.ContextMenuCloudBrowser;
            // An empty relPath marks the link as pointing at the tresor root.
            _metric.IsTresor.Value = string.IsNullOrEmpty(relPath).ToMetricsBool();
            // Stays "cancel" if the dialog closes without a create attempt; success and failure
            // overwrite it.
            _metric.Result.Value = "cancel";
            // Later set to "pressed" or "picked" by the destination callbacks.
            _metric.ChooseDestination.Value = tresorId.Equals(default(TresorId)) ? "empty" : "preset";
        }

        public void Close()
        {
            _dialogService.CloseLastDialog();
        }

        private async Task CreateFileRequestAsync()
        {
            // Without a destination only a toast appears; the core is not called and State is
            // unchanged.
            if (FileRequestLinkSettingsViewModel.TresorId.Equals(default(TresorId)))
            {
                ToastManager.Instance.ShowToastNotification(Resources.FRL_Create_NoDestinationErrorToast, MessageBoxIconTypes.Error);
                return;
            }

            // Creation and the email setup run on a thread-pool thread, and the returned task
            // completes only after State has been set.
            await Task.Run(async () =>
            {
                try
                {
                    DateTime? expiration = FileRequestLinkSettingsViewModel.ExpirationViewModel.Expiration;
                    bool isExpirationSpecified = expiration != null;
                    // With no expiration, 0 is passed and isExpirationSpecified tells the core to
                    // ignore it.
                    long unixExpiration = isExpirationSpecified ? expiration.Value.ToUnixTime() : default;

                    CreateFileRequestLinkResult result = await _coreService.Core.CreateFileRequestLinkAsync(FileRequestLinkSettingsViewModel.TresorId, FileRequestLinkSettingsViewModel.RelPath, FileRequestLinkSettingsViewModel.Title, isExpirationSpecified, unixExpiration, FileRequestLinkSettingsViewModel.IsVerificationRequired);

                    // The URL is stored before the email step so DoNotSend can copy it to the
                    // clipboard.
                    LinkId = result.Result.LinkId;
                    Url = result.Result.Url;

                    var model = new EmailLinkModelParameters
                    {
                        LinkType = EmailLinkViewModel.LinkType.FileRequestLink,
                        Url = result.Result.Url,
                        Target = FileRequestLinkSettingsViewModel.Title,
                        Metric = _metric.EmailProvider
                    };

                    // A fresh instance each time, so its state is not shared with any other flow;
                    // it gets the same EmailProvider metric via the model.
                    EmailLinkViewModel = SimpleIoc.Default.GetNewInstance<EmailLinkViewModel>();
                    await EmailLinkViewModel.OnNavigatedToAsync(model);

                    // Finished is set only after the email view model has been navigated to, so
                    // the view never shows it half-prepared.
                    State = CreateFileRequestLinkState.Finished;

                    // Send metrics about event
                    _metric.Result.Value = "success";
                    // Default email choice; it stays this way unless the metric object handed to
                    // the email step is changed later.
                    _metric.EmailProvider.Value = "do_not_send";
                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to create file request link", e);
                    // Any exception that is not a CoreException is shown as an unknown error.
                    SetErrorStrings((e as CoreException)?.Error.Code ?? Error.Types.ErrorCode.Unknown);
                    State = CreateFileRequestLinkState.Error;

                    // Send metrics about event
                    _metric.Result.Value = "failure";
                }
            });
        }

        /// <summary>
        /// Called by the picker. The tresor name comes from the cached tresor list, looked up by
        /// the picked id, and then the id and path are stored for CreateFileRequestAsync.
        /// </summary>
        private void ChangeDestination(TresorId tresorId, string relPath)
        {
            FileRequestLinkSettingsViewModel.TresorName = _coreService.Cache.Tresors[tresorId].Proto.Name;
            FileRequestLinkSettingsViewModel.TresorId = tresorId;
            FileRequestLinkSettingsViewModel.RelPath = relPath;

            // Send metrics about event
            _metric.ChooseDestination.Value = "picked";

            State = CreateFileRequestLinkState.SettingUp;
        }

        private void SetErrorStrings(Error.Types.ErrorCode errorCode)
        {
            // Only network failures get their own text; every other code shows the generic message
            // with an empty second line.
            if (errorCode == Error.Types.ErrorCode.Network)
            {
                ErrorViewModel.MessageBoxText = Resources.NetworkStatus_GeneralError;
                ErrorViewModel.SecondLineText = Resources.NetworkError;
            }
            else
            {
                ErrorViewModel.MessageBoxText = Resources.UnknownError;
                ErrorViewModel.SecondLineText = string.Empty;
            }
        }

        /// <summary>
        /// Only switches the view; the email view model was already prepared during creation.
        /// </summary>
        private void EmailLink(object commandParameter)
        {
            State = CreateFileRequestLinkState.EmailLink;
        }

        private void DoNotSend(object commandParameter)
        {
            ToastManager.Instance.ShowToastNotification(Resources.LL_LinkCopiedHeader, MessageBoxIconTypes.Success);
            // Copies the URL saved after creation, then closes the whole flow.
            CommonUtils.ClipboardSetText(_url);
            CloseFlow(null);
        }

        private void CloseFlow(object commandParameter)
        {
            // The caller's callback runs first, then the topmost dialog is closed.
            CloseDialog?.Invoke(ModalDialogResult.Ok);
            _dialogService.CloseLastDialog(true);
        }

        public override Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter type is ignored, and Initialize does not run.
            if (parameter is CreateFileRequestLinkModelParameters model)
            {
                Initialize(model.TresorId, model.TresorName, model.RelPath);
            }

            return Task.FromResult(0);
        }
    }
}
