using System;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Outlook
{
    /// <summary>
    /// Installer service of the design-time marketplace card: it holds the state it is given and
    /// installs nothing (Install reports failure).
    /// </summary>
    public class MockedOutlookInstallerService : IOutlookInstallerService
    {
        public OutlookInstallationState State { get; set; }

        public string InstallMessage { get; set; }

        public UserspaceState.Types.DesktopOutlookPluginInstallMode InstallMode { get; set; }

        public event Action<OutlookInstallationState> OnStateChanged;

        public event Action<UserspaceState.Types.DesktopOutlookPluginInstallMode> OnInstallModeChanged;

        public void Initialize()
        {
        }

        public bool Install() => false;

        public void Uninstall()
        {
        }
    }
}
