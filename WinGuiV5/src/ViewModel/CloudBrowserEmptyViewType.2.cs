/*
 * Lists five states of an empty cloud browser view, None at 0 through Reader at 4. None is
 * therefore the default value.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public enum CloudBrowserEmptyViewType
    {
        None,
        Loading,
        Normal,
        NetworkError,
        Reader
    }
}
