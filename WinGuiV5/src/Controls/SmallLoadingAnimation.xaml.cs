/*
 * Small loading animation whose visuals come from its XAML; the code-behind only adds a bindable
 * FillColor brush.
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
            InitializeComponent();
        }

        public Brush FillColor
        {
            get => (Brush)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        /// <summary>
        /// White by default. With no change callback, a new brush shows only through whatever binds
        /// to FillColor.
        /// </summary>
        public static readonly DependencyProperty FillColorProperty =
            DependencyProperty.Register("FillColor", typeof(Brush), typeof(SmallLoadingAnimation), new PropertyMetadata(Brushes.White));
    }
}
