/*
 * Code-behind that links the checkbox, expiration text and expiry input to the ExpirationViewModel
 * held in DataContext. Ticking the checkbox moves focus into the input, and clicking the text
 * ticks the checkbox. When the input reports its maximum, the view model's IsLimitExceeded is set.
 */
using System.Windows;
using System.Windows.Input;
using WinGuiV5.ViewModel.Controls;

namespace WinGuiV5.Controls
{
	/// <summary>
	///  Control that must be used togather with a view model, backed by ExpirationViewModel
	/// </summary>
	public partial class ExpirationControl
	{
		

		public ExpirationControl()
		{
			InitializeComponent();
		}

		private void EnableExpirationCheckBox_OnClick(object sender, RoutedEventArgs e)
		{
			if (EnableExpirationCheckBox.IsChecked != true)
				return;

			ExpireBox.ReceiveFocus();

		}

		/// <summary>
		/// Does nothing unless DataContext is an ExpirationViewModel with IsToggleEnabled set to
		/// true.
		/// </summary>
		private void ExpirationText_OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			var viewModel = DataContext as ExpirationViewModel;

			if (viewModel == null || !viewModel.IsToggleEnabled)
				return;
			EnableExpirationCheckBox.IsChecked = true;
		}

		private void ExpireBox_OnMaximumHit(object sender, System.EventArgs e)
		{
			var viewModel = DataContext as ExpirationViewModel;
			if (viewModel == null)
				return;
			viewModel.IsLimitExceeded = true;
		}
	}
}
