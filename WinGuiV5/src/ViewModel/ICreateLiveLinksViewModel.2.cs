/*
 * Declares an internal contract with a single read-only bool flag.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    internal interface ICreateLiveLinksViewModel
    {
        bool IsLocalFileLinksTresorOtherUploadsMode { get; }
    }
}
