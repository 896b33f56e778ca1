/*
 * Shows one coachmark pointing at the Recents button in the navigation bar. A grid painted with a
 * visual brush of the button sits at the button's position above the cover, so the button appears
 * uncovered and clickable. Clicking it navigates to the Recents page and closes the coachmark.
 * CanShow refuses while a modal dialog is open or while any coachmark items are already added.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.Styles;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    internal class RecentsTutorial : CoachmarkHandler
    {
        private readonly ILogger _log;
        public RecentsTutorial(IWindowService windowService) : base(windowService.GetHost(), false)
        {
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        public void ShowRecentsTab()
        {
            if (!(GetElement("navigationBar") is NavigationBar navigationBar))
            {
                _log.LogErrorAsync("RecentsTutorial error").FireAndForgetQuietAsync();
                return;
            }
            if (!(GetElement(navigationBar.Content as Grid, "RecentsButton") is ToggleButton navButton))
            {
                _log.LogErrorAsync("RecentsTutorial error").FireAndForgetQuietAsync();
                return;
            }

            var loc = GetLocation(navButton);
            var brush = CreateVisualBrushFromItem(navButton);
            // The grid is sized like the button and placed at x 0 and the button's Y, so the
            // copied image lines up with the real button.
            var coveringRecFilesButton = new Grid()
            {
                Background = brush,
                Width = navButton.ActualWidth,
                Height = navButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, loc.Y, 0, 0),
                Cursor = Cursors.Hand
            };
            // The click goes to this grid, since it covers the button that the cover layer hides.
            coveringRecFilesButton.MouseLeftButtonUp += OnRecentsPressed;

            Panel.SetZIndex(coveringRecFilesButton, CoachmarkCoverRectangle.ZIndex);

            var message = "The Recents tab shows you recent activity in the Tresors you're a member of.";

            var content = GenerateContent(null, message, null, 0, null, null, null, null, false, false, null, 0, 0, false, true);

            content.HorizontalAlignment = HorizontalAlignment.Left;
            content.VerticalAlignment = VerticalAlignment.Top;
            content.MinWidth = 200;
            content.MaxWidth = 200;
            content.MinHeight = 50;
            content.MaxHeight = 700;
            content.ArrowDirection = PopupArrowDirection.Left;
            var halfIndentation = -DpiDependentThicknessConsts.DpiIndependentOneD;
            // Half the button height is subtracted so the arrow points at the button's middle. For
            // a 40-high button at Y 300, the offset is -20 and the popover top is 280.
            var offset = -navButton.ActualHeight / 2;
            content.ArrowMarginLeft = new Thickness(halfIndentation, offset, 0, 0);
            content.CoverMarginLeft = new Thickness(halfIndentation, offset, 0, 0);
            content.Margin = new Thickness(navButton.ActualWidth, loc.Y - navButton.ActualHeight / 2, 0, 0);

            Panel.SetZIndex(content, CoachmarkCoverRectangle.ZIndex + 5);

            // With autoClosing off, the coachmark stays until the button copy is clicked or it is
            // closed elsewhere.
            ShowContent(content, coveringRecFilesButton, autoClosing: false);
        }

        private void OnRecentsPressed(object sender, MouseButtonEventArgs e)
        {
            // Navigation is started without waiting, so the coachmark closes right away.
            _navigationService.NavigateAsync(Services.Pages.Recents).FireAndForgetQuietAsync();
            CloseContent();
        }

        public bool CanShow()
        {
            var cantShow = SimpleIoc.Default.GetInstance<IDialogService>().IsModalDialogShowing()
                || CoachmarkHandler.addedItems.Count != 0;
            return cantShow == false;
        }
    }
}
