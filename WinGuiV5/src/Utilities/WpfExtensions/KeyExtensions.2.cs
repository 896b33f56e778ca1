/*
 * Recognizes copy, cut and paste shortcuts by combining the pressed key with the current state of
 * either Ctrl key.
 */
using System.Windows.Input;

namespace WinGuiV5.Utilities.WpfExtensions
{
    public static class KeyExtensions
    {
        /// <summary>
        /// The keyboard is read when the method is called, not from the event, and Shift or Alt are
        /// not excluded.
        /// </summary>
        private static bool IsControlDown() => Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

        public static bool IsCopyShortcut(this Key key) => key == Key.C && IsControlDown();

        public static bool IsCutShortcut(this Key key) => key == Key.X && IsControlDown();

        public static bool IsPasteShortcut(this Key key) => key == Key.V && IsControlDown();
    }
}
