/*
 * Shared contract holding a single read-only flag, IsLocalFileLinksTresorOtherUploadsMode, that
 * both live-link view models named in the summary expose.
 */
using System.Windows.Controls.Primitives;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WrapTresors;
using WinGuiV5.Commands;
using WinGuiV5.Model;

using WinGui.Utilities.Localization;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Shared interface for CreateLiveLinksViewModel and ConfigureLiveLinkViewModel
    /// </summary>
    internal interface ICreateLiveLinksViewModel
    {
        bool IsLocalFileLinksTresorOtherUploadsMode { get; }
    }
}
