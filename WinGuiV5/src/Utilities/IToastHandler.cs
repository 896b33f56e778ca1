/*
 * Contract for showing a ToastMessage, hiding one by id asynchronously, or killing all toasts,
 * with a click event.
 */
using System;
using System.Threading.Tasks;

namespace WinGuiV5.Utilities
{
    public interface IToastHandler
    {
        ToastMessage ActiveToast { get; }

        bool ShowToast(ToastMessage message);

        Task HideToastAsync(int id);

        void KillAllToasts();

        event Action ToastClicked;
    }
}
