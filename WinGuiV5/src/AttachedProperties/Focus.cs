/*
 * When this attached boolean becomes true, the element gets both logical and keyboard focus, and a
 * delayed check retries if focus did not stick. For a BorderedRegTextbox, focus goes to its inner
 * PasswordBox or TextBox, chosen by IsPasswordBox.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.AttachedProperties
{
    class Focus
    {
        public static readonly DependencyProperty FocusProperty =
            DependencyProperty.RegisterAttached("Focus", typeof(bool), typeof(Focus),
            new PropertyMetadata(false, PropertyChangedCallback));

        private static void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not FrameworkElement element)
                return;

            if (e.NewValue is not bool value)
                return;

            // Only a change to true acts, and the callback fires only on a change, so the value
            // must go back to false before it can focus the element again.
            if (!value)
                return;

            // TextBox and PasswordBox inside BorderedRegTextbox
            if (element is BorderedRegTextbox bordered)
            {
                element = bordered.IsPasswordBox
                    ? bordered.PasswordBox
                    : bordered.TextBox;
            }

            element.Focus();
            Keyboard.Focus(element);
            // Focus can fail depending on when the app has focus etc.,
            // so we enqueue another attempt.
            DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // The retry is queued at ApplicationIdle priority and then waits 200 ms, so the
                // check runs after pending input and layout work.
                await Task.Delay(200);
                if (!element.IsFocused)
                {
                    element.Focus();
                    Keyboard.Focus(element);
                }
            }, DispatcherPriority.ApplicationIdle).FireAndForgetQuietAsync(null);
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
