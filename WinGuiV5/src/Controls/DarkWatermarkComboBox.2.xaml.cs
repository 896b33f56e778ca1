/*
 * Implements a watermark combo box: a user control around a ComboBox whose placeholder text block
 * is visible only while nothing is selected and the text is null or empty. SetVisibilityOfEmpty
 * makes that decision and runs on Loaded, on selection changes and on text changes. Selection
 * changes are then forwarded through ComboboxSelectionChanged with this control as the sender.
 * Data, hint and styling values are dependency properties, with their defaults registered at the
 * end.
 */
namespace WinGuiV5.Controls {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// Interaction logic for DarkWatermarkComboBox.xaml
    /// </summary>
    public partial class DarkWatermarkComboBox : UserControl {
        public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);
        /// <summary>
        /// Receives the inner combo's selection events, re-raised from this control with the
        /// original arguments.
        /// </summary>
        public event SelectionChangedEventHandler ComboboxSelectionChanged;

        public DarkWatermarkComboBox() {
            InitializeComponent();

            this.Loaded += DarkWatermarkComboBox_Loaded;
            // The Unloaded handler removes both of these subscriptions again.
            this.Unloaded += DarkWatermarkComboBox_Unloaded;
        }

        // Memory management
        void DarkWatermarkComboBox_Unloaded(object sender, RoutedEventArgs e) {
            // Once both subscriptions are removed, a later Loaded no longer reruns
            // SetVisibilityOfEmpty and later unloads reach no handler.
            this.Loaded -= DarkWatermarkComboBox_Loaded;
            this.Unloaded -= DarkWatermarkComboBox_Unloaded;
        }


        void DarkWatermarkComboBox_Loaded(object sender, RoutedEventArgs e) {
            SetVisibilityOfEmpty(this.ContentComboBox);
        }
        private void ContentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            ComboBox contentBox = sender as ComboBox;

            // While the text block field is still null, this skips everything, including the
            // outward event, because SetVisibilityOfEmpty uses that field without a check.
            if (contentBox == null || this.EmptyStateTextBlock == null) {
                return;
            }

            SetVisibilityOfEmpty(contentBox);

            // The null check avoids invoking an event with no subscribers; the placeholder is
            // already updated when listeners run.
            if (ComboboxSelectionChanged != null) {
                ComboboxSelectionChanged(this, e);
            }
        }

        /// <summary>
        /// Handles typing in an editable combo, where Text changes without a selection change.
        /// </summary>
        private void ContentComboBox_TextChanged(object sender, TextChangedEventArgs e) {
            if (sender is ComboBox)
            {
                SetVisibilityOfEmpty(sender as ComboBox);
            }
        }

        private void SetVisibilityOfEmpty(ComboBox contentBox) {
            // Same test as string.IsNullOrEmpty: with SelectedIndex -1 and Text "" the placeholder
            // shows, while any selection or any typed character hides it. Hidden keeps the text
            // block's layout space.
            if (contentBox.SelectedIndex == -1 && (contentBox.Text == null || contentBox.Text == "")) {
                this.EmptyStateTextBlock.Visibility = Visibility.Visible;
            } else {
                this.EmptyStateTextBlock.Visibility = Visibility.Hidden;
            }
        }

        #region Public properties
        public string EmptyStateText {
            get { return (string) GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        public string Value {
            get { return (string) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string HintText {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public string[] AvailableProfiles {
            get { return (string[]) GetValue(AvailableProfilesProperty); }
            set { SetValue(AvailableProfilesProperty, value); }
        }

        public SolidColorBrush EmptyStateForeground
        {
            get { return (SolidColorBrush)GetValue(EmptyStateForegroundProperty); }
            set { SetValue(EmptyStateForegroundProperty, value); }
        }

        public Thickness InnerElementPadding {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set { SetValue(InnerElementPaddingProperty, value); }
        }

        public int DropDownMinWidth {
            get { return (int)GetValue(DropDownMinWidthProperty); }
            set { SetValue(DropDownMinWidthProperty, value); }
        }
        #endregion

        #region Default values
        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register("EmptyStateText", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(""));

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(null));

        public static readonly DependencyProperty HintTextProperty =
            DependencyProperty.Register("HintText", typeof(string), typeof(DarkWatermarkComboBox), new PropertyMetadata(null));

        /// <summary>
        /// This one empty array is the default shared by every instance without its own value.
        /// </summary>
        public static readonly DependencyProperty AvailableProfilesProperty =
            DependencyProperty.Register("AvailableProfiles", typeof(string[]), typeof(DarkWatermarkComboBox), new PropertyMetadata(new string[] { }));

        /// <summary>
        /// The default brush is taken from the application resources once, when the static fields
        /// are initialized, so a later change to that resource entry does not affect it.
        /// </summary>
        public static readonly DependencyProperty EmptyStateForegroundProperty =
            DependencyProperty.Register("EmptyStateForeground", typeof(SolidColorBrush), typeof(DarkWatermarkComboBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray_opacity"]));

        /// <summary>
        /// By default the padding is 10 at the top only.
        /// </summary>
        public static readonly DependencyProperty InnerElementPaddingProperty =
            DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(DarkWatermarkComboBox), new PropertyMetadata(new Thickness(0, 10, 0, 0)));

        public static readonly DependencyProperty DropDownMinWidthProperty =
            DependencyProperty.Register("DropDownMinWidth", typeof(int), typeof(DarkWatermarkComboBox), new PropertyMetadata(400));
        #endregion
    }
}
