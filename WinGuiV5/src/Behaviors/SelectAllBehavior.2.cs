/*
 * Makes a TextBox select all its text whenever it gains keyboard focus, is double-clicked or has
 * its text changed. The first click into an unfocused box focuses it instead of placing the caret.
 * All handlers are static, are added on Loaded and removed on Unloaded, and find their box through
 * sender, so one set of methods serves every attached box. Selection runs as fire-and-forget async
 * work that repeats once after 150 ms if the selection is not active.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Zenlavo.Serilog;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.Behaviors
{
    class SelectAllBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
            AssociatedObject.Unloaded += OnUnloaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= OnLoaded;
            AssociatedObject.Unloaded -= OnUnloaded;
            base.OnDetaching();
        }

        /// <summary>
        /// Static handlers keep no per-box state. The same method delegates are subtracted on
        /// Unloaded, so the removal matches what was added here.
        /// </summary>
        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            textBox.GotKeyboardFocus += OnGotKeyboardFocus;
            textBox.MouseDoubleClick += OnMouseDoubleClick;
            textBox.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            textBox.TextChanged += OnTextChanged;
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            textBox.GotKeyboardFocus -= OnGotKeyboardFocus;
            textBox.MouseDoubleClick -= OnMouseDoubleClick;
            textBox.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            textBox.TextChanged -= OnTextChanged;
        }

        private static void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SelectAll(sender);
        }

        private static void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SelectAll(sender);
        }

        private static void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            // Once the box has focus, clicks behave normally so the caret can be placed; only the
            // click that brings focus in is swallowed.
            if (textBox.IsKeyboardFocusWithin)
            {
                return;
            }

            // Marking the click handled stops the TextBox from placing the caret and dropping the
            // selection. Focus then raises GotKeyboardFocus, which selects all.
            e.Handled = true;
            textBox.Focus();
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            // A text change in an unfocused box, such as a value pushed in by code, also pulls
            // focus into it before selecting.
            if (!textBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                textBox.Focus();
            }

            SelectAll(sender);
        }

        private static void SelectAll(object sender)
        {
            SelectAllAsync(sender).FireAndForgetQuietAsync();
        }

        private static async Task SelectAllAsync(object sender)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            textBox.SelectAll();
            textBox.Focus();
            // The wait lets pending focus and mouse processing finish. If the selection is no
            // longer active, keyboard focus and the selection are applied again.
            await Task.Delay(150);
            if (!textBox.IsSelectionActive)
            {
                Keyboard.Focus(textBox);
                textBox.SelectAll();
                textBox.Focus();
            }
        }
    }
}
