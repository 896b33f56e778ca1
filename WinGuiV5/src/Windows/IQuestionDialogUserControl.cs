namespace WinGuiV5.Windows
{
    /// <summary>
    /// Extension to the <see cref="IDialog"/> interface, implementing classes act as dialog question
    /// content instead of simple dialogs.
    /// </summary>
    public interface IQuestionDialogUserControl : IDialogUserControl
    {
        /// <summary>
        /// Closing the Modal Dialog Question with an answer result.
        /// </summary>
        /// <param name="result">The answer result</param>
        void Close(ModalDialogResult result);
    }
}
