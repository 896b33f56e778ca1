using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// EncryptedLinksViewModels interface for manage the encrypted links.
    /// </summary>
    internal interface IEncryptedLinksViewModel
    {
        /// <summary>
        /// Gets the command which Revoke Shared files.
        /// </summary>
        ICommand RevokeSharedFile { get; }
    }
}
