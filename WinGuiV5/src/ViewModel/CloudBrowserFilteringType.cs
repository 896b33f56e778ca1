namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Different Cloud views.
    /// </summary>
    public enum CloudBrowserFilteringType
    {
        /// <summary>
        /// Unset is 0 and the default.
        /// </summary>
        Unset, Tresors, EngageRooms
    }
}
