/*
 * Caps an element's width on load so that it and a trailing element fit in a container whose width
 * is bound in from outside.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

#nullable enable

namespace WinGuiV5.Behaviors;

internal class MaxWidth : Behavior<FrameworkElement>
{
    public static readonly DependencyProperty ContainerWidthProperty =
        DependencyProperty.Register(nameof(ContainerWidth), typeof(int), typeof(MaxWidth), new PropertyMetadata(0));

    public static readonly DependencyProperty LastElementWidthProperty =
        DependencyProperty.Register(nameof(LastElementWidth), typeof(int), typeof(MaxWidth), new PropertyMetadata(0));

    public int ContainerWidth
    {
        get => (int)this.GetValue(ContainerWidthProperty);
        set => this.SetValue(ContainerWidthProperty, value);
    }

    public int LastElementWidth
    {
        get => (int)this.GetValue(LastElementWidthProperty);
        set => this.SetValue(LastElementWidthProperty, value);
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
        if (sender is not FrameworkElement element) return;

        // Example: ContainerWidth 400, LastElementWidth 100 and ActualWidth 320 give 420 >= 400,
        // so Width becomes 300. An ActualWidth of 250 gives 350 and leaves the width alone. Both
        // values default to 0, in which case Width is set to 0.
        if (element.ActualWidth + this.LastElementWidth >= this.ContainerWidth)
        {
            element.Width = this.ContainerWidth - this.LastElementWidth;
            // Forces a layout pass so the new width takes effect at once.
            element.UpdateLayout();
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
    }
}
