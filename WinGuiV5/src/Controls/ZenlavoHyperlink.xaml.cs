/*
 * Drives a hyperlink control's colour from its mouse state. Three input brushes (default, pressed,
 * mouse-over) are reduced by RefreshHyperlinkColor into one output brush, HyperlinkColor. That
 * method runs on construction, on every mouse press, release, enter and leave, and whenever one of
 * the three input brushes changes. On load, Text is copied into InnerLink's automation name, and
 * Space or Return on InnerLink runs ClickCommand.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation;
using WinGuiV5.Utilities;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoHyperlink.xaml
    /// </summary>
    public partial class ZenlavoHyperlink
    {
        /// <summary>
        /// The default brush is read from application resources once, when the type is initialised.
        /// A missing "ZenlavoDarkGray" entry yields null, which falls back to DarkGray. Changing
        /// this value re-runs RefreshHyperlinkColor through ColorChangedCallback.
        /// </summary>
        public static readonly DependencyProperty DefaultColorProperty = DependencyProperty.Register
        (
            "DefaultColor",
            typeof(Brush),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(((SolidColorBrush)Application.Current.Resources["ZenlavoDarkGray"] ?? Brushes.DarkGray), ColorChangedCallback)
        );

        /// <summary>
        /// Follows the same resource-then-fallback rule as DefaultColor and also triggers a refresh
        /// on change. It wins over the other two brushes while IsPressed is true.
        /// </summary>
        public static readonly DependencyProperty PressedColorProperty = DependencyProperty.Register
        (
            "PressedColor",
            typeof(Brush),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(((SolidColorBrush)Application.Current.Resources["ZenlavoDarkBlue"] ?? Brushes.DarkBlue), ColorChangedCallback)
        );

        public static readonly DependencyProperty MouseOverColorProperty = DependencyProperty.Register
        (
            "MouseOverColor",
            typeof(Brush),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(((SolidColorBrush)Application.Current.Resources["ZenlavoBlue"] ?? Brushes.Blue), ColorChangedCallback)
        );

        /// <summary>
        /// This is the computed output brush and has no change callback, so the
        /// RefreshHyperlinkColor setter cannot start another refresh. Its registered blue default
        /// is replaced in the constructor.
        /// </summary>
        public static readonly DependencyProperty HyperlinkColorProperty = DependencyProperty.Register
        (
            "HyperlinkColor",
            typeof(Brush),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(((SolidColorBrush)Application.Current.Resources["ZenlavoBlue"] ?? Brushes.Blue))
        );

        /// <summary>
        /// Only the mouse handlers in the constructor set this. Changing it does not refresh the
        /// colour by itself.
        /// </summary>
        public static readonly DependencyProperty IsPressedProperty = DependencyProperty.Register
        (
            "IsPressed",
            typeof(bool),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(false)
        );
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register
        (
            "Text",
            typeof(string),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(null)
        );
        /// <summary>
        /// No default is given, so it starts as default(Thickness), zero on all four sides.
        /// </summary>
        public static readonly DependencyProperty LetterSpacingProperty = DependencyProperty.Register
        (
            "LetterSpacing",
            typeof(Thickness),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata()
        );
        public static readonly DependencyProperty ClickCommandProperty = DependencyProperty.Register
        (
            "ClickCommand",
            typeof(ICommand),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata()
        );
        /// <summary>
        /// InnerLink_KeyUp passes null to the command and does not read this value.
        /// </summary>
        public static readonly DependencyProperty ClickCommandParameterProperty = DependencyProperty.Register
        (
            "ClickCommandParameter",
            typeof(object),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata()
        );
        /// <summary>
        /// This is stored as a string with the default "None" rather than as a
        /// TextDecorationCollection.
        /// </summary>
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register
        (
            "TextDecorations",
            typeof(string),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata("None")
        );
        public static readonly DependencyProperty HyperlinkEnabledProperty = DependencyProperty.Register
        (
            "HyperlinkEnabled",
            typeof(bool),
            typeof(ZenlavoHyperlink),
            new PropertyMetadata(true)
        );

        /// <summary>
        /// The first refresh replaces HyperlinkColor's registered blue default with DefaultColor,
        /// so the link shows the default brush before any mouse input.
        /// </summary>
        public ZenlavoHyperlink()
        {
            InitializeComponent();

            RefreshHyperlinkColor();

            // Preview events tunnel down from this control before any child sees them. The pressed
            // state is therefore recorded even if an inner element handles the bubbling mouse
            // event.
            PreviewMouseDown += (a, b) =>
            {
                IsPressed = true;
                RefreshHyperlinkColor();
            };

            PreviewMouseUp += (a, b) =>
            {
                IsPressed = false;
                RefreshHyperlinkColor();
            };

            // Hovering does not change IsPressed. These two handlers only re-evaluate the choice
            // so the colour follows IsMouseOver.
            MouseEnter += (a, b) =>
            {
                RefreshHyperlinkColor();
            };

            MouseLeave += (a, b) =>
            {
                RefreshHyperlinkColor();
            };

            Loaded += ZenlavoHyperlink_Loaded;
        }

        /// <summary>
        /// A name already set on the control itself takes priority. Otherwise a non-empty Text
        /// becomes InnerLink's name, so assistive tools have something to read.
        /// </summary>
        private void ZenlavoHyperlink_Loaded(object sender, RoutedEventArgs e)
        {
            if (AutomationProperties.GetName(this).IsNullOrEmpty() && Text.IsNotNullOrEmpty())
            {
                AutomationProperties.SetName(InnerLink, Text);
            }
        }

        /// <summary>
        /// The brush is chosen by priority: pressed, then hovered, then default. For example,
        /// pressed while hovered gives PressedColor, and hovered but not pressed gives
        /// MouseOverColor.
        /// </summary>
        public void RefreshHyperlinkColor()
        {
            HyperlinkColor = IsPressed ? PressedColor : IsMouseOver ? MouseOverColor : DefaultColor;
        }

        /// <summary>
        /// Shared by the three input-brush properties. Anything that is not a ZenlavoHyperlink is
        /// ignored.
        /// </summary>
        private static void ColorChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var zenlavoHyperlink = dependencyObject as ZenlavoHyperlink;
            if (zenlavoHyperlink == null) return;
            zenlavoHyperlink.RefreshHyperlinkColor();
        }

        public Brush DefaultColor
        {
            get { return (Brush)GetValue(DefaultColorProperty); }
            set { SetValue(DefaultColorProperty, value); }
        }

        public Brush PressedColor
        {
            get { return (Brush)GetValue(PressedColorProperty); }
            set { SetValue(PressedColorProperty, value); }
        }

        public Brush MouseOverColor
        {
            get { return (Brush)GetValue(MouseOverColorProperty); }
            set { SetValue(MouseOverColorProperty, value); }
        }

        public Brush HyperlinkColor
        {
            get { return (Brush)GetValue(HyperlinkColorProperty); }
            set { SetValue(HyperlinkColorProperty, value); }
        }

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Thickness LetterSpacing
        {
            get { return (Thickness)GetValue(LetterSpacingProperty); }
            set { SetValue(LetterSpacingProperty, value); }
        }

        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        public object ClickCommandParameter
        {
            get { return GetValue(ClickCommandParameterProperty); }
            set { SetValue(ClickCommandParameterProperty, value); }
        }

        public string TextDecorations
        {
            get { return (string)GetValue(TextDecorationsProperty); }
            set { SetValue(TextDecorationsProperty, value); }
        }

        public bool HyperlinkEnabled
        {
            get { return (bool)GetValue(HyperlinkEnabledProperty); }
            set { SetValue(HyperlinkEnabledProperty, value); }
        }

        /// <summary>
        /// Gives keyboard users the same command as a click. CanExecute is checked first, and both
        /// calls receive a null parameter.
        /// </summary>
        private void InnerLink_KeyUp(object sender, KeyEventArgs e)
        {
            if ((e.Key == Key.Space || e.Key == Key.Return) && ClickCommand != null && ClickCommand.CanExecute(null))
            {
                ClickCommand.Execute(null);
            }
        }
    }
}
