using System;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Contract for showing, hiding and clearing toast pop-ups on screen.
    /// </summary>
    public interface IToastHandler
    {
        /// <summary>
        /// Shows a toast on the GUI
        /// </summary>
        /// <returns>Returns FALSE whenever message was not an instance of ToastMessage, otherwise it returns TRUE</returns>
        bool ShowToast(ToastMessage message);

        /// <summary>
        /// Puts the toast out of sight with an animation
        /// </summary>
        Task HideToast(int id);

        /// <summary>
        /// Kills all visible toasts
        /// </summary>
        void KillAllToasts();

        /// <summary>
        /// Raised when a toast is clicked. The toast involved is not passed to handlers.
        /// </summary>
        event Action ToastClicked;
    }
}
