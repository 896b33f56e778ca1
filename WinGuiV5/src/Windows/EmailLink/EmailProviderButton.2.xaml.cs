/*
 * User control exposing four dependency properties that XAML can bind or style: a send command, an
 * image, an image flag and a provider name. The constructor only loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows.EmailLink
{
    public partial class EmailProviderButton : UserControl
    {
        /// <summary>
        /// Defaults to null, so the control has no command until one is bound or set.
        /// </summary>
        public static readonly DependencyProperty SendCommandProperty = DependencyProperty.Register(
          "SendCommand", typeof(ICommand), typeof(EmailProviderButton), new PropertyMetadata(null));

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register(
          "ImageSource", typeof(ImageSource), typeof(EmailProviderButton), new PropertyMetadata(null));

        /// <summary>
        /// No property-changed callbacks link HasImage and ImageSource: setting an image leaves
        /// HasImage false until it is set separately.
        /// </summary>
        public static readonly DependencyProperty HasImageProperty = DependencyProperty.Register(
          "HasImage", typeof(bool), typeof(EmailProviderButton), new PropertyMetadata(false));

        public static readonly DependencyProperty ProviderNameProperty = DependencyProperty.Register(
          "ProviderName", typeof(string), typeof(EmailProviderButton), new PropertyMetadata(null));

        /// <summary>
        /// The wrappers only call GetValue and SetValue, because bindings and styles set dependency
        /// properties directly and skip the CLR accessors.
        /// </summary>
        public ICommand SendCommand
        {
            get { return (ICommand)GetValue(SendCommandProperty); }
            set { SetValue(SendCommandProperty, value); }
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        public bool HasImage {
            get { return (bool)GetValue(HasImageProperty); }
            set { SetValue(HasImageProperty, value); }
        }

        public string ProviderName {
            get { return (string)GetValue(ProviderNameProperty); }
            set { SetValue(ProviderNameProperty, value); }
        }

        public EmailProviderButton()
        {
            InitializeComponent();
        }
    }
}
