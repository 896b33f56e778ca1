
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi;
using GalaSoft.MvvmLight;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Base of every client Tabs SubTab identiefier enums.
    /// </summary>
    public enum EdxTabSubTabs
    {
        /// <summary>
        /// C# enums cannot derive from one another, so other sub-tab enums can only reuse these
        /// numbers (Home 0, Settings 1), not extend this type.
        /// </summary>
        Home,
        Settings
    }
}
