/*
 * Base for navigable views that own a model and a view model. Setting Model assigns the
 * DataContext, either at once from the model or later through its asynchronous lazy creator.
 * OnNavigatedToAsync initializes the model once, runs the view model's navigated-to hooks while it
 * is marked busy, applies any focus request, and then calls InitializeView. Unloading the control
 * runs the navigated-from hooks without waiting for them.
 */
using GalaSoft.MvvmLight;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.NavigationParameters;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

namespace WinGuiV5.View
{
    public class ViewBase : UserControl
    {
        private ICreatableModel _model;

        public bool IsSubPage { get; protected set; }

        /// <summary>
        /// A lazy creator's view model arrives asynchronously, so DataContext may still be unset
        /// just after the setter returns; a null model clears DataContext.
        /// </summary>
        public ICreatableModel Model
        {
            get => _model;
            protected set
            {
                _model = value;
                if (_model is ILazyViewModelCreator)
                    TaskUtilities.FireAndForgetQuietAsync(GetLazyViewModelAsync());
                else
                    DataContext = _model?.GetViewModel();
            }
        }

        private async Task GetLazyViewModelAsync()
        {
            if (!(_model is ILazyViewModelCreator cre))
                return;

            var viewModel = await cre.GetLazyViewModel();

            DataContext = viewModel;
            viewModel.RaisePropertyChanged(nameof(GetLazyViewModelAsync));
        }

        /// <summary>
        /// A direct cast: DataContext must be null or a VMBase, or this property throws.
        /// </summary>
        public VMBase ViewModel => (VMBase)DataContext;

        public object NavigationParameter { get; set; }

        public ViewBase()
        {
            // Unloaded is the only trigger for the navigated-from hooks.
            Unloaded += ViewBase_Unloaded;
        }

        private void ViewBase_Unloaded(object sender, RoutedEventArgs e)
        {
            TaskUtilities.FireAndForgetQuietAsync(OnNavigatedFromAsync());
        }

        private void InitializeModel()
        {
            Model?.Let(model =>
            {
                // IsInitialized is set before Initialize runs, so later calls skip initialization
                // even if Initialize throws.
                if (!model.IsInitialized)
                {
                    ViewModel?.Let(vm => vm.IsBusy = true);
                    model.IsInitialized = true;
                    model.Initialize(GetNavigationParameterAsModelInputParameter());
                    ViewModel?.Let(vm => vm.IsBusy = false);
                }

                // Covers a lazy model whose view model has not yet arrived by assigning the
                // model's synchronous view model.
                if (ViewModel == null)
                    DataContext = model.GetViewModel();
            });
        }

        protected virtual void InitializeView()
        {
        }

        public async Task OnNavigatedToAsync()
        {
            InitializeModel();
            // When there is no view model, the null from the conditional call is replaced with a
            // completed task so the await still works.
            await (ViewModel?.Let(async vm =>
            {
                vm.IsBusy = true;

                await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
                {
                    vm.OnNavigatedTo(NavigationParameter);
                    await vm.OnNavigatedToAsync(NavigationParameter);
                });

                vm.IsBusy = false;
            }) ?? Task.CompletedTask);

            if (NavigationParameter is FocusFieldNavigationParameter focusFieldNavigationParameter)
            {
                (this as IFocusableWindow)?
                    .FocusField(focusFieldNavigationParameter.FocusableField,
                        focusFieldNavigationParameter.SelectAll);
            }

            InitializeView();
        }

        private async Task OnNavigatedFromAsync()
        {
            if (ViewModel == null)
                return;

            await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
            {
                ViewModel.OnNavigatedFrom(NavigationParameter);
                await ViewModel.OnNavigatedFromAsync(NavigationParameter);
            });
        }

        /// <summary>
        /// A null parameter gives empty inputs, and a parameter of the right type is returned as
        /// is. Any other type gives empty inputs, or an exception when forceTypeCheck is true.
        /// </summary>
        protected IModelInputParameters GetNavigationParameterAsModelInputParameter(
            [SuppressMessage("ReSharper", "FlagArgumentAsMethod")]
            bool forceTypeCheck = false)
        {
            if (NavigationParameter == null)
                return new EmptyModelInputParameters();

            if (NavigationParameter is IModelInputParameters)
                return NavigationParameter as IModelInputParameters;

            if (forceTypeCheck)
            {
                throw new Exception("NavigationParameter does not implement IModelInputParameters. NavigationParameter: " +
                    NavigationParameter.GetType().FullName + ", View: " + GetType().FullName + ".\n");
            }

            return new EmptyModelInputParameters();
        }
    }
}
