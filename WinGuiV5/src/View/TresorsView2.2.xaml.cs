/*
 * Code-behind for the second tresors page, a cloud browser view whose key and drag events go
 * straight to the handlers it inherits from CloudBrowserViewBase. The constructor builds a new
 * TresorsPage2ViewModel and sets it both as DataContext and as the typed ViewModel override.
 * GetToolbar hands back the page's own toolbar element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel;

// ReSharper disable once CheckNamespace

namespace WinGuiV5.View
{
	/// <summary>
	/// Interaction logic for TresorsView2.xaml
	/// </summary>
	public partial class TresorsView2 : CloudBrowserViewBase
	{
		protected override TresorsPage2ViewModel ViewModel { get; }

		protected override Components.CloudBrowserToolbar GetToolbar()
		{
			return this.Toolbar;
		}

		public TresorsView2()
		{
			this.InitializeComponent();
			IsSubPage = true;

			DataContext = ViewModel = IocExtensions.GetNewInstance<TresorsPage2ViewModel>(SimpleIoc.Default);
		}

		private void TresorsView2_OnKeyUp(object sender, KeyEventArgs e)
		{
			OnKeyUp(sender, e);
		}

		private void TresorsView2_OnKeyDown(object sender, KeyEventArgs e)
		{
			OnKeyDown(sender, e);
		}

		private void TresorsView2_OnDrop(object sender, DragEventArgs e)
		{
			OnDrop(sender, e);
		}

		private void TresorsView2_OnDragOver(object sender, DragEventArgs e)
		{
			OnDragOver(sender, e);
		}

		private void TresorsView2_OnDragLeave(object sender, DragEventArgs e)
		{
			OnDragLeave(sender, e);
		}

		private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// Keyboard focus is cleared before the history command runs, taking focus out of any
			// field that held it.
			Keyboard.ClearFocus();
			// The mouse's back and forward buttons step through the browsing history.
			ViewModel.NavigateInHistoryCommand.Execute(e);
		}
	}
}
