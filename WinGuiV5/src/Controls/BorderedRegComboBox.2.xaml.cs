/*
 * Wraps a ComboBox in a user control that shows a placeholder text block while nothing is selected
 * or typed, and exposes data and styling values as dependency properties. SetVisibilityOfEmpty
 * decides the placeholder state from the combo's SelectedIndex and Text. It runs on Loaded, on
 * every selection change and on every text change. Selection changes are then re-raised through
 * ComboboxSelectionChanged, with this control as the sender, after the placeholder has been
 * updated.
 */
namespace WinGuiV5.Controls {
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BorderedRegComboBox.xaml
    /// </summary>
    public partial class BorderedRegComboBox : UserControl {
        /// <summary>
        /// Raised after the inner selection change has been handled; the sender is this control,
        /// not the inner ComboBox, and the original event arguments are passed through unchanged.
        /// </summary>
        public event SelectionChangedEventHandler ComboboxSelectionChanged;

        public BorderedRegComboBox() {
            InitializeComponent();

            // The placeholder is first set once the control is loaded, so a control that starts
            // with no selection and no text shows it without waiting for user input.
            this.Loaded += this_loaded;
        }

        private void this_loaded(object sender, RoutedEventArgs e) {
            SetVisibilityOfEmpty(this.ContentComboBox);
        }
        private void ContentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox contentBox = sender as ComboBox;
            // Returns while the text block field is still null, because SetVisibilityOfEmpty
            // dereferences it without a check; in that case listeners are not notified either.
            if (contentBox == null || this.emptyStateTextBlock == null) {
                return;
            }

            // The placeholder is updated before the event is invoked, so listeners already see the
            // final visibility.
            SetVisibilityOfEmpty(contentBox);
            ComboboxSelectionChanged?.Invoke(this, e);
        }

        private void ContentComboBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Covers typing in an editable combo, where Text changes without any selection change;
            // senders that are not a ComboBox are ignored.
            if (sender is ComboBox)
            {
                SetVisibilityOfEmpty(sender as ComboBox);
            }
        }

        /// <summary>
        /// Example: with SelectedIndex -1 and Text "" the placeholder shows, and typing "a" or
        /// selecting item 0 hides it. Hidden rather than Collapsed keeps the text block's layout
        /// space, so the control does not change size as the placeholder toggles.
        /// </summary>
        private void SetVisibilityOfEmpty(ComboBox contentBox) {
            if (contentBox.SelectedIndex == -1 && string.IsNullOrEmpty(contentBox.Text)) {
                this.emptyStateTextBlock.Visibility = Visibility.Visible;
            } else {
                this.emptyStateTextBlock.Visibility = Visibility.Hidden;
            }
        }

        // border
        public bool IsValid {
            get { return (bool)GetValue(IsValidProperty); }
            // Keep these wrappers to plain GetValue and SetValue calls, because XAML and bindings
            // set the dependency property directly and would skip any extra logic placed here.
            set {
                SetValue(IsValidProperty, value);
            }
        }

        public int BorderTextboxThickness {
            get { return (int)GetValue(BorderTextboxThicknessProperty); }
            set { SetValue(BorderTextboxThicknessProperty, value); }
        }

        public bool IsPrefillMode {
            get { return (bool)GetValue(IsPrefillModeProperty); }
            set { SetValue(IsPrefillModeProperty, value); }
        }

        public string EmptyStateText {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        public string Value {
            get { return (string) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string[] AvailableProfiles {
            get { return (string[])GetValue(AvailableProfilesProperty); }
            set { SetValue(AvailableProfilesProperty, value); }
        }

        public Thickness InnerElementPadding {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { SetValue(InnerElementPaddingProperty, value); }
        }

        public int DropDownMinWidth {
            get { return (int)GetValue(DropDownMinWidthProperty); }
            set { SetValue(DropDownMinWidthProperty, value); }
        }

        public FontWeight ContentFontWeight {
            get { return (FontWeight)GetValue(ContentFontWeightProperty); }
            set { SetValue(ContentFontWeightProperty, value); }
        }

        public System.Windows.Media.Brush ContentForeground {
            get { return (System.Windows.Media.Brush)GetValue(ContentForegroundProperty); }
            set { SetValue(ContentForegroundProperty, value); }
        }

        // default values
        public static readonly DependencyProperty IsValidProperty =
            DependencyProperty.Register("IsValid", typeof(bool), typeof(BorderedRegComboBox), new PropertyMetadata(true));

        public static readonly DependencyProperty BorderTextboxThicknessProperty =
            DependencyProperty.Register("BorderTextboxThickness", typeof(int), typeof(BorderedRegComboBox), new PropertyMetadata(2));

        public static readonly DependencyProperty IsPrefillModeProperty =
            DependencyProperty.Register("IsPrefillMode", typeof(bool), typeof(BorderedRegComboBox), new PropertyMetadata(false));

        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register("EmptyStateText", typeof(string), typeof(BorderedRegComboBox), new PropertyMetadata(""));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(BorderedRegComboBox), new PropertyMetadata(null));

        /// <summary>
        /// This one empty array is the default shared by every instance that has no value of its
        /// own.
        /// </summary>
        public static readonly DependencyProperty AvailableProfilesProperty =
            DependencyProperty.Register("AvailableProfiles", typeof(string[]), typeof(BorderedRegComboBox), new PropertyMetadata(new string[] { }));

        /// <summary>
        /// By default the padding is 3 on the left side only.
        /// </summary>
        public static readonly DependencyProperty InnerElementPaddingProperty =
            DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(BorderedRegComboBox), new PropertyMetadata(new Thickness(3, 0, 0, 0)));

        public static readonly DependencyProperty DropDownMinWidthProperty =
            DependencyProperty.Register("DropDownMinWidth", typeof(int), typeof(BorderedRegComboBox), new PropertyMetadata(320));

        public static readonly DependencyProperty ContentFontWeightProperty =
            DependencyProperty.Register("ContentFontWeight", typeof(FontWeight), typeof(BorderedRegComboBox), new PropertyMetadata(FontWeights.Normal));

        /// <summary>
        /// The default brush is read from the application resources once, when the static fields
        /// are initialized, so replacing that resource entry later does not change this default.
        /// </summary>
        public static readonly DependencyProperty ContentForegroundProperty =
            DependencyProperty.Register("ContentForeground", typeof(System.Windows.Media.Brush), typeof(BorderedRegComboBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray"]));
    }
}
