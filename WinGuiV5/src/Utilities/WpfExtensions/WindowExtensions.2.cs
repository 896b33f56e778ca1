/*
 * Shows and activates a window, skipping null windows and logging any failure without rethrowing.
 */
using System;
using System.Windows;

namespace WinGuiV5.Utilities.WpfExtensions
{
    public static class WindowExtensions
    {
        public static void ShowAndActivate(this Window window)
        {
            try
            {
                if (window != null)
                    ExtensionMethods.ShowWindow(window);
                window?.Activate();
            }
            catch (Exception e)
            {
                // The log call is started without awaiting it, so the caller returns at once even
                // while the error is being written.
                TaskUtilities.FireAndForgetUnsafeAsync(App.Current.Logger.LogAsync("Failed to show and activate window.", e));
            }
        }
    }
}
