using System.Windows;
using System.Windows.Controls;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Attached property for the folder pickers' plain TreeViews: it hands the tree's selection and
    /// expansion to the ITreeViewHostViewModel in its DataContext, as TreeViewInPlaceEditControl
    /// does. A selection enables choosing and reaches the view model; an expanded folder loads its
    /// children.
    /// </summary>
    public static class TreeViewHost
    {
        public static readonly DependencyProperty ForwardsToViewModelProperty =
            DependencyProperty.RegisterAttached(
                "ForwardsToViewModel",
                typeof(bool),
                typeof(TreeViewHost),
                new PropertyMetadata(false, Callback)
            );

        public static bool GetForwardsToViewModel(DependencyObject obj)
        {
            return (bool)obj.GetValue(ForwardsToViewModelProperty);
        }

        public static void SetForwardsToViewModel(DependencyObject obj, bool value)
        {
            obj.SetValue(ForwardsToViewModelProperty, value);
        }

        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true on a TreeView subscribes.
            if (!(d is TreeView treeView) || !(e.NewValue is bool value) || !value)
                return;

            treeView.SelectedItemChanged += (sender, args) =>
            {
                if (!(treeView.DataContext is ITreeViewHostViewModel vm)) return;
                vm.IsModifyEnabled = true;
                vm.SelectedItemCommand?.Execute(args.NewValue as ClassicTreeItemViewModel);
            };
            // Expanded bubbles up from nested items, so the expanded item is OriginalSource.
            treeView.AddHandler(TreeViewItem.ExpandedEvent, new RoutedEventHandler((sender, args) =>
                (treeView.DataContext as ITreeViewHostViewModel)?.ExpandItemCommand?.Execute((args.OriginalSource as TreeViewItem)?.DataContext as ClassicTreeItemViewModel)));
        }
    }
}
