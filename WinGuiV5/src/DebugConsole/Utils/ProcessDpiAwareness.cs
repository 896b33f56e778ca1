namespace WinGuiV5.DebugConsole.Utils
{
    /// <summary>
    /// Win32 PROCESS_DPI_AWARENESS, as GetProcessDpiAwareness (shcore.dll) reports it.
    /// </summary>
    public enum ProcessDpiAwareness
    {
        Unaware = 0,
        SystemAware = 1,
        PerMonitorAware = 2
    }
}
