namespace WinGuiV5.Windows
{
    /// <summary>
    /// Encapsulates the possible answer results to a Dialog Question
    /// </summary>
    public enum ModalDialogResult
    {
        /// <summary>
        /// Yes is 0, so an unset result reads as Yes; callers should not treat the default as a
        /// cancel.
        /// </summary>
        Yes,
        No,
        OK,
        Exit,
        Cancel,
        Ok = OK
    }

}
