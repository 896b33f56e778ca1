using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;
using WinGuiV5.Windows;
using WinGuiV5.Windows.Components;

namespace WinGuiV5.View.Tutorials
{
    /// <summary>
    /// Shown after the first link is created: one coachmark points at the Tresors tab (where the
    /// Other Uploads tresor receives the uploaded files) or at the Links tab.
    /// </summary>
    public class OtherUploadsTutorial : CoachmarkHandler
    {
        private readonly ILogger _log;

        public OtherUploadsTutorial(WindowHost host) : base(host, false)
        {
            _log = SimpleIoc.Default.GetInstance<ILogger>();
        }

        /// <summary>
        /// Points at the Tresors tab; its button runs <paramref name="showTresor"/>.
        /// </summary>
        public void ShowTresorsTab(Action showTresor)
        {
            ShowNavigationButton("AllTresorsButton", Resources.OtherUploads_ShowingTresorsTab,
                Resources.OtherUploads_ShowingTresorsTabButton, showTresor);
        }

        /// <summary>
        /// Points at the Links tab; its button runs <paramref name="showLinks"/>, by default it opens
        /// the Links page.
        /// </summary>
        public void ShowLinksTab(Action showLinks = null)
        {
            ShowNavigationButton("LinksButton", Resources.OtherUploads_ShowingLinksTab,
                Resources.OtherUploads_ShowingLinksTabButton,
                showLinks ?? (() => _navigationService.NavigateAsync(Pages.Links).FireAndForgetQuietAsync()));
        }

        public void CloseAll()
        {
            CloseAllSimpleContents();
        }

        private void ShowNavigationButton(string buttonName, string message, string cta, Action onCta)
        {
            if (!(GetElement("navigationBar") is NavigationBar navigationBar)
                || !(GetElement(navigationBar.Content as Grid, buttonName) is ToggleButton navButton))
            {
                _log.LogErrorAsync("OtherUploadsTutorial error").FireAndForgetQuietAsync();
                return;
            }

            var loc = GetLocation(navButton);
            // A copy of the button above the cover, so it stays visible while the rest is dimmed.
            var highlight = new Rectangle
            {
                Fill = CreateVisualBrushFromItem(navButton),
                Width = navButton.ActualWidth,
                Height = navButton.ActualHeight,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, loc.Y, 0, 0)
            };
            Panel.SetZIndex(highlight, CoachmarkCoverRectangle.ZIndex);

            RoutedEventHandler ctaClick = (s, e) =>
            {
                CloseAll();
                onCta?.Invoke();
            };
            var content = GenerateContent(null, message, cta, 0,
                ctaRegisterHandler: btn => btn.Click += ctaClick,
                ctaUnregisterHandler: btn => btn.Click -= ctaClick);

            content.HorizontalAlignment = HorizontalAlignment.Left;
            content.VerticalAlignment = VerticalAlignment.Top;
            content.MinWidth = 300;
            content.MaxWidth = 300;
            content.ArrowDirection = PopupArrowDirection.Left;
            content.Margin = new Thickness(navButton.ActualWidth, loc.Y - navButton.ActualHeight / 2, 0, 0);
            Panel.SetZIndex(content, CoachmarkCoverRectangle.ZIndex + 5);

            ShowContent(content, highlight);
        }
    }
}
