/*
 * Shows a password entry with a placeholder text block that is visible only while the password is
 * empty, and passes password changes on to the host as PasswordContentChanged. The placeholder is
 * synced once on Loaded and then after every change of the inner password box, and host handlers
 * run only after that update. The dependency properties carry text, padding, colours and a state
 * string for the control's markup; the code here does not read any of them.
 */
using WinGuiV5.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for DarkWatermarkPasswordBox.xaml
    /// </summary>
    public partial class DarkWatermarkPasswordBox : UserControl
    {
        /// <summary>
        /// Defaults to an empty string, while HintText has no registered default and so starts as
        /// null.
        /// </summary>
        public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(DarkWatermarkPasswordBox), new PropertyMetadata(""));

        public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(DarkWatermarkPasswordBox));

        /// <summary>
        /// Default padding is 6 on the left and 10 on top, with zero on the right and bottom.
        /// </summary>
        public static readonly DependencyProperty InnerElementPaddingProperty = DependencyProperty.Register("InnerElementPadding", typeof(Thickness),
            typeof(DarkWatermarkPasswordBox), new PropertyMetadata(new Thickness(6, 10, 0, 0)));

        public static readonly DependencyProperty PasswordStateProperty = DependencyProperty.Register("PasswordState", typeof(string),
            typeof(DarkWatermarkPasswordBox));

        public static readonly DependencyProperty PasswordStateColorProperty = DependencyProperty.Register("PasswordStateColor", typeof(PasswordBoxStateColors),
            typeof(DarkWatermarkPasswordBox));

        /// <summary>
        /// The default brush is looked up in the application resources once, when the type's static
        /// fields initialise, so Application.Current must exist by then and every instance shares
        /// that same default.
        /// </summary>
        public static readonly DependencyProperty EmptyStateForegroundProperty = DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(DarkWatermarkPasswordBox),
            new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));


        public DarkWatermarkPasswordBox()
        {
            InitializeComponent();

            Loaded += DarkWatermarkPasswordBox_Loaded;
            Unloaded += DarkWatermarkPasswordBox_Unloaded;
        }

        /// <summary>
        /// Removes both handlers, so after the first unload a later Loaded no longer refreshes the
        /// placeholder.
        /// </summary>
        void DarkWatermarkPasswordBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DarkWatermarkPasswordBox_Loaded;
            Unloaded -= DarkWatermarkPasswordBox_Unloaded;
        }

        /// <summary>
        /// Syncs the placeholder with whatever password the inner box holds when the control first
        /// appears.
        /// </summary>
        void DarkWatermarkPasswordBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetVisibilityOfEmpty(ContentPasswordBox);
        }

        private void ContentPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            var passwordBox = sender as PasswordBox;

            // Returns quietly if the sender isn't a PasswordBox or the placeholder element isn't
            // available yet; in that case host handlers are not notified either.
            if (passwordBox == null || EmptyStateTextBlock == null)
            {
                return;
            }

            SetVisibilityOfEmpty(passwordBox);

            if (PasswordContentChanged != null)
            {
                PasswordContentChanged(this, e);
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the placeholder's layout space, so the control's size
        /// does not change when the first character is typed or the last one is deleted.
        /// </summary>
        private void SetVisibilityOfEmpty(PasswordBox contentPasswordBox)
        {
            if (contentPasswordBox.Password.Length == 0)
            {
                EmptyStateTextBlock.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                EmptyStateTextBlock.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        
        /// <summary>
        /// These wrappers only forward to GetValue and SetValue; bindings, styles and animations
        /// set the values without calling them, so any extra logic placed here would be skipped.
        /// </summary>
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { this.SetValue(EmptyStateTextProperty, value); }
        }

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { this.SetValue(HintTextProperty, value); }
        }

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { this.SetValue(InnerElementPaddingProperty, value); }
        }

        public string PasswordState
        {
            get { return (string)GetValue(PasswordStateProperty); }
            set { this.SetValue(PasswordStateProperty, value); }
        }

        public PasswordBoxStateColors PasswordStateColor
        {
            get { return (PasswordBoxStateColors)GetValue(PasswordStateColorProperty); }
            set { this.SetValue(PasswordStateColorProperty, value); }
        }

        public SolidColorBrush EmptyStateForeground
        {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { this.SetValue(EmptyStateForegroundProperty, value); }
        }

        /// <summary>
        /// Raised after each password change with this control as sender and the original event
        /// arguments; the nested delegate has the same shape as RoutedEventHandler.
        /// </summary>
        public event TextChangedEventHandler PasswordContentChanged;
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
        public delegate void TextChangedEventHandler(object sender, RoutedEventArgs e);
    }
}
