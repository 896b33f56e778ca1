/*
 * Code-behind for the search results list that caches the SearchViewModel from DataContext and
 * passes user actions to it. Header clicks remember the last clicked header and direction, swap
 * header styles to show an arrow, and send the column and direction to SortingChanged. Selection,
 * double-click and right-click run through ErrorHandlerUtils.HandleExceptions. Each input handler
 * does nothing until a view model is set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Search.Presentation.ViewModel;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.View.ContextMenuFactory;
using WinGuiV5.ViewModel;
using WinGuiV5.ViewModel.CloudItemViewModels;
using WinGuiV5.ViewModel.Search.ViewModel;

namespace WinGuiV5.Search.UI.View
{
	public partial class SearchView
	{
		private SearchViewModel _viewModel;
		/// <summary>
		/// Null until the first header click; after that, the header that currently shows the sort
		/// arrow.
		/// </summary>
		private GridViewColumnHeader _lastHeaderClicked = null;
		private ListSortDirection _lastDirection = ListSortDirection.Ascending;

		public SearchView()
		{
			InitializeComponent();
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// The cast throws if DataContext is some other type; a null DataContext just leaves
			// the handlers inactive.
			_viewModel = (SearchViewModel) DataContext;
		}

		private void OnColumnHeaderClick(object sender, RoutedEventArgs e)
		{
			GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;

			if (headerClicked == null || headerClicked.Column == null)
			{
				return;
			}

			if (_viewModel == null)
			{
				return;
			}

			// Clicking the same header toggles the direction, and a different header starts
			// ascending. For example, clicking Modified, Modified, then Path gives ascending,
			// descending, ascending.
			ListSortDirection direction = headerClicked != _lastHeaderClicked ? ListSortDirection.Ascending :
				_lastDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;

			// On the first click the Name column is reset to its non-resizable style; later, the
			// previous header gets the plain style back. The clicked header then receives the
			// arrow style, even when it is the same header.
			if (_lastHeaderClicked == null)
			{
				NameSortingColumn.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewNotResizableColumnHeaderStyle"] as Style;
			}
			else
			{
				_lastHeaderClicked.Column.HeaderContainerStyle = App.Current.Resources["ZenlavoGridViewColumnHeaderStyle"] as Style;
			}

			string sortDirectionResource = direction == ListSortDirection.Ascending ? "ZenlavoGridViewColumnHeaderArrowUpStyle" : "ZenlavoGridViewColumnHeaderArrowDownStyle";
			headerClicked.Column.HeaderContainerStyle = App.Current.TryFindResource(sortDirectionResource) as Style;

			_lastHeaderClicked = headerClicked;
			_lastDirection = direction;

			// The column header must be a string, or the cast throws.
			_viewModel.SortingChanged(GetSortBy((string) (headerClicked.Column.Header)), direction);
		}

		private static CloudBrowserColumns GetSortBy(string header)
		{
			// Labels must match the header text exactly, including the leading spaces of the Name
			// label; unknown labels sort by Name.
			switch (header)
			{
				case "    Name":
					return CloudBrowserColumns.Name;
				case "Modified":
					return CloudBrowserColumns.ModificationDate;
				case "Path":
					return CloudBrowserColumns.Path;
			}

			return CloudBrowserColumns.Name;
		}


		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (_viewModel == null)
			{
				return;
			}

			ErrorHandlerUtils.HandleExceptions(_viewModel.SelectionChanged);
		}
		
		private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			if (_viewModel == null)
			{
				return;
			}

			ErrorHandlerUtils.HandleExceptions(() =>
			{
				// Ignores events that were not raised by a list item bound to a cloud browser item
				// view model.
				if (!(sender is ListViewItem item) ||
				    !(item.DataContext is ICloudBrowserItemViewModel vm))
				{
					return;
				}

				// For directory and tresor results, the search view model is first told it is
				// being left; file results go straight to the item's own double-click handling.
				if (vm is SearchResultDirectoryViewModel || vm is SearchResultTresorViewModel)
				{
					_viewModel.OnNavigatedFrom();
				}

				vm.HandleDoubleClick();
			});
		}

		private void OnMouseRightButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (_viewModel == null)
			{
				return;
			}

			ErrorHandlerUtils.HandleExceptions(() =>
			{
				// Opens the context menu for the item the view model reports as selected, tagged
				// with the cloud browser context-menu metrics source.
				SimpleIoc.Default.GetInstance<CloudBrowserContextMenuFactory>()
					.OpenContextMenu(_viewModel.GetSelectedItem(),
						MetricsSource.ContextMenuCloudBrowser);
			});
		}
	}
}
