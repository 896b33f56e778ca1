/*
 * Runs a three-step coachmark walkthrough over the host window. Each step goes through
 * GoToStepAsync, which first closes whatever is shown, then navigates or creates data, waits
 * briefly, and builds a popup placed against a painted copy of a real control. The popup's
 * call-to-action button is wired to a handler that logs the step as performed and starts the next
 * step, and its cancel callback logs the step as cancelled. The third step creates a real file
 * request and selects it before placing its popup beside the details panel. Any failed element
 * lookup logs an error and leaves the walkthrough stopped with nothing on screen.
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
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    /// <summary>
    /// Three-step walkthrough: file requests tab, the create button, then a newly created request's
    /// details.
    /// </summary>
    public class CreateFileRequestTutorial : FileRequestCoachmarksBase
    {
        /// <summary>
        /// The value order sets both the step number passed to GenerateContent and the name
        /// LogAction maps that number to, so reordering these values changes the reported metrics.
        /// </summary>
        private enum Step
        {
            ShowFileRequestsTab,
            ShowCreateFileRequestButton,
            /// <summary>
            /// Step numbers shown and logged are these values plus one.
            /// </summary>
            ShowCreateFileRequestDialog
        }
        
        /// <summary>
        /// Resolved once in the constructor and used in step three to create the request, while the
        /// later navigation to that request resolves the service again from the container.
        /// </summary>
        private readonly IFileRequestService _fileRequestService;
        private readonly ILogger _log;
        
        protected override string Flow => "create_file_request";

        /// <summary>
        /// Only the host window is taken from the passed service and handed to the base class; the
        /// other services come from SimpleIoc.Default, so they must be registered before this
        /// constructor runs.
        /// </summary>
        public CreateFileRequestTutorial(IWindowService windowService) : base(windowService.GetHost())
        {
            _fileRequestService = SimpleIoc.Default.GetInstance<IFileRequestService>();
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        /// <summary>
        /// Takes no request id, unlike the pending-files walkthrough, because step three creates
        /// the request itself.
        /// </summary>
        public void StartTutorial()
        {
            GoToStepAsync(Step.ShowFileRequestsTab).FireAndForgetQuietAsync();
        }
        
        #region Pagespecific Functions
        #region Page 1
        // NavigationBar FileRequestLinks button
        private void ShowFileRequestsTab()
        {
            // The name is looked up in the host, and the as cast gives null both when the element
            // is missing and when it is of another type, so one check covers both cases.
            var navBar = GetElement("navigationBar") as NavigationBar;
            if (navBar == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            // If the navigation bar's content is not a Grid, the search starts from null.
            var frLinksButton = GetElement(navBar.Content as Grid, "FileRequestLinksButton") as ToggleButton;
            if (frLinksButton == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            var btnLocation = GetLocation(frLinksButton);
            var btnVisualBrush = CreateVisualBrushFromItem(frLinksButton);
            // The copy has no left margin, so it only lines up with the real button while that
            // button sits at the window's left edge; only its vertical position comes from the
            // measured location.
            var frLinksButtonRect = new Rectangle
            {
                Fill = btnVisualBrush,
                Width = frLinksButton.ActualWidth,
                Height = frLinksButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, btnLocation.Y, 0, 0)
            };
            // Kept 5 below the popup's z-index so the popup draws over the highlighted copy.
            Panel.SetZIndex(frLinksButtonRect, int.MaxValue - 15);

            var title = Resources.CreateFileRequestTutorial_ShowFileRequestsTab_Title;
            var message = Resources.CreateFileRequestTutorial_ShowFileRequestsTab_Message;
            var cta = Resources.CreateFileRequestTutorial_ShowFileRequestsTab_CTA;

            // This is step 1 of 3. The first two lambdas attach and detach the handler on the
            // popup's button, and the last one is the cancel callback.
            var coachPopup = GenerateContent(title, message, cta, (int)Step.ShowFileRequestsTab + 1,
                (btn) => { btn.Click += GoToFileRequests_Click; },
                (btn) => { btn.Click -= GoToFileRequests_Click; },
                null, null, true, false, null, 0, 0, false, true, false, null, null, true, 3,
                () => CancelAtStep((int)Step.ShowFileRequestsTab + 1));

            coachPopup.HorizontalAlignment = HorizontalAlignment.Left;
            coachPopup.VerticalAlignment = VerticalAlignment.Top;
            
            // The popup has a fixed width of 250, matching the fixed 180 left offset used below.
            coachPopup.MinWidth = 250;
            coachPopup.MaxWidth = 250;
            coachPopup.MinHeight = 175;
            coachPopup.Height = 175;
            coachPopup.MaxHeight = 350;

            coachPopup.ArrowDirection = PopupArrowDirection.Left;
            coachPopup.ArrowMargin = new Thickness(0, -48, -1, 0);
            Panel.SetZIndex(coachPopup, int.MaxValue - 10);
            
            // Fixed left offset of 180 rather than the button width used by the other walkthrough.
            coachPopup.Margin = new Thickness(180, btnLocation.Y - 68, 0, 0);

            // Logged before the popup is shown, so the metric is recorded even if ShowContent
            // fails.
            LogAction(actualStep: (int)Step.ShowFileRequestsTab + 1, action: Action.PopoverAppeared);
            ShowContent(coachPopup, highlightItem: frLinksButtonRect);
        }
        #endregion
        #region Page 2
        // Sidebar CreateFileRequestButton button
        private void ShowCreateFileRequestButton()
        {
            // Searched by name across the whole host window rather than inside a parent, as step
            // one does.
            var createFileRequestButton = GetElement("CreateFileRequestButton") as HoverButton;
            if (createFileRequestButton == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            var btnLocation = GetLocation(createFileRequestButton);
            var btnVisualBrush = CreateVisualBrushFromItem(createFileRequestButton);
            // Unlike step one, both margins come from the measured location, so the copy sits
            // exactly over the button wherever the button is laid out horizontally.
            var fileRequestButtonRect = new Rectangle
            {
                Fill = btnVisualBrush,
                Width = createFileRequestButton.ActualWidth,
                Height = createFileRequestButton.ActualHeight,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(btnLocation.X, btnLocation.Y, 0, 0)
            };
            Panel.SetZIndex(fileRequestButtonRect, int.MaxValue - 15);

            // Set the coachmarks text bubble with the content
            var title = Resources.CreateFileRequestTutorial_ShowCreateFileRequestButton_Title;
            var message = Resources.CreateFileRequestTutorial_ShowCreateFileRequestButton_Message;
            var cta = Resources.CreateFileRequestTutorial_ShowCreateFileRequestButton_CTA;

            // This is step 2 of 3. Clicking the call-to-action moves on to the step that creates a
            // request.
            var coachPopup = GenerateContent(title, message, cta, (int)Step.ShowCreateFileRequestButton + 1,
                (btn) => { btn.Click += CreateFileRequest_Click; },
                (btn) => { btn.Click -= CreateFileRequest_Click; },
                null, null, true, false, null, 0, 0, false, true, false, null, null, true, 3,
                () => CancelAtStep((int)Step.ShowCreateFileRequestButton + 1));

            coachPopup.HorizontalAlignment = HorizontalAlignment.Left;
            coachPopup.VerticalAlignment = VerticalAlignment.Top;
            
            coachPopup.MinWidth = 250;
            coachPopup.MaxWidth = 350;
            coachPopup.MinHeight = 175;
            coachPopup.Height = 175;
            coachPopup.MaxHeight = 450;

            // The arrow points up and sits 30 from the popup's left edge. Because the popup's left
            // margin equals the button's X, the arrow points at the button near its left side.
            coachPopup.ArrowDirection = PopupArrowDirection.Top;
            coachPopup.ArrowMargin = new Thickness(30, 0, 0, 0);
            Panel.SetZIndex(coachPopup, int.MaxValue - 10);
            
            // Uses the button's Height rather than ActualHeight; if Height is not set it is NaN
            // and the margin is not usable.
            coachPopup.Margin = new Thickness(btnLocation.X, btnLocation.Y + createFileRequestButton.Height, 0, 0);

            LogAction(actualStep: (int)Step.ShowCreateFileRequestButton + 1, action: Action.PopoverAppeared);
            ShowContent(coachPopup, highlightItem: fileRequestButtonRect);
        }
        #endregion
        #region Page 3
        /// <summary>
        /// Shown on the panel of a request the walkthrough has just created, with no highlighted
        /// element.
        /// </summary>
        private void ShowCreateFileRequestDetails()
        {
            // Set the coachmarks text bubble with the content
            var title = Resources.CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Title;
            var message = Resources.CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_Message;
            var cta = Resources.CreateFileRequestTutorial_ShowCreateFileRequestDialogAndManage_CTA;

            // This is step 3 of 3. FinishTour_Click ends the walkthrough instead of advancing to
            // another step.
            var coachPopup = GenerateContent(title, message, cta, (int)Step.ShowCreateFileRequestDialog + 1,
                (btn) => { btn.Click += FinishTour_Click; },
                (btn) => { btn.Click -= FinishTour_Click; },
                null, null, true, false, null, 0, 0, false, true, false, null, null, true, 3,
                () => CancelAtStep((int)Step.ShowCreateFileRequestDialog + 1));

            coachPopup.HorizontalAlignment = HorizontalAlignment.Right;
            coachPopup.VerticalAlignment = VerticalAlignment.Top;
            
            // A wider range than the earlier steps, and the popup is right-aligned so it grows
            // leftward away from the details panel.
            coachPopup.MinWidth = 300;
            coachPopup.MaxWidth = 400;
            coachPopup.MinHeight = 175;
            coachPopup.Height = 175;
            coachPopup.MaxHeight = 450;

            coachPopup.ArrowDirection = PopupArrowDirection.Right;
            coachPopup.ArrowMargin = new Thickness(0, 0, 0, 0);
            Panel.SetZIndex(coachPopup, int.MaxValue - 10);
            
            // Looked up after the popup is built, so a missing panel means the popup is built and
            // then dropped without a PopoverAppeared metric.
            var selectedFileRequestPanel = GetElement("SelectedFileRequestPanel") as UserControl;
            // A missing panel leaves the request created by this step in place, with no popup
            // shown.
            if (selectedFileRequestPanel == null)
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }
            
            // Right margin equal to the panel width places the popup just left of the details
            // panel.
            coachPopup.Margin = new Thickness(0, 200, selectedFileRequestPanel.ActualWidth, 0);
            LogAction(actualStep: (int)Step.ShowCreateFileRequestDialog + 1, action: Action.PopoverAppeared);
            // No highlighted copy is passed, so nothing is drawn over the overlay except the
            // popup.
            ShowContentSimple(coachPopup);
        }
        #endregion
        #endregion

        #region Actions
        /// <summary>
        /// Logs the step as performed before leaving it, so the metric is tied to the step the user
        /// clicked on.
        /// </summary>
        private void GoToFileRequests_Click(object sender, RoutedEventArgs e)
        {
            LogAction(actualStep: (int)Step.ShowFileRequestsTab + 1, action: Action.ActionPerformed);
            GoToStepAsync(Step.ShowCreateFileRequestButton).FireAndForgetQuietAsync();
        }
        
        /// <summary>
        /// Advancing to the next step is what creates a file request, so each click here adds one
        /// request.
        /// </summary>
        private void CreateFileRequest_Click(object sender, RoutedEventArgs e)
        {
            LogAction(actualStep: (int)Step.ShowCreateFileRequestButton + 1, action: Action.ActionPerformed);
            GoToStepAsync(Step.ShowCreateFileRequestDialog).FireAndForgetQuietAsync();
        }
        
        /// <summary>
        /// Only closes the popups; the request created in step three remains.
        /// </summary>
        private void FinishTour_Click(object sender, RoutedEventArgs e)
        {
            // No what's-new flag is saved here, unlike the pending-files walkthrough, so finishing
            // does not record the walkthrough as shown.
            LogAction(actualStep: (int)Step.ShowCreateFileRequestDialog + 1, action: Action.ActionPerformed);
            CloseAll();
        }
        
        /// <summary>
        /// Shared by the cancel callbacks of all three steps. It takes the 1-based number, so the
        /// callers add one to the enum value.
        /// </summary>
        private void CancelAtStep(int step)
        {
            LogAction(actualStep: step, action: Action.Cancelled);
        }
        #endregion

        #region Common
        
        // Used to switch between the pages
        private async Task GoToStepAsync(Step step)
        {
            // Queued at ApplicationIdle priority, so the previous layout has settled before
            // elements are looked up and measured.
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // Every step change first removes the popups and highlights of the previous step,
                // so two steps never show at once.
                CloseAll();
                switch (step)
                {
                    // 0.
                    case Step.ShowFileRequestsTab:
                        // Only navigates when not already on Tresors, avoiding a redundant page
                        // load.
                        if (_navigationService.CurrentSubPageKey != Pages.Tresors)
                        {
                            await _navigationService.NavigateAsync(Pages.Tresors);
                        }
                        // A short pause so the navigated page finishes layout before the button's
                        // position is read.
                        await Task.Delay(100);
                        ShowFileRequestsTab();
                        break;
                    // 1.
                    case Step.ShowCreateFileRequestButton:
                        // Always navigates, since the create button only exists on the file
                        // request links page.
                        await _navigationService.NavigateAsync(Pages.FileRequestLinks);
                        await Task.Delay(100);
                        ShowCreateFileRequestButton();
                        break;
                    // 2.
                    case Step.ShowCreateFileRequestDialog:
                        // Waits after CloseAll before creating the request, so the previous popup
                        // is gone first.
                        await Task.Delay(100);
                        // This step really creates a file request; a default id means creation
                        // failed, and the walkthrough stops with nothing shown.
                        var fileRequestId = await _fileRequestService.CreateFileRequestAsync(MetricsSource.NewFileRequestButton);
                        // A default id is treated as a failed creation, and the walkthrough stops
                        // at this step.
                        if (fileRequestId == default(Id))
                        {
                            _log.LogErrorAsync("CreateFileRequestTutorial didn't create file request").FireAndForgetQuietAsync();
                            return;
                        }
                        // The request must be selected before its details panel can be found and
                        // measured.
                        await SimpleIoc.Default.GetInstance<IFileRequestService>().NavigateToFileRequestAsync(fileRequestId);
                        await Task.Delay(100);
                        ShowCreateFileRequestDetails();
                        break;
                    default:
                        break;
                }
            }, DispatcherPriority.ApplicationIdle);
        }

        /// <summary>
        /// Maps the 1-based step number to its metric name and passes the total of 3. For example,
        /// actualStep 2 is logged as "show_create_file_request_btn" with step 2 of 3.
        /// </summary>
        protected void LogAction(int actualStep, Action action)
        {
            string step;
            switch (actualStep)
            {
                case 1:
                    step = "show_file_requests_tab";
                    break;
                case 2:
                    step = "show_create_file_request_btn";
                    break;
                case 3:
                    step = "show_file_request_details";
                    break;
                // Step numbers outside 1 to 3 log an error and record no metric.
                default:
                    // Logs through the application's logger rather than the _log field resolved in
                    // the constructor.
                    TaskUtilities.FireAndForgetQuietAsync(App.Current.Logger.LogErrorAsync("Failed to log metrics"));
                    return;
            }
            
            // The total step count of 3 must match the count passed to GenerateContent in each
            // step.
            LogAction(step, actualStep, 3, action);
        }
        #endregion
    }
}
