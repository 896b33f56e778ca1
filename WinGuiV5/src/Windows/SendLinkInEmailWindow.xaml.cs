/*
 * Runs the link-sharing view that a LinkCreatedViewModel drives. On load it hands the view model a
 * SetFocus callback, the cancel button runs CancelCommand, and each send-method button runs its
 * own item's SelectCommand. Clicks and text changes in a text box focus it and select its whole
 * content.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.Share.Refactor.LiveLink;

namespace WinGuiV5.Windows
{
	/// <summary>
	/// Interaction logic for SendLinkInEmailWindow.xaml
	/// </summary>
	public partial class SendLinkInEmailWindow : UserControl
	{
		public SendLinkInEmailWindow()
		{
			InitializeComponent();
			Loaded += SendLinkInEmailWindow_Loaded;
		}

		private void SendLinkInEmailWindow_Loaded(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as LinkCreatedViewModel;
			if (viewModel != null)
			{
				viewModel.SetFocus = () =>
				{
					SelectAllLink(this, new EventArgs());
				};
			}
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			((sender as Button)?.DataContext as LinkSendMethodViewModel)?.SelectCommand.Execute(null);
		}

		private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var tb = sender as TextBox;
			// A first click on an unfocused box is swallowed and turned into focus, so default
			// click handling can't move the caret and drop the selection.
			if (tb != null && !tb.IsKeyboardFocusWithin)
			{
				e.Handled = true;
				tb.Focus();
			}
		}

		private async void SelectAllLink(object sender, EventArgs e)
		{
			var tb = sender as TextBox;
			if (tb == null)
			{
				return;
			}
			tb.SelectAll();
			tb.Focus();
			// After 150 ms, if the box shows no active selection, keyboard focus and select-all
			// are applied once more.
			await Task.Delay(150);
			if (!tb.IsSelectionActive)
			{
				Keyboard.Focus(tb);
				tb.SelectAll();
				tb.Focus();
			}
		}

		private void cancelBtn_Click(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as LinkCreatedViewModel;
			if (viewModel == null)
				return;
			viewModel.CancelCommand.Execute(this);
		}

		private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			var tb = sender as TextBox;

			if (tb != null && !tb.IsKeyboardFocusWithin)
			{
				e.Handled = true;
				tb.Focus();
			}
			SelectAllLink(sender, e);
		}
	}
}
