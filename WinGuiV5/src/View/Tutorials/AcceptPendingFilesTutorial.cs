/*
 * Runs a two-step coachmark tour that leads the user to a file request's pending files.
 * StartTutorial stores the request id and schedules the first step. Each step runs on the GUI
 * dispatcher: it closes any shown popups, navigates to or opens the needed view, waits briefly,
 * finds the target control, paints a copy of it as a highlight and places a popup beside it. The
 * first popup's button moves on to the second step. The second popup's button closes the tour,
 * opens the pending files for the stored id and records the tour as shown. Each popup appearance,
 * button press and cancel is sent as a metric through LogAction.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using static WinGuiV5.Services.Pages;
using WinGuiV5.Services.WhatsNew;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    public class AcceptPendingFilesTutorial : FileRequestCoachmarksBase
    {
        private enum Step
        {
            ShowFileRequestsTab,
            ShowViewFilesButton
        }

        private readonly IFileRequestService _fileRequestService;
        private readonly IWindowService _windowService;
        private readonly ILogger _log;

        /// <summary>
        /// Set by StartTutorial before any step runs and read by the second step and by
        /// FinishTour_Click, so StartTutorial must be the entry point.
        /// </summary>
        private Id _fileRequestId;

        /// <summary>
        /// Sent as the "flow" value in every metric the base class records for this tour.
        /// </summary>
        protected override string Flow => "accept_pending_files";

        /// <summary>
        /// The windowService argument only supplies the host window to the base; the _windowService
        /// field is resolved from the container on its own.
        /// </summary>
        public AcceptPendingFilesTutorial(IWindowService windowService) : base(windowService.GetHost())
        {
            _fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            _windowService = SimpleIoc.Default.GetInstance<IWindowService>();
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        public void StartTutorial(Id fileRequestId)
        {
            _fileRequestId = fileRequestId;

            // The step task is not awaited, so StartTutorial returns before the popup is shown.
            GoToStepAsync(Step.ShowFileRequestsTab).FireAndForgetQuietAsync();
        }

        #region Pagespecific Functions
        #region Page 1
        // NavigationBar FileRequestLinks button
        private void ShowFileRequestsTab()
        {
            // If the navigation bar or the button inside its content grid is missing, an error is
            // logged and nothing is shown, so the tour stops here.
            var navBar = GetElement("navigationBar") as NavigationBar;
            if (navBar == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            var frLinksButton = GetElement(navBar.Content as Grid, "FileRequestLinksButton") as ToggleButton;
            if (frLinksButton == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            var btnLocation = GetLocation(frLinksButton);
            var btnVisualBrush = CreateVisualBrushFromItem(frLinksButton);
            // The rectangle is painted with a brush of the real button, sized to it and set at the
            // button's vertical position at the left edge, giving a copy of the button to use as
            // the highlight.
            var frLinksButtonRect = new Rectangle
            {
                Fill = btnVisualBrush,
                Width = frLinksButton.ActualWidth,
                Height = frLinksButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, btnLocation.Y, 0, 0)
            };
            // Kept below the popup's z-index (MaxValue - 10), so the popup draws over the
            // highlight where they overlap.
            Panel.SetZIndex(frLinksButtonRect, int.MaxValue - 15);

            var title = Resources.AcceptPendingFilesTutorial_ShowFileRequestsTab_Title;
            var message = Resources.AcceptPendingFilesTutorial_ShowFileRequestsTab_Message;
            var cta = Resources.CreateFileRequestTutorial_ShowFileRequestsTab_CTA;

            // Step numbers in popups and metrics are 1-based (enum value + 1). The first two
            // lambdas attach and detach the click handler on the popup's button, and the last logs
            // a Cancelled metric for this step.
            var coachPopup = GenerateContent(title, message, cta, (int)Step.ShowFileRequestsTab + 1,
                (btn) => { btn.Click += GoToFileRequests_Click; },
                (btn) => { btn.Click -= GoToFileRequests_Click; },
                null, null, true, false, null, 0, 0, false, true, false, null, null, true, 2,
                () => LogAction(actualStep: (int)Step.ShowFileRequestsTab + 1, action: Action.Cancelled));

            coachPopup.HorizontalAlignment = HorizontalAlignment.Left;
            coachPopup.VerticalAlignment = VerticalAlignment.Top;

            coachPopup.MinWidth = 350;
            coachPopup.MaxWidth = 350;
            coachPopup.MinHeight = 175;
            coachPopup.Height = 175;
            coachPopup.MaxHeight = 350;

            coachPopup.ArrowDirection = PopupArrowDirection.Left;
            coachPopup.ArrowMargin = new Thickness(0, -48, -1, 0);

            // The left margin equal to the button width puts the popup right beside the button;
            // its top is 68 above the button's top, which pairs with the arrow margin above to aim
            // the left arrow at the button.
            coachPopup.Margin = new Thickness(frLinksButton.ActualWidth, btnLocation.Y - 68, 0, 0);

            Panel.SetZIndex(coachPopup, int.MaxValue - 10);

            // The appearance is logged before ShowContent is called.
            LogAction(actualStep: (int)Step.ShowFileRequestsTab + 1, action: Action.PopoverAppeared);
            ShowContent(coachPopup, highlightItem: frLinksButtonRect);
        }
        #endregion

        #region Page 2
        // Show 'View files' button
        private void ShowViewFilesButton()
        {
            var viewPendingFilesButton = GetElement("ViewPendingFilesButton") as HoverButton;
            if (viewPendingFilesButton == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            // A width under 1 means this button has no layout size, so the closed-sidebar variant
            // of the button is used instead.
            if (viewPendingFilesButton.ActualWidth < 1)
            {
                // Closed sidebar case
                var viewPendingFilesButtonClosed = GetElement("ViewPendingFilesButtonClosed") as HoverButton;
                // If the fallback button is missing too, an error is logged and the step stops
                // without a popup.
                if (viewPendingFilesButtonClosed == null || viewPendingFilesButtonClosed.ActualWidth < 0)
                {
                    _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                    return;
                }
                viewPendingFilesButton = viewPendingFilesButtonClosed;
            }

            var btnLocation = GetLocation(viewPendingFilesButton);
            var btnVisualBrush = CreateVisualBrushFromItem(viewPendingFilesButton);

            var windowWidth = _windowService.GetHost().ActualWidth;
            // With right alignment, the right margin (window width - X - button width - 15) sets
            // where the copy sits. For example, a window 1000 wide with the button at X 800 and
            // 120 wide gives a right margin of 65.
            var mockedViewPendingFilesButton = new Rectangle
            {
                Fill = btnVisualBrush,
                Width = viewPendingFilesButton.ActualWidth,
                Height = viewPendingFilesButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, btnLocation.Y, windowWidth - btnLocation.X - viewPendingFilesButton.ActualWidth - 15, 0),
            };
            Panel.SetZIndex(mockedViewPendingFilesButton, int.MaxValue - 15);

            var title = Resources.AcceptPendingFilesTutorial_ShowViewFilesButton_Title;
            var message = Resources.AcceptPendingFilesTutorial_ShowViewFilesButton_Message;
            var cta = Resources.AcceptPendingFilesTutorial_ShowViewFilesButton_CTA;

            var coachPopup = GenerateContent(title, message, cta, (int)Step.ShowViewFilesButton + 1,
                (btn) => { btn.Click += FinishTour_Click; },
                (btn) => { btn.Click -= FinishTour_Click; },
                null, null, true, false, null, 0, 0, false, true, false, null, null, true, 2,
                () => LogAction(actualStep: (int)Step.ShowViewFilesButton + 1, action: Action.Cancelled));

            coachPopup.HorizontalAlignment = HorizontalAlignment.Right;
            coachPopup.VerticalAlignment = VerticalAlignment.Top;

            coachPopup.MinWidth = 280;
            coachPopup.MaxWidth = 350;
            coachPopup.MinHeight = 175;
            coachPopup.Height = 175;
            coachPopup.MaxHeight = 350;

            coachPopup.ArrowDirection = PopupArrowDirection.Right;
            coachPopup.ArrowMargin = new Thickness(0, 0, 0, 0);

            // 87.5 is half the popup's fixed 175 height, so the popup is centred vertically on the
            // button. For example, Y 200 and height 40 give a top of 132.5, which centres the
            // popup at 220. The right margin of button width + 30 keeps the popup to the left of
            // the highlight.
            coachPopup.Margin = new Thickness(0, btnLocation.Y - 87.5 + viewPendingFilesButton.ActualHeight / 2, viewPendingFilesButton.ActualWidth + 30, 0);

            Panel.SetZIndex(coachPopup, int.MaxValue - 10);

            LogAction(actualStep: (int)Step.ShowViewFilesButton + 1, action: Action.PopoverAppeared);
            ShowContent(coachPopup, highlightItem: mockedViewPendingFilesButton, clearBackground: false);
        }
        #endregion
        #endregion

        #region Actions
        /// <summary>
        /// Logs the press for step 1, then schedules step 2. GoToStepAsync closes this popup before
        /// showing the next.
        /// </summary>
        private void GoToFileRequests_Click(object sender, RoutedEventArgs e)
        {
            LogAction(actualStep: (int)Step.ShowFileRequestsTab + 1, action: Action.ActionPerformed);
            GoToStepAsync(Step.ShowViewFilesButton).FireAndForgetQuietAsync();
        }

        /// <summary>
        /// The cancel callbacks only log, so this handler is the only place in the class that
        /// records the tour as shown. The popups are closed before the pending files are opened.
        /// </summary>
        private void FinishTour_Click(object sender, RoutedEventArgs e)
        {
            LogAction(actualStep: (int) Step.ShowViewFilesButton + 1, action: Action.ActionPerformed);
            CloseAll();
            _fileRequestService.ViewPendingFiles(MetricsSource.Unknown, _fileRequestId);
            SimpleIoc.Default.GetInstance<IWhatsNewService>().SaveAcceptPendingFilesTutorialShown();
        }
        #endregion

        #region Common

        // Used to switch between the pages
        private async Task GoToStepAsync(Step step)
        {
            // Queued at ApplicationIdle priority. The short delays that follow let the new view
            // lay out so its controls have sizes when GetElement and ActualWidth read them.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                CloseAll();
                switch (step)
                {
                    // 0.
                    case Step.ShowFileRequestsTab:
                        // Navigation is skipped if the Tresors page is already shown.
                        if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                        {
                            await _navigationService.NavigateAsync(Pages.Tresors);
                        }
                        await Task.Delay(100);
                        ShowFileRequestsTab();
                        break;
                    case Step.ShowViewFilesButton:
                        // Opens the pending-files view for the stored request id, whose button the
                        // next step highlights.
                        await SimpleIoc.Default.GetInstance<IFileRequestService>().ShowFileRequestPendingFilesAsync(MetricsSource.Unknown, _fileRequestId);
                        await Task.Delay(250);
                        ShowViewFilesButton();
                        break;
                    default:
                        break;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        protected void LogAction(int actualStep, Action action)
        {
            // Maps the 1-based step number to a metric name: 1 becomes show_file_requests_tab and
            // any other number becomes show_view_files_btn. The total is fixed at 2.
            var step = actualStep == 1 ? "show_file_requests_tab" : "show_view_files_btn";
            LogAction(step, actualStep, 2, action);
        }
        #endregion
    }
}
