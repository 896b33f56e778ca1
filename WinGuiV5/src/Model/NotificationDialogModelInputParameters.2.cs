/*
 * Carries the framework model, its view model and the dialog description that a notification
 * dialog is opened with.
 */
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel.NotificationFramework;

namespace WinGuiV5.Model
{
    internal class NotificationDialogModelInputParameters : IModelInputParameters
    {
        public INotificationFrameworkModel FrameworkModel { get; set; }
        public INotificationFrameworkViewModel FrameworkViewModel { get; set; }
        public ActiveNotificationState.Types.Dialog Dialog { get; set; }
    }
}
