namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Enumeration for options of the sync options.
    /// </summary>
    public enum SelectiveSyncMode
    {
        /// <summary>
        /// SyncAll is 0 and the default.
        /// </summary>
        SyncAll, SelectiveSync, SyncNone
    }
}
