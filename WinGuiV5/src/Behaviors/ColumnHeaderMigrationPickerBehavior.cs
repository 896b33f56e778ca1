/*
 * Turns a bordered column header into a group check box. Clicking the Border toggles the CheckBox
 * named in its namescope and sends the group's new selection through CommandGroupSelectionChanged.
 * Assigning a new GroupStates dictionary pushes the stored state for NameOfGroup back into that
 * CheckBox. The click handler is built on Loaded, kept in mouseUpHandler so it can be removed, and
 * dropped on Unloaded.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;
using WinGuiV5.ViewModel.BoxcryptorMigration;

#nullable enable
namespace WinGuiV5.Behaviors;

internal class ColumnHeaderMigrationPickerBehavior : Behavior<Border>
{
    public static readonly DependencyProperty NameOfGroupProperty =
        DependencyProperty.Register(nameof(NameOfGroup), typeof(string), typeof(ColumnHeaderMigrationPickerBehavior));

    public static readonly DependencyProperty CommandGroupSelectionChangedProperty =
        DependencyProperty.Register(nameof(CommandGroupSelectionChanged), typeof(ICommand), typeof(ColumnHeaderMigrationPickerBehavior));

    public static readonly DependencyProperty GroupStatesProperty =
        DependencyProperty.Register(nameof(GroupStates), typeof(Dictionary<string, bool?>), typeof(ColumnHeaderMigrationPickerBehavior), new PropertyMetadata(null, GroupStatesChanged));

    public string? NameOfGroup
    {
        get => (string?)this.GetValue(NameOfGroupProperty);
        set => this.SetValue(NameOfGroupProperty, value);
    }

    public ICommand? CommandGroupSelectionChanged
    {
        get => (ICommand?)this.GetValue(CommandGroupSelectionChangedProperty);
        set => this.SetValue(CommandGroupSelectionChangedProperty, value);
    }

    public Dictionary<string, bool?> GroupStates
    {
        get => (Dictionary<string, bool?>)this.GetValue(GroupStatesProperty);
        set => this.SetValue(GroupStatesProperty, value);
    }

    /// <summary>
    /// Runs only when a different dictionary instance is assigned; changing entries inside the same
    /// dictionary does not reach this callback.
    /// </summary>
    private static void GroupStatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ColumnHeaderMigrationPickerBehavior behavior) return;
        if (e.NewValue is not Dictionary<string, bool?> states) return;
        var border = behavior.AssociatedObject;
        if (border == null) return;
        if (border.FindName("CheckBox") is not CheckBox checkbox) return;

        // A group missing from the states gets whatever GetOrNull yields for it, and a null
        // IsChecked shows the check box as indeterminate.
        checkbox.IsChecked = states.GetOrNull(behavior.NameOfGroup!);
    }

    /// <summary>
    /// Holds the lambda added to the Border so that the same delegate can later be removed; it
    /// captures the CheckBox found at load time.
    /// </summary>
    private MouseButtonEventHandler? mouseUpHandler;

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not Border border) return;
        var namedObject = border.FindName("CheckBox");
        if (namedObject is not CheckBox checkBox) return;
        // Removing the previous handler first stops a second Loaded without an Unloaded from
        // attaching two toggles.
        if (this.mouseUpHandler != null) border.MouseLeftButtonUp -= this.mouseUpHandler;
        this.mouseUpHandler = (o, args) =>
        {
            // Null or false becomes true and true becomes false, so a click on an indeterminate
            // box always checks it.
            checkBox.IsChecked = checkBox.IsChecked != true;
            // Sends a GroupViewModel for NameOfGroup whose IsSelected is set, through Also, to the
            // new check state.
            this.CommandGroupSelectionChanged!.Execute(new GroupViewModel(this.NameOfGroup).Also(a => a.IsSelected = checkBox.IsChecked == true));
        };
        border.MouseLeftButtonUp += this.mouseUpHandler;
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

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is Border border && this.mouseUpHandler != null) border.MouseLeftButtonUp -= this.mouseUpHandler;
        this.mouseUpHandler = null;
    }
}
