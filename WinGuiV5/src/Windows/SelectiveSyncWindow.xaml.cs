using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
	public partial class SelectiveSyncWindow : UserControl, IQuestionDialogUserControl
	{
		private bool folderBoxSet;

		public int Id { get; } = DialogHelpers.GetId();

		public SelectiveSyncWindow()
		{
			InitializeComponent();

			// Focus goes to the tree so Escape reaches this control's KeyDown handler right away.
			tree.Focus();
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			var dc = this.DataContext as SelectiveSyncViewModel;
			// Without a view model there is nothing to save, so the dialog closes as Exit.
			if (dc == null)
			{
				close(ModalDialogResult.Exit, false);
				return;
			}

			// SetSelectiveSyncCommand checks the path itself where one is needed (sync not yet on,
			// something selected); on failure the dialog stays open. A syncing tresor keeps its folder.
			dc.SetSelectiveSyncCommand.Execute(this);
		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			close(ModalDialogResult.No, false);
		}

		private void _this_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				close(ModalDialogResult.Exit, false);
			}
		}

		private void CancelButton_Click(object sender, RoutedEventArgs e)
		{
			close(ModalDialogResult.No, false);
		}

		private void tree_Expanded(object sender, RoutedEventArgs e)
		{
			var item = e.OriginalSource as TreeViewItem;

			if (item == null)
			{
				return;
			}

			// This may be null when the expanded item has no SelectiveSyncItemViewModel; the
			// command receives it as is.
			var itemViewModel = item.DataContext as SelectiveSyncItemViewModel;

			var viewModel = this.DataContext as SelectiveSyncViewModel;
			if (viewModel == null)
				return;

			viewModel.ExpandItemCommand.Execute(itemViewModel);
		}

		/// <summary>
		/// We need to set the folderBox padding only once.
		/// </summary>
		private void folderBox_Loaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire again when the control is re-added, and each run would add the
			// prefix width once more.
			if (folderBoxSet)
				return;

			var folderBox = sender as Controls.DarkWatermarkTextBox;
			if (folderBox == null)
				return;

			// Widens the left padding by the prefix text width so typed text starts after it; for
			// example, 4 padding plus a 60-wide prefix gives 64.
			folderBox.InnerElementPadding = new Thickness(folderBox.InnerElementPadding.Left + folderPreText.ActualWidth, folderBox.InnerElementPadding.Top, folderBox.InnerElementPadding.Right, folderBox.InnerElementPadding.Bottom);

			folderBoxSet = true;
		}

		/// <summary>
		/// When the folderBox contains really long values, we need to scroll the content, so the user can see at least the last N characters instead of the first N.
		/// </summary>
		private void folderBox_TextboxContentChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			folderScrollToEnd();
		}

		/// <summary>
		/// Takes the cursor to the end of the input area.
		/// </summary>
		private void folderScrollToEnd()
		{
			// Only scrolls when the box is unfocused, so the caret is not moved while the user
			// edits.
			if (!folderBox.IsFocused)
			{
				folderBox.CaretIndex = folderBox.Text.Length;
				Rect rec = folderBox.GetRectFromCharacterIndex(folderBox.CaretIndex);
				folderBox.ScrollToHorizontalOffset(rec.Right);
			}
		}

		private void chcSyncAll_Click(object sender, RoutedEventArgs e)
		{
			configureSyncMode(SelectiveSyncMode.SyncAll);
		}

		private void chckSelective_Click(object sender, RoutedEventArgs e)
		{
			configureSyncMode(SelectiveSyncMode.SelectiveSync);
		}

		private void configureSyncMode(SelectiveSyncMode mode)
		{
			if (this.DataContext is SelectiveSyncViewModel)
			{
				(this.DataContext as SelectiveSyncViewModel).UpdateSelectiveSyncMode(mode);
			}
		}

		private void chkSyncOff_Click(object sender, RoutedEventArgs e)
		{
			configureSyncMode(SelectiveSyncMode.SyncNone);
		}

		private void close(ModalDialogResult res, bool isblocking = false)
		{
			HostWindow.ReportBlockingDialogResultAndClose(res, this);
			Closed?.Invoke(isblocking);
		}

		public IModalDialogHandler HostWindow { get; set; }

		public void ForceClose(bool blockingClose)
		{
			// A forced close reports Exit and always raises Closed with false, whatever
			// blockingClose says.
			close(ModalDialogResult.Exit);
		}

		public bool CanClose()
		{
			return false;
		}

		public int IsTopAligned()
		{
			return 20;
		}

		public event Action<bool> Closed;

		public void Close(ModalDialogResult result)
		{
			close(result);
		}
	}
}
