/*
 * Runs a two-step coachmark tour after a file request is created. The first popover points at the
 * file requests button in the navigation bar, and the second sits beside the selected file request
 * panel. StartTutorial enters step one, the first popover's button moves to step two, and the
 * second's closes everything. Each step runs through GoToStepAsync on the GUI dispatcher at idle
 * priority. That method closes open coachmarks, navigates to the needed page, waits briefly for
 * layout and then places the popover. Appearances, cancels and clicks are logged as step 1 or 2 of
 * 2.
 */
using GalaSoft.MvvmLight.Ioc;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    public class FileRequestCreatedTutorial  : FileRequestCoachmarksBase
    {
        private enum Step
        {
            ShowFileRequestsTab = 0,
            ShowFileRequestDetails = 1
        }

        private readonly ICoreService _coreService;
        private readonly ILogger _log;

        protected override string Flow => "file_request_created";

        public FileRequestCreatedTutorial(IWindowService windowService) : base(windowService.GetHost())
        {
            // Both services come from the global container, so they must be registered before this
            // tutorial is constructed.
            _coreService = SimpleIoc.Default.GetInstance<ICoreService>();
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        public void StartTutorial()
        {
            GoToStepAsync(Step.ShowFileRequestsTab).FireAndForgetQuietAsync();
        }

        private void ShowFileRequestsTab()
        {
            // If the navigation bar or its button cannot be found, an error is logged and no
            // popover appears, which ends the tour at this step.
            if (!(GetElement("navigationBar") is NavigationBar navigationBar))
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return; 
            }
            if (!(GetElement(navigationBar.Content as Grid, "FileRequestLinksButton")
                is ToggleButton navButton))
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }

            var loc = GetLocation(navButton);
            var title = Resources.FileRequestCreatedTutorial_ShowFileRequestsTab_Title;
            var message = Resources.FileRequestCreatedTutorial_ShowFileRequestsTab_Message;
            var cta = Resources.FileRequestCreatedTutorial_ShowFileRequestsTab_CTA;

            var content = GenerateContent(title,
                message,
                cta,
                0,
                ctaRegisterHandler: btn => btn.Click += GoToFileRequests_Click,
                ctaUnregisterHandler: btn => btn.Click -= GoToFileRequests_Click,
                contentCancelled: () => LogAction(1, Action.Cancelled));

            content.HorizontalAlignment = HorizontalAlignment.Left;
            content.VerticalAlignment = VerticalAlignment.Top;
            content.MinWidth = 350;
            content.MaxWidth = 350;
            content.MinHeight = 175;
            content.Height = 175;
            content.MaxHeight = 350;
            content.ArrowDirection = PopupArrowDirection.Left;
            content.ArrowMargin = new Thickness(0, -48, -1, 0);
            // The popover's left edge starts at the button's right edge, and its top is 68 above
            // the button's Y. For a button at Y 300, the top is 232, and the -48 arrow margin
            // pulls the arrow back toward the button.
            content.Margin = new Thickness(
                navButton.ActualWidth, 
                loc.Y - 68,
                0, 0
            );

            // Placed five levels above the cover rectangle so the popover stays above the dimming
            // layer.
            Panel.SetZIndex(content, CoachmarkCoverRectangle.ZIndex + 5);

            LogAction(1, Action.PopoverAppeared);
            ShowContentSimple(content);
        }

        private void ShowFileRequestDetails()
        {
            if (!(GetElement("SelectedFileRequestPanel") is UserControl panel))
            {
                _log.LogErrorAsync("CreateFileRequestTutorial error").FireAndForgetQuietAsync();
                return;
            }

            var title = Resources.FileRequestCreatedTutorial_ShowFileRequestDetails_Title;
            var message = Resources.FileRequestCreatedTutorial_ShowFileRequestDetails_Message;
            var cta = Resources.WhatsNew_Okay;

            var content = GenerateContent(title, message, cta, 0,
                ctaRegisterHandler: btn => btn.Click += FinishTour_Click,
                ctaUnregisterHandler: btn => btn.Click -= FinishTour_Click,
                contentCancelled: () => LogAction(2, Action.Cancelled));

            content.HorizontalAlignment = HorizontalAlignment.Right;
            content.VerticalAlignment = VerticalAlignment.Top;
            content.MinWidth = 300;
            content.MaxWidth = 350;
            content.MinHeight = 175;
            content.Height = 175;
            content.MaxHeight = 350;
            content.ArrowDirection = PopupArrowDirection.Right;
            content.ArrowMargin = new Thickness(0, 0, 0, 0);
            // The popover is aligned right with a right margin equal to the panel's width, which
            // places it that far in from the host's right edge with the arrow pointing right.
            content.Margin = new Thickness(0, 200, panel.ActualWidth, 0);

            Panel.SetZIndex(content, CoachmarkCoverRectangle.ZIndex + 5);

            LogAction(2, Action.PopoverAppeared);
            ShowContentSimple(content);
        }

        private void GoToFileRequests_Click(object sender, RoutedEventArgs e)
        {
            LogAction(1, Action.ActionPerformed);
            GoToStepAsync(Step.ShowFileRequestDetails).FireAndForgetQuietAsync();
        }

        private void FinishTour_Click(object sender, RoutedEventArgs e)
        {
            LogAction(2, Action.ActionPerformed);
            CloseAll();
        }

        private async Task GoToStepAsync(Step step)
        {
            await DispatcherExtensions.RunOnGuiAsync(async () =>
            {
                // Closing first ensures at most one popover of this tour is shown when the next
                // step starts.
                CloseAll();

                switch (step)
                {
                    case Step.ShowFileRequestsTab:
                        // Navigates only when needed, so step one does not reload the Tresors page
                        // the user is already on.
                        if(_navigationService.CurrentSubPageKey != Services.Pages.Tresors)
                            await _navigationService.NavigateAsync(Services.Pages.Tresors);
                        // The 100 ms pause gives the new page time to render, so the element
                        // lookups and locations used when placing the popover can resolve.
                        await Task.Delay(100);
                        ShowFileRequestsTab();
                        break;
                    case Step.ShowFileRequestDetails:
                        // Without any file requests there is nothing to show. Step two ends here,
                        // with earlier popovers already closed.
                        if(_coreService.Cache.FileRequests.Count == 0)
                            return;

                        // Takes the final entry in the cache's enumeration order and opens it
                        // before the details popover is placed.
                        var id = _coreService.Cache.FileRequests.Last().Key;
                        await SimpleIoc.Default.GetInstance<IFileRequestService>()
                            .NavigateToFileRequestAsync(id);
                        await Task.Delay(100);
                        ShowFileRequestDetails();
                        break;
                }
            },  DispatcherPriority.ApplicationIdle);
        }

        protected void LogAction(int actualStep, Action action)
        {
            // Any step other than 1 is reported under the details name. Both steps are logged with
            // a total of 2.
            var flowStep = actualStep == 1 ? "show_file_requests_tab" : "show_file_request_details";

            base.LogAction(flowStep, actualStep, 2, action);
        }
    }

}
