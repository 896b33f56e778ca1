namespace WinGuiV5.DebugConsole
{
    /// <summary>
    /// Kind of a debug console entry: an engine message, a console line, or named-pipe traffic.
    /// </summary>
    public enum MessageType
    {
        Core,
        Simple,
        SimpleError,
        NamedPipeIn,
        NamedPipeOut,
        NamedPipeIncomingFailed
    }
}
