using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel.NotificationFramework;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Carries the notification framework's model and view model, plus the active-notification
    /// dialog message they present.
    /// </summary>
    class NotificationDialogModelInputParameters : IModelInputParameters
    {
        public INotificationFrameworkModel FrameworkModel { get; set; }
        public INotificationFrameworkViewModel FrameworkViewModel { get; set; }
        public ActiveNotificationState.Types.Dialog Dialog { get; set; }
    }
}
