/*
 * Builds a two-line diagnostic string that reports the process DPI awareness mode and the DPI of
 * the WPF application's main window, calling shcore and user32 through P/Invoke.
 */
using System;
using System.Diagnostics;

namespace WinGuiV5.DebugConsole.Utils
{
    public static class DpiHelper
    {
        [System.Runtime.InteropServices.DllImport("shcore.dll")]
        private static extern int GetProcessDpiAwareness(IntPtr hprocess, out ProcessDpiAwareness awareness);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern uint GetDpiForWindow(IntPtr hWnd);

        public static string GetDpiInfo()
        {
            // IntPtr.Zero queries the calling process.
            GetProcessDpiAwareness(IntPtr.Zero, out ProcessDpiAwareness awareness);
            // This needs a running WPF Application whose MainWindow is set. Despite its name, the
            // variable holds a Window and not a handle. WindowInteropHelper supplies the HWND,
            // which stays zero until the window's native source exists.
            var mainWindowHandle = System.Windows.Application.Current.MainWindow;
            // GetDpiForWindow reports 96 at 100% scaling, so 144 means 150%.
            var mainWindowDpi = GetDpiForWindow(new System.Windows.Interop.WindowInteropHelper(mainWindowHandle).Handle);

            var mwDPI = "Win32 Window DPI: " + mainWindowDpi;
            return $"Process DPI Awareness: {awareness}{Environment.NewLine}{mwDPI}";
        }
    }
}
