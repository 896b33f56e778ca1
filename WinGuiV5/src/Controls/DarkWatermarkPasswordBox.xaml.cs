/*
 * Wraps an inner password box with a watermark text block that is shown only while the password is
 * empty. The check runs once on Loaded and again on each password change, and each change is
 * re-raised as PasswordContentChanged with this control as sender. The other dependency properties
 * (hint, padding, password state text, state colors and watermark brush) carry values for
 * bindings, and this class never reads or changes them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Controls
{
    public partial class DarkWatermarkPasswordBox : UserControl
    {
        public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(""));
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(null));
        public static readonly DependencyProperty InnerElementPaddingProperty = DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(new Thickness(6, 10, 0, 0)));
        public static readonly DependencyProperty PasswordStateProperty = DependencyProperty.Register("PasswordState", typeof(string), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(null));
        /// <summary>
        /// The default is null, so the state colors stay unset until a caller supplies them.
        /// </summary>
        public static readonly DependencyProperty PasswordStateColorProperty = DependencyProperty.Register("PasswordStateColor", typeof(PasswordBoxStateColors), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(null));
        /// <summary>
        /// The default brush is read from the application resources when the type is first
        /// initialized, so Application.Current must exist by then.
        /// </summary>
        public static readonly DependencyProperty EmptyStateForegroundProperty = DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));

        public delegate void TextChangedEventHandler(object sender, RoutedEventArgs e);
        /// <summary>
        /// Re-raises the inner box's password change with this control as sender and the original
        /// RoutedEventArgs.
        /// </summary>
        public event TextChangedEventHandler PasswordContentChanged;

        public DarkWatermarkPasswordBox()
        {
            InitializeComponent();
            Loaded += DarkWatermarkPasswordBox_Loaded;
            // Unloaded removes both handlers, so a later reload of the same instance skips the
            // initial watermark check.
            Unloaded += DarkWatermarkPasswordBox_Unloaded;
        }

        private void DarkWatermarkPasswordBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DarkWatermarkPasswordBox_Loaded;
            Unloaded -= DarkWatermarkPasswordBox_Unloaded;
        }

        private void DarkWatermarkPasswordBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetVisibilityOfEmpty(ContentPasswordBox);
        }

        private void ContentPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (!(sender is PasswordBox contentBox)) return;
            // If the named text block is not yet set, the handler returns early, which skips both
            // the watermark update and the forwarded event.
            if (EmptyStateTextBlock == null) return;

            SetVisibilityOfEmpty(contentBox);
            PasswordContentChanged?.Invoke(this, e);
        }

        private void SetVisibilityOfEmpty(PasswordBox contentPasswordBox)
        {
            // The test is length only, so a password made of a single space still hides the
            // watermark. Hidden keeps the text block's layout space while it is not shown.
            EmptyStateTextBlock.Visibility = contentPasswordBox.Password.Length == 0 ? Visibility.Visible : Visibility.Hidden;
        }

        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { SetValue(InnerElementPaddingProperty, value); }
        }

        public string PasswordState
        {
            get { return (string)GetValue(PasswordStateProperty); }
            set { SetValue(PasswordStateProperty, value); }
        }

        public PasswordBoxStateColors PasswordStateColor
        {
            get { return (PasswordBoxStateColors)GetValue(PasswordStateColorProperty); }
            set { SetValue(PasswordStateColorProperty, value); }
        }

        public SolidColorBrush EmptyStateForeground
        {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { SetValue(EmptyStateForegroundProperty, value); }
        }
    }
}
