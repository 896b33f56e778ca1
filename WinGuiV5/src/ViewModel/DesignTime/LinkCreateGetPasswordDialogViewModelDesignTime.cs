/*
 * Gives the password dialog a sample settings view model so its bindings have data at design time.
 */
using WinGuiV5.ViewModel.Share;

namespace WinGuiV5.ViewModel.DesignTime
{
	internal class LinkCreateGetPasswordDialogViewModelDesignTime : LinkCreateGetPasswordDialogViewModel
	{
		/// <summary>
		/// Created when the dialog view model is constructed, so ViewModel is never null unless
		/// null is assigned to it.
		/// </summary>
		private CreateLiveLinksViewModel _viewModel = new CreateLiveLinksViewModelDesignTime();

		/// <summary>
		/// Passes null as the base constructor's only argument.
		/// </summary>
		public LinkCreateGetPasswordDialogViewModelDesignTime() : base(null)
		{
		}

		public CreateLiveLinksViewModel ViewModel
		{
			get { return _viewModel; }
			set
			{
				// The static object.Equals handles null on either side before calling the instance
				// Equals method.
				if (Equals(_viewModel, value)) return;

				_viewModel = value;
				NotifyPropertyChanged(nameof(ViewModel));
			}
		}
	}
}
