/*
 * Tracks the Outlook add-in's installation state and the organisation's install policy, and runs
 * install and uninstall through OutlookHelpers. Initialize comes first: it derives State from
 * whether the add-in is installed and from its version state, subscribes to userspace-state events
 * once per core instance so InstallMode follows later policy changes, and seeds InstallMode from
 * the cache. Install and Uninstall move State through Installing or Uninstalling to a result. They
 * report through a toast or a dialog and leave user-facing text in InstallMessage. Both properties
 * raise their change events only when the new value differs.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using SmartFormat;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// Handles the installation state of the outlook plugin.
    /// </summary>
    internal class OutlookInstallerService : IOutlookInstallerService
    {
        /// <summary>
        /// Backing field for State, assigned only inside the property setter, so every change goes
        /// through the notification.
        /// </summary>
        private OutlookInstallationState _state;

        public OutlookInstallationState State
        {
            get => _state;
            set
            {
                // Equal values are ignored, so a repeated assignment, such as a second Initialize
                // with the same outcome, raises no event.
                if (_state != value)
                {
                    _state = value;
                    OnStateChanged?.Invoke(_state);
                }
            }
        }

        public string InstallMessage { get; set; }

        public event Action<OutlookInstallationState> OnStateChanged;

        private UserspaceState.Types.DesktopOutlookPluginInstallMode _installMode;
        /// <summary>
        /// Core that already has this service's UserspaceStateEvent handler; Initialize compares
        /// against it so it does not subscribe twice to the same core.
        /// </summary>
        private CoreBase _subscribedCore;

        /// <summary>
        /// The add-in policy of the user's organisation, from the userspace state.
        /// </summary>
        public UserspaceState.Types.DesktopOutlookPluginInstallMode InstallMode
        {
            get => _installMode;
            private set
            {
                if (_installMode != value)
                {
                    _installMode = value;
                    OnInstallModeChanged?.Invoke(_installMode);
                }
            }
        }

        public event Action<UserspaceState.Types.DesktopOutlookPluginInstallMode> OnInstallModeChanged;

        public OutlookInstallerService()
        {
        }

        public void Initialize()
        {
            // Three outcomes: an add-in not reported Installed gives NotInstalled, an installed
            // add-in with version state 0 gives UpToDate, and any other version state gives
            // OutOfDate.
            if (OutlookHelpers.IsOutlookPluginInstalled() != OutlookInstallationResult.Installed)
            {
                State = OutlookInstallationState.NotInstalled;
            }
            else if (OutlookHelpers.GetOutlookAddinVersionState() == 0)
            {
                State = OutlookInstallationState.UpToDate;
            }
            else
            {
                State = OutlookInstallationState.OutOfDate;
            }

            InstallMessage = "";

            // Follows the install policy from the userspace state from now on.
            var coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            // Subscribes only when a core exists and is not the one already subscribed, so calling
            // Initialize again does not stack handlers on the same core.
            if (coreService.Core != null && _subscribedCore != coreService.Core)
            {
                _subscribedCore = coreService.Core;
                _subscribedCore.UserspaceStateEvent += (core, arg) => InstallMode = arg.Proto.DesktopOutlookPluginInstallMode;
            }

            // Seeds the policy from the cached userspace state so InstallMode is set without
            // waiting for an event; skipped when the cache or its state is null.
            if (coreService.Cache?.UserspaceState != null)
            {
                InstallMode = coreService.Cache.UserspaceState.DesktopOutlookPluginInstallMode;
            }
        }

        /// <summary>
        /// True when the installer succeeded.
        /// </summary>
        public bool Install()
        {
            State = OutlookInstallationState.Installing;
            try
            {
                OutlookHelpers.CleanOutlookInstall();
                OutlookHelpers.UninstallOutlook(OutlookHelpers.IsOutlookPluginInstalled() == OutlookInstallationResult.Installed);
                //if it is outdated, the currently installed version will be uninstalled.
                
                int installResult = OutlookHelpers.InstallOrUpdate();
                // An installer result of 0 is success, -1 means the installer could not be
                // started, and any other code is inserted into the failure text with Smart.Format,
                // for example 3 in the formatted message.
                if (installResult == 0)
                {
                    State = OutlookInstallationState.InstallationSuccessful;
                    // The extra success text is added only while Outlook is running; otherwise the
                    // message is empty and the toast shows just the completion text.
                    InstallMessage = OutlookHelpers.IsOutlookRunning() ? Resources.Outlook_InstallSuccessfulAdditional : "";
                    ToastManager.Instance.ShowToastNotification($"{Resources.Outlook_InstallCompleted} {InstallMessage}", MessageBoxIconTypes.Success);
                }
                else
                {
                    State = OutlookInstallationState.InstallationFailed;
					InstallMessage = installResult == -1 ? Resources.Outlook_FailedToStartInstaller : Smart.Format(Resources.Outlook_InstallFailed, installResult);
                    ToastManager.Instance.ShowToastNotification(InstallMessage, MessageBoxIconTypes.Error);
                }
                // Runs after either installer outcome, success or failure, with the cached
                // userspace state, but not after an exception.
                OutlookHelpers.AddOrRemoveFormRegionsKeysIfNeeded(SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState);
                return installResult == 0;
            }
            catch (Exception)
            {
                // An exception from the helpers ends the install as failed with the
                // could-not-start text. InstallMessage is set before State here, so state-change
                // listeners read the new text.
                InstallMessage = Resources.Outlook_FailedToStartInstaller;
                State = OutlookInstallationState.InstallationFailed;
                ToastManager.Instance.ShowToastNotification(InstallMessage, MessageBoxIconTypes.Error);
                return false;
            }
        }

        public void Uninstall()
        {
            State = OutlookInstallationState.Uninstalling;
            OutlookHelpers.CleanOutlookInstall();
            // A nonzero uninstall result counts as failure: the error dialog is shown, State goes
            // back to UpToDate and InstallMessage keeps its previous text.
            if (OutlookHelpers.UninstallOutlook(false) != 0)
            {
                MessageBoxShows.ShowUnknownErrorDialog(Resources.Outlook_UninstallFailedHeader, Resources.MessageBox_OK, MessageBoxIconTypes.Error,
                    default(Zenlavo.AsyncApi.Messages.Error.Types.ErrorCode), true, Resources.Outlook_UninstallFailedDescription);
                State = OutlookInstallationState.UpToDate;
                return;
            }

            State = OutlookInstallationState.NotInstalled;
            InstallMessage = "";
        }
    }
}
