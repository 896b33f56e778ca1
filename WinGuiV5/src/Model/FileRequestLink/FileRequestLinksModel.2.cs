/*
 * Hosts the file request links view model and links its selection to the shared side-content
 * selector. Initialize registers this model as selectable, shows a global skeleton, closes a
 * tutorial, subscribes to the view model's selection and starts its async initialization in the
 * background. After that, every selection change either reverts to the skeleton or raises
 * SelectionChanged with the selected item. Dispose unsubscribes and disposes the view model.
 * Reinit replays the current selection and reinitializes the view model.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.FileRequestLink;
using WinGuiV5.Windows.SelectedContents;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.Model.FileRequestLink
{
    public sealed class FileRequestLinksModel : ZenlavoModelBase, ISelectedContentHost, ICreatableModel
    {
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly IAdditionalContentSwitcherService _additionalContentSwitcherService;
        private readonly FileRequestLinksViewModel viewModel;

        public bool InitializationStarted { get; private set; }

        public bool IsInitialized { get; set; }
        /// <summary>
        /// Created in Initialize; shown whenever nothing is selected in the view model.
        /// </summary>
        private GlobalSelectedSkeleton globalAdditionalContent;

        public FileRequestLinksModel()
        {
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();
            _additionalContentSwitcherService = SimpleIoc.Default.GetInstance<IAdditionalContentSwitcherService>();
            viewModel = new FileRequestLinksViewModel();
        }

        /// <summary>
        /// No selected item means the global skeleton is pushed to the selector, and
        /// SelectionChanged is not raised.
        /// </summary>
        private void UpdateSelection()
        {
            if (viewModel.SelectedItem == null)
            {
                _additionalContentSwitcherService.Selectioner.ChangeSelected(globalAdditionalContent);
                return;
            }

            SelectionChanged?.Invoke(viewModel.SelectedItem);
        }

        public ISelectedContentOperator GetSelectedContent()
        {
            return this.viewModel.GetSelectedLink();
        }

        public event Action<ISelectedContentOperator> SelectionChanged;

        public object GetViewModel()
        {
            return this.viewModel;
        }

        public void Initialize(IModelInputParameters parameters)
        {
            // Guards against repeated setup, such as a second selectable registration or a second
            // event subscription.
            if (InitializationStarted)
            {
                return;
            }

            InitializationStarted = true;

            _additionalContentSwitcherService.Selectioner.RegisterSelectable(this);
            globalAdditionalContent = new GlobalSelectedSkeleton(SkeletonType.FileRequestLink);
            _additionalContentSwitcherService.Selectioner.ChangeSelected(globalAdditionalContent);

            _userSpecificObjectsService.UserSpecificObjects.OtherUploadsTutorial?.CloseAll();

            this.viewModel.SelectionChanged += ViewModel_SelectionChanged;

            // Not awaited, so Initialize returns before the view model has loaded.
            this.viewModel.InitializeAsync().FireAndForgetBackgroundAsync();
        }

        private void ViewModel_SelectionChanged()
        {
            UpdateSelection();
        }

        public void Dispose()
        {
            // Clearing the flag lets a later Initialize run its setup again.
            InitializationStarted = false;
            viewModel.SelectionChanged -= ViewModel_SelectionChanged;
            this.viewModel.Dispose();
        }

        public bool IsActive { get; set; }

        public void Reinit(IModelInputParameters parameters)
        {
            // Re-applies the current selection before the view model reinitializes.
            UpdateSelection();
            this.viewModel.Reinit();
        }
    }
}
