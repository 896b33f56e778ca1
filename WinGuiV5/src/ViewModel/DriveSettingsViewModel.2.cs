/*
 * Lets the settings page switch the mounted drive between off, WebDAV and CBFS, and installs the
 * CBFS library when it is needed. On navigation, the current type is read from global state
 * straight into the backing field, and then the CBFS library status is refreshed on a worker task.
 * Later changes to DriveType, from the on/off toggle or the upgrade command, notify the derived
 * flags. They also start a background update that installs CBFS if needed, applies the type
 * through the drive service and falls back to WebDAV when a CBFS change fails. A messenger
 * notification that an install or update finished forces another status refresh.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Controls;
using WinGuiV5.Services.Drive;
using WinGuiV5.MessengerMessages;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;

namespace WinGuiV5.ViewModel
{
    public class DriveSettingsViewModel : ViewModelBase
    {
        private readonly ILogger _log;
        private readonly IDriveService _driveService;

        public DriveSettingsViewModel(WinGuiV5.Model.ILogger log, IDriveService driveService)
        {
            _log = log;
            _driveService = driveService;
            InstallCbfsCommand = new DelegateCommand(UpgradeToCbfs);
            // Any CbfsInstallOrUpdateFinished message sent through the messenger triggers a forced
            // library status refresh in this view model.
            MessengerInstance.Register<CbfsInstallOrUpdateFinished>(this, HandleInstallCbfsResult);
        }

        #region Properties

        /// <summary>
        /// null means the drive is off, and any value means it is on with that type. InitDriveType
        /// writes this field directly, so loading the state does not start the update chain.
        /// </summary>
        private Zenlavo.AsyncApi.Messages.DriveType.Types.Type? _driveType;
        public Zenlavo.AsyncApi.Messages.DriveType.Types.Type? DriveType
        {
            get { return _driveType; }
            set
            {
                if (_driveType == value) return;
                _driveType = value;
                NotifyPropertyChanged(nameof(IsDriveOn));
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(IsWebDavEnabled));
                NotifyPropertyChanged(nameof(DriveType));
                // The update is not awaited; the continuation receives the finished Task<bool> and
                // reverts a failed CBFS choice to WebDAV. Example: selecting Cbfs while the
                // library is missing, with the install returning RestartRequired, yields false.
                // DriveType then becomes WebDav, and that change starts a second update which
                // applies WebDAV.
                TaskUtilities.FireAndForgetQuietAsync(UpdateDriveTypeAsync().ContinueWith(HandleUpdateDriveTypeResultAsync));
            }
        }

        public bool IsDriveOn
        {
            get { return DriveType.HasValue; }
            set
            {
                if (IsDriveOn == value) return;
                // Turning on prefers CBFS whenever it may be used, even if the library is not yet
                // installed; the resulting DriveType change then starts the install.
                if (value)
                {
                    if (CanUseCbfsDrive)
                    {
                        DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
                    }
                    else
                    {
                        DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
                    }
                }
                else
                {
                    DriveType = null;
                }

                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(IsDriveOn));
            }
        }

        private bool _canUseCbfsDrive;
        public bool CanUseCbfsDrive
        {
            get { return _canUseCbfsDrive; }
            private set
            {
                if (_canUseCbfsDrive == value) return;
                _canUseCbfsDrive = value;
                NotifyPropertyChanged(nameof(CanInstallCbfs));
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(CanUseCbfsDrive));
            }
        }

        private bool _isCbfsInstallInProgress;
        public bool IsCbfsInstallInProgress
        {
            get { return _isCbfsInstallInProgress; }
            private set
            {
                if (_isCbfsInstallInProgress == value) return;
                _isCbfsInstallInProgress = value;
                NotifyPropertyChanged(nameof(CanInstallCbfs));
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(IsCbfsInstallInProgress));
            }
        }

        private bool _isCbfsUpdateNeeded;
        public bool IsCbfsUpdateNeeded
        {
            get { return _isCbfsUpdateNeeded; }
            private set
            {
                if (_isCbfsUpdateNeeded == value) return;
                _isCbfsUpdateNeeded = value;
                NotifyPropertyChanged(nameof(IsCbfsUpdateNeeded));
            }
        }

        private bool _isCbfsInstalled;
        public bool IsCbfsInstalled
        {
            get { return _isCbfsInstalled; }
            private set
            {
                if (_isCbfsInstalled == value) return;
                _isCbfsInstalled = value;
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanInstallCbfs));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(IsCbfsInstalled));
            }
        }

        public bool IsCbfsTitle
        {
            get
            {
                // Example: with CBFS installed and the drive off, the first term is true. With
                // WebDAV on and CBFS usable but not installed, all three terms are false, because
                // DriveType is neither Cbfs nor null.
                return (IsCbfsInstalled && !IsDriveOn) || DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs ||
                    (CanInstallCbfs && DriveType == null);
            }
        }

        public bool CanUpgradeToCbfs
        {
            // True only while WebDAV is the active drive and CBFS could be installed right now,
            // meaning it is usable, not installed and no install is running.
            get { return CanInstallCbfs && DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav; }
        }

        private bool _isWindowsRestartRequired;

        public bool IsWindowsRestartRequired
        {
            get { return _isWindowsRestartRequired; }
            private set
            {
                if (_isWindowsRestartRequired == value) return;
                _isWindowsRestartRequired = value;
                NotifyPropertyChanged(nameof(IsWindowsRestartRequired));
            }
        }

        public bool IsWebDavEnabled
        {
            get { return DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav; }
        }

        #endregion

        #region Commands

        public ICommand InstallCbfsCommand { get; }

        #endregion

        public bool CanInstallCbfs
        {
            // If any one of the three conditions becomes false, installing is disabled; each
            // setter of those inputs re-notifies this property.
            get { return CanUseCbfsDrive && !IsCbfsInstalled && !IsCbfsInstallInProgress; }
        }

        public override async Task OnNavigatedToAsync(object parameter)
        {
            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                await UpdateDriveStatusAsync();
            });
        }

        private void UpgradeToCbfs(object obj)
        {
            // Setting the property rather than the field starts the install-and-apply chain in the
            // DriveType setter.
            DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
        }

        private async Task<bool> UpdateDriveTypeAsync()
        {
            try
            {
                // CBFS must be installed before the service is told to use it; a failed install
                // returns false here, and the used drive type is not changed.
                if (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs && !IsCbfsInstalled)
                {
                    if (!await InstallCbfsAsync()) return false;
                }

                // When the drive is off, DriveType is null and is passed unchanged.
                return await _driveService.UpdateUsedDriveTypeAsync(DriveType, false, MetricsSource.Settings);
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false, so the continuation treats them like a
                // failed update.
                await _log.LogErrorAsync(nameof(UpdateDriveTypeAsync), ex);
            }

            return false;
        }

        private async Task HandleUpdateDriveTypeResultAsync(Task<bool> result)
        {
            if (!await result)
            {
                // Only a failed CBFS choice is reverted; a failed WebDAV or off change leaves
                // DriveType as selected.
                if (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
                {
                    DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
                }              
            }
        }

        private async Task<bool> InstallCbfsAsync(object _ = null)
        {
            // While this is true, CanInstallCbfs and CanUpgradeToCbfs read false; the finally
            // block clears it even when the service throws.
            IsCbfsInstallInProgress = true;
            try
            {
                var result = await _driveService.InstallOrUpdateCbfsAsync(MetricsSource.Settings);

                // A restart-required result does not count as success, so the caller returns false
                // and the DriveType continuation switches back to WebDAV, while the restart flag
                // stays set.
                IsWindowsRestartRequired = result == CbfsInstallResult.RestartRequired;
                return result == CbfsInstallResult.Success;
            }
            finally
            {
                IsCbfsInstallInProgress = false;
            }
        }

        private void HandleInstallCbfsResult(CbfsInstallOrUpdateFinished _)
        {
            // forced is passed on to GetDriveLibraryStatusAsync, because an install or update has
            // just finished.
            TaskUtilities.FireAndForgetQuietAsync(UpdateCbfsStatusAsync(true));
        }

        private async Task UpdateCbfsStatusAsync(bool forced = false)
        {
            // The whole refresh runs on a thread-pool task, and errors from the status queries are
            // logged here rather than rethrown.
            await Task.Run(async () => {
                try
                {
                    var driveLibraryStatus = await _driveService.GetDriveLibraryStatusAsync(forced);
                    CanUseCbfsDrive = SimpleIoc.Default.GetInstance<Services.ICoreService>().Cache.UserspaceState.CanUseCbfsDrive();
                    // Any status other than NotInstalled counts as installed.
                    IsCbfsInstalled = driveLibraryStatus.Status != Zenlavo.AsyncApi.Messages.DriveLibraryStatus.Types.LibraryStatus.NotInstalled;
                    // IsCbfsUpdateNeeded is refreshed only while CBFS is the selected type;
                    // otherwise it keeps its last value.
                    if (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
                    {
                        IsCbfsUpdateNeeded = driveLibraryStatus.IsUpdateNeeded();
                    }
                }
                catch (Exception ex)
                {
                    string errorMessage;
                    // Core errors are logged by their error code, and other exceptions by their
                    // message.
                    if (ex is CoreException cbfsException)
                    {
                        errorMessage = cbfsException.Error.Code.ToString();
                    }
                    else
                    {
                        errorMessage = ex.Message;
                    }

                    await _log.LogErrorAsync("Failed to get Cbfs library status: " + errorMessage);
                }
            });
        }

        private void InitDriveType()
        {
            // A non-empty mount path selects CBFS ahead of WebDAV; if neither condition holds,
            // _driveType keeps whatever value it already had.
            if (!string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath))
            {
                _driveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
            }
            else
            {
                if (WebDavUiHandler.Instance.UiDriveEnabled)
                {
                    _driveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
                }
            }

            // The setter is bypassed, so the dependent properties are notified here by hand.
            NotifyPropertyChanged(nameof(IsDriveOn));
            NotifyPropertyChanged(nameof(IsCbfsTitle));
            NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
            NotifyPropertyChanged(nameof(IsWebDavEnabled));
            NotifyPropertyChanged(nameof(DriveType));
        }

        private async Task UpdateDriveStatusAsync()
        {
            // The drive type is set first so that UpdateCbfsStatusAsync sees it when it decides
            // whether to refresh IsCbfsUpdateNeeded.
            InitDriveType();
            await UpdateCbfsStatusAsync();
        }
    }
}
