/*
 * Makes a TextBox select all of its text when it gains keyboard focus, is double-clicked, or its
 * text changes. A first click on an unfocused box is swallowed and turned into a focus request, so
 * the selection is not replaced by a caret. All handlers are static and keep no state, so one set
 * of methods serves every attached TextBox. Selection runs as a fire-and-forget task that selects
 * at once and again after a short delay if the selection did not become active.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.Utilities;
using Microsoft.Xaml.Behaviors;

namespace WinGuiV5.Behaviors
{
    internal class SelectAllBehavior : Behavior<TextBox>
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
        /// Handlers are attached on Loaded and removed on Unloaded, so reloading does not add a
        /// second set of subscriptions.
        /// </summary>
        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }

            textbox.GotKeyboardFocus += OnGotKeyboardFocus;
            textbox.MouseDoubleClick += OnMouseDoubleClick;
            textbox.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
            textbox.TextChanged += OnTextChanged;
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }

            textbox.GotKeyboardFocus -= OnGotKeyboardFocus;
            textbox.MouseDoubleClick -= OnMouseDoubleClick;
            textbox.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
            textbox.TextChanged -= OnTextChanged;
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
            TextBox textbox = sender as TextBox;
            if (textbox == null)
            {
                return;
            }

            // Only the first click on an unfocused box is consumed; focusing raises
            // GotKeyboardFocus, which selects everything. Once the box has focus, clicks pass
            // through and place the caret normally.
            if (!textbox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                textbox.Focus();
            }
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;

            if (textBox == null)
            {
                return;
            }

            // A text change also pulls focus into the box, and then everything is selected,
            // including text set from code.
            if (!textBox.IsKeyboardFocusWithin)
            {
                e.Handled = true;
                textBox.Focus();
            }

            SelectAll(sender);

        }

        private static void SelectAll(object sender)
        {
            // SelectAll returns at once; the selection work continues in SelectAllAsync after the
            // caller's handler has finished.
            TaskUtilities.FireAndForgetQuietAsync(SelectAllAsync(sender));
        }

        private static async Task SelectAllAsync(object sender)
        {
            TextBox textBox = sender as TextBox;

            if (textBox == null)
            {
                return;
            }

            // Selects, focuses and scrolls to the start right away, then checks again after 150
            // ms; if the selection is not active by then, it forces keyboard focus and repeats the
            // same steps.
            textBox.SelectAll();
            textBox.Focus();
            textBox.ScrollToHome();
            await Task.Delay(150);
            if (!textBox.IsSelectionActive)
            {
                Keyboard.Focus(textBox);
                textBox.SelectAll();
                textBox.Focus();
                textBox.ScrollToHome();
            }
        }
    }
}
