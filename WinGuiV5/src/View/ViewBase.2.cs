/*
 * Base user control for navigable pages. It ties a view to its model and view model and drives the
 * navigation lifecycle. Assigning Model sets DataContext to the model's view model, either at once
 * or, for a lazy creator, when creation completes. OnNavigatedToAsync initializes the model once,
 * runs the view model's navigated-to hooks with IsBusy set, applies any focus request and finally
 * calls InitializeView for subclasses. Unloading runs the navigated-from hooks without waiting for
 * them.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.NavigationParameters;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

// ReSharper disable once CheckNamespace
namespace WinGuiV5.View
{
	public class ViewBase : UserControl
	{
		public bool IsSubPage { get; protected set; }

		private ICreatableModel _model;

		public ICreatableModel Model
		{
			get => _model;
			// A null model clears DataContext. A lazy creator leaves DataContext unchanged until
			// its view model arrives.
			protected set
			{
				_model = value;

				if (_model is ILazyViewModelCreator)
				{
					GetLazyViewModelAsync().FireAndForgetQuietAsync();
				}
				else
				{
					DataContext = _model?.GetViewModel();
				}
			}
		}

		private async Task GetLazyViewModelAsync()
		{
			if (_model is not ILazyViewModelCreator vmCreator)
			{
				return;
			}

			var viewModel = await vmCreator.GetLazyViewModel();
			DataContext = viewModel;
			viewModel.RaisePropertyChanged(nameof(GetLazyViewModelAsync));
		}

		/// <summary>
		/// This is a direct cast, so DataContext must be a VMBase or null; any other value makes
		/// this getter throw.
		/// </summary>
		public VMBase ViewModel => (VMBase)DataContext;

		public object NavigationParameter { get; set; }
		
		public ViewBase()
		{
			Unloaded += ViewBase_Unloaded;
		}

		private void ViewBase_Unloaded(object sender, System.Windows.RoutedEventArgs e)
		{
			WinGuiV5.Utilities.TaskUtilities.FireAndForgetQuietAsync(OnNavigatedFromAsync());
		}

		private void InitializeModel()
		{
			Model?.Let(model =>
				{
					if (!model.IsInitialized)
					{
						// Set IsBusy when model is Initializing
						ViewModel?.Let(vm => vm.IsBusy = true);

						// IsInitialized is set before Initialize runs, so a later navigation to
						// the same model skips initialization.
						model.IsInitialized = true;

						// This code is here, so the ViewModel.Initialize in generic and the ModelBase.Initialize is cleaner because no casting need to be done
						model.Initialize(GetNavigationParameterAsModelInputParameter());
						ViewModel?.Let(vm => vm.IsBusy = false);
					}

					// DataContext is filled only when nothing has set a view model yet, for
					// example through the Model setter.
					if (ViewModel == null)
					{
						DataContext = model.GetViewModel();
					}
				}
			);
		}

		protected virtual void InitializeView() { }

		public async Task OnNavigatedToAsync()
		{
			// Model could change
			InitializeModel();

			// With no view model, a completed task is awaited so the rest of the method still
			// runs.
			await (ViewModel?.Let(async vm =>
			{
				vm.IsBusy = true;
				await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
				{
					vm.OnNavigatedTo(NavigationParameter);
					await vm.OnNavigatedToAsync(NavigationParameter).ConfigureAwait(true);
				});
				vm.IsBusy = false;
			}) ?? WinGuiV5.Utilities.TaskExtensions.CompletedTask);

			// UI change if necessary
			if (NavigationParameter is FocusFieldNavigationParameter focusField)
			{
				if (this is IFocusableWindow focusableWindow)
				{
					focusableWindow.FocusField(focusField.FocusableField, focusField.SelectAll);
				}
			}

			InitializeView();
		}

		private async Task OnNavigatedFromAsync()
		{
			if (ViewModel == null)
			{
				return;
			}

			await ErrorHandlerUtils.HandleExceptionsAsync(async () =>
			{
				ViewModel.OnNavigatedFrom(NavigationParameter);
				await this.ViewModel.OnNavigatedFromAsync(NavigationParameter);
			});
		}

		/// <summary>
		/// A null or non-matching parameter yields an EmptyModelInputParameters. With
		/// forceTypeCheck, a non-null parameter of another type throws instead, naming both the
		/// parameter's type and the view's type.
		/// </summary>
		protected IModelInputParameters GetNavigationParameterAsModelInputParameter(bool forceTypeCheck = false)
		{
			if (NavigationParameter == null)
			{
				return new EmptyModelInputParameters();
			}
			
			if (NavigationParameter is IModelInputParameters parameters)
			{
				return parameters;
			}

			if (forceTypeCheck)
			{
				throw new Exception($"NavigationParameter does not implement IModelInputParameters. NavigationParameter: {NavigationParameter.GetType().FullName}, View: {this.GetType().FullName}.\n");
			}

			return new EmptyModelInputParameters();
		}
	}
}
