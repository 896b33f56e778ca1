/*
 * Runs the dialog that edits an existing file request link. On navigation it reads the request and
 * its tresor name from the cache, starts a FileRequestModified metric, and initializes the
 * settings view model with two callbacks: ModifyAsync for saving and ChangeDestination for
 * switching to folder picking. A fresh ModifyFileRequestTargetViewModel provides the picker, and
 * its FixedSuccessfully event feeds the new path back through ChooseDestination, so State moves
 * between SettingUp and PickingDestination. Saving sends the edited values to the core, records
 * the outcome in the metric, shows a toast and closes the dialog. Leaving the view finalizes and
 * sends the metric and detaches the picker's event.
 */
using System;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Api;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Metrics.FileRequest;
using WinGuiV5.Model;
using WinGuiV5.Model.FileRequestLink;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel.FileRequestLink
{
    public class ModifyFileRequestLinkViewModel : ViewModelBase
    {
        private ModifyFileRequestLinkState state;
        public ModifyFileRequestLinkState State
        {
            get => state;
            private set
            {
                if (state == value)
                {
                    return;
                }

                state = value;
                NotifyPropertyChanged();
            }
        }

        private FileRequestLinkSettingsViewModel fileRequestLinkSettingsViewModel = new FileRequestLinkSettingsViewModel();

        public FileRequestLinkSettingsViewModel FileRequestLinkSettingsViewModel
        {
            get => fileRequestLinkSettingsViewModel;
            set
            {
                if (Equals(fileRequestLinkSettingsViewModel, value))
                {
                    return;
                }
                
                fileRequestLinkSettingsViewModel = value;
                NotifyPropertyChanged();
            }
        }
        
        private ModifyFileRequestTargetViewModel modifyDestinationViewModel;
        public ModifyFileRequestTargetViewModel ModifyDestinationViewModel
        {
            get => modifyDestinationViewModel;
            private set
            {
                if (Equals(modifyDestinationViewModel, value))
                {
                    return;
                }

                modifyDestinationViewModel = value;
                NotifyPropertyChanged();
            }
        }

        private ICoreService _coreService;
        private ILogger _logger;
        private IDialogService _dialogService;
        /// <summary>
        /// Set on navigation. ModifyAsync uses it to read the request from the cache again at save
        /// time.
        /// </summary>
        private Id _fileRequestId;
        
        public ModifyFileRequestLinkViewModel(ICoreService coreService, ILogger logger, IDialogService dialogService)
        {
            _coreService = coreService;
            _logger = logger;
            _dialogService = dialogService;
        }

        private FileRequestModified metric;

        public FileRequestModified Metric
        {
            get => metric;
            private set
            {
                if (Equals(metric, value))
                {
                    return;
                }

                metric = value;
                NotifyPropertyChanged();
            }
        }

        
        public override async Task OnNavigatedToAsync(object parameter)
        {
            // Any other parameter type is ignored, and nothing is loaded or initialized.
            if (!(parameter is ModifyFileRequestLinkNavigationParameters navigationParameters))
            {
                return;
            }

            _fileRequestId = navigationParameters.FileRequestId;
            // Both lookups expect the cache to already hold the request and the tresor it belongs
            // to.
            var fileRequest = _coreService.Cache.FileRequests[_fileRequestId];
            var tresorName = _coreService.Cache.Tresors[fileRequest.TresorId].Proto.Name;
            Metric = new FileRequestModified();
            FileRequestLinkSettingsViewModel.InitializeModify(fileRequest, tresorName, Metric, ModifyAsync, ChangeDestination);

            Metric.Source.Value = navigationParameters.MetricsSource;
            // The result starts as "cancel" so that leaving without saving is reported that way.
            // ModifyAsync overwrites it with "success" or "failure".
            Metric.Result.Value = "cancel";

            try
            {
                // The call serves only as a check and its result is discarded: if the stored path
                // still resolves, the destination is reported as "preset", and any exception marks
                // it "empty".
                await _coreService.Core.GetRelPathInfoAsync(fileRequest.TresorId, fileRequest.Proto.Path, false);
                Metric.ChooseDestination.Value = "preset";
            }
            catch
            {
                Metric.ChooseDestination.Value = "empty";
            }

            // The container creates a new instance on every navigation, so each visit subscribes
            // to its own picker.
            ModifyDestinationViewModel =
                GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetNewInstance<ModifyFileRequestTargetViewModel>();
            ModifyDestinationViewModel.FixedSuccessfully += FixBrokenDestinationViewModel_FixedSuccessfully;
            var fixTitle = Properties.Resources.FRL_ModifyDestination_Title;
            await ModifyDestinationViewModel.InitializeAsync(new FileRequestLinkViewModel(fileRequest), fixTitle);
        }

        private void FixBrokenDestinationViewModel_FixedSuccessfully(object sender, ModifyFileRequestTargetViewModel.TargetChangedEventArgs args)
        {
            ChooseDestination(args.RelPath);
        }

        private async Task ModifyAsync(object arg)
        {
            // All of the work, including the dialog close, runs inside a thread-pool task.
            await Task.Run(async () =>
            {
                var fileRequest = _coreService.Cache.FileRequests[_fileRequestId];
                var expiration = FileRequestLinkSettingsViewModel.ExpirationViewModel.Expiration;
                var hasExpiration = expiration.HasValue;
                // A missing expiration is sent as hasExpiration false with a time of 0. Otherwise
                // the chosen moment is converted to Unix time.
                var unixTime = hasExpiration ? expiration.Value.ToUnixTime() : 0;
                try
                {
                    await _coreService.Core.ModifyFileRequestLinkAsync(fileRequest.Id, fileRequest.TresorId, FileRequestLinkSettingsViewModel.RelPath, FileRequestLinkSettingsViewModel.Title, hasExpiration, unixTime);
                    Metric.Result.Value = "success";
                    ToastManager.Instance.ShowToastNotification("File request modified successfully", MessageBoxIconTypes.Success);
                }
                catch (Exception e)
                {
                    Metric.Result.Value = "failure";
                    await _logger.LogErrorAsync("Failed to modify file request", e);
                    ToastManager.Instance.ShowToastNotification("Filed to modify File request", MessageBoxIconTypes.Error);
                }

                // Runs after either branch, so the dialog closes whether the change succeeded or
                // failed.
                _dialogService.CloseLastDialog();
            });
        }
        
        /// <summary>
        /// Given to the settings view model as its change-destination callback. It records the
        /// press and switches the view to the picker.
        /// </summary>
        private void ChangeDestination()
        {
            Metric.ChooseDestination.Value = "pressed";
            State = ModifyFileRequestLinkState.PickingDestination;
        }

        /// <summary>
        /// Stores the picked path in the settings, where ModifyAsync reads it, and switches back to
        /// the settings view. An empty path means the tresor root.
        /// </summary>
        private void ChooseDestination(string relPath)
        {
            Metric.ChooseDestination.Value = "picked";
            FileRequestLinkSettingsViewModel.RelPath = relPath;
            State = ModifyFileRequestLinkState.SettingUp;
        }

        public override async Task OnNavigatedFromAsync(object parameter)
        {
            // IsTresor is true when RelPath is null or empty, meaning the link points at the
            // tresor root rather than a subfolder.
            Metric.IsTresor.Value = string.IsNullOrEmpty(FileRequestLinkSettingsViewModel.RelPath).ToMetricsBool();
            Metric.Send();
            // Drops the subscription so the picker no longer calls back into this view model after
            // it is left.
            ModifyDestinationViewModel.FixedSuccessfully -= FixBrokenDestinationViewModel_FixedSuccessfully;
            await Task.FromResult(true);
        }
    }
}
