/*
 * Exposes an arrow's direction, fill brush and border brush as dependency properties so XAML can
 * bind and style them, while the markup loaded by InitializeComponent draws the arrow from them.
 * The defaults are Up, a white brush, and a gray brush taken from application resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Assets
{
    /// <summary>
    /// Interaction logic for ArrowControl.xaml
    /// </summary>
    public partial class ArrowControl : UserControl
    {
        public enum DirectionType
        {
            Up,
            Down,
            Right,
            Left
        }

        public static readonly DependencyProperty DirectionProperty = DependencyProperty.Register(nameof(Direction),
            typeof(DirectionType), typeof(ArrowControl), new PropertyMetadata(DirectionType.Up));

        /// <summary>
        /// This default brush instance is shared by every ArrowControl that leaves ArrowBackground
        /// unset.
        /// </summary>
        public static readonly DependencyProperty ArrowBackgroundProperty = DependencyProperty.Register(
            nameof(ArrowBackground),
            typeof(SolidColorBrush), typeof(ArrowControl),
            new PropertyMetadata(new SolidColorBrush(Colors.White)));

        /// <summary>
        /// The resource lookup runs once, during static initialization, so Application.Current must
        /// exist before the first ArrowControl is created, and later changes to that resource don't
        /// reach this default.
        /// </summary>
        public static readonly DependencyProperty ArrowBorderProperty =
            DependencyProperty.Register(nameof(ArrowBorder),
                typeof(SolidColorBrush), typeof(ArrowControl),
                new PropertyMetadata((SolidColorBrush)Application.Current.Resources[
                    "ZenlavoLightGray"]));

        public ArrowControl()
        {
            InitializeComponent();
        }

        public DirectionType Direction
        {
            get => (DirectionType)GetValue(DirectionProperty);
            set => SetValue(DirectionProperty, value);
        }

        public SolidColorBrush ArrowBackground
        {
            get => (SolidColorBrush)GetValue(ArrowBackgroundProperty);
            set => SetValue(ArrowBackgroundProperty, value);
        }

        public SolidColorBrush ArrowBorder
        {
            get => (SolidColorBrush)GetValue(ArrowBorderProperty);
            set => SetValue(ArrowBorderProperty, value);
        }
    }
}
