/*
 * Declares a notification model that exposes its id, version and state, and runs the action for a
 * button, flagging whether the call came from the ribbon.
 */
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel.NotificationFramework;


namespace WinGuiV5.Model
{
    interface INotificationFrameworkModel
    {
        Task ActionAsync(NotificationFrameworkButtonViewModel button, bool fromRibbon);

        string NotificationId { get; }

        ulong NotificationVersion { get; }

        ActiveNotificationState.Types.State NotificationState { get; }
    }
}
