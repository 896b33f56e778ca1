/*
 * Declares a tab header control that exposes a text and an image as dependency properties, so that
 * markup can bind both. Its constructor only loads the markup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Windows.Parts {
    /// <summary>
    /// Codebehind of the AboutTabHeader UserControl
    /// </summary>
    public partial class AboutTabHeader : UserControl {
        public static readonly DependencyProperty TabTextProperty = DependencyProperty.Register(nameof(TabText), typeof(string), typeof(AboutTabHeader), new PropertyMetadata(""));
        /// <summary>
        /// The default BitmapImage is created once, when the class is initialized. As a metadata
        /// default, it is shared by every instance whose TabSource is never set. TabText defaults
        /// to an empty string instead.
        /// </summary>
        public static readonly DependencyProperty TabSourceProperty = DependencyProperty.Register(nameof(TabSource), typeof(ImageSource), typeof(AboutTabHeader), new PropertyMetadata(new System.Windows.Media.Imaging.BitmapImage(new Uri("/WinGuiV5;component/Images/error.png", UriKind.RelativeOrAbsolute))));

        public string TabText {
            get { return (string)GetValue(TabTextProperty); }
            set { SetValue(TabTextProperty, value); }
        }

        public ImageSource TabSource {
            get { return (ImageSource)GetValue(TabSourceProperty); }
            set { SetValue(TabSourceProperty, value); }
        }

        public AboutTabHeader() {
            InitializeComponent();
        }
    }
}
