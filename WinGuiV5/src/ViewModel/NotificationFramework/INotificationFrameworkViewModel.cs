/*
 * A notification view model that exposes a single command named Action.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.NotificationFramework
{
    public interface INotificationFrameworkViewModel
    {
        ICommand Action{ get; }
    }
}
