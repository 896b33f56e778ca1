/*
 * Code-behind for a page that shows a tresor list beside a cloud browser. It resizes the list
 * column as the page width changes, forwards file drops from the list component's grid to the main
 * window view model, and turns Ctrl+V into a clipboard paste. The constructor sets a fresh
 * TresorsPageViewModel as DataContext and wires Loaded and Unloaded. Loaded attaches the size and
 * drag handlers and runs a first layout pass, and Unloaded detaches them, so handlers don't pile
 * up across load cycles. Changing the sort re-sorts the list and stores the chosen mode in global
 * settings.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AttachedBehaviors;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows;
using Drag = System.Windows.DragDrop;
using Cursors = System.Windows.Input.Cursors;

namespace WinGuiV5.View
{
	/// <summary>
	/// Interaction logic for TresorsView.xaml
	/// </summary>
	public partial class TresorsView : ViewBase
	{
		/// <summary>
		/// Null whenever DataContext is not a TresorsPageViewModel.
		/// </summary>
		public TresorsPageViewModel VM => DataContext as TresorsPageViewModel;

		public TresorsView()
		{
			InitializeComponent();
			IsSubPage = true;

			DataContext = IocExtensions.GetNewInstance<TresorsPageViewModel>(SimpleIoc.Default);
			Loaded += TresorsView_Loaded;
			Unloaded += TresorView_Unloaded;

			PreviewKeyUp += TresorsView_PreviewKeyUp;
		}

		/// <summary>
		/// Ctrl+V is detected on key release. The V key comes from the event, while Ctrl is read
		/// from the live keyboard state, so either Ctrl key must still be held when V is released.
		/// </summary>
		private void TresorsView_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if(e.Key == System.Windows.Input.Key.V)
			{
				if(System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) || System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
				{
					// The paste is not awaited. It passes a default TresorId and an empty string
					// as they stand, tagged with MetricsSource.Shortcut.
					SimpleIoc.Default.GetInstance<IMoveCopyService>().PasteFromClipboardAsync(new Zenlavo.AsyncCore.ManagedWrapper.TresorId(), string.Empty, MetricsSource.Shortcut).FireAndForgetQuietAsync();
				}
			}
		}

		private void OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs args)
		{
			// Equal widths count as shrinking, so only real growth makes UpdateSize reserve
			// Consts.MinWidthCloudBrowser instead of the cloud browser's current width.
			UpdateSize(args.NewSize.Width, args.NewSize.Width <= args.PreviousSize.Width);
		}

		/// <summary>
		/// Caps the first grid column so that the operations grid and the cloud browser still fit,
		/// then fixes the column at its rendered width. Example: a container of 1200 with an
		/// operations grid of 200 gives general 1000. While shrinking with the cloud browser at
		/// 600, max = min(400, Consts.MaxWidthTresorList).
		/// </summary>
		private void UpdateSize(double containerActualWidth, bool isShrinking = true)
		{
			var cloudBrowserWidth = cloudBrowser.ActualWidth;
			var general = containerActualWidth - selectedContentOperationsGrid.ActualWidth;

			var columnDef = gridContainer.ColumnDefinitions[0];
			var max = Math.Min(general - (isShrinking ? cloudBrowserWidth : Consts.MinWidthCloudBrowser), Consts.MaxWidthTresorList);

			// The 0.1 tolerance skips reassigning MaxWidth when it already matches within
			// rounding.
			if (Math.Abs(columnDef.MaxWidth - max) > 0.1)
			{
				columnDef.MaxWidth = max;
			}

			// Turns a star or auto width into a fixed pixel width equal to what is rendered now,
			// so the column keeps its current size from here on.
			if (Math.Abs(columnDef.Width.Value - columnDef.ActualWidth) > 0.1)
			{
				columnDef.Width = new GridLength(columnDef.ActualWidth);
			}
		}

		private void TresorsView_Loaded(object sender, RoutedEventArgs e)
		{
			// These handlers are attached here rather than in the constructor so that
			// TresorView_Unloaded can detach them and a later load can attach them again.
			SizeChanged += OnSizeChanged;

			// Drops are caught on the list component's grid, not on this view itself.
			tresorListComponentSplit.mainWindowGrid.DragLeave += Window_DragLeave;
			tresorListComponentSplit.mainWindowGrid.Drop += Window_Drop;

			// This makes sure the comboBox displays a value

			if(sortByCombo.Items.Count > 0 && sortByCombo.SelectedIndex < 0)
			{
				sortByCombo.SelectedIndex = 0;
			}

			// First layout pass at load. It uses the default isShrinking of true, so the cloud
			// browser's current width is reserved.
			UpdateSize(ActualWidth);
		}

		protected override void InitializeView()
		{
			// ViewBase.OnNavigatedToAsync calls this as its last step, after the view model has
			// handled navigation.
			cloudBrowser.InitializeView();
		}

		private void TresorView_Unloaded(object sender, RoutedEventArgs e)
		{
			SizeChanged -= OnSizeChanged;
			tresorListComponentSplit.mainWindowGrid.DragLeave -= Window_DragLeave;
			tresorListComponentSplit.mainWindowGrid.Drop -= Window_Drop;
		}

		private void Window_DragLeave(object sender, DragEventArgs e)
		{
			(Application.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();
			AllowDrop = true;
		}

		private void Window_Drop(object sender, DragEventArgs e)
		{
			AllowDrop = true;
			(Application.Current.MainWindow as WindowHost)?.DeactivateDragDropTooltip();

			string[] filePaths;

			try
			{
				filePaths = e.Data.GetData(DataFormats.FileDrop) as string[];
			}
			catch (Exception)
			{
				//Note: Normally when a file is draged and dropped to the Application 
				//direectly from chrome or edge browser format passed is not what we expect
				//and TryGet method throws an exception. 
				//https://docs.microsoft.com/en-gb/previous-versions/visualstudio/visual-studio-2010/system.runtime.interopservices.comtypes.idataobject.trygetdata
				//The TryGetData method sends a GetObject(FORMATETC) to the underlying COM interface. If the underlying COM method succeeds, this method returns the resulting medium.
				//If the GetObject(FORMATETC) method returns an HRESULT other than EXE_S_OK, the method throws an exception.
				return;
			}

			// A drop that carries no file list, such as plain text, ends here.
			if (filePaths == null)
				return;

			if ((DataContext as TresorsPageViewModel) is not { } vm)
				return;

			if (vm.MainWindowVm is not {} mainWindowVm)
				return;

			// The dropped paths go to the main window view model's command. Nothing happens if
			// either view model is missing.
			mainWindowVm.HandleDroppedFilesCommand.Execute(filePaths);
		}

		private void EmptyView_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Clicking the empty placeholder runs the NewTresor command, if one exists, tagged
			// MetricsSource.Empty.
			VM.TresorsVm
                ?.NewTresor?.Execute(MetricsSource.Empty);
		}

		private void ZenlavoComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if((DataContext as TresorsPageViewModel) is not { } vm)
				return;

			vm.TresorsVm.ReSort();

			// SortMode is read after ReSort and captured before Task.Run. The background write
			// therefore stores the mode the list was just sorted by, without touching the view
			// model from another thread.
			var modeNow = vm.TresorsVm.SortMode;
			Task.Run(() => App.Current.Global.GlobalSpecificData.SortMode = modeNow).FireAndForgetQuietAsync();
		}

		private void sortHover_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Clicking the hover area opens the sort combo's drop-down, or closes it if it is
			// already open.
			sortByCombo.IsDropDownOpen = !sortByCombo.IsDropDownOpen;
		}

		private void UploadButton_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			if (sender is not HoverButton hoverButton || hoverButton.ContextMenu == null)
				return;

			// A ContextMenu sits outside the button's visual tree and does not inherit its
			// DataContext, so the button's DataContext is copied before opening. Setting Handled
			// stops the click from bubbling further.
			hoverButton.ContextMenu.DataContext = hoverButton.DataContext;
			hoverButton.ContextMenu.IsOpen = true;
			e.Handled = true;
		}
	}
}
