/*
 * Recognizes clipboard shortcuts by combining the pressed key with the live state of either Ctrl
 * key, read at call time rather than from the event.
 */
using System.Windows.Input;

namespace WinGuiV5.Utilities.WpfExtensions
{
  public static class KeyExtensions
  {
    private static bool IsControlDown()
    {
      return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
    }
    public static bool IsCopyShortcut(this Key key)
    {
      return key == Key.C && IsControlDown();
    }
      
    public static bool IsCutShortcut(this Key key)
    {
      return key == Key.X && IsControlDown();
    }

    public static bool IsPasteShortcut(this Key key)
    {
      return key == Key.V && IsControlDown();
    }
  }
}
