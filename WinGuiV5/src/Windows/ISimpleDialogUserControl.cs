namespace WinGuiV5.Windows
{
    /// <summary>
    /// Extension to the <see cref="IDialog"/> interface, implementing this interface marks
    /// classes that act as dialog content instead of a simple dialog.
    /// Closing a dialog question returns a <see cref="ModalDialogResult"/>
    /// </summary>
    public interface ISimpleDialogUserControl : IDialogUserControl
    {
        /// <summary>
        /// Closing the Modal Dialog Question.
        /// </summary>
        void Close();
    }
}
