/*
 * Gives the attached control keyboard focus 150 ms after it becomes visible, each time that
 * happens, with the same autocomplete handling as focusing after load.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WinGuiV5.Controls;
using WinGuiV5.Utilities;

#nullable enable
namespace WinGuiV5.Behaviors;

internal class FocusAfterVisible : Behavior<Control>
{
    protected override void OnAttached()
    {
        base.OnAttached();
        this.AssociatedObject.IsVisibleChanged += new DependencyPropertyChangedEventHandler(OnVisibleChanged);
    }

    private static void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (sender is not Control control) return;
        // Reacts only to becoming visible, so hiding leaves focus alone. Focusable is not changed
        // here, so a control that cannot take focus stays unfocused.
        if (e.NewValue is not true) return;
        DispatcherExtensions.RunInGuiTask(async () =>
        {
            await Task.Delay(150);
            control.Focus();
            Keyboard.Focus(control);
            if (control is TokenizedAutocompleteTextBox tokenized) tokenized.ReceiveThatFocus();
            else if (control is AutoCompleteTextBox autoCompleteText) autoCompleteText.ReceiveThatFocus();
        });
    }

    protected override void OnDetaching()
    {
        // A new delegate for the same static method compares equal to the first one, so this
        // removes the handler added in OnAttached.
        this.AssociatedObject.IsVisibleChanged -= new DependencyPropertyChangedEventHandler(OnVisibleChanged);
        base.OnDetaching();
    }
}
