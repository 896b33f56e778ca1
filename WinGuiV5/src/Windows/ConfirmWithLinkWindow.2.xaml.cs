/*
 * Confirmation dialog content hosted by an IModalDialogHandler. The OK button, the Cancel button,
 * ForceClose and Close all route through close, which reports Ok or Cancel to HostWindow and then
 * raises Closed, so HostWindow must be set before any of them runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace WinGuiV5.Windows
{
	/// <summary>
	/// Interaction logic for ConfirmWithLinkWindow.xaml
	/// </summary>
	public partial class ConfirmWithLinkWindow : UserControl, IQuestionDialogUserControl
	{
		public ConfirmWithLinkWindow()
		{
			InitializeComponent();
		}

		private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
		{
			
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			close(true);
		}

		private void close(bool isOkay)
		{
			// The host gets the result before Closed subscribers are notified, and Closed always
			// carries false.
			HostWindow.ReportBlockingDialogResultAndClose(isOkay ? ModalDialogResult.Ok : ModalDialogResult.Cancel, this);
			Closed?.Invoke(false);
		}

		public IModalDialogHandler HostWindow { get; set; }
		public int Id { get; }
		public void ForceClose(bool blockingClose)
		{
			close(false);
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
			// Any result whose IsTrue is false is reported as Cancel.
			close(result.IsTrue());
		}

		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			close(false);
		}
	}
}
