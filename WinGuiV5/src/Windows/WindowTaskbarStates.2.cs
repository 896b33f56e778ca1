/*
 * Names the states a window can show on its taskbar entry.
 */
namespace WinGuiV5.Windows
{
    public enum WindowTaskbarStates
    {
        Default,
        Paused,
        NoInternet,
        LoggedOut,
        Syncing,
        Warning,
        LoggingIn,
        Init
    }
}
