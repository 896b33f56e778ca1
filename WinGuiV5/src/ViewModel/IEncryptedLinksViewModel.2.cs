using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi.Messages;
using System.Windows.Input;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// List of encrypted links.
    /// </summary>
    internal interface IEncryptedLinksViewModel
    {
        /// <summary>
        /// Revokes a shared file's link.
        /// </summary>
        ICommand RevokeSharedFile { get; }

        /// <summary>
        /// The links page element a link action was started from (metrics tag).
        /// </summary>
        string LinkActionSource { get; set; }
    }
}
