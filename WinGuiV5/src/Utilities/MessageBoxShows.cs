using System.Threading.Tasks;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;
using static Zenlavo.AsyncApi.Messages.Error.Types;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// The message boxes of the older code, shown through IDialogService.ShowMessageAsync: an error
    /// or information box with one button, a question with OK/cancel (true when OK is chosen) and the
    /// upgrade offer. The synchronous form keeps the calling thread's dispatcher running until the box is closed.
    /// </summary>
    public static class MessageBoxShows
    {
        private static IDialogService DialogService => SimpleIoc.Default.GetInstance<IDialogService>();

        private static T WaitWithDispatcher<T>(Task<T> task)
        {
            // Without a dispatcher on this thread, the call simply blocks until the dialog task
            // finishes.
            if (!task.IsCompleted && Dispatcher.FromThread(System.Threading.Thread.CurrentThread) != null)
            {
                // The nested frame keeps the dispatcher pumping, so the box can render and be
                // closed while this call waits.
                var frame = new DispatcherFrame();
                // Running the continuation on the thread pool means ending the frame does not need
                // the dispatcher it is waiting on.
                task.ContinueWith(_ => frame.Continue = false, TaskScheduler.Default);
                Dispatcher.PushFrame(frame);
            }
            // After the frame exits the task is complete, so this returns at once and rethrows a
            // failure unwrapped rather than as an AggregateException.
            return task.GetAwaiter().GetResult();
        }

        public static Task<bool?> ShowUnknownErrorDialogAsync(string MessageBoxText, string MessageBoxCancelClick = null,
            MessageBoxIconTypes MessageBoxIconType = MessageBoxIconTypes.Error, ErrorCode errorCode = default(ErrorCode),
            bool showSupport = false, string description = null)
        {
            return DialogService.ShowMessageAsync(MessageBoxText, description, MessageBoxCancelClick, errorCode: errorCode,
                showSupportLine: showSupport, iconType: MessageBoxIconType);
        }

        public static Task<bool?> ShowUnknownErrorDialogAsync(string MessageBoxText, string MessageBoxCancelClick,
            MessageBoxIconTypes MessageBoxIconType, bool showSupport, string description = null)
        {
            // The overload without an error code passes default(ErrorCode).
            return ShowUnknownErrorDialogAsync(MessageBoxText, MessageBoxCancelClick, MessageBoxIconType, default(ErrorCode), showSupport, description);
        }

        public static void ShowUnknownErrorDialog(string MessageBoxText, string MessageBoxCancelClick = null,
            MessageBoxIconTypes MessageBoxIconType = MessageBoxIconTypes.Error, ErrorCode errorCode = default(ErrorCode),
            bool showSupport = false, string description = null)
        {
            // Returns only after the box is closed, and the dialog result is discarded.
            WaitWithDispatcher(ShowUnknownErrorDialogAsync(MessageBoxText, MessageBoxCancelClick, MessageBoxIconType, errorCode, showSupport, description));
        }

        public static void ShowUnknownErrorDialog(string MessageBoxText, string MessageBoxCancelClick,
            MessageBoxIconTypes MessageBoxIconType, bool showSupport, string description = null)
        {
            ShowUnknownErrorDialog(MessageBoxText, MessageBoxCancelClick, MessageBoxIconType, default(ErrorCode), showSupport, description);
        }

        /// <summary>True when the OK button was chosen.</summary>
        public static async Task<bool> ShowSomeQuestionDialogAsync(string title, string okText, string cancelText,
            MessageBoxIconTypes icon = MessageBoxIconTypes.None, string description = null,
            bool showSupportLine = false, bool showThirdLineSupport = false, string warningText = null)
        {
            // A null result, a box closed without choosing a button, counts as cancel.
            return await DialogService.ShowMessageAsync(title, description, okText, cancelText,
                showSupportLine: showSupportLine, showThirdLineSupport: showThirdLineSupport,
                warningText: warningText, iconType: icon) == true;
        }

        public static async Task<bool> ShowSomeQuestionDialogAsync(string title, string okText, string cancelText,
            MessageBoxIconTypes icon, string description, bool showSupportLine, ErrorCode errorCode, string warningText = null)
        {
            return await DialogService.ShowMessageAsync(title, description, okText, cancelText, errorCode,
                showSupportLine, warningText: warningText, iconType: icon) == true;
        }

        /// <summary>True when the user chose to upgrade.</summary>
        public static async Task<bool> ShowUpgradeToProDialogAsync(string title, string message, string upgradeText, string laterText)
        {
            // Closing the box without a choice counts as "later".
            return await DialogService.ShowMessageAsync(title, message, upgradeText, laterText) == true;
        }
    }
}
