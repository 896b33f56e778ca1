/*
 * Backs the drive settings view by tracking the selected drive type (none, WebDav or Cbfs) and the
 * Cbfs library's install state, and deriving display flags from both. On navigation, InitDriveType
 * reads the current drive from global state or the drive service, and then UpdateCbfsStatusAsync
 * queries the library status. Setting DriveType notifies every dependent flag and starts a
 * background update. If the Cbfs install or the service update reports false, the previous type is
 * restored without starting another update.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using DriveType = Zenlavo.AsyncApi.Messages.DriveType;

namespace WinGuiV5.ViewModel
{
    public class DriveSettingsViewModel : ViewModelBase
    {
        private readonly ILogger _log;
        private readonly IDriveService _driveService;

        /// <summary>
        /// Null means no drive is on, and IsDriveOn is derived from this.
        /// </summary>
        private DriveType.Types.Type? _driveType;
        /// <summary>
        /// Holds the value from before the latest change made through the setter, so ResetDriveType
        /// can undo a failed update.
        /// </summary>
        private DriveType.Types.Type? _previousDriveType;

        public DriveType.Types.Type? DriveType
        {
            get => _driveType;
            set
            {
                // Setting the same value returns early, so no update reaches the service.
                if (Equals(_driveType, value))
                {
                    return;
                }

                _previousDriveType = _driveType;
                _driveType = value;
                NotifyPropertyChanged(nameof(IsDriveOn));
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(IsWebDavEnabled));
                NotifyPropertyChanged(nameof(DriveType));
                // The update is not awaited, and its continuation restores the previous type when
                // the update returns false. Example: switching from WebDav to Cbfs when the
                // install needs a restart gives false, so the view falls back to WebDav.
                TaskUtilities.FireAndForgetQuietAsync(UpdateDriveTypeAsync().ContinueWith(HandleUpdateDriveTypeResultAsync));
            }
        }

        public bool IsDriveOn
        {
            get => DriveType != null;
            set
            {
                if (IsDriveOn == value)
                {
                    return;
                }

                // Turning the drive on picks Cbfs while CanUseCbfsDrive holds, and WebDav
                // otherwise. Either assignment goes through the DriveType setter, so it starts a
                // service update.
                if (value)
                {
                    if (!CanUseCbfsDrive)
                    {
                        DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
                    }
                    else
                    {
                        DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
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

        /// <summary>
        /// This is constant true, so CanInstallCbfs depends only on the install state.
        /// </summary>
        public bool CanUseCbfsDrive => true;

        private bool _isCbfsInstallInProgress;
        public bool IsCbfsInstallInProgress
        {
            get => _isCbfsInstallInProgress;
            private set
            {
                if (_isCbfsInstallInProgress == value)
                {
                    return;
                }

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
            get => _isCbfsUpdateNeeded;
            private set
            {
                if (_isCbfsUpdateNeeded == value)
                {
                    return;
                }

                _isCbfsUpdateNeeded = value;
                NotifyPropertyChanged(nameof(IsCbfsUpdateNeeded));
            }
        }

        private bool _isCbfsInstalled;
        public bool IsCbfsInstalled
        {
            get => _isCbfsInstalled;
            private set
            {
                if (_isCbfsInstalled == value)
                {
                    return;
                }

                _isCbfsInstalled = value;
                NotifyPropertyChanged(nameof(IsCbfsTitle));
                NotifyPropertyChanged(nameof(CanInstallCbfs));
                NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
                NotifyPropertyChanged(nameof(IsCbfsInstalled));
            }
        }

        /// <summary>
        /// Worked cases: Cbfs installed and drive off gives true, and Cbfs selected gives true.
        /// WebDav selected gives false. Drive off with Cbfs neither installed nor installing gives
        /// true through CanInstallCbfs, while drive off during an install gives false.
        /// </summary>
        public bool IsCbfsTitle => (IsCbfsInstalled && !IsDriveOn) || (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs) || (CanInstallCbfs && DriveType == null);

        /// <summary>
        /// True only while WebDav is selected and Cbfs is neither installed nor installing.
        /// </summary>
        public bool CanUpgradeToCbfs => CanInstallCbfs && DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;

        private bool _isWindowsRestartRequired;
        public bool IsWindowsRestartRequired
        {
            get => _isWindowsRestartRequired;
            private set
            {
                if (_isWindowsRestartRequired == value)
                {
                    return;
                }

                _isWindowsRestartRequired = value;
                NotifyPropertyChanged(nameof(IsWindowsRestartRequired));
            }
        }
        
        public bool IsWebDavEnabled => DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;

        public bool CanInstallCbfs => CanUseCbfsDrive && !IsCbfsInstalled && !IsCbfsInstallInProgress;

        public ICommand InstallCbfsCommand { get; }

        public DriveSettingsViewModel(ILogger log, IDriveService driveService)
        {
            _log = log;
            _driveService = driveService;
            // Installing from the command just selects Cbfs, and the DriveType setter then does
            // the install and the service update.
            InstallCbfsCommand = new DelegateCommand(UpgradeToCbfs);
            // Any install-or-update finished message, whatever its content, triggers a forced
            // library status refresh.
            MessengerInstance.Register<CbfsInstallOrUpdateFinished>(this, HandleInstallCbfsResult);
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
            DriveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
        }

        private async Task<bool> UpdateDriveTypeAsync()
        {


                try
                {
                    // Cbfs needs the library before the service is told. A failed or
                    // restart-requiring install stops here with false, and an already installed
                    // library is not installed again.
                    if (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs && !IsCbfsInstalled && !await InstallCbfsAsync())
                    {
                        return false;
                    }

                    // Install and service errors are logged and reported as false, so the caller
                    // rolls the selection back.
                    return await _driveService.UpdateUsedDriveTypeAsync(DriveType, false, MetricsSource.Settings);
                }
                catch (Exception ex)
                {
                    await _log.LogErrorAsync("UpdateDriveTypeAsync", ex);
                }


            return false;
        }

        private async Task HandleUpdateDriveTypeResultAsync(Task<bool> result)
        {
            if (await result)
            {
                return;
            }

            ResetDriveType();
        }

        private async Task<bool> InstallCbfsAsync(object _ = null)
        {
            // The finally block clears this flag even when the service call throws, so
            // CanInstallCbfs becomes true again.
            IsCbfsInstallInProgress = true;

            try
            {
                var restartRequired = await _driveService.InstallOrUpdateCbfsAsync(MetricsSource.Settings);
                // Only Success counts as installed. RestartRequired sets IsWindowsRestartRequired
                // and still returns false, as does any other result.
                IsWindowsRestartRequired = restartRequired == CbfsInstallResult.RestartRequired;
                return restartRequired == CbfsInstallResult.Success;
            }
            finally
            {
                IsCbfsInstallInProgress = false;
            }
        }

        private void HandleInstallCbfsResult(CbfsInstallOrUpdateFinished result)
        {
            TaskUtilities.FireAndForgetQuietAsync(UpdateCbfsStatusAsync(true));
        }

        public async Task UpdateCbfsStatusAsync(bool forced = false)
        {
            // Runs on a thread-pool thread, and errors are logged rather than rethrown, so callers
            // never see them.
            await Task.Run(async () =>
            {
                try
                {
                    var libraryStatus = await _driveService.GetDriveLibraryStatusAsync(forced);
                    // Any status other than NotInstalled counts as installed, so a library that
                    // needs an update still counts.
                    IsCbfsInstalled = libraryStatus.Status != DriveLibraryStatus.Types.LibraryStatus.NotInstalled;

                    // The update-needed flag is refreshed only while Cbfs is selected; otherwise
                    // it keeps its last value.
                    if (DriveType == Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs)
                    {
                        IsCbfsUpdateNeeded = libraryStatus.IsUpdateNeeded();
                    }
                }
                catch (Exception ex)
                {
                    // Core errors log their error code, and other exceptions log their message.
                    var message = (ex as CoreException)?.Error.Code.ToString() ?? ex.Message;
                    await _log.LogErrorAsync("Failed to get Cbfs library status: " + message);
                }
            });
        }

        private void InitDriveType()
        {
            // A non-empty mount path means Cbfs and takes priority over WebDav. If neither check
            // holds, the field keeps its current value.
            if (!string.IsNullOrEmpty(CoreBase.GlobalState.DriveMountPath))
            {
                // The field is written directly, not through the setter, so no service update
                // starts and the previous type stays as it was.
                _driveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.Cbfs;
            }
            else if (_driveService.IsWebDavDriveEnabled())
            {
                _driveType = Zenlavo.AsyncApi.Messages.DriveType.Types.Type.WebDav;
            }

            NotifyPropertyChanged(nameof(DriveType));
            NotifyPropertyChanged(nameof(IsDriveOn));
            NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
        }

        private void ResetDriveType()
        {
            // The field is written directly here too, so restoring the old type does not start
            // another update.
            _driveType = _previousDriveType;
            _previousDriveType = null;
            NotifyPropertyChanged(nameof(DriveType));
            NotifyPropertyChanged(nameof(IsDriveOn));
            NotifyPropertyChanged(nameof(IsCbfsTitle));
            NotifyPropertyChanged(nameof(CanUpgradeToCbfs));
            NotifyPropertyChanged(nameof(IsWebDavEnabled));
        }

        private async Task UpdateDriveStatusAsync()
        {
            // Initialization has to come first because the status refresh updates the
            // update-needed flag only when the type is already Cbfs.
            InitDriveType();
            await UpdateCbfsStatusAsync();
        }
    }
}
