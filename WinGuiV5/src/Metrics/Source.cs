namespace WinGuiV5.Metrics
{
    /// <summary>
    /// Where a metric's action was started; written by name (StringEnumConverter) and lowercased by MetricBase2.Log.
    /// </summary>
    public enum Source
    {
        Unset,
        ContextMenu,
        ContextMenuLinks,
        CloudbrowserContextMenu,
        DetailsButton,
        DetailsMore,
        Details,
        ShellExtension,
        ShareTresor,
        NewLinkButton,
        Outlook,
        DropOnLinks,
        DropOnTresorList,
        LinkCreation,
        Shortcut
    }

    /// <summary>
    /// Outcome of the action a metric reports.
    /// </summary>
    public enum Result
    {
        Success,
        Failure,
        Cancel
    }
}
