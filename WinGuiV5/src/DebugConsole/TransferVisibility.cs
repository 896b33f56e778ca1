namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// Which transfer-state engine messages the console lists.
    /// </summary>
    public enum TransferVisibility
    {
        All,
        OnlyFinished,
        None
    }
}
