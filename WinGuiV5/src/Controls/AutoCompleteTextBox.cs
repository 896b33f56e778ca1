/*
 * Each text change refilters ItemsSource into a ListBox shown in a popup below the box,
 * preselecting the first match. While the popup is open, Up and Down move through the matches and
 * Escape drops the choice. Ending keys and clicks on the list go through ForceTokenize, which uses
 * the selection only while the popup is open. Losing focus closes the popup unless focus or the
 * mouse is in the list.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Text box of TokenizedAutocompleteTextBox: offers the items of ItemsSource that pass Filter for the
    /// typed text in a popup, and hands the chosen item (or the typed text) to TokenizationHappened when
    /// Enter, Tab, comma or semicolon is pressed or ForceTokenize is called.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            nameof(DisplayMemberPath), typeof(string), typeof(AutoCompleteTextBox), new PropertyMetadata(null,
                (o, args) => ((AutoCompleteTextBox)o).suggestions.DisplayMemberPath = args.NewValue as string));

        private readonly Popup popup;
        private readonly ListBox suggestions;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        /// <summary>Whether an item is offered for the typed text.</summary>
        public Func<object, string, bool> Filter { get; set; }

        /// <summary>Called with the chosen item, or the typed text when no item is chosen.</summary>
        public Action<object> TokenizationHappened { get; set; }

        public AutoCompleteTextBox()
        {
            suggestions = new ListBox { MaxHeight = 200, Focusable = false };
            suggestions.PreviewMouseLeftButtonUp += (s, e) =>
            {
                if (suggestions.SelectedItem != null)
                    ForceTokenize();
            };
            popup = new Popup
            {
                Child = suggestions,
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false
            };
            // Focus moving into the list, or the mouse resting on it, keeps the popup open so a
            // click there can still choose an item.
            LostKeyboardFocus += (s, e) =>
            {
                if (!suggestions.IsKeyboardFocusWithin && !suggestions.IsMouseOver)
                    popup.IsOpen = false;
            };
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var text = Text ?? string.Empty;
            // Empty text or a null ItemsSource gives no suggestions, and a null Filter offers
            // every item. For example, text "ab" with a prefix filter over "abc", "abd" and "xyz"
            // yields two items, and "abc" is selected.
            var items = ItemsSource == null || text.Length == 0
                ? new object[0]
                : ItemsSource.Cast<object>().Where(a => Filter == null || Filter(a, text)).ToArray();
            suggestions.ItemsSource = items;
            suggestions.SelectedIndex = items.Length > 0 ? 0 : -1;
            // The popup opens only while this box has keyboard focus, so setting Text from code
            // does not pop it up.
            popup.IsOpen = items.Length > 0 && IsKeyboardFocusWithin;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down when popup.IsOpen:
                    // The index is clamped to the last item. With 3 items and index 2, Min(3, 2)
                    // keeps it at 2.
                    suggestions.SelectedIndex = Math.Min(suggestions.SelectedIndex + 1, suggestions.Items.Count - 1);
                    suggestions.ScrollIntoView(suggestions.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Up when popup.IsOpen:
                    suggestions.SelectedIndex = Math.Max(suggestions.SelectedIndex - 1, 0);
                    suggestions.ScrollIntoView(suggestions.SelectedItem);
                    e.Handled = true;
                    break;
                case Key.Escape when popup.IsOpen:
                    ResetAutoselection();
                    e.Handled = true;
                    break;
                // Tab is taken only when there is text, so Tab in an empty box still moves focus.
                // Enter, comma and semicolon are always consumed and never reach the text.
                case Key.Enter:
                case Key.Tab when !string.IsNullOrEmpty(Text):
                case Key.OemComma:
                case Key.OemSemicolon:
                    ForceTokenize();
                    e.Handled = true;
                    break;
            }
            // Keys handled above are kept from the base TextBox.
            if (!e.Handled)
                base.OnPreviewKeyDown(e);
        }

        /// <summary>Hands the chosen item, else the typed text (if any), to TokenizationHappened.</summary>
        public void ForceTokenize()
        {
            // After Escape or once the popup has closed, the typed text is passed instead of a
            // stale selection.
            var chosen = popup.IsOpen ? suggestions.SelectedItem : null;
            popup.IsOpen = false;
            if (chosen == null && string.IsNullOrEmpty(Text))
                return;
            // Text is not cleared here.
            TokenizationHappened?.Invoke(chosen ?? Text);
        }

        /// <summary>Drops the chosen suggestion; the typed text stays.</summary>
        public void ResetAutoselection()
        {
            suggestions.SelectedIndex = -1;
            popup.IsOpen = false;
        }

        /// <summary>
        /// This hides TextBox.Clear rather than overriding it, so the selection reset runs only
        /// when called through an AutoCompleteTextBox reference.
        /// </summary>
        public new void Clear()
        {
            base.Clear();
            ResetAutoselection();
        }

        /// <summary>Takes keyboard focus with the caret after the text.</summary>
        public void ReceiveThatFocus()
        {
            Focus();
            Keyboard.Focus(this);
            CaretIndex = Text?.Length ?? 0;
        }
    }
}
