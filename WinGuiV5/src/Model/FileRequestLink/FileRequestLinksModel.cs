/*
 * Connects the file-request-links view model to the shared additional-content selector. Initialize
 * runs once until Dispose. It registers this model as selectable, shows the global skeleton panel,
 * closes the other-uploads tutorial, subscribes to selection changes and starts loading the view
 * model in the background. Each selection change then either restores the global panel, when
 * nothing is selected, or raises SelectionChanged with the selected item. Reinit reapplies the
 * current selection before refreshing the view model.
 */
using System;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;
using WinGuiV5.Windows.SelectedContents;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.FileRequestLink
{
    public sealed class FileRequestLinksModel : ZenlavoModelBase, ISelectedContentHost, ICreatableModel, IDisposable, ICacheableModel, IInitializableModel
	{
		private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IAdditionalContentSwitcherService _additionalContentSwitcherService;

        private readonly FileRequestLinksViewModel viewModel;
		/// <summary>
		/// Created in Initialize and reused whenever the view model has no selected item.
		/// </summary>
		private GlobalSelectedSkeleton globalAdditionalContent;

        public FileRequestLinksModel()
        {
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _additionalContentSwitcherService = SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>();

            viewModel = new FileRequestLinksViewModel();
        }

		private void UpdateSelection()
		{
			if (viewModel.SelectedItem == null)
				_additionalContentSwitcherService.Selectioner.ChangeSelected(globalAdditionalContent);
			else
				SelectionChanged?.Invoke(viewModel.SelectedItem);
		}

		/// <summary>
		/// Delegates to the view model's currently selected link.
		/// </summary>
		public ISelectedContentOperator GetSelectedContent()
		{
			return viewModel.GetSelectedLink();
		}

		public event Action<ISelectedContentOperator> SelectionChanged;

		public object GetViewModel()
		{
			return viewModel;
		}

        public bool InitializationStarted { get; private set; }

        public void Initialize(IModelInputParameters parameters)
		{
			// A repeated call does nothing until Dispose resets the flag.
			if(InitializationStarted)
				return;

			InitializationStarted = true;
			_additionalContentSwitcherService.Selectioner.RegisterSelectable(this);

			globalAdditionalContent = new GlobalSelectedSkeleton(SkeletonType.FileRequestLink);
			// The global panel is shown right away, because no link can be selected before loading
			// starts.
			_additionalContentSwitcherService.Selectioner.ChangeSelected(globalAdditionalContent);

			_userSpecificObjectsService.UserSpecificObjects.OtherUploadsTutorial?.CloseAll();

			viewModel.SelectionChanged += ViewModel_SelectionChanged;

			// Not awaited, so Initialize returns before the view model has finished loading.
			TaskUtilities.FireAndForgetBackgroundAsync(viewModel.InitializeAsync());
		}

		private void ViewModel_SelectionChanged()
		{
			UpdateSelection();
		}

		public void Dispose()
		{
			// Resetting the flag allows a later Initialize call to run the whole setup again.
			InitializationStarted = false;
			viewModel.SelectionChanged -= ViewModel_SelectionChanged;
			viewModel.Dispose();
		}

		/// <summary>
		/// Plain settable flags; nothing in this class reads or sets them.
		/// </summary>
		public bool IsActive { get; set; }
		public bool IsInitialized { get; set; }

		public void Reinit(IModelInputParameters parameters)
		{
			// The selection is pushed to the selector first, then the view model is refreshed.
			UpdateSelection();
			viewModel.Reinit();
		}
	}
}
