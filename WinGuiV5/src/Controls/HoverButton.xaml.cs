/*
 * Implements an image button whose pictures for the normal, clicked, disabled and checked states
 * are dependency properties for the XAML template to bind, along with its backgrounds, text
 * brushes and sizes. Two shortcut properties fill in the four image sources. ImageSourceAll copies
 * one image into all of them. InnerImage builds file paths under the toolicons folder, and
 * InnerCheckedImage then replaces only the checked picture. The inner button's click is re-raised
 * as this control's Click event, and a left release inside the control opens the optional
 * drop-down menu. On load, an accessible name is taken from the automation name, Text or a string
 * tooltip and pushed onto the inner button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Automation;
using WinGuiV5.MarkupExtensions;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for HoverButton.xaml
    /// </summary>
    public partial class HoverButton : UserControl
    {
        /// <summary>
        /// Normal-state picture, set directly or written by the ImageSourceAll and InnerImage
        /// callbacks; whichever of the three changed last decides it.
        /// </summary>
        public static readonly DependencyProperty InnerSourceProperty = DependencyProperty.Register(
            "InnerSource",
            typeof(ImageSource),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        /// <summary>
        /// When this changes, one image is written into all four state sources; a later direct set
        /// of a single source still overrides that one state.
        /// </summary>
        public static readonly DependencyProperty ImageSourceAllProperty = DependencyProperty.Register(
            "ImageSourceAll",
            typeof(ImageSource),
            typeof(HoverButton),
            new PropertyMetadata(null, (d, e) =>
            {
                var target = d as HoverButton;
                if (target == null) return;

                // A null new value fails this pattern, so clearing ImageSourceAll leaves the four
                // sources holding the last image rather than emptying them.
                if (!(e.NewValue is ImageSource newValue)) return;

                target.InnerSource = newValue;
                target.InnerClickedSource = newValue;
                target.InnerDisabledSource = newValue;
                target.InnerCheckedSource = newValue;
            })
        );


        public static readonly DependencyProperty HasArrowProperty = DependencyProperty.Register(
            "HasArrow",
            typeof(Boolean),
            typeof(HoverButton),
            new PropertyMetadata(false)
        );

        public ImageSource InnerSource
        {
            get { return (ImageSource)GetValue(InnerSourceProperty); }
            set { SetValue(InnerSourceProperty, value); }
        }


        public ImageSource ImageSourceAll
        {
            get { return (ImageSource)GetValue(ImageSourceAllProperty); }
            set { SetValue(ImageSourceAllProperty, value); }
        }

        public bool HasArrow
        {
            get { return (bool)GetValue(HasArrowProperty); }
            set { SetValue(HasArrowProperty, value); }
        }



        public static readonly DependencyProperty InnerClickedSourceProperty = DependencyProperty.Register(
            "InnerClickedSource",
            typeof(ImageSource),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public ImageSource InnerClickedSource
        {
            get { return (ImageSource)GetValue(InnerClickedSourceProperty); }
            set { SetValue(InnerClickedSourceProperty, value); }
        }

        /// <summary>
        /// Only the InnerImage callback gives this a picture different from the normal one, taken
        /// from the file variant with " disabled" in its name.
        /// </summary>
        public static readonly DependencyProperty InnerDisabledSourceProperty = DependencyProperty.Register(
            "InnerDisabledSource",
            typeof(ImageSource),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public ImageSource InnerDisabledSource
        {
            get { return (ImageSource)GetValue(InnerDisabledSourceProperty); }
            set { SetValue(InnerDisabledSourceProperty, value); }
        }

        /// <summary>
        /// Its callback rebuilds all four state sources from one name; the default is an empty
        /// string and callbacks run only on change, so nothing is loaded until a name is set.
        /// </summary>
        public static readonly DependencyProperty InnerImageProperty = DependencyProperty.Register(
            "InnerImage",
            typeof(string),
            typeof(HoverButton),
            new PropertyMetadata(string.Empty, (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) =>
             {
                 var button = dependencyObject as HoverButton;
                 if (button == null) return;

                 // button.InnerImage already holds the new value here. Example: "save" yields
                 // ../../Images/toolicons/save.png for the normal, clicked and checked sources,
                 // and "save disabled.png" in the same folder for the disabled one.
                 button.InnerSource = new MultiDpiExtension(Img(button.InnerImage)).MyProvideValue();
                 button.InnerClickedSource = new MultiDpiExtension(Img(button.InnerImage)).MyProvideValue();
                 button.InnerDisabledSource = new MultiDpiExtension(DisImg(button.InnerImage)).MyProvideValue();
                 // This overwrites any checked picture set earlier through InnerCheckedImage, so
                 // InnerCheckedImage has to be set after InnerImage for its picture to stay.
                 button.InnerCheckedSource = new MultiDpiExtension(Img(button.InnerImage)).MyProvideValue();
             })
        );

        /// <summary>
        /// Relative path under the toolicons folder that is handed to MultiDpiExtension; the name
        /// is used exactly as given, with no trimming or escaping.
        /// </summary>
        private static string Img(string main)
        {
            return "../../Images/toolicons/" + main + ".png";
        }
        private static string DisImg(string main)
        {
            // Same folder and extension, with a space and "disabled" appended to the base name
            // before .png.
            return "../../Images/toolicons/" + main + " disabled.png";
        }

        public string InnerImage
        {
            get { return (string)GetValue(InnerImageProperty); }
            set { SetValue(InnerImageProperty, value); }
        }

        /// <summary>
        /// Replaces only the checked picture, using the same folder layout as InnerImage but with
        /// no disabled variant.
        /// </summary>
        public static readonly DependencyProperty InnerCheckedImageProperty = DependencyProperty.Register(
            "InnerCheckedImage",
            typeof(string),
            typeof(HoverButton),
            new PropertyMetadata(string.Empty, (DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) =>
            {
                var button = dependencyObject as HoverButton;
                if (button == null) return;

                // Reads the value already stored in InnerCheckedImage; for example "pin" loads
                // ../../Images/toolicons/pin.png into the checked source only.
                button.InnerCheckedSource = new MultiDpiExtension(Img(button.InnerCheckedImage)).MyProvideValue();
            })
        );

        public string InnerCheckedImage
        {
            get { return (string)GetValue(InnerCheckedImageProperty); }
            set { SetValue(InnerCheckedImageProperty, value); }
        }

        public static readonly DependencyProperty InnerCheckedSourceProperty = DependencyProperty.Register(
            "InnerCheckedSource",
            typeof(ImageSource),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public ImageSource InnerCheckedSource
        {
            get { return (ImageSource)GetValue(InnerCheckedSourceProperty); }
            set { SetValue(InnerCheckedSourceProperty, value); }
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register(
            "IsChecked",
            typeof(bool),
            typeof(HoverButton),
            new PropertyMetadata(false)
        );

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        public static readonly DependencyProperty InnerImageSizeProperty = DependencyProperty.Register(
            "InnerImageSize",
            typeof(int),
            typeof(HoverButton),
            new PropertyMetadata(32)
        );

        public int InnerImageSize
        {
            get { return (int)GetValue(InnerImageSizeProperty); }
            set { SetValue(InnerImageSizeProperty, value); }
        }

        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register(
            "InnerBorderThickness",
            typeof(double),
            typeof(HoverButton),
            new PropertyMetadata(0.0)
        );

        public double InnerBorderThickness
        {
            get { return (double)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter",
            typeof(object),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text",
            typeof(string),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly DependencyProperty SecondaryTextProperty = DependencyProperty.Register(
            "SecondaryText",
            typeof(string),
            typeof(HoverButton),
            new PropertyMetadata(null)
        );

        public string SecondaryText
        {
            get { return (string)GetValue(SecondaryTextProperty); }
            set { SetValue(SecondaryTextProperty, value); }
        }

        public static readonly DependencyProperty SecondaryFontSizeProperty = DependencyProperty.Register(
            "SecondaryFontSize",
            typeof(int),
            typeof(HoverButton),
            new PropertyMetadata(12)
        );

        public int SecondaryFontSize
        {
            get { return (int)GetValue(SecondaryFontSizeProperty); }
            set { SetValue(SecondaryFontSizeProperty, value); }
        }

        /// <summary>
        /// The four state background brushes all default to the shared Transparent brush instance.
        /// </summary>
        public static readonly DependencyProperty HoverBackgroundProperty = DependencyProperty.Register(
            "HoverBackground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Brushes.Transparent)
        );

        public Brush HoverBackground
        {
            get { return (Brush)GetValue(HoverBackgroundProperty); }
            set { SetValue(HoverBackgroundProperty, value); }
        }

        public static readonly DependencyProperty DisabledBackgroundProperty = DependencyProperty.Register(
            "DisabledBackground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Brushes.Transparent)
        );

        public Brush DisabledBackground
        {
            get { return (Brush)GetValue(DisabledBackgroundProperty); }
            set { SetValue(DisabledBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ClickedBackgroundProperty = DependencyProperty.Register(
            "ClickedBackground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Brushes.Transparent)
        );

        public Brush ClickedBackground
        {
            get { return (Brush)GetValue(ClickedBackgroundProperty); }
            set { SetValue(ClickedBackgroundProperty, value); }
        }

        public static readonly DependencyProperty CheckedBackgroundProperty = DependencyProperty.Register(
            "CheckedBackground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Brushes.Transparent)
        );

        public Brush CheckedBackground
        {
            get { return (Brush)GetValue(CheckedBackgroundProperty); }
            set { SetValue(CheckedBackgroundProperty, value); }
        }

        /// <summary>
        /// The default brush is looked up in the application resources once, when the type is first
        /// initialized, so Application.Current must exist by then. A missing key gives a null
        /// default, and every HoverButton shares the one brush object found.
        /// </summary>
        public static readonly DependencyProperty TextForegroundProperty = DependencyProperty.Register(
            "TextForeground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Application.Current.Resources["ZenlavoBlue"])
        );

        public Brush TextForeground
        {
            get { return (Brush)GetValue(TextForegroundProperty); }
            set { SetValue(TextForegroundProperty, value); }
        }

        /// <summary>
        /// Uses the same one-time resource lookup as TextForeground, read from a different key.
        /// </summary>
        public static readonly DependencyProperty TextClickForegroundProperty = DependencyProperty.Register(
            "TextClickForeground",
            typeof(Brush),
            typeof(HoverButton),
            new PropertyMetadata(Application.Current.Resources["ZenlavoLighterBlue"])
        );

        public Brush TextClickForeground
        {
            get { return (Brush)GetValue(TextClickForegroundProperty); }
            set { SetValue(TextClickForegroundProperty, value); }
        }

        /// <summary>
        /// Registered under the name DropDownMenuHoverButton, which differs from this field's name;
        /// XAML setters, bindings and styles must use the registered name.
        /// </summary>
        public static readonly DependencyProperty DropDownHoverButtonProperty = DependencyProperty.Register(
            "DropDownMenuHoverButton",
            typeof(ContextMenu),
            typeof(HoverButton),
            new UIPropertyMetadata(null)
        );

        public ContextMenu DropDownMenuHoverButton
        {
            get { return (ContextMenu)GetValue(DropDownHoverButtonProperty); }
            set { SetValue(DropDownHoverButtonProperty, value); }
        }

        /// <summary>
        /// The default margin is 4 on the left, 2 on top, 4 on the right and 0 at the bottom.
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.Register(
                "ImageMargin",
                typeof(Thickness),
                typeof(HoverButton),
                new PropertyMetadata(new Thickness(4, 2, 4, 0))
            );

        public Thickness ImageMargin
        {
            get { return (Thickness)GetValue(ImageMarginProperty); }
            set { SetValue(ImageMarginProperty, value); }
        }

        public static readonly DependencyProperty IsDisabledButClickableProperty =
            DependencyProperty.Register(
                "IsDisabledButClickable",
                typeof(bool),
                typeof(HoverButton),
                new PropertyMetadata(false)
            );

        public bool IsDisabledButClickable
        {
            get { return (bool)GetValue(IsDisabledButClickableProperty); }
            set { SetValue(IsDisabledButClickableProperty, value); }
        }

        public static readonly DependencyProperty IsRadioButtonProperty =
            DependencyProperty.Register(
                "IsRadioButton",
                typeof(bool),
                typeof(HoverButton),
                new PropertyMetadata(false)
            );

        public bool IsRadioButton
        {
            get { return (bool)GetValue(IsRadioButtonProperty); }
            set { SetValue(IsRadioButtonProperty, value); }
        }

        public HoverButton()
        {
            // Must run first: it creates btn, which the next line subscribes to.
            InitializeComponent();
            // The inner Button marks the left release handled (ButtonBase), so the drop-down handler takes handled events too.
            btn.AddHandler(MouseUpEvent, new MouseButtonEventHandler(Button_MouseUp), true);
        }

        /// <summary>
        /// Raised when the inner button is clicked (the recents filter buttons open their popups on it).
        /// </summary>
        public event RoutedEventHandler Click;

        /// <summary>
        /// Re-raises the inner button's click with this control as sender; the routed event args
        /// are passed on unchanged, so they still describe the inner button's event.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e) => Click?.Invoke(this, e);

        /// <summary>
        /// Opens the drop-down menu on a left-button release; with no menu set, every release is
        /// ignored and is left to normal click handling.
        /// </summary>
        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (DropDownMenuHoverButton == null || e.ChangedButton != MouseButton.Left)
                return;

            // Hit outside of control
            var p = e.GetPosition(this);
            // Coordinates are relative to this control, so a press that ends outside it, for
            // example at (-3, 10), opens nothing.
            if (p.X < 0 || p.Y < 0 || p.X > Width || p.Y > Height)
                return;

            // A ContextMenu is not part of the control's visual tree and does not inherit its
            // DataContext, so the context is copied before opening for menu item bindings to
            // resolve.
            DropDownMenuHoverButton.DataContext = DataContext;
            DropDownMenuHoverButton.IsOpen = true;

            // Marking the release handled keeps ancestors from reacting to the same release.
            e.Handled = true;
        }

        /// <summary>
        /// Chooses the accessible name. An explicit automation name on this control wins and is
        /// copied to the inner button; otherwise Text is set on both, and failing that a string
        /// tooltip is. Example: with no automation name and Text "Open", both are named "Open";
        /// with neither but ToolTip "Print", both get "Print".
        /// </summary>
        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            HoverButton hoverButton = sender as HoverButton;
            if (hoverButton == null)
                return;

            try
            {
                string automationName = AutomationProperties.GetName(hoverButton);
                AutomationProperties.GetHelpText(hoverButton);
                string outerTooltip = string.Empty;
                try
                {
                    // "as" yields null for a tooltip that is not a string, such as a ToolTip
                    // element, so that case falls through and sets no name.
                    outerTooltip = hoverButton.ToolTip as string;
                }
                catch { }

                if (!string.IsNullOrEmpty(automationName))
                {
                    // Only the inner button is named here, because this control already carries
                    // the name.
                    AutomationProperties.SetName(btn, automationName);
                }
                else if (!string.IsNullOrEmpty(Text))
                {
                    AutomationProperties.SetName(hoverButton, Text);
                    AutomationProperties.SetName(btn, Text);
                }
                else if (!string.IsNullOrEmpty(outerTooltip))
                {
                    AutomationProperties.SetName(hoverButton, outerTooltip);
                    AutomationProperties.SetName(btn, outerTooltip);
                }
            }
            catch (Exception) { }
        }
    }
}
