using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Showing, hiding and locating the client's windows.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>Shows the window in the taskbar, restores it when minimized and brings it forward.</summary>
        public static void ShowWindow(this Window window)
        {
            if (window == null)
                return;
            window.ShowInTaskbar = true;
            window.Show();
            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;
            window.Activate();
        }

        /// <summary>Hides the window (it stays reachable from the tray).</summary>
        public static void HideWindow(this Window window)
        {
            window?.Hide();
        }

        /// <summary>The screen that holds most of the window; null before the window has a handle.</summary>
        public static Forms.Screen GetScreenForWindow(this Window window)
        {
            var handle = window == null ? System.IntPtr.Zero : new WindowInteropHelper(window).Handle;
            return handle == System.IntPtr.Zero ? null : Forms.Screen.FromHandle(handle);
        }
    }
}
