/*
 * Wraps a ComboBox and lays a placeholder text block over it that shows only while nothing is
 * selected and no text has been entered. Appearance and data settings are dependency properties,
 * so they can be set or bound from markup. The placeholder is rechecked when the control loads, on
 * every selection change and on every text change. Selection changes are then passed on to users
 * of the control through ComboboxSelectionChanged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for WatermarkComboBox.xaml
    /// </summary>
    public partial class WatermarkComboBox : UserControl
    {
        public WatermarkComboBox()
        {
            InitializeComponent();
            // The first check runs on Loaded rather than in the constructor, so the placeholder
            // matches whatever selection or text the ComboBox holds when the control is first
            // shown.
            this.Loaded += WatermarkComboBox_Loaded;
        }

        private void WatermarkComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetVisibilityOfEmpty(ContentComboBox);
        }

        /// <summary>
        /// The default is an empty string, so the placeholder shows no text unless a caller sets
        /// it.
        /// </summary>
        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register("EmptyStateText", typeof(string), typeof(WatermarkComboBox), new PropertyMetadata(""));

        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(WatermarkComboBox), new PropertyMetadata(null));


        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public static readonly DependencyProperty HintTextProperty =
           DependencyProperty.Register("HintText", typeof(string), typeof(WatermarkComboBox), new PropertyMetadata(null));

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        /// <summary>
        /// A default given in metadata is one shared object, so every instance that never sets this
        /// property starts with the same empty array.
        /// </summary>
        public static readonly DependencyProperty AvailableProfilesProperty =
            DependencyProperty.Register("AvailableProfiles", typeof(string[]), typeof(WatermarkComboBox), new PropertyMetadata(new string[] { }));

        public string[] AvailableProfiles
        {
            get { return (string[])GetValue(AvailableProfilesProperty); }
            set { SetValue(AvailableProfilesProperty, value); }
        }

        /// <summary>
        /// The default brush is read from the application resources once, when the type's static
        /// fields are initialized, so later changes to that resource do not change this default.
        /// </summary>
        public static readonly DependencyProperty EmptyStateForegroundProperty =
            DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(WatermarkComboBox), new PropertyMetadata((Application.Current.Resources["ZenlavoDarkGray_opacity"])));

        public SolidColorBrush EmptyStateForeground
        {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { SetValue(EmptyStateForegroundProperty, value); }
        }

        public static readonly DependencyProperty InnerElementPaddingProperty =
            DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(WatermarkComboBox), new PropertyMetadata(new Thickness(6, 10, 0, 0)));

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { SetValue(InnerElementPaddingProperty, value); }
        }

        public static readonly DependencyProperty DropDownMinWidthProperty =
            DependencyProperty.Register("DropDownMinWidth", typeof(int), typeof(WatermarkComboBox), new PropertyMetadata(400));

        public int DropDownMinWidth
        {
            get { return (int)GetValue(DropDownMinWidthProperty); }
            set { SetValue(DropDownMinWidthProperty, value); }
        }

        public static readonly DependencyProperty ContentFontWeightProperty =
            DependencyProperty.Register("ContentFontWeight", typeof(FontWeight), typeof(WatermarkComboBox), new PropertyMetadata(FontWeights.Bold));

        public FontWeight ContentFontWeight
        {
            get { return (FontWeight)GetValue(ContentFontWeightProperty); }
            set { SetValue(ContentFontWeightProperty, value); }
        }

        public static readonly DependencyProperty ContentForegroundProperty =
            DependencyProperty.Register("ContentForeground", typeof(Brush), typeof(WatermarkComboBox), new PropertyMetadata((Application.Current.Resources["ZenlavoDarkGray"])));

        public Brush ContentForeground
        {
            get { return (Brush)GetValue(ContentForegroundProperty); }
            set { SetValue(ContentForegroundProperty, value); }
        }

        private void ContentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox selectedComboBox = sender as ComboBox;
            // EmptyStateTextBlock can still be null if the event fires while InitializeComponent
            // is building the tree; in that case the event is not forwarded either.
            if (selectedComboBox == null || EmptyStateTextBlock == null) return;
            SetVisibilityOfEmpty(selectedComboBox);
            if (ComboboxSelectionChanged != null)
            {
                // The forwarded event has this control as its sender but keeps the original
                // arguments, so e.Source and the added and removed items still come from the inner
                // ComboBox.
                ComboboxSelectionChanged(this, e);
            }
        }

        private void ContentComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is ComboBox)
            {
                // Unlike the selection handler, this one does not check whether
                // EmptyStateTextBlock exists yet.
                SetVisibilityOfEmpty(sender as ComboBox);
            }
        }

        /// <summary>
        /// The placeholder shows only when both tests pass: no item is selected (SelectedIndex -1)
        /// and Text is null or empty. For example, typed text "ab" with no matching item gives -1
        /// and "ab", so it is hidden. Selecting item 0 hides it whatever the text.
        /// </summary>
        private void SetVisibilityOfEmpty(ComboBox contentBox)
        {
            if (contentBox.SelectedIndex == -1)
            {
                if (contentBox.Text == null || contentBox.Text == "")
                {
                    EmptyStateTextBlock.Visibility = Visibility.Visible;
                    return;
                }
            }
            // Hidden rather than Collapsed keeps the text block's layout space, so showing or
            // hiding it does not resize the control.
            EmptyStateTextBlock.Visibility = Visibility.Hidden;
        }

        public event SelectionChangedEventHandler ComboboxSelectionChanged;

        public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
    }
}
