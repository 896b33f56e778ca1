using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Threading.Tasks;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Describes the interface for a modal dialog instance
    /// </summary>
    /// <remarks>Implementing class is responsible for instantiating <see cref="IDialogUserControl"/> as dialog content</remarks>
    public interface IModalDialogHandler
    {
        /// <summary>
        /// Each Show method takes a content control and is completed by
        /// ReportBlockingDialogResultAndClose or CloseWithoutReportingNonblockingDialogResult. The
        /// Async forms return a Task carrying the chosen ModalDialogResult, while the void forms
        /// give no result to the caller. The super-blocking variant is closed by CloseAllDialogs
        /// only when killSuperBlockingToo is true. The Question overloads take
        /// IQuestionDialogUserControl and the plain ones take ISimpleDialogUserControl, so the
        /// content type chooses which close path supplies a result.
        /// </summary>
        bool IsModalDialogShowing();

        /// <summary>
        /// Shows a Modal Dialog Question with stopping the parent window from responding to events
        /// and waits for it's result. Modal dialogs process is handled via <see cref="IDialog"/> interface
        /// </summary>
        /// <returns>The <see cref="ModalDialogResult"/> after the user clicks one of the options on the controll</returns>
        Task<ModalDialogResult> ShowModalDialogQuestionAsync(IQuestionDialogUserControl dialogContent);

        /// <summary>
        /// Shows a Modal Dialog Question with stopping the parent window from responding to events
        /// and waits for it's result. This dialog cannot be closed until returning false from <see cref="IDialog.CanClose()"/>.
        /// </summary>
        /// <returns>The <see cref="ModalDialogResult"/> after the user clicks one of the options on the controll</returns>
        Task<ModalDialogResult> ShowSuperBlockingModalDialogQuestionAsync(IQuestionDialogUserControl dialogContent);

        /// <summary>
        /// Shows a Modal Dialog Question with stopping the parent window from responding to events
        /// and waits for it's result. Modal dialogs process is handled via <see cref="IDialog"/> interface
        /// </summary>
        void ShowModalDialogQuestion(IQuestionDialogUserControl dialogContent);

        /// <summary>
        /// Shows a Modal Dialog with stopping the parent window from responding to events
        /// and waits for it's result. Modal dialogs process is handled via <see cref="IDialog"/> interface
        /// </summary>
        /// <returns>The <see cref="ModalDialogResult"/> after the user clicks one of the options on the controll</returns>
        Task<ModalDialogResult> ShowModalDialogAsync(ISimpleDialogUserControl dialogContent);

        /// <summary>
        /// Shows a Modal Dialog with stopping the parent window from responding to events
        /// and waits for it's result. Modal dialogs process is handled via <see cref="IDialog"/> interface
        /// </summary>
        void ShowModalDialog(ISimpleDialogUserControl dialogContent);

        /// <summary>
        /// Inherited from <see cref="IModalDialogHandler"/> to report back a Modal Dialog Question's result
        /// </summary>
        void ReportBlockingDialogResultAndClose(ModalDialogResult result, IDialogUserControl controlToClose);

        /// <summary>
        /// Inherited from <see cref="IModalDialogHandler"/> to report back a Modal Dialog Question's result
        /// </summary>
        void CloseWithoutReportingNonblockingDialogResult(IDialogUserControl controlToClose);

        /// <summary>
        /// Forces a close all dialog windows
        /// </summary>
        /// <param name="killSuperBlockingToo">True if it should kill blocking dialogs no matter what</param>
        void CloseAllDialogs(bool killSuperBlockingToo);
    }
}
