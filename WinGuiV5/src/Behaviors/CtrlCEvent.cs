/*
 * Runs CtrlCEventHandler when Ctrl+C is pressed inside the attached TextBox, listening to
 * PreviewKeyDown only while the box is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

#nullable enable

namespace WinGuiV5.Behaviors;

internal class CtrlCEvent : Behavior<TextBox>
{
    public static readonly DependencyProperty CtrlCEventHandlerProperty =
        DependencyProperty.Register(nameof(CtrlCEventHandler), typeof(ICommand), typeof(CtrlCEvent));

    public ICommand? CtrlCEventHandler
    {
        get => (ICommand?)this.GetValue(CtrlCEventHandlerProperty);
        set => this.SetValue(CtrlCEventHandlerProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        this.AssociatedObject.Loaded += this.OnLoaded;
        this.AssociatedObject.Unloaded += this.OnUnloaded;
    }

    protected override void OnDetaching()
    {
        this.AssociatedObject.Loaded -= this.OnLoaded;
        this.AssociatedObject.Unloaded -= this.OnUnloaded;

        base.OnDetaching();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textbox)
            return;

        textbox.PreviewKeyDown += this.OnPreviewKeyDown;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is not TextBox textbox)
            return;

        textbox.PreviewKeyDown -= this.OnPreviewKeyDown;
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (sender is not TextBox)
            return;

        // Matches two cases. The first is C with Control as the only modifier, so Ctrl+Shift+C
        // does not count. The second is a Ctrl key pressed while C is already down, which covers
        // the keys pressed in reverse order.
        if (e.Key == Key.C && e.KeyboardDevice.Modifiers == ModifierKeys.Control ||
            ((e.Key == Key.LeftCtrl && Keyboard.IsKeyDown(Key.C)) || (e.Key == Key.RightCtrl && Keyboard.IsKeyDown(Key.C))))
        {
            // The event is not marked handled, so the TextBox still processes the keys itself
            // after the command runs.
            this.CtrlCEventHandler?.Execute(null);
        }
    }
}
