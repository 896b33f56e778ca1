namespace WinGuiV5.Enums
{
    /// <summary>
    /// The premium feature a premium-feature dialog is shown for.
    /// </summary>
    public enum PremiumTopicType
    {
        Activity,
        FileVersion,
        FileRequest,
        Restore,
        DownloadTrashed,
        CooperativeLink
    }
}
