using WinGui.Utilities.ApiWrappers;
using WGL = WinGui.Utilities.Localization.WinGuiLocalization;
using MessageBox = WinGuiV5.View.MessageBox;
using WinGui.Utilities;

using WinGuiV5.Commands;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncCore.ManagedWrapper.Log;
using GalaSoft.MvvmLight;
using Microsoft.Practices.ServiceLocation;
using WinGui.Utilities.Localization;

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
