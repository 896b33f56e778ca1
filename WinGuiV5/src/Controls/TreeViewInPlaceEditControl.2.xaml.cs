/*
 * A tree view whose item headers can be renamed in place through a text box shown while
 * IsInEditMode is true. When the text box appears it takes focus and remembers the previous text
 * in oldText. Escape restores that text; Return, losing focus or changing the selection simply end
 * editing. Expand and double-click gestures are forwarded as the item's ClassicTreeItemViewModel
 * to commands on an ITreeViewHostViewModel DataContext, and do nothing when the DataContext is
 * some other type.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
	public partial class TreeViewInPlaceEditControl : UserControl
	{
		/// <summary>
		/// Text before the current edit began, used only to undo on Escape; reset to null whenever
		/// editing ends.
		/// </summary>
		private string oldText = null;

		public static readonly DependencyProperty IsInEditModeProperty = DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(TreeViewInPlaceEditControl),
			new PropertyMetadata(false));

		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(TreeViewInPlaceEditControl),
			new PropertyMetadata(null));

		public static readonly DependencyProperty SelectedRelPathProperty = DependencyProperty.Register("SelectedRelPath", typeof(object), typeof(TreeViewInPlaceEditControl),
			new PropertyMetadata(null));

		public bool IsInEditMode
		{
			get { return (bool)GetValue(IsInEditModeProperty); }
			set { SetValue(IsInEditModeProperty, value); }
		}

		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue(ItemsSourceProperty); }
			set { SetValue(ItemsSourceProperty, value); }
		}

		/// <summary>
		/// The wrapper reads the tree's SelectedValue directly instead of calling GetValue, and any
		/// assignment through it throws.
		/// </summary>
		public object SelectedRelPath
		{
			get => TreeView.SelectedValue;
			set => throw new System.Exception("An attempt of modify Read-Only property");
		}

		public TreeViewInPlaceEditControl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs when the edit box becomes visible: selecting all the text lets typing replace the
		/// name at once, and storing the text here gives Escape a value to restore.
		/// </summary>
		private void EditableTextBoxHeader_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var tb = sender as TextBox;

			if (tb != null && tb.IsVisible)
			{
				tb.Focus();
				tb.SelectAll();
				oldText = tb.Text;
			}
		}

		private void EditableTextBoxHeader_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			var tb = sender as TextBox;

			if (tb != null)
			{
				// Marks the key as handled so Escape is not also processed by other handlers. The
				// text is restored before edit mode is turned off.
				if (e.Key == Key.Escape)
				{
					e.Handled = true;
					tb.Text = oldText;
					IsInEditMode = false;
					oldText = null;
				}

				// Leaves the edited text in place. Unlike Escape, the key is not marked handled.
				if (e.Key == Key.Return)
				{
					IsInEditMode = false;
					oldText = null;
				}
			}
		}

		/// <summary>
		/// Walks up the visual parents from source and returns the nearest TreeViewItem, or null if
		/// the root is reached without finding one.
		/// </summary>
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
		/// Changing the selection cancels any edit in progress without restoring the text, then
		/// enables modify actions on the host view model.
		/// </summary>
		private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			IsInEditMode = false;
			oldText = null;

			var viewModel = this.DataContext as ITreeViewHostViewModel;
			if (viewModel == null)
				return;
			viewModel.IsModifyEnabled = true;
		}

		/// <summary>
		/// Uses OriginalSource, the item that was actually expanded, rather than the element the
		/// handler is attached to. A DataContext that is not a ClassicTreeItemViewModel is passed
		/// to the command as null.
		/// </summary>
		private void TresorTreeView_Expanded(object sender, RoutedEventArgs e)
		{
			var item = e.OriginalSource as TreeViewItem;
			if (item == null)
				return;
			var viewModel = this.DataContext as ITreeViewHostViewModel;
			if (viewModel == null)
				return;

			viewModel.ExpandItemCommand.Execute(item.DataContext as ClassicTreeItemViewModel);
		}

		private void TresorTreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var treeItem = sender as TreeViewItem;
			// Ancestor items can receive the same double-click; requiring IsSelected limits the
			// action to the selected item.
			if (treeItem == null || !treeItem.IsSelected)
				return;

			var viewModel = this.DataContext as ITreeViewHostViewModel;
			if (viewModel == null)
				return;

			viewModel.DoubleClickItemCommand.Execute(treeItem.DataContext as ClassicTreeItemViewModel);
		}
	}
}
