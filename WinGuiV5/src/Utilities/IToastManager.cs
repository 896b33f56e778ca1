/*
 * Toast contract that takes plain message strings and a MessageBoxIconTypes icon, which defaults
 * to Success.
 */
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    public interface IToastManager
    {
        void ShowToastNotification(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success);

        /// <summary>
        /// Adds a delay argument, which defaults to 200 when omitted.
        /// </summary>
        void ShowToastNotificationWithDelay(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success, int delay = 200);

        void ShowNotYetImplementedWarning();

        void DismissLastToast();
    }
}
