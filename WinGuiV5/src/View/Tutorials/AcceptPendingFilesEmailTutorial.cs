/*
 * Shows a one-step coachmark that points at the file-request links tab in the navigation bar and
 * records when it appears, is cancelled or is acknowledged. StartTutorial moves the work onto the
 * GUI thread, where ShowFileRequestsTab first closes other coachmarks, then finds the tab button.
 * It draws a live copy of the button at the same spot, builds a fixed-size popup beside it, and
 * shows both through the base class. Clicking the popup's OK button logs completion and closes
 * everything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Localization;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    public class AcceptPendingFilesEmailTutorial : FileRequestCoachmarksBase
    {
        protected override string Flow => "accept_pending_files_email";
        /// <summary>
        /// Resolved from the shared container in the constructor rather than injected, so an
        /// ILogger must be registered before this class is built.
        /// </summary>
        private readonly ILogger _log;

        /// <summary>
        /// Step name passed to every LogAction call; this tour has a single step, hence the "1, 1"
        /// step and total counts.
        /// </summary>
        private const string Step = "show_file_requests_tab";

        public AcceptPendingFilesEmailTutorial(IWindowService windowService) : base(windowService.GetHost())
        {
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        public void StartTutorial()
        {
            // All element lookup and layout below touches WPF controls, so it must run on the GUI
            // thread even when StartTutorial is called from elsewhere.
            DispatcherExtensions.RunOnGui(ShowFileRequestsTab);
        }

        private void ShowFileRequestsTab()
        {
            // Clears any coachmark already on screen so two popups never stack.
            CloseAll();

            if (!(GetElement("navigationBar") is NavigationBar navigationBarElement))
            {
                // A missing navigation bar or tab button ends the tour silently; the log call is
                // not awaited, so the UI thread does not wait on logging.
                TaskUtilities.FireAndForgetQuietAsync(_log.LogErrorAsync("CreateFileRequestTutorial error"));
                return;
            }

            if (!(GetElement(navigationBarElement.Content as Grid, "FileRequestLinksButton")
                    is ToggleButton requestsTabButton))
            {
                TaskUtilities.FireAndForgetQuietAsync(_log.LogErrorAsync("CreateFileRequestTutorial error"));
                return;
            }

            var buttonLocation = GetLocation(requestsTabButton);
            var visualBrush = CreateVisualBrushFromItem(requestsTabButton);

            // A VisualBrush paints the button's current look, so this rectangle shows a copy of
            // the button at its own vertical position. Its z-index is lower than the popup's, so
            // the popup draws over it where they overlap.
            var overlay = new Rectangle
            {
                Fill = visualBrush,
                Width = requestsTabButton.ActualWidth,
                Height = requestsTabButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, buttonLocation.Y, 0, 0)
            };
            Panel.SetZIndex(overlay, 2147483632);

            var title = Resources.AcceptPendingFilesEmailTutorial_ShowFileRequestsTab_Title;
            var message = Resources.AcceptPendingFilesEmailTutorial_ShowFileRequestsTab_Message;
            var cancelText = Resources.WhatsNew_Okay;

            // The first delegate attaches FinishTour_Click to the OK button and the second
            // detaches it, so the handler does not outlive the popup. Cancelling takes a separate
            // path that only logs Cancelled.
            var content = GenerateContent(title, message, cancelText, 0, button => button.Click += FinishTour_Click,
                button => button.Click -= FinishTour_Click, buttonCloseCoachMarkDefault: true,
                addOptOutButton: false, contentToAdd: null, onCancelActionOverride: () => LogAction(Step, 1, 1, Action.Cancelled));
            content.HorizontalAlignment = HorizontalAlignment.Left;
            content.VerticalAlignment = VerticalAlignment.Top;
            content.MinWidth = 360;
            content.MaxWidth = 360;
            content.MinHeight = 200;
            content.Height = 200;
            content.MaxHeight = 350;
            content.ArrowDirection = PopupArrowDirection.Left;
            content.ArrowMargin = new Thickness(0, -48, -1, 0);
            Panel.SetZIndex(content, 2147483637);
            // The popup sits 180 pixels from the left and 80 above the button's top, which lines
            // its left arrow up with the button; for a button at Y = 300, the popup top is 220.
            content.Margin = new Thickness(180, buttonLocation.Y - 80, 0, 0);

            LogAction(Step, 1, 1, Action.PopoverAppeared);

            ShowContent(content, overlay);
        }

        private void FinishTour_Click(object sender, RoutedEventArgs e)
        {
            LogAction(Step, 1, 1, Action.ActionPerformed);
            CloseAll();
        }
    }
}
