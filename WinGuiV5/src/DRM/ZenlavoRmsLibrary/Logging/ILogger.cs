namespace WinGuiV5.DRM.ZenlavoRmsLibrary.Logging
{
    /// <summary>
    /// A line logger for the RMS library (DelegateLogger; Loggers.NoLog, Loggers.ConsoleLog).
    /// </summary>
    public interface ILogger
    {
        void WrLine(string format, params object[] args);
    }
}
