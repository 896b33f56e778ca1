/*
 * Holds the one value passed to the change-password view model when navigating to it, the user's
 * email.
 */
using Zenlavo.AsyncApi;
using Zenlavo.Foundation;
using Zenlavo.NativeWrapper;
using Zenlavo.NativeWrapper.Toolkit;
using WinGui;
using WinGuiV5.Model;
using WinGuiV5.Model.Commands;
using WinGuiV5.Utilities;
using WinGuiV5.View.Dialogs;

namespace WinGuiV5.ViewModel
{
    public class ChangePasswordViewModelNavigationParameter
    {
        public string Email { get; set; }
    }
}
