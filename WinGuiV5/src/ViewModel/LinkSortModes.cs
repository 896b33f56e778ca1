using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    /// <summary>Represents the possible sorting modes for EncryptedLinksView's EncryptedLinks list</summary>
    public enum LinkSortModes
    {
        /// <summary>
        /// Name is 0, so it is the sort mode an uninitialised field gets.
        /// </summary>
        Name,
        TresorName,
        Creation,
        Expiry,
        Creator,
        Opened
    }    
}
