namespace WinGuiV5.Utilities
{
    /// <summary>
    /// The icon of a tray balloon; ZenlavoNotifyIcon maps it to the tray library's own.
    /// </summary>
    public enum BalloonIcon
    {
        None,
        Info,
        Warning,
        Error
    }
}
