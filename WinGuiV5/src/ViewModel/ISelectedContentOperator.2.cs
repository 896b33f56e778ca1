namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Describes a content that can be selected.
    /// </summary>
    public interface ISelectedContentOperator
    {
        /// <summary>
        /// Callers branch on the returned type instead of testing the concrete class.
        /// </summary>
        SelectedContentType GetContentType();
    }
}
