/*
 * Declares a toast request from message text, with Success as the default icon type.
 */
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    public interface IToastManager
    {
        void ShowToastNotification(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success);
    }
}
