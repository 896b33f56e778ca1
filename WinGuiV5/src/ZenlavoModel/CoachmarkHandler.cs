using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Controls;
using WinGuiV5.Properties;
using WinGuiV5.Services;
using WinGuiV5.ThirdParty;
using WinGuiV5.Windows;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// Base of the coachmarks (tutorial popovers): finds elements of the host window by name,
    /// builds CoachPopup contents and lays them, with a copy of the highlighted element and a cover
    /// over the rest of the window, onto the host's main grid.
    /// </summary>
    public abstract class CoachmarkHandler
    {
        /// <summary>
        /// Every element any handler has put onto a host window and not yet removed.
        /// </summary>
        protected static readonly List<UIElement> addedItems = new List<UIElement>();

        protected readonly WindowHost _host;
        protected readonly INavigationService _navigationService;

        /// <summary>
        /// Elements this handler shows with ShowContent (cover, highlight, popup), and those it
        /// shows with ShowContentSimple.
        /// </summary>
        private readonly List<UIElement> _contentItems = new List<UIElement>();
        private readonly List<CoachPopup> _simpleContents = new List<CoachPopup>();

        /// <summary>
        /// Per popup: detaches the call-to-action handler when the popup is removed.
        /// </summary>
        private readonly Dictionary<uint, Action> _unregisterActions = new Dictionary<uint, Action>();
        private readonly Dictionary<uint, Action> _cancelActions = new Dictionary<uint, Action>();

        /// <param name="closeOnResize">Coachmarks are placed by absolute margins, so when true they
        /// are closed once the host window changes its size.</param>
        protected CoachmarkHandler(WindowHost host, bool closeOnResize = true)
        {
            _host = host;
            _navigationService = SimpleIoc.Default.GetInstance<INavigationService>();
            if (closeOnResize && _host != null)
            {
                _host.SizeChanged += (s, e) => HideCoachmarks();
            }
        }

        protected FrameworkElement GetElement(string name)
        {
            return GetElement(_host, name);
        }

        protected FrameworkElement GetElement(DependencyObject parent, string name)
        {
            return parent.FindElementByName<FrameworkElement>(name);
        }

        /// <summary>
        /// Top-left corner of the element in the coordinates of the host's main grid, where the
        /// coachmarks are laid out.
        /// </summary>
        protected Point GetLocation(UIElement element)
        {
            return element.TranslatePoint(new Point(0, 0), _host.mainGrid);
        }

        /// <summary>
        /// A live picture of the element, to paint a copy of it above the cover.
        /// </summary>
        protected VisualBrush CreateVisualBrushFromItem(Visual item)
        {
            return new VisualBrush(item);
        }

        /// <summary>
        /// A popover with an optional title, the message, an optional call-to-action button whose
        /// Click is attached by <paramref name="ctaRegisterHandler"/> (and detached by
        /// <paramref name="ctaUnregisterHandler"/> when the popover is removed), an optional link,
        /// an optional close button (runs <paramref name="contentCancelled"/>) and, when
        /// <paramref name="showStepCounter"/>, "step/totalSteps".
        /// </summary>
        protected CoachPopup GenerateContent(string title, string message, string ctaText, int step,
            Action<Button> ctaRegisterHandler = null, Action<Button> ctaUnregisterHandler = null,
            string linkText = null, Action linkAction = null,
            bool showCloseButton = true, bool boldMessage = false, Thickness? innerPadding = null,
            double titleFontSize = 0, double messageFontSize = 0, bool centerText = false,
            bool wrapText = true, bool ctaAlignLeft = false, Brush foreground = null, Brush background = null,
            bool showStepCounter = false, int totalSteps = 0, Action contentCancelled = null)
        {
            var popup = new CoachPopup();
            var panel = new StackPanel();
            var textAlignment = centerText ? TextAlignment.Center : TextAlignment.Left;
            var wrapping = wrapText ? TextWrapping.Wrap : TextWrapping.NoWrap;

            if (showCloseButton)
            {
                var closeButton = new Button
                {
                    HorizontalAlignment = HorizontalAlignment.Right,
                    Background = Brushes.Transparent,
                    BorderThickness = new Thickness(0),
                    Cursor = System.Windows.Input.Cursors.Hand,
                    Content = new Path
                    {
                        Data = Geometry.Parse("M 0,0 L 8,8 M 8,0 L 0,8"),
                        Stroke = Brushes.Gray,
                        StrokeThickness = 1.5,
                        Margin = new Thickness(2)
                    }
                };
                closeButton.Click += (s, e) =>
                {
                    contentCancelled?.Invoke();
                    CloseContent(popup);
                };
                panel.Children.Add(closeButton);
            }

            if (!string.IsNullOrEmpty(title))
            {
                var titleBlock = new TextBlock
                {
                    Text = title,
                    FontWeight = FontWeights.Bold,
                    TextWrapping = wrapping,
                    TextAlignment = textAlignment,
                    Margin = new Thickness(0, 0, 0, 8)
                };
                if (titleFontSize > 0)
                    titleBlock.FontSize = titleFontSize;
                if (foreground != null)
                    titleBlock.Foreground = foreground;
                panel.Children.Add(titleBlock);
            }

            var messageBlock = new TextBlock
            {
                Text = message,
                TextWrapping = wrapping,
                TextAlignment = textAlignment,
                FontWeight = boldMessage ? FontWeights.Bold : FontWeights.Normal
            };
            if (messageFontSize > 0)
                messageBlock.FontSize = messageFontSize;
            if (foreground != null)
                messageBlock.Foreground = foreground;
            panel.Children.Add(messageBlock);

            if (!string.IsNullOrEmpty(linkText) && linkAction != null)
            {
                var link = new Hyperlink(new Run(linkText));
                link.Click += (s, e) => linkAction();
                panel.Children.Add(new TextBlock(link) { Margin = new Thickness(0, 8, 0, 0), TextAlignment = textAlignment });
            }

            var footer = new DockPanel { LastChildFill = false, Margin = new Thickness(0, 12, 0, 0) };
            if (showStepCounter && totalSteps > 0)
            {
                var counter = new TextBlock { Text = $"{step}/{totalSteps}", VerticalAlignment = VerticalAlignment.Center };
                DockPanel.SetDock(counter, Dock.Left);
                footer.Children.Add(counter);
            }
            if (!string.IsNullOrEmpty(ctaText))
            {
                var ctaButton = new Button { Content = ctaText, Padding = new Thickness(12, 4, 12, 4) };
                DockPanel.SetDock(ctaButton, ctaAlignLeft ? Dock.Left : Dock.Right);
                ctaRegisterHandler?.Invoke(ctaButton);
                if (ctaUnregisterHandler != null)
                    _unregisterActions[popup.Id] = () => ctaUnregisterHandler(ctaButton);
                footer.Children.Add(ctaButton);
            }
            if (footer.Children.Count > 0)
                panel.Children.Add(footer);

            if (innerPadding.HasValue)
                popup.InnerPadding = innerPadding.Value;
            if (background != null)
                popup.Border.Background = background;
            if (contentCancelled != null)
                _cancelActions[popup.Id] = contentCancelled;

            popup.PopupContent = new ContentControl { Content = panel };
            return popup;
        }

        /// <summary>
        /// A popover holding only the text.
        /// </summary>
        protected CoachPopup GenerateSimpleContent(string text)
        {
            return GenerateContent(null, text, null, 0, showCloseButton: false);
        }

        /// <summary>
        /// A popover with title, message, a button running <paramref name="buttonAction"/> and, when
        /// <paramref name="learnMoreAction"/> is given, a learn-more link.
        /// </summary>
        protected CoachPopup GenerateSimpleContent(string title, string message, string buttonText, Action buttonAction, Action learnMoreAction)
        {
            RoutedEventHandler onClick = (s, e) => buttonAction?.Invoke();
            return GenerateContent(title, message, buttonText, 0,
                btn => btn.Click += onClick,
                btn => btn.Click -= onClick,
                learnMoreAction != null ? Resources.Common_LearnMore : null, learnMoreAction,
                showCloseButton: false);
        }

        /// <summary>
        /// Shows the popover with a cover over the window and the highlighted element above the
        /// cover. With <paramref name="autoClosing"/> a click on the cover cancels the coachmark;
        /// with <paramref name="clearBackground"/> the coachmarks still on screen are removed first.
        /// </summary>
        protected void ShowContent(CoachPopup content, UIElement highlightItem, bool autoClosing = true, bool clearBackground = true)
        {
            if (clearBackground)
            {
                CloseAllSimpleContents();
            }

            var cover = new CoachmarkCoverRectangle();
            if (autoClosing)
            {
                cover.MouseLeftButtonUp += (s, e) =>
                {
                    if (_cancelActions.TryGetValue(content.Id, out var cancelled))
                        cancelled();
                    CloseContent();
                };
            }

            AddItem(cover, _contentItems);
            if (highlightItem != null)
            {
                AddItem(highlightItem, _contentItems);
            }
            AddItem(content, _contentItems);
        }

        /// <summary>
        /// Shows the popover alone: no cover, the window stays usable.
        /// </summary>
        protected void ShowContentSimple(CoachPopup content)
        {
            _simpleContents.Add(content);
            AddItem(content, null);
        }

        /// <summary>
        /// Removes what ShowContent showed.
        /// </summary>
        protected void CloseContent()
        {
            foreach (var item in _contentItems.ToList())
            {
                RemoveItem(item);
            }
            _contentItems.Clear();
        }

        private void CloseContent(CoachPopup popup)
        {
            if (_simpleContents.Contains(popup))
            {
                CloseSimpleContent(popup.Id);
            }
            else
            {
                CloseContent();
            }
        }

        protected void CloseSimpleContent(uint id)
        {
            foreach (var content in _simpleContents.Where(c => c.Id == id).ToList())
            {
                _simpleContents.Remove(content);
                RemoveItem(content);
            }
        }

        /// <summary>
        /// Removes every coachmark this handler shows.
        /// </summary>
        protected void CloseAllSimpleContents()
        {
            CloseContent();
            foreach (var content in _simpleContents.ToList())
            {
                CloseSimpleContent(content.Id);
            }
        }

        protected void HideCoachmarks()
        {
            CloseAllSimpleContents();
        }

        private void AddItem(UIElement item, List<UIElement> owner)
        {
            _host.mainGrid.Children.Add(item);
            addedItems.Add(item);
            owner?.Add(item);
        }

        private void RemoveItem(UIElement item)
        {
            _host.mainGrid.Children.Remove(item);
            addedItems.Remove(item);
            if (item is CoachPopup popup)
            {
                if (_unregisterActions.TryGetValue(popup.Id, out var unregister))
                {
                    unregister();
                    _unregisterActions.Remove(popup.Id);
                }
                _cancelActions.Remove(popup.Id);
            }
        }
    }

    /// <summary>
    /// The dimmed cover over the whole host window behind a coachmark; highlighted copies of
    /// elements go on the same z-index (added later, so above it) and the popovers above that.
    /// </summary>
    internal class CoachmarkCoverRectangle : Grid
    {
        public const int ZIndex = int.MaxValue - 15;

        public CoachmarkCoverRectangle()
        {
            Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
            Panel.SetZIndex(this, ZIndex);
        }
    }
}
