/*
 * Hosts a tree view whose items can be renamed in place and passes tree events on to the host view
 * model. Editing is driven by the IsInEditMode property. When a header text box becomes visible,
 * its text is saved in oldText. Escape, Return, losing focus or a new selection each clear
 * IsInEditMode and oldText, and only Escape puts the saved text back. Selection, expansion and
 * double-click call commands on the DataContext when it is an ITreeViewHostViewModel, passing the
 * item as a ClassicTreeItemViewModel, each call wrapped in ErrorHandlerUtils.HandleExceptions.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.CommandWpf;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for TreeViewInPlaceEditControl.xaml
    /// </summary>
    public partial class TreeViewInPlaceEditControl
    {
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(TreeViewInPlaceEditControl),
                new PropertyMetadata(false));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(System.Collections.IEnumerable),
                typeof(TreeViewInPlaceEditControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SelectedRelPathProperty =
            DependencyProperty.Register("SelectedRelPath", typeof(object),
                typeof(TreeViewInPlaceEditControl), new PropertyMetadata(null));

        /// <summary>
        /// Header text captured when editing starts; it is the value Escape restores, and it is
        /// reset to null each time edit mode ends.
        /// </summary>
        private string oldText;

        public TreeViewInPlaceEditControl()
        {
            InitializeComponent();
        }

        public bool IsInEditMode
        {
            get => (bool) GetValue(IsInEditModeProperty);
            set => SetValue(IsInEditModeProperty, value);
        }

        public System.Collections.IEnumerable ItemsSource
        {
            get => (System.Collections.IEnumerable) GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The getter reads the inner tree's SelectedValue directly rather than
        /// SelectedRelPathProperty, and any assignment throws, so the value can only be read from
        /// code.
        /// </summary>
        public object SelectedRelPath
        {
            get => TreeView.SelectedValue;
            set => throw new System.Exception("An attempt of modify Read-Only property");
        }

        /// <summary>
        /// Only the shown case acts: the box gets focus and all its text is selected so typing
        /// replaces the old name, and that name is recorded for a later Escape.
        /// </summary>
        private void EditableTextBoxHeader_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is TextBox textBox && textBox.IsVisible)
            {
                textBox.Focus();
                textBox.SelectAll();
                oldText = textBox.Text;
            }
        }

        private void EditableTextBoxHeader_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            if (e.Key == Key.Escape)
            {
                // Marked handled so the Escape key stops here instead of routing on to the tree or
                // the window.
                e.Handled = true;

                textBox.Text = oldText;
                IsInEditMode = false;
                oldText = null;
            }
            else if (e.Key == Key.Return)
            {
                // Return keeps the typed text, so only edit mode and the saved text are cleared.
                IsInEditMode = false;
                oldText = null;
            }
        }

        private static TreeViewItem FindTreeItem(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
            {
                source = VisualTreeHelper.GetParent(source);
            }

            return source as TreeViewItem;
        }

        private void EditableTextBoxHeader_LostFocus(object sender, RoutedEventArgs e)
        {
            IsInEditMode = false;
            oldText = null;
        }

        /// <summary>
        /// Any selection change cancels a pending edit first. IsModifyEnabled is set true before
        /// the command runs, even when the selected item is not a ClassicTreeItemViewModel, in
        /// which case the command receives null.
        /// </summary>
        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
                {
                    IsInEditMode = false;
                    oldText = null;

                    if (!(DataContext is ITreeViewHostViewModel contextViewModel))
                    {
                        return;
                    }
                    contextViewModel.IsModifyEnabled = true;

                    if (!(sender is TreeView treeView))
                    {
                        return;
                    }

                    contextViewModel.SelectedItemCommand?.Execute(treeView.SelectedItem as ClassicTreeItemViewModel);
                },
                handler: null);
        }

        private void TresorTreeView_Expanded(object sender, RoutedEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    // Expanded bubbles up from nested items, so OriginalSource rather than sender
                    // identifies the item that was actually expanded.
                    if (!(e.OriginalSource is TreeViewItem treeViewItem))
                    {
                        return;
                    }

                    if (!(DataContext is ITreeViewHostViewModel contextViewModel))
                    {
                        return;
                    }

                    contextViewModel.ExpandItemCommand?.Execute(treeViewItem.DataContext as ClassicTreeItemViewModel);
                },
                handler: null);
        }

        private void TresorTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ErrorHandlerUtils.HandleExceptions(
                () =>
                {
                    // Double-click is raised on every TreeViewItem on the route from the clicked
                    // item up to the root, so only the selected one reaches the command, which
                    // keeps it from running once per ancestor.
                    if (!(sender is TreeViewItem treeViewItem) || !treeViewItem.IsSelected)
                    {
                        return;
                    }

                    if (!(DataContext is ITreeViewHostViewModel contextViewModel))
                    {
                        return;
                    }
                    contextViewModel.DoubleClickItemCommand?.Execute(treeViewItem.DataContext as ClassicTreeItemViewModel);
                },
                handler: null);
        }
    }
}
