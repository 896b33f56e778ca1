/*
 * Moves keyboard focus to the attached control a short while after each Loaded event, with extra
 * focus handling for the two autocomplete text boxes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Threading.Tasks;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

#nullable enable

namespace WinGuiV5.Behaviors;

internal class FocusAfterLoaded : Behavior<Control>
{
    protected override void OnAttached()
    {
        base.OnAttached();

        this.AssociatedObject.Loaded += OnLoaded;
        this.AssociatedObject.Unloaded += OnUnloaded;
    }

    protected override void OnDetaching()
    {
        this.AssociatedObject.Loaded -= OnLoaded;
        this.AssociatedObject.Unloaded -= OnUnloaded;

        base.OnDetaching();
    }

    /// <summary>
    /// Static and stateless, so one handler serves every attached control and there is nothing to
    /// undo on Unloaded.
    /// </summary>
    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not Control control) return;

        // Allow enough time between control loading and focus
        DispatcherExtensions.RunInGuiTask(async () =>
        {
            await Task.Delay(150);
            // Focusable is forced on first, because Focus does nothing for a control that cannot
            // take focus.
            control.Focusable = true;
            control.Focus();
            Keyboard.Focus(control);
            if (control is TokenizedAutocompleteTextBox tokenized) tokenized.ReceiveThatFocus();
            else if (control is AutoCompleteTextBox autoCompleteText) autoCompleteText.ReceiveThatFocus();
        });
    }

    private static void OnUnloaded(object sender, RoutedEventArgs e)
    {
    }
}
