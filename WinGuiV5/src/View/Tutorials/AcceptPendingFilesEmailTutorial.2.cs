/*
 * Shows a coachmark that points at the file requests button on the navigation bar, and logs user
 * actions under the flow name accept_pending_files_email. StartTutorial moves to the GUI thread.
 * There, ShowFileRequestsTab clears open coachmarks, finds the button, overlays a copy of it and
 * places a popup beside it. The popup's OK button gets FinishTour_Click through the attach and
 * detach hooks; that handler logs the action and closes everything. Cancelling logs a cancel
 * instead.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using WinGuiV5.Windows.Components;
using Grid = System.Windows.Controls.Grid;

namespace WinGuiV5.View.Tutorials
{
	public class AcceptPendingFilesEmailTutorial : FileRequestCoachmarksBase
	{
		private readonly ILogger _log;
		protected override string Flow => "accept_pending_files_email";

		private const string Step = "show_file_requests_tab";

		public AcceptPendingFilesEmailTutorial(Services.IWindowService windowService) : base(windowService.GetHost())
		{
			_log = SimpleIoc.Default.GetInstance<ILogger>();
		}

		public void StartTutorial()
		{
			// The flow creates WPF elements, so it is run on the GUI thread.
			DispatcherExtensions.RunOnGui(ShowFileRequestsTab);
		}

		private void ShowFileRequestsTab()
		{
			// Removes any coachmarks already open before showing this one.
			CloseAll();

			var navBar = GetElement("navigationBar") as NavigationBar;
			// If the bar or the button can't be found, an error is logged and no coachmark
			// appears.
			if (navBar == null)
			{
				_log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
				return;
			}

			var fileRequestsButton = GetElement(navBar.Content as Grid, "FileRequestLinksButton") as ToggleButton;
			if (fileRequestsButton == null)
			{
				_log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
				return;
			}
			var buttonLocation = GetLocation(fileRequestsButton);
			var buttonBrush = CreateVisualBrushFromItem(fileRequestsButton);
			
			// A rectangle painted with a visual brush of the button acts as a highlighted copy at
			// the button's Y position. Its Z-index is five below the popup's, so the popup draws
			// over it.
			var focusedButton = new Rectangle
			{
				Fill = buttonBrush,
				Width = fileRequestsButton.ActualWidth,
				Height = fileRequestsButton.ActualHeight,
				HorizontalAlignment = HorizontalAlignment.Left,
				VerticalAlignment = VerticalAlignment.Top,
				Margin = new Thickness(0, buttonLocation.Y, 0, 0)
			};
			Panel.SetZIndex(focusedButton, int.MaxValue - 15);

			var title = Resources.AcceptPendingFilesEmailTutorial_ShowFileRequestsTab_Title;
			var message = Resources.AcceptPendingFilesEmailTutorial_ShowFileRequestsTab_Message;
			var okButton = Resources.WhatsNew_Okay;

			// OkButtonOverride and OkButtonClickRemove attach and detach FinishTour_Click on the
			// OK button, and Cancel is passed as the last argument.
			var popupContent = GenerateContent(title, message, okButton, 0, OkButtonOverride, OkButtonClickRemove, null, null, true, false, null, 0, 0, false, true, false, null, null, false, 0, Cancel);
			popupContent.HorizontalAlignment = HorizontalAlignment.Left;
			popupContent.VerticalAlignment = VerticalAlignment.Top;
			popupContent.MinWidth = 360;
			popupContent.MaxWidth = 360;
			popupContent.MinHeight = 200;
			popupContent.Height = 200;
			popupContent.MaxHeight = 350;
			popupContent.ArrowDirection = PopupArrowDirection.Left;
			popupContent.ArrowMargin = new Thickness(0, -48, -1, 0);
			Panel.SetZIndex(popupContent, int.MaxValue - 10);

			// The popup sits 180 from the left and 80 above the button's top; for a button at Y
			// 300, the popup's top edge lands at 220.
			popupContent.Margin = new Thickness(180, buttonLocation.Y - 80, 0, 0);
			LogAction(Step, 1, 1, Action.PopoverAppeared);

			ShowContent(popupContent, focusedButton);

		}

		private void OkButtonOverride(Button btn)
		{
			btn.Click += FinishTour_Click;
		}

		private void OkButtonClickRemove(Button btn)
		{
			btn.Click -= FinishTour_Click;
		}

		private void Cancel()
		{
			LogAction(Step, 1, 1, Action.Cancelled);
		}

		private void FinishTour_Click(object sender, RoutedEventArgs e)
		{
			LogAction(Step, 1, 1, Action.ActionPerformed);
			CloseAll();
		}
	}
}
