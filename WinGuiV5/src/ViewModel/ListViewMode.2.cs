namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Represents the two possible list/view modes of tresor contents.
    /// </summary>
    public enum ListViewMode
    {
        /// <summary>
        /// List is 0 and so the default mode.
        /// </summary>
        List,
        Icons
    }
}
