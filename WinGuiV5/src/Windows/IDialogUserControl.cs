using System;
using System.Windows.Controls;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Represents a modal dialog usercontrol. Should be used as the content of an <see cref="IModalDialogHandler"/>
    /// </summary>
    public interface IDialogUserControl
    {
        /// <summary>
        /// The window that is hosting the <see cref="IDialogUserControl"/> instance
        /// </summary>
        IModalDialogHandler HostWindow{set;get;}

        /// <summary>
        /// Returns the UserControl's ID
        /// </summary>
        /// <value>The Id of the UserControl set in it's invoker</value>
        int Id{get;}

        /// <summary>
        /// Forces a close the current <see cref="IDialog"/>
        /// </summary>
        /// <param name="blockingClose">True if the close should behave as a blocking modal dialog close with <see cref="IModalDialogHandler.ReportBlockingDialogResultAndClose(ModalDialogResult,IDialogUserControl)"/>, 
        /// false if it should behave as a nonblocking modal dialog close with via <paramref name="IModalDialogHandler.CloseWithoutReportingNonblockingDialogResult(IDialogUserControl)"/>.</param>
        void ForceClose(bool blockingClose);

        /// <summary>
        /// Returns true if the <see cref="IDialog"/> implementing class can be closed
        /// </summary>
        /// <remarks>This method should be checkable without a UI thread</remarks>
        bool CanClose();

        /// <summary>
        /// Returns the buttom of top alignment of the content
        /// 0: Top
        /// 1: Bottom
        /// 2: Captionbar, Status bar Important: You can only have more then 1 window of type 2 at once. All other types can stack up in any desired time
        /// </summary>
        int IsTopAligned();

        /// <summary>
        /// Event that should be raised after the Dialog may finish closing 
        /// </summary>
        event Action<bool> Closed;
    }
}
