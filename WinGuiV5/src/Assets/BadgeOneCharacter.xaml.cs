/*
 * A one-character badge built on a Viewbox, so the markup loaded by InitializeComponent scales to
 * the space it is given. The character and the background, border and foreground brushes are
 * dependency properties for binding. The character defaults to 'i', and each brush defaults to a
 * gray brush read from application resources.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Assets
{
    /// <summary>
    /// Interaction logic for BadgeOneCharacter.xaml
    /// </summary>
    public partial class BadgeOneCharacter : Viewbox
    {
        /// <summary>
        /// Typed as char, so the badge holds exactly one character, never an empty or longer
        /// string.
        /// </summary>
        public static readonly DependencyProperty CharacterProperty = DependencyProperty.Register(nameof(Character),
            typeof(char), typeof(BadgeOneCharacter), new PropertyMetadata('i'));

        /// <summary>
        /// Like the other brush defaults, this resource is looked up once when the type
        /// initializes, which needs Application.Current to be set, and all badges without their own
        /// value share this one brush.
        /// </summary>
        public static readonly DependencyProperty BadgeBackgroundProperty = DependencyProperty.Register(
            nameof(BadgeBackground),
            typeof(SolidColorBrush), typeof(BadgeOneCharacter),
            new PropertyMetadata((SolidColorBrush)Application.Current.Resources[
                "ZenlavoEvenLighterGray"]));

        public static readonly DependencyProperty BadgeBorderProperty = DependencyProperty.Register(nameof(BadgeBorder),
            typeof(SolidColorBrush), typeof(BadgeOneCharacter),
            new PropertyMetadata((SolidColorBrush)Application.Current.Resources[
                "ZenlavoControlBorderGray"]));

        public static readonly DependencyProperty BadgeForegroundProperty = DependencyProperty.Register(
            nameof(BadgeForeground),
            typeof(SolidColorBrush), typeof(BadgeOneCharacter),
            new PropertyMetadata((SolidColorBrush)Application.Current.Resources[
                "ZenlavoDarkerLightGray"]));

        public BadgeOneCharacter()
        {
            InitializeComponent();
        }

        public char Character
        {
            get => (char)GetValue(CharacterProperty);
            set => SetValue(CharacterProperty, value);
        }

        public SolidColorBrush BadgeBackground
        {
            get => (SolidColorBrush)GetValue(BadgeBackgroundProperty);
            set => SetValue(BadgeBackgroundProperty, value);
        }

        public SolidColorBrush BadgeBorder
        {
            get => (SolidColorBrush)GetValue(BadgeBorderProperty);
            set => SetValue(BadgeBorderProperty, value);
        }

        public SolidColorBrush BadgeForeground
        {
            get => (SolidColorBrush)GetValue(BadgeForegroundProperty);
            set => SetValue(BadgeForegroundProperty, value);
        }
    }
}
