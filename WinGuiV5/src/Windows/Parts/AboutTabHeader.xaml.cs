/*
 * Code-behind for a tab header control that exposes a caption string and an image as dependency
 * properties. Because they are dependency properties, the control's markup and its users can bind,
 * style or animate them.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace WinGuiV5.Windows.Parts
{
    /// <summary>
    /// Interaction logic for AboutTabHeader.xaml
    /// </summary>
    public partial class AboutTabHeader : UserControl
    {
        public AboutTabHeader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When nothing sets TabText it reads as the empty string, not null, so text bindings get a
        /// usable default.
        /// </summary>
        public static readonly DependencyProperty TabTextProperty = DependencyProperty.Register("TabText", typeof(string), typeof(AboutTabHeader), new PropertyMetadata(""));
        public string TabText
        {
            get { return (string)GetValue(TabTextProperty); }
            set { SetValue(TabTextProperty, value); }
        }

        /// <summary>
        /// The default image is created once, when the metadata is registered, and every instance
        /// that never sets TabSource shares it. It is loaded from a resource URI in the WinGuiV5
        /// assembly.
        /// </summary>
        public static readonly DependencyProperty TabSourceProperty = DependencyProperty.Register("TabSource", typeof(ImageSource), typeof(AboutTabHeader), new PropertyMetadata(new System.Windows.Media.Imaging.BitmapImage(new System.Uri("/WinGuiV5;component/Images/error.png", System.UriKind.RelativeOrAbsolute))));
        public ImageSource TabSource
        {
            get { return (ImageSource)GetValue(TabSourceProperty); }
            set { SetValue(TabSourceProperty, value); }
        }
    }
}
