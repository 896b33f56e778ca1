/*
 * Shows and activates a window, ignoring null and logging any exception instead of throwing it.
 */
using System.Windows;

namespace WinGuiV5.Utilities.WpfExtensions
{
  public static class WindowExtensions
  {
    public static void ShowAndActivate(this Window window)
    {
      try
      {
        if(window != null)
        {
          window.ShowWindow();
        }
        window?.Activate();
      }
      catch(System.Exception e)
      {
        App.Current.Logger.LogAsync("Failed to show and activate window.", e).FireAndForgetUnsafeAsync();
      }
    }
  }
}
