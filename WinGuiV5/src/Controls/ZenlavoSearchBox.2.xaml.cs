/*
 * Search box control that switches between a collapsed look and an expanded look. Expanding moves
 * keyboard focus into ContentTextBox and shows a white background with a blue two-pixel border.
 * Losing focus from the text box, the button handler or Escape restores the gray collapsed look.
 * The button and Escape also empty SearchedText. IsExpanded and the Expanded and Collapsed events
 * follow these changes, and each event is raised before the visuals and the flag are updated.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoSearchBox.xaml
    /// </summary>
    public partial class ZenlavoSearchBox : UserControl
    {
        public ZenlavoSearchBox()
        {
            this.InitializeComponent();
            Loaded += ZenlavoSearchBox_Loaded;
            Unloaded += ZenlavoSearchBox_Unloaded;
        }

        private void ZenlavoSearchBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Focus-loss handlers are attached on Loaded, so they are in place only once the
            // template parts exist.
            ContentTextBox.LostKeyboardFocus += ContentTextBox_LostKeyboardFocus;
            ContentTextBox.LostFocus += ContentTextBox_LostFocus;
            // MouseDown anywhere on the control expands it, even if it is already expanded.
            MouseDown += ZenlavoSearchBox_PreviewMouseDown;
        }
        private void ZenlavoSearchBox_Unloaded(object sender, RoutedEventArgs e)
        {
            ContentTextBox.LostKeyboardFocus -= ContentTextBox_LostKeyboardFocus;
            ContentTextBox.LostFocus -= ContentTextBox_LostFocus;
            PreviewMouseDown -= ZenlavoSearchBox_PreviewMouseDown;
            Unloaded -= ZenlavoSearchBox_Unloaded;
            PreviewKeyDown -= _this_PreviewKeyDown;
        }
        private void ZenlavoSearchBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            expand();
        }
        private void ContentTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus only changes the look; unlike collapse(), it leaves SearchedText as
            // typed.
            loseFocus();
        }
        private void ContentTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // When one focus change raises both LostFocus and LostKeyboardFocus, Collapsed is
            // raised once for each.
            loseFocus();
        }
        private void loseFocus()
        {
            setLostFocusColor();
        }
        /// <summary>
        /// This is a plain property with no change notification, so bindings do not see its
        /// updates. It is set by the two color methods or by outside callers.
        /// </summary>
        public bool IsExpanded { get; set; }
        private void setLostFocusColor()
        {
            // Collapsed is raised before IsExpanded is cleared, so handlers still read IsExpanded
            // as true.
            if (Collapsed != null)
                Collapsed(this, new EventArgs());
            IsExpanded = false;
            MainGrid.Background = (App.Current.Resources["ZenlavoEvenLighterGray"] as SolidColorBrush);
            MainGrid.BorderThickness = new Thickness(0);
            // A 2-pixel margin with no border matches the expanded 0 margin plus 2-pixel border (2
            // + 0 = 0 + 2 per side), so the outer size stays the same between looks.
            MainGrid.Margin = new Thickness(2);
            MainGrid.BorderBrush = (App.Current.Resources["ZenlavoEvenLighterGray"] as SolidColorBrush);
            setPathColor((App.Current.Resources["ZenlavoDarkerLightGray"] as SolidColorBrush));
        }
        private void setGainFocusColor()
        {
            // Expanded is raised before IsExpanded is set, so handlers still read the previous
            // value.
            if (Expanded != null)
                Expanded(this, new EventArgs());
            IsExpanded = true;
            MainGrid.Background = Brushes.White;
            MainGrid.BorderThickness = new Thickness(2);
            MainGrid.Margin = new Thickness(0);
            MainGrid.BorderBrush = (App.Current.Resources["ZenlavoBlue"] as SolidColorBrush);
            setPathColor((App.Current.Resources["ZenlavoDarkerLightGray"] as SolidColorBrush));
        }

        public Thickness InnerMargin
        {
            get { return (Thickness)GetValue(InnerMarginProperty); }
            set { SetValue(InnerMarginProperty, value); }
        }
        public static readonly DependencyProperty InnerMarginProperty =
            DependencyProperty.Register("InnerMargin", typeof(Thickness), typeof(ZenlavoSearchBox), new PropertyMetadata(new Thickness(-4, 0, 0, 2)));

        public Thickness InnerMarginInnerText
        {
            get { return (Thickness)GetValue(InnerMarginInnerTextProperty); }
            set { SetValue(InnerMarginInnerTextProperty, value); }
        }
        public static readonly DependencyProperty InnerMarginInnerTextProperty =
            DependencyProperty.Register("InnerMarginInnerText", typeof(Thickness), typeof(ZenlavoSearchBox), new PropertyMetadata(new Thickness(0, 0, 0, 0)));

        public double SearchFontSize
        {
            get { return (double)GetValue(SearchFontSizeProperty); }
            set { SetValue(SearchFontSizeProperty, value); }
        }
        /// <summary>
        /// The literal must be a double (11.0), because Register rejects a default whose type
        /// differs from the property type, as an int 11 would.
        /// </summary>
        public static readonly DependencyProperty SearchFontSizeProperty =
            DependencyProperty.Register("SearchFontSize", typeof(double), typeof(ZenlavoSearchBox), new PropertyMetadata(11.0));

        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }
        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register("EmptyStateText", typeof(string), typeof(ZenlavoSearchBox), new PropertyMetadata("Search"));


        public string SearchedText
        {
            get { return (string)GetValue(SearchedTextProperty); }
            set { SetValue(SearchedTextProperty, value); }
        }
        public static readonly DependencyProperty SearchedTextProperty =
            DependencyProperty.Register("SearchedText", typeof(string), typeof(ZenlavoSearchBox), new PropertyMetadata(""));

        public int MaxSearchLength
        {
            get { return (int)GetValue(MaxSearchLengthProperty); }
            set { SetValue(MaxSearchLengthProperty, value); }
        }
        public static readonly DependencyProperty MaxSearchLengthProperty =
            DependencyProperty.Register("MaxSearchLength", typeof(int), typeof(ZenlavoSearchBox), new PropertyMetadata(30));

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Focus() sets logical focus and Keyboard.Focus sets keyboard focus explicitly. This
            // handler does not change the look; only expand() does.
            ContentTextBox.Focus();
            Keyboard.Focus(ContentTextBox);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling to parent handlers.
            e.Handled = true;
            collapse();
            // Moving focus to MainGrid takes it off ContentTextBox. That may fire the focus-loss
            // handlers and repeat the collapsed look and the Collapsed event.
            MainGrid.Focus();
        }
        /// <summary>
        /// Clears the search text and applies the collapsed look but leaves focus where it is;
        /// callers move it afterward.
        /// </summary>
        private void collapse()
        {
            SearchedText = "";
            setLostFocusColor();
        }
        public event EventHandler Expanded;
        public event EventHandler Collapsed;

        /// <summary>
        /// Gives other code in the assembly a way to expand the box from code.
        /// </summary>
        internal void Expand()
        {
            expand();
        }
        /// <summary>
        /// Focus is taken first, then the expanded look and event are applied. Nothing here checks
        /// IsExpanded, so repeated calls raise Expanded each time.
        /// </summary>
        private void expand()
        {
            ContentTextBox.Focus();
            Keyboard.Focus(ContentTextBox);
            setGainFocusColor();
        }
        private void setPathColor(Brush brush)
        {
            // Both icon paths always get the same brush, and both looks currently pass the same
            // gray.
            Path1.Stroke = brush;
            Path2.Stroke = brush;
        }

        private void _this_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape is acted on, and the event is not marked handled, so the key still
            // reaches other handlers.
            if (e.Key == Key.Escape)
            {
                collapse();
                MainGrid.Focus();
            }
        }

        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The IsExpanded check avoids raising Expanded again when a click lands on the text
            // while the box is already open.
            if (!IsExpanded)
            {
                expand();
            }
        }
    }
}
