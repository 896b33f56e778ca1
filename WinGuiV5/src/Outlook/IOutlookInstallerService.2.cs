/*
 * Declares an Outlook integration installer. Its state can be read from State and is also pushed
 * to listeners through OnStateChanged. It exposes a message for the install step and offers
 * Initialize, Install and Uninstall.
 */
using System;

namespace WinGuiV5.Outlook
{
    public interface IOutlookInstallerService
    {
        event Action<OutlookInstallationState> OnStateChanged;
        OutlookInstallationState State { get; }

        string InstallMessage { get; }

        void Initialize();
        void Install();
        void Uninstall();
    }

    /// <summary>
    /// Covers in-progress states, version status and the final outcome of an install.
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
}
