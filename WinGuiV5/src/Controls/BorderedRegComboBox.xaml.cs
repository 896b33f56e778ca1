/*
 * Wraps a ComboBox named ContentComboBox in a user control and exposes dependency properties for
 * its look and data. Apart from the border thickness, none of them has a change callback here, so
 * they take effect only through whatever binds to them. The control's own logic keeps a
 * placeholder text block visible only while the combo box has neither a selected item nor typed
 * text. It checks once on Loaded and again on every selection or text change, and forwards
 * selection changes to its own ComboboxSelectionChanged event. FocusTextBox and SelectAll reach
 * into the combo box template for its editable text box, so they act only after that template has
 * been applied.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Styles;
using WinGuiV5.ThirdParty;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for BorderedRegComboBox.xaml
    /// </summary>
    public partial class BorderedRegComboBox : UserControl
    {
        // Use Dependency Properties if you want this item to be dynamically bindable
        public static readonly DependencyProperty IsValidProperty = DependencyProperty.Register("IsValid", typeof(bool), typeof(BorderedRegComboBox), new PropertyMetadata(true));
        /// <summary>
        /// Defaults to the value from GetDefBor and passes every change through Bordercallback,
        /// which rewrites the stored value.
        /// </summary>
        public static readonly DependencyProperty BorderTextboxThicknessProperty = DependencyProperty.Register("BorderTextboxThickness",
           typeof(double), typeof(BorderedRegComboBox), new PropertyMetadata(GetDefBor(), new PropertyChangedCallback(Bordercallback)));
        public static readonly DependencyProperty IsPrefillModeProperty = DependencyProperty.Register("IsPrefillMode", typeof(bool), typeof(BorderedRegComboBox), new PropertyMetadata(false));
        public static readonly DependencyProperty EmptyStateTextProperty = DependencyProperty.Register("EmptyStateText", typeof(string), typeof(BorderedRegComboBox), new PropertyMetadata(""));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string), typeof(BorderedRegComboBox), new PropertyMetadata(null));
        /// <summary>
        /// The default empty array is one instance shared by every control that keeps the default;
        /// with length zero it holds nothing that could be shared by mistake.
        /// </summary>
        public static readonly DependencyProperty AvailableProfilesProperty = DependencyProperty.Register("AvailableProfiles", typeof(string[]), typeof(BorderedRegComboBox), new PropertyMetadata(new string[0]));
        public static readonly DependencyProperty InnerElementPaddingProperty = DependencyProperty.Register("InnerElementPadding", typeof(Thickness), typeof(BorderedRegComboBox), new PropertyMetadata(new Thickness(3, 0, 0, 0)));
        public static readonly DependencyProperty DropDownMinWidthProperty = DependencyProperty.Register("DropDownMinWidth", typeof(int), typeof(BorderedRegComboBox), new PropertyMetadata(320));
        public static readonly DependencyProperty ContentFontWeightProperty = DependencyProperty.Register("ContentFontWeight", typeof(FontWeight), typeof(BorderedRegComboBox), new PropertyMetadata(FontWeights.Normal));
        /// <summary>
        /// The default brush is read from Application.Current.Resources once, when the class's
        /// static fields are initialized, so an Application must exist by the time this type is
        /// first used; the lookup yields null if the key is absent.
        /// </summary>
        public static readonly DependencyProperty ContentForegroundProperty = DependencyProperty.Register("ContentForeground", typeof(Brush), typeof(BorderedRegComboBox), new PropertyMetadata(Application.Current.Resources["ZenlavoDarkGray"]));

        public BorderedRegComboBox()
        {
            InitializeComponent();
            // The first placeholder check waits for Loaded, because by then the named elements
            // exist.
            Loaded += this_loaded;
        }

        /// <summary>
        /// Raised after the placeholder is updated, with this control rather than the inner
        /// ComboBox as sender, reusing the inner event's arguments.
        /// </summary>
        public event SelectionChangedEventHandler ComboboxSelectionChanged;

        private void this_loaded(object sender, RoutedEventArgs e)
        {
            // Initial check
            SetVisibilityOfEmpty(ContentComboBox);
        }

        private void ContentComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null) return;
            // The named text block field stays null until InitializeComponent connects it; a
            // selection change raised before that is dropped and is not forwarded either.
            if (this.emptyStateTextBlock == null) return;

            SetVisibilityOfEmpty(cb);
            ComboboxSelectionChanged?.Invoke(this, e);
        }

        private void ContentComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Text changes from senders other than a ComboBox are ignored.
            if (sender is ComboBox)
            {
                SetVisibilityOfEmpty(sender as ComboBox);
            }
        }

        private void SetVisibilityOfEmpty(ComboBox contentBox)
        {
            // Both conditions must hold. With no selection and the user typing "a", Text is "a"
            // and the placeholder collapses. Selecting an item also collapses it, even if its text
            // is empty, because SelectedIndex is no longer -1.
            if (contentBox.SelectedIndex == -1 && String.IsNullOrEmpty(contentBox.Text))
            {
                this.emptyStateTextBlock.Visibility = Visibility.Visible;
                return;
            }
            this.emptyStateTextBlock.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Gets or sets whether the control should be decorated as Invalid.
        /// </summary>
        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public double BorderTextboxThickness
        {
            get { return (double)GetValue(BorderTextboxThicknessProperty); }
            set { SetValue(BorderTextboxThicknessProperty, value); }
        }

        private static double GetDefBor()
        {
            return DpiDependentThicknessConsts.DpiIndependentOneD;
        }

        /// <summary>
        /// Writes the value returned by GetDpiIndependentValue back into the same property. Any
        /// write that changes a dependency property's value re-enters this callback, so the chain
        /// stops only once the conversion returns the value it was given.
        /// </summary>
        private static void Bordercallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Convert to dependentvalue from independant!
            var bo = d as BorderedRegComboBox;
            if (bo != null)
            {
                // Convert to dependentvalue from independant!
                bo.BorderTextboxThickness = DpiDependentThicknessConsts.GetDpiIndependentValue(bo.BorderTextboxThickness);
            }
        }

        public bool IsPrefillMode
        {
            get { return (bool)GetValue(IsPrefillModeProperty); }
            set { SetValue(IsPrefillModeProperty, value); }
        }
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set
            {
                SetValue(EmptyStateTextProperty, value);
            }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        public String[] AvailableProfiles
        {
            get { return (String[])GetValue(AvailableProfilesProperty); }
            set
            {
                SetValue(AvailableProfilesProperty, value);
            }
        }

        public Thickness InnerElementPadding
        {
            get { return (Thickness)GetValue(InnerElementPaddingProperty); }
            set
            {
                SetValue(InnerElementPaddingProperty, value);
            }
        }

        public int DropDownMinWidth
        {
            get { return (int)GetValue(DropDownMinWidthProperty); }
            set
            {
                SetValue(DropDownMinWidthProperty, value);
            }
        }

        public System.Windows.FontWeight ContentFontWeight
        {
            get { return (System.Windows.FontWeight)GetValue(ContentFontWeightProperty); }
            set { SetValue(ContentFontWeightProperty, value); }
        }

        public System.Windows.Media.Brush ContentForeground
        {
            get { return (System.Windows.Media.Brush)GetValue(ContentForegroundProperty); }
            set { SetValue(ContentForegroundProperty, value); }
        }

        internal void FocusTextBox()
        {
            // PART_EditableTextBox is the name the standard ComboBox template gives its editable
            // text box. The lookup finds nothing when the template is not yet applied or has no
            // such element, and then nothing is focused.
            var cb = VisualTreeHelpers.FindElementByName<TextBox>(ContentComboBox, "PART_EditableTextBox");
            if(cb != null)
            {
                // Focus has no effect on an element that is not focusable, so that flag is forced
                // on first; Keyboard.Focus is then called as well to move keyboard focus directly.
                cb.Focusable = true;
                cb.Focus();
                Keyboard.Focus(cb);
            }
        }

        public void SelectAll()
        {
            var cb = VisualTreeHelpers.FindElementByName<TextBox>(ContentComboBox, "PART_EditableTextBox");
            // Does nothing when the editable text box cannot be found.
            cb?.SelectAll();
        }
    }
}
