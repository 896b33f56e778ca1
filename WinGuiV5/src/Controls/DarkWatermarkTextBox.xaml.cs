/*
 * Shows a text entry with a placeholder text block that is visible only while the inner text box
 * is empty, and passes each text change on to the host as TextboxContentChanged with the original
 * TextChangedEventArgs. The placeholder is synced once on Loaded and then after every TextChanged
 * of the inner box, before host handlers run. The remaining dependency properties, including
 * Value, the hint text, hint colour and hint visibility, are exposed for the control's markup and
 * bindings; this class's code does not read them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for DarkWatermarkTextBox.xaml
    /// </summary>
    public partial class DarkWatermarkTextBox : UserControl
    {
        public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(DarkWatermarkTextBox), new PropertyMetadata(""));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(DarkWatermarkTextBox), new PropertyMetadata());

        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(DarkWatermarkTextBox), new PropertyMetadata());

        /// <summary>
        /// Both brush defaults are read once from application resources during static
        /// initialisation and shared by every instance; HintForeground accepts any Brush, while
        /// EmptyStateForeground requires a SolidColorBrush.
        /// </summary>
        public static readonly DependencyProperty HintForegroundProperty = DependencyProperty.Register("HintForeground", typeof(Brush), typeof(DarkWatermarkTextBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));

        public static readonly DependencyProperty InnerElementPaddingProperty = DependencyProperty.Register("InnerElementPadding", typeof(Thickness), 
            typeof(DarkWatermarkTextBox), new PropertyMetadata(new Thickness(6, 10, 0, 0)));

        public static readonly DependencyProperty EmptyStateForegroundProperty = DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(DarkWatermarkTextBox),
            new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));

        /// <summary>
        /// Defaults to true, so a hint is meant to show unless a host turns it off.
        /// </summary>
        public static readonly DependencyProperty HintTextVisibleProperty = DependencyProperty.Register("HintTextVisible", typeof(bool), typeof(DarkWatermarkTextBox),
            new PropertyMetadata(true));
        

        public DarkWatermarkTextBox()
        {
            InitializeComponent();

            Loaded += DarkWatermarkTextBox_Loaded;
            Unloaded += DarkWatermarkTextBox_Unloaded;
        }

        /// <summary>
        /// Unsubscribes both handlers, so only the first Loaded of this instance syncs the
        /// placeholder.
        /// </summary>
        void DarkWatermarkTextBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DarkWatermarkTextBox_Loaded;
            Unloaded -= DarkWatermarkTextBox_Unloaded;
        }

        void DarkWatermarkTextBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetVisibilityOfEmpty(ContentTextBox);
        }

        private void ContentTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            var textBox = sender as TextBox;

            // An early return here also skips TextboxContentChanged, so hosts see only changes
            // made while the placeholder element exists.
            if (textBox == null || EmptyStateTextBlock == null)
            {
                return;
            }

            SetVisibilityOfEmpty(textBox);

            if (TextboxContentChanged != null)
            {
                TextboxContentChanged(this, e);
            }
        }

        /// <summary>
        /// Empty text shows the placeholder; for example, typing 'a' gives Length 1 and hides it,
        /// and deleting it brings it back. Hidden keeps its layout slot, so the control does not
        /// resize.
        /// </summary>
        private void SetVisibilityOfEmpty(TextBox contentBox)
        {
            if (contentBox.Text.Length == 0)
            {
                EmptyStateTextBlock.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                EmptyStateTextBlock.Visibility = System.Windows.Visibility.Hidden;
            }

        }

        /// <summary>
        /// Like all wrappers here, this only forwards to GetValue and SetValue; bindings and styles
        /// bypass it, so keep logic out of the getter and setter.
        /// </summary>
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { this.SetValue(EmptyStateTextProperty, value); }
        }

        /// <summary>
        /// Value changes only through SetValue or a binding; this class never copies it to or from
        /// the inner text box.
        /// </summary>
        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { this.SetValue(HintTextProperty, value); }
        }

        public Brush HintForeground
        {
            get { return (Brush)GetValue(HintForegroundProperty); }
            set { this.SetValue(HintForegroundProperty, value); }
        }

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { this.SetValue(InnerElementPaddingProperty, value); }
        }

        public SolidColorBrush EmptyStateForeground
        {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { this.SetValue(EmptyStateForegroundProperty, value); }
        }

        public bool HintTextVisible
        {
            get { return (bool)GetValue(HintTextVisibleProperty); }
            set { this.SetValue(HintTextVisibleProperty, value); }
        }

        /// <summary>
        /// Raised after the placeholder update, with this control as sender instead of the inner
        /// text box.
        /// </summary>
        public event TextChangedEventHandler TextboxContentChanged;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
    }
}
