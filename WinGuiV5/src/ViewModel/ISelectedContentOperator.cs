namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Content that can be selected and reports its content type.
    /// </summary>
    public interface ISelectedContentOperator
    {
        /// <summary>
        /// Returns one SelectedContentType, which callers can switch on instead of testing the
        /// concrete type.
        /// </summary>
        SelectedContentType GetContentType();
    }
}
