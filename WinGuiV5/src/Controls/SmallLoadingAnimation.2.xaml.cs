/*
 * Hosts a loading animation defined in XAML and exposes FillColor as a dependency property, so
 * markup can set, style or bind the brush it paints with; the constructor loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for SmallLoadingAnimation.xaml
    /// </summary>
    public partial class SmallLoadingAnimation : UserControl
    {
        public SmallLoadingAnimation()
        {
            this.InitializeComponent();
        }

        public Brush FillColor
        {
            get { return (Brush)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        /// <summary>
        /// When nothing sets FillColor, it reads as Brushes.White.
        /// </summary>
        public static readonly DependencyProperty FillColorProperty =
            DependencyProperty.Register("FillColor", typeof(Brush), typeof(SmallLoadingAnimation), new PropertyMetadata(Brushes.White));

    }
}
