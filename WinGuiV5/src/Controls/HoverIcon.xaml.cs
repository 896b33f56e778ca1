/*
 * Implements an icon with a caption whose normal and hover pictures, text, colour and sizes are
 * dependency properties for the XAML template to bind, with an error picture and placeholder text
 * as defaults. Its only behaviour in code opens the optional drop-down menu, either on a
 * left-button release inside the control or on Space or Return. The control's DataContext is
 * copied to the menu first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for HoverIcon.xaml
    /// </summary>
    public partial class HoverIcon : UserControl
    {
        /// <summary>
        /// The default is one BitmapImage of the error picture, built once at type initialization
        /// from an assembly resource URI and shared by every HoverIcon that does not set its own.
        /// </summary>
        public static readonly DependencyProperty ImagePathProperty = DependencyProperty.Register(
            "ImagePath",
            typeof(ImageSource),
            typeof(HoverIcon),
            new PropertyMetadata(new BitmapImage(new Uri("/WinGuiV5;component/Images/error.png", UriKind.RelativeOrAbsolute)))
        );

        public ImageSource ImagePath
        {
            get { return (ImageSource)GetValue(ImagePathProperty); }
            set { SetValue(ImagePathProperty, value); }
        }

        public static readonly DependencyProperty TextFontSizeProperty = DependencyProperty.Register(
            "TextFontSize",
            typeof(double),
            typeof(HoverIcon),
            new PropertyMetadata(11.0)
        );

        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set { SetValue(TextFontSizeProperty, value); }
        }

        /// <summary>
        /// Uses the same error-picture URI as ImagePath, but as a separate BitmapImage instance,
        /// also created once and shared across instances.
        /// </summary>
        public static readonly DependencyProperty HoverImagePathProperty = DependencyProperty.Register(
            "HoverImagePath",
            typeof(ImageSource),
            typeof(HoverIcon),
            new PropertyMetadata(new BitmapImage(new Uri("/WinGuiV5;component/Images/error.png", UriKind.RelativeOrAbsolute)))
        );

        public ImageSource HoverImagePath
        {
            get { return (ImageSource)GetValue(HoverImagePathProperty); }
            set { SetValue(HoverImagePathProperty, value); }
        }

        public static readonly DependencyProperty HoverIconTextProperty = DependencyProperty.Register(
            "HoverIconText",
            typeof(string),
            typeof(HoverIcon),
            new PropertyMetadata("[img not found]")
        );

        public string HoverIconText
        {
            get { return (string)GetValue(HoverIconTextProperty); }
            set { SetValue(HoverIconTextProperty, value); }
        }

        public static readonly DependencyProperty TextMarginProperty = DependencyProperty.Register(
            "TextMargin",
            typeof(Thickness),
            typeof(HoverIcon),
            new PropertyMetadata(new Thickness(0, 1, 0, 0))
        );

        public Thickness TextMargin
        {
            get { return (Thickness)GetValue(TextMarginProperty); }
            set { SetValue(TextMarginProperty, value); }
        }

        public static readonly DependencyProperty HoverMinWidthProperty = DependencyProperty.Register(
            "HoverMinWidth",
            typeof(int),
            typeof(HoverIcon),
            new PropertyMetadata(42)
        );

        public int HoverMinWidth
        {
            get { return (int)GetValue(HoverMinWidthProperty); }
            set { SetValue(HoverMinWidthProperty, value); }
        }

        public static readonly DependencyProperty IconImageSizeProperty = DependencyProperty.Register(
            "IconImageSize",
            typeof(int),
            typeof(HoverIcon),
            new PropertyMetadata(24)
        );

        public int IconImageSize
        {
            get { return (int)GetValue(IconImageSizeProperty); }
            set { SetValue(IconImageSizeProperty, value); }
        }

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command",
            typeof(ICommand),
            typeof(HoverIcon),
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
            typeof(HoverIcon),
            new PropertyMetadata(null)
        );

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Registered as DropDownMenu, matching the CLR property rather than this field's name;
        /// XAML and bindings use that registered name.
        /// </summary>
        public static readonly DependencyProperty DropDownProperty = DependencyProperty.Register(
            "DropDownMenu",
            typeof(ContextMenu),
            typeof(HoverIcon),
            new UIPropertyMetadata(null)
        );

        public ContextMenu DropDownMenu
        {
            get { return (ContextMenu)GetValue(DropDownProperty); }
            set { SetValue(DropDownProperty, value); }
        }

        /// <summary>
        /// The default is read from ZenlavoBlue once, at type initialization, and
        /// Application.Current must exist then. The resource must be a SolidColorBrush or missing,
        /// because registration rejects a default of another type.
        /// </summary>
        public static readonly DependencyProperty HoverTextColorProperty = DependencyProperty.Register(
            "HoverTextColor",
            typeof(SolidColorBrush),
            typeof(HoverIcon),
            new PropertyMetadata(Application.Current.Resources["ZenlavoBlue"])
        );

        public SolidColorBrush HoverTextColor
        {
            get { return (SolidColorBrush)GetValue(HoverTextColorProperty); }
            set { SetValue(HoverTextColorProperty, value); }
        }

        public HoverIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A left-button release opens the menu only when its point, measured relative to this
        /// control, lies within 0 to Width and 0 to Height. Any other button, or a missing menu,
        /// leaves the event to others.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (DropDownMenu == null || e.ChangedButton != MouseButton.Left)
                return;

            // Hit outside of control
            var p = e.GetPosition(this);
            if (p.X < 0 || p.Y < 0 || p.X > Width || p.Y > Height)
                return;

            // Copied because the menu is outside this control's visual tree and would otherwise
            // not see its DataContext.
            DropDownMenu.DataContext = DataContext;
            DropDownMenu.IsOpen = true;

            e.Handled = true;
        }

        /// <summary>
        /// Keyboard counterpart of the mouse path: Space or Return opens the menu with no position
        /// check. Marking the preview event handled keeps the key from being handled again as it
        /// travels on to the grid's children.
        /// </summary>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (DropDownMenu == null || (e.Key != Key.Space && e.Key != Key.Return))
                return;

            DropDownMenu.DataContext = DataContext;
            DropDownMenu.IsOpen = true;

            e.Handled = true;
        }
    }
}
