/*
 * Gives a notification a single bindable ICommand named Action.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public interface INotificationFrameworkViewModel
    {
         ICommand Action { get; }
    }
}
