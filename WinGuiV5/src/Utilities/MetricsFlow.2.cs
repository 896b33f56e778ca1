namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Records which flow a link was created from.
    /// </summary>
    internal enum MetricsFlow
    {
        /* If you do not want to specify flow from which a link was created just use this enum parameter. */
        UnspecifiedFlow = 0,
        LiveLinkFlow = 1,
        InvitationLinkFlow = 2,
        SyncThisFolderFlow = 3,
    }
}
