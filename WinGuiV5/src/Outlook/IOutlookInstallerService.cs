/*
 * Declares an Outlook plugin installer that exposes its installation state, an install message and
 * an install mode. An event fires on each state change and another on each mode change.
 * Initialize, Install and Uninstall are its entry points.
 */
using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// NotInstalled comes first, so it is the enum's default value.
    /// </summary>
    public enum OutlookInstallationState
    {
        NotInstalled,
        Installing,
        Uninstalling,
        OutOfDate,
        UpToDate,
        InstallationSuccessful,
        InstallationFailed
    }

    public interface IOutlookInstallerService
    {
        OutlookInstallationState State { get; }
        
        string InstallMessage { get; }

        event Action<OutlookInstallationState> OnStateChanged;

        UserspaceState.Types.DesktopOutlookPluginInstallMode InstallMode { get; }

        event Action<UserspaceState.Types.DesktopOutlookPluginInstallMode> OnInstallModeChanged;

        void Initialize();

        /// <summary>
        /// Install returns a bool, while Uninstall returns nothing; both are synchronous.
        /// </summary>
        bool Install();

        void Uninstall();
    }
}
