/*
 * User control that exposes ImageSource, Command and Text as dependency properties, each
 * defaulting to null, so its markup can bind to them and callers can set them. No change callbacks
 * are registered, so nothing runs here when they change.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for PromoButtonWithImage.xaml
    /// </summary>
    public partial class PromoButtonWithImage : UserControl
    {
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(PromoButtonWithImage),
                new PropertyMetadata(null));

        /// <summary>
        /// Command is only stored here; nothing in this class invokes it or checks CanExecute.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(PromoButtonWithImage), new PropertyMetadata(null));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PromoButtonWithImage),
                new PropertyMetadata(null));

        /// <summary>
        /// Loads the markup and connects its named elements.
        /// </summary>
        public PromoButtonWithImage()
        {
            InitializeComponent();
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
