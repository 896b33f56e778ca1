/*
 * Defines a reusable provider button whose command, image, image flag and provider label are
 * supplied from outside through dependency properties, so they can be bound or styled in markup.
 * The code-behind holds no logic of its own. Each CLR property only reads or writes its registered
 * dependency property, and all four start at null or false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Windows.EmailLink
{
    public partial class EmailProviderButton : UserControl
    {
        /// <summary>
        /// The registered name must match the wrapper property's name for XAML bindings to resolve.
        /// The null default means there is no command until one is bound.
        /// </summary>
        public static readonly DependencyProperty SendCommandProperty =
            DependencyProperty.Register("SendCommand", typeof(ICommand),
                typeof(EmailProviderButton), new PropertyMetadata(default(ICommand)));

        /// <summary>
        /// WPF bindings call SetValue directly and bypass these accessors, so any logic added
        /// inside them would not run on binding updates.
        /// </summary>
        public ICommand SendCommand
        {
            get { return (ICommand)GetValue(SendCommandProperty); }
            set { SetValue(SendCommandProperty, value); }
        }

        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(ImageSource),
                typeof(EmailProviderButton), new PropertyMetadata(default(ImageSource)));

        public ImageSource ImageSource
        {
            get { return (ImageSource)GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        /// <summary>
        /// HasImage is stored separately from ImageSource and defaults to false. Nothing here
        /// derives it from whether an image is set, so callers set both.
        /// </summary>
        public static readonly DependencyProperty HasImageProperty =
            DependencyProperty.Register("HasImage", typeof(bool), typeof(EmailProviderButton),
                new PropertyMetadata(default(bool)));

        public bool HasImage
        {
            get { return (bool)GetValue(HasImageProperty); }
            set { SetValue(HasImageProperty, value); }
        }

        public static readonly DependencyProperty ProviderNameProperty =
            DependencyProperty.Register("ProviderName", typeof(string), typeof(EmailProviderButton),
                new PropertyMetadata(default(string)));

        public string ProviderName
        {
            get { return (string)GetValue(ProviderNameProperty); }
            set { SetValue(ProviderNameProperty, value); }
        }

        public EmailProviderButton()
        {
            InitializeComponent();
        }
    }
}
