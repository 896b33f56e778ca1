/*
 * Wraps an inner combo box with a watermark text block that is shown only while nothing is
 * selected and the text is empty. The watermark check runs once on Loaded and again on every text
 * or selection change of the inner box. Selection changes are also re-raised as
 * ComboboxSelectionChanged with this control as sender. The remaining dependency properties (hint
 * text, value, profile list, padding, drop-down width and watermark brush) carry settings and data
 * for bindings, with no logic of their own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
	public partial class DarkWatermarkComboBox : UserControl
	{
		public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(""));
	    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(null));
	    public static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(null));
	    /// <summary>
	    /// A default value in metadata is a single instance, so every control that never sets
	    /// AvailableProfiles shares the same empty array.
	    /// </summary>
	    public static readonly DependencyProperty AvailableProfilesProperty = DependencyProperty.Register("AvailableProfiles",typeof(string[]), typeof(DarkWatermarkComboBox), new PropertyMetadata(new string[] {}));
	    /// <summary>
	    /// The default brush is looked up in the application resources when the type is first
	    /// initialized, which requires Application.Current to exist at that time.
	    /// </summary>
	    public static readonly DependencyProperty EmptyStateForegroundProperty = DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(DarkWatermarkComboBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));
        public static readonly DependencyProperty InnerElementPaddingProperty = DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(DarkWatermarkComboBox), new PropertyMetadata(new Thickness(0, 10, 0, 0)));
        public static readonly DependencyProperty DropDownMinWidthProperty = DependencyProperty.Register("DropDownMinWidth", typeof(int), typeof(DarkWatermarkComboBox), new PropertyMetadata(400));

        public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
        public event SelectionChangedEventHandler ComboboxSelectionChanged;

        public DarkWatermarkComboBox()
        {
            InitializeComponent();
            // Both handlers are detached on the first Unload, so if the control is loaded again
            // the initial watermark check does not repeat; only text and selection changes update
            // it afterwards.
            Loaded += DarkWatermarkComboBox_Loaded;
            Unloaded += DarkWatermarkComboBox_Unloaded;
        }

        private void DarkWatermarkComboBox_Unloaded(object sender, RoutedEventArgs e)
        {
            Loaded -= DarkWatermarkComboBox_Loaded;
            Unloaded -= DarkWatermarkComboBox_Unloaded;
        }

        private void DarkWatermarkComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            SetVisibilityOfEmpty(ContentComboBox);
        }

        private void ContentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(sender is ComboBox contentBox)) return;
            // If the named text block is not yet set, the handler returns early, which skips both
            // the watermark update and the forwarded event.
            if (EmptyStateTextBlock == null) return;

            SetVisibilityOfEmpty(contentBox);
            // The event is raised after the watermark update, with this control as sender and the
            // inner box's original event args.
            ComboboxSelectionChanged?.Invoke(this, e);
        }

        private void ContentComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is ComboBox)
                SetVisibilityOfEmpty(sender as ComboBox);
        }

        private void SetVisibilityOfEmpty(ComboBox contentBox)
        {
            // The watermark shows only when both conditions hold. For example, typed text "abc"
            // with SelectedIndex -1 hides it, and a selected item hides it even if the text is
            // empty.
            if (contentBox.SelectedIndex == -1 && (contentBox.Text == null || contentBox.Text == ""))
            {
                EmptyStateTextBlock.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed keeps the text block's layout space, so the box
                // does not resize as the watermark toggles.
                EmptyStateTextBlock.Visibility = Visibility.Hidden;
            }
        }

        public string EmptyStateText
		{
            get { return (string)GetValue(EmptyStateTextProperty); }
			set { SetValue(EmptyStateTextProperty, value); }
		}

	    public string Value
	    {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

	    public string HintText
	    {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public string[] AvailableProfiles
	    {
            get { return (string[])GetValue(AvailableProfilesProperty); }
            set { SetValue(AvailableProfilesProperty, value); }
	    }

	    public SolidColorBrush EmptyStateForeground
	    {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { SetValue(EmptyStateForegroundProperty, value); }
	    }

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { SetValue(InnerElementPaddingProperty, value); }
        }

        public int DropDownMinWidth
        {
            get { return (int)GetValue(DropDownMinWidthProperty); }
            set { SetValue(DropDownMinWidthProperty, value); }
        }
    }
}
