namespace WinGuiV5.Enums
{
    /// <summary>
    /// The "log_type" metric property: a UI log line or a user event.
    /// </summary>
    public enum LogType
    {
        UiLog,
        UserEvent
    }
}
