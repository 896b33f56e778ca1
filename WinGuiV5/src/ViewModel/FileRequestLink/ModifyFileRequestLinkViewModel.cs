/*
 * Drives the dialog that edits an existing file request link. On navigation it loads the request
 * from the core cache, fills the settings view model and wires that view model's save and
 * change-destination callbacks back to this class. State switches between SettingUp and
 * PickingDestination as the user opens the destination picker and then completes it; the picker's
 * FixedSuccessfully event supplies the new relative path. ModifyAsync sends the edited path, title
 * and expiration to the core and closes the dialog whatever the outcome. A FileRequestModified
 * metric gathers the source, result and destination choice along the way and is sent when the view
 * is left, so OnNavigatedToAsync must have run first.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Metrics.FileRequest;
using WinGuiV5.Services;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class ModifyFileRequestLinkViewModel : ViewModelBase
    {
        private readonly ICoreService _coreService;
        private readonly ILogger _logger;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Set in OnNavigatedToAsync and read again by ModifyAsync, which looks the request up in
        /// the cache again instead of keeping the earlier instance.
        /// </summary>
        private Id _fileRequestId;

        private ModifyFileRequestLinkState _state;
        public ModifyFileRequestLinkState State
        {
            get
            {
                return _state;
            }
            private set
            {
                if (_state == value)
                {
                    return;
                }

                _state = value;
                NotifyPropertyChanged(nameof(State));
            }
        }

        private FileRequestLinkSettingsViewModel _fileRequestLinkSettingsViewModel = new FileRequestLinkSettingsViewModel();
        public FileRequestLinkSettingsViewModel FileRequestLinkSettingsViewModel
        {
            get
            {
                return _fileRequestLinkSettingsViewModel;
            }
            set
            {
                if (Equals(_fileRequestLinkSettingsViewModel, value))
                {
                    return;
                }

                _fileRequestLinkSettingsViewModel = value;
                NotifyPropertyChanged(nameof(FileRequestLinkSettingsViewModel));
            }
        }

        private ModifyFileRequestTargetViewModel _modifyDestinationViewModel;
        public ModifyFileRequestTargetViewModel ModifyDestinationViewModel
        {
            get
            {
                return _modifyDestinationViewModel;
            }
            private set
            {
                if (Equals(_modifyDestinationViewModel, value))
                {
                    return;
                }

                _modifyDestinationViewModel = value;
                NotifyPropertyChanged(nameof(ModifyDestinationViewModel));
            }
        }

        public ModifyFileRequestLinkViewModel(ICoreService coreService, ILogger logger, IDialogService dialogService)
        {
            _coreService = coreService;
            _logger = logger;
            _dialogService = dialogService;
        }

        private FileRequestModified _metric;

        public FileRequestModified Metric
        {
            get
            {
                return _metric;
            }
            private set
            {
                if (Equals(_metric, value))
                {
                    return;
                }

                _metric = value;
                NotifyPropertyChanged(nameof(Metric));
            }
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Any parameter that is not ModifyFileRequestLinkNavigationParameters is ignored, and
            // every field is left unset.
            if (!(parameter is ModifyFileRequestLinkNavigationParameters navParams))
            {
                return;
            }

            _fileRequestId = navParams.FileRequestId;
            var fileRequest = _coreService.Cache.FileRequests[_fileRequestId];
            string tresorName = _coreService.Cache.Tresors[fileRequest.TresorId].Proto.Name;

            // The metric is created before InitializeModify, so the settings view model receives
            // this same instance.
            Metric = new FileRequestModified();

            FileRequestLinkSettingsViewModel.InitializeModify(fileRequest, tresorName, Metric, ModifyAsync, ChangeDestination);

            Metric.Source.Value = navParams.MetricsSource;
            // Result starts as cancel and only ModifyAsync overwrites it, so leaving without
            // saving reports cancel.
            Metric.Result.Value = "cancel";
            Metric.LinkId.Value = fileRequest.Proto.DatabaseId;

            // Checks whether the stored path still resolves in the tresor. Any exception from
            // GetRelPathInfoAsync records the destination as empty; otherwise it is recorded as
            // preset. The call's result is discarded.
            try
            {
                await _coreService.Core.GetRelPathInfoAsync(fileRequest.TresorId, fileRequest.Proto.Path, false);
                Metric.ChooseDestination.Value = "preset";
            }
            catch
            {
                Metric.ChooseDestination.Value = "empty";
            }

            // A new instance is created on each navigation, so its FixedSuccessfully handler is
            // the one subscribed here and removed in OnNavigatedFromAsync.
            ModifyDestinationViewModel = SimpleIoc.Default.GetNewInstance<ModifyFileRequestTargetViewModel>();
            ModifyDestinationViewModel.FixedSuccessfully += FixBrokenDestinationViewModel_FixedSuccessfully;

            string title = Properties.Resources.FRL_ModifyDestination_Title;
            
            await ModifyDestinationViewModel.InitializeAsync(new FileRequestLinkViewModel(fileRequest), title);
        }

        private void FixBrokenDestinationViewModel_FixedSuccessfully(object sender, ModifyFileRequestTargetViewModel.TargetChangedEventArgs args)
        {
            ChooseDestination(args.RelPath);
        }

        private async Task ModifyAsync(object _)
        {
            // Runs the whole save on the thread pool and reads the id and the settings as they are
            // at that moment.
            await Task.Run(async () =>
            {
                var fileRequestId = _fileRequestId;
                var fileRequest = _coreService.Cache.FileRequests[fileRequestId];

                var expirationViewModel = FileRequestLinkSettingsViewModel.ExpirationViewModel;
                var expiration = expirationViewModel.Expiration;
                var hasExpiration = expiration.HasValue;
                // Without an expiration the flag is false and the time is sent as 0. With one, the
                // value is converted with ToUnixTime.
                var expirationTime = hasExpiration ? expiration.Value.ToUnixTime() : 0;

                // Success and failure each set Result and show a toast. A failure is also logged,
                // and neither path rethrows.
                try
                {
                    await _coreService.Core.ModifyFileRequestLinkAsync(fileRequest.Id, fileRequest.TresorId, FileRequestLinkSettingsViewModel.RelPath, FileRequestLinkSettingsViewModel.Title,
                        hasExpiration,
                        expirationTime);

                    Metric.Result.Value = "success";

                    ToastManager.Instance.ShowToastNotification("File request modified successfully", MessageBoxIconTypes.Success);
                }
                catch (Exception ex)
                {
                    Metric.Result.Value = "failure";

                    await _logger.LogErrorAsync("Failed to modify file request", ex);

                    ToastManager.Instance.ShowToastNotification("Filed to modify File request", MessageBoxIconTypes.Error);
                }

                // Reached after either branch, so the dialog closes even when the modification
                // failed.
                _dialogService.CloseLastDialog();
            });
        }

        /// <summary>
        /// Invoked by the settings view model. It records the press and switches to the picker
        /// state.
        /// </summary>
        private void ChangeDestination()
        {
            Metric.ChooseDestination.Value = "pressed";
            State = ModifyFileRequestLinkState.PickingDestination;
        }

        /// <summary>
        /// Called with the path from the picker. The destination metric moves from preset, empty or
        /// pressed to picked, and the view returns to the settings state.
        /// </summary>
        private void ChooseDestination(string relPath)
        {
            Metric.ChooseDestination.Value = "picked";
            FileRequestLinkSettingsViewModel.RelPath = relPath;
            State = ModifyFileRequestLinkState.SettingUp;
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // IsTresor is true when the final RelPath is null or empty, meaning the link targets
            // the tresor itself rather than a folder.
            Metric.IsTresor.Value = string.IsNullOrEmpty(FileRequestLinkSettingsViewModel.RelPath).ToMetricsBool();
            Metric.Send();
            // Unsubscribing stops the picker from writing into this view model after the view is
            // left.
            ModifyDestinationViewModel.FixedSuccessfully -= FixBrokenDestinationViewModel_FixedSuccessfully;
            await Task.FromResult(true);
        }
    }
}
