/*
 * Window states shown in the taskbar, such as paused, offline, syncing or logging in.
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
