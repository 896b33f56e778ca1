/*
 * Manages a search box that switches between an expanded look (white, blue border, text box
 * focused) and a collapsed grey look, raising Expanded or Collapsed at each switch. Mouse presses
 * expand it. Losing focus collapses only the styling, while the cancel paths (Button_Click and
 * Escape) also clear SearchedText. Loaded attaches the focus-loss and mouse handlers, and Unloaded
 * detaches handlers.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WinGuiV5.Styles;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for ZenlavoSearchBox.xaml
    /// </summary>
    public partial class ZenlavoSearchBox
    {
        public ZenlavoSearchBox()
        {
            InitializeComponent();

            Loaded += ZenlavoSearchBox_Loaded;
            Unloaded += ZenlavoSearchBox_Unloaded;
        }

        /// <summary>
        /// Runs on every load. A mouse press that bubbles up to the control expands it.
        /// </summary>
        private void ZenlavoSearchBox_Loaded(object sender, RoutedEventArgs e)
        {
            ContentTextBox.LostKeyboardFocus += ContentTextBox_LostKeyboardFocus;
            ContentTextBox.LostFocus += ContentTextBox_LostFocus;
            MouseDown += ZenlavoSearchBox_PreviewMouseDown;
        }

        /// <summary>
        /// Removes the focus-loss handlers, the Escape-key handler and this Unloaded handler
        /// itself.
        /// </summary>
        private void ZenlavoSearchBox_Unloaded(object sender, RoutedEventArgs e)
        {
            ContentTextBox.LostKeyboardFocus -= ContentTextBox_LostKeyboardFocus;
            ContentTextBox.LostFocus -= ContentTextBox_LostFocus;
            PreviewMouseDown -= ZenlavoSearchBox_PreviewMouseDown;
            Unloaded -= ZenlavoSearchBox_Unloaded;
            PreviewKeyDown -= _this_PreviewKeyDown;
        }

        #region DependencyProperties
        /// <summary>
        /// Gets or sets the Search control's empty state text.
        /// </summary>
        public string EmptyStateText
        {
            get { return (string)GetValue(EmptyStateTextProperty); }
            set { SetValue(EmptyStateTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Search control's text.
        /// </summary>
        public string SearchedText
        {
            // Defaults to an empty string. Collapse and both clear-button handlers reset it to "".
            get { return (string)GetValue(SearchedTextProperty); }
            set { SetValue(SearchedTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Search control's maximum text length.
        /// </summary>
        public int MaxSearchLength
        {
            get { return (int)GetValue(MaxSearchLengthProperty); }
            set { SetValue(MaxSearchLengthProperty, value); }
        }

        /// <summary>
        /// DependencyProperty to set the Search empty state text.
        /// </summary>
        public static readonly DependencyProperty EmptyStateTextProperty =
            DependencyProperty.Register(
                "EmptyStateText", typeof(string), typeof(ZenlavoSearchBox), new PropertyMetadata("Search")
        );


        /// <summary>
        /// DependencyProperty for the Search control's text.
        /// </summary>
        public static readonly DependencyProperty SearchedTextProperty =
            DependencyProperty.Register(
                "SearchedText", typeof(string), typeof(ZenlavoSearchBox), new PropertyMetadata("")
        );

        /// <summary>
        /// DependencyProperty for the Search control's maximum text length.
        /// </summary>
        public static readonly DependencyProperty MaxSearchLengthProperty =
            DependencyProperty.Register(
                "MaxSearchLength", typeof(int), typeof(ZenlavoSearchBox), new PropertyMetadata(90)
        );
        #endregion DependencyProperties

        /// <summary>
        /// Focus() sets logical focus and Keyboard.Focus moves keyboard input, so typing goes
        /// straight into the text box.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ContentTextBox.Focus();
            Keyboard.Focus(ContentTextBox);
        }

        /// <summary>
        /// The click is marked handled so it goes no further. Collapse clears the text, and focus
        /// then moves to MainGrid, away from the text box.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Collapse();
            MainGrid.Focus();
        }

        //Event handler for the Search Control's cancel button.
        private void ClearButton_Click(object sender, MouseButtonEventArgs e)
        {
            // Focus returns to the text box so the user can type a new search at once.
            SearchedText = "";
            ContentTextBox.Focus();
        }

        private void ClearButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Keyboard equivalent of the mouse clear. The key is marked handled only for Space or
            // Return, so other keys pass through.
            if (e.Key == Key.Space || e.Key == Key.Return)
            {
                SearchedText = "";
                ContentTextBox.Focus();
                e.Handled = true;
            }
        }

        /// <summary>
        /// LostFocus and LostKeyboardFocus both lead to LoseFocus. One focus change that raises
        /// both events applies the collapsed styling, and raises Collapsed, once for each.
        /// </summary>
        private void ContentTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            LoseFocus();
        }

        private void ContentTextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            LoseFocus();
        }

        private void LoseFocus()
        {
            SetLostFocusColor();
        }

        /// <summary>
        /// Gets or sets whether the Search control is expanded.
        /// If this is true, then the Search bar is fully stretched out (Regardless of the Text)
        /// </summary>
        public bool IsExpanded { get; set; }

        /// <summary>
        /// Collapsed is raised before IsExpanded becomes false, so handlers still see true. The
        /// text is kept, and only the appearance changes.
        /// </summary>
        private void SetLostFocusColor()
        {
            if (Collapsed != null)
                Collapsed(this, new EventArgs());
            IsExpanded = false;
            // The collapsed look drops the border and adds a margin, while the expanded look has a
            // border and no margin.
            MainGrid.Background = App.Current.Resources["ZenlavoEvenLighterGray"] as SolidColorBrush;
            MainGrid.BorderThickness = new Thickness(0);
            MainGrid.Margin = new Thickness(DpiDependentThicknessConsts.DpiIndependentTwoD);
            MainGrid.BorderBrush = App.Current.Resources["ZenlavoEvenLighterGray"] as SolidColorBrush;
            SetPathColor(App.Current.Resources["ZenlavoDarkerLightGray"] as SolidColorBrush);
        }

        /// <summary>
        /// Mirrors SetLostFocusColor: Expanded is raised before IsExpanded becomes true.
        /// </summary>
        private void SetGainFocusColor()
        {
            if (Expanded != null)
                Expanded(this, new EventArgs());
            IsExpanded = true;
            MainGrid.Background = Brushes.White;
            MainGrid.BorderThickness = new Thickness(DpiDependentThicknessConsts.DpiIndependentOneD);
            MainGrid.Margin = new Thickness(0);
            MainGrid.BorderBrush = App.Current.Resources["ZenlavoBlue"] as SolidColorBrush;
            SetPathColor(App.Current.Resources["ZenlavoDarkerLightGray"] as SolidColorBrush);
        }

        public event EventHandler Expanded;

        public event EventHandler Collapsed;

        /// <summary>
        /// Gives other code in the assembly the same expand path that a mouse press uses.
        /// </summary>
        internal void Expand()
        {
            ExpandPrivate();
        }

        /// <summary>
        /// The text box is focused first, then the expanded styling is applied.
        /// </summary>
        private void ExpandPrivate()
        {
            ContentTextBox.Focus();
            Keyboard.Focus(ContentTextBox);
            SetGainFocusColor();
        }

        /// <summary>
        /// Clearing and styling only. Callers choose where focus goes afterwards.
        /// </summary>
        private void Collapse()
        {
            SearchedText = "";
            SetLostFocusColor();
        }

        /// <summary>
        /// Both states pass the same brush, so the two paths keep one colour whether the box is
        /// expanded or collapsed.
        /// </summary>
        private void SetPathColor(Brush brush)
        {
            Path1.Stroke = brush;
            Path2.Stroke = brush;
        }

        /// <summary>
        /// Escape clears and collapses, then puts focus back in the text box so typing can
        /// continue.
        /// </summary>
        private void _this_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Collapse();
                ContentTextBox.Focus();
            }
        }

        /// <summary>
        /// There is no IsExpanded check here, so every press re-raises Expanded even when the box
        /// is already expanded.
        /// </summary>
        private void ZenlavoSearchBox_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ExpandPrivate();
        }

        /// <summary>
        /// The guard avoids re-raising Expanded when the box is already open.
        /// </summary>
        private void TextBlock_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!IsExpanded)
            {
                ExpandPrivate();
            }
        }
    }
}
