/*
 * Moves keyboard focus to an element when its attached Focus flag changes to true. For a
 * BorderedRegTextbox, focus goes to its inner PasswordBox or TextBox, depending on IsPasswordBox.
 * Focus is set at once, then checked again after 200 ms at ApplicationIdle priority and set a
 * second time if the element still lacks it.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.AttachedProperties
{
    internal class Focus
    {
        public static readonly DependencyProperty FocusProperty = DependencyProperty.RegisterAttached(
            "Focus",
            typeof(bool),
            typeof(Focus),
            new PropertyMetadata(false, PropertyChangedCallback)
        );

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement frameworkElement))
            {
                return;
            }

            if (!(e.NewValue is bool v))
            {
                return;
            }

            // Only a change to true acts, and clearing the flag does not move focus away. The flag
            // must go back to false before a new true triggers the callback again.
            if (!v)
            {
                return;
            }

            if (frameworkElement is BorderedRegTextbox borderedTextbox)
            {
                frameworkElement =
                    borderedTextbox.IsPasswordBox ? (FrameworkElement)borderedTextbox.PasswordBox : borderedTextbox.TextBox;
            }

            frameworkElement.Focus();
            Keyboard.Focus(frameworkElement);

            // The delayed retry runs on the GUI dispatcher once the application is idle. The
            // returned task is not awaited, so the callback returns immediately.
            DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                await Task.Delay(200);
                if (!frameworkElement.IsFocused)
                {
                    frameworkElement.Focus();
                    Keyboard.Focus(frameworkElement);
                }
            }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync();
        }

        public static void SetFocus(DependencyObject element, bool value)
        {
            element.SetValue(FocusProperty, value);
        }

        public static bool GetFocus(DependencyObject element)
        {
            return (bool)element.GetValue(FocusProperty);
        }
    }
}
