/*
 * Lists items with invalid names inside a modal dialog host. Clicking an item's row runs that
 * item's RenameItemCommand with this control as parameter, and editing text sets the window view
 * model's IsAutoCorrectedVisible to false. Closing, including ForceClose, reports the result to
 * HostWindow and raises Closed with false.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
	public partial class ResolveInvalidNamesWindow : UserControl, IQuestionDialogUserControl
	{
		public int Id { get; } = DialogHelpers.GetId();

		public ResolveInvalidNamesWindow()
		{
			InitializeComponent();
		}

		public IModalDialogHandler HostWindow { get; set; }


		public void ForceClose(bool blockingClose)
		{
			Close(ModalDialogResult.Exit);
		}

		public bool CanClose()
		{
			return true;
		}

		public int IsTopAligned()
		{
			return 20;
		}

		public event Action<bool> Closed;

		public void Close(ModalDialogResult result)
		{
			HostWindow.ReportBlockingDialogResultAndClose(result, this);
			Closed?.Invoke(false);
		}

		private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var dc = (sender as Grid)?.DataContext as InvalidItemNameViewModel;
			if (dc == null)
			{
				return;
			}

			dc.RenameItemCommand.Execute(this);
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			(this.DataContext as ResolveInvalidNamesViewModel).IsAutoCorrectedVisible = false;
		}
	}
}
