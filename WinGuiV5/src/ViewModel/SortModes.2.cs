namespace WinGuiV5.ViewModel
{
    /// <summary>Defines the sorting modes needed by the UI</summary>
    public enum SortModes
    {
        /// <summary>
        /// Name is 0 and the default sort mode.
        /// </summary>
        Name,
        Date,
        Size
    }
}
