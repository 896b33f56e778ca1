/*
 * A WPF spin control that holds an integer in a text box and keeps it within a range. The buttons,
 * arrow keys and mouse wheel change the value through NumValue, whose setter writes the text box.
 * The TextChanged handler then parses the text, strips leading zeros and corrects out-of-range
 * numbers, raising MaximumHit or MinimumHit. The setter and the handler share the numValue field,
 * and each corrective assignment to NumValue runs the handler again with the corrected text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Controls
{
    /// <summary>
    ///     Interaction logic for NumbericUpDown.xaml
    /// </summary>
    public partial class NumbericUpDown : UserControl
    {
        /// <summary>
        /// Maximum and Minimum both use fixMinMax, so a change to either lowers Minimum to Maximum
        /// whenever they cross; for example, setting Maximum to 0 while Minimum is 1 makes Minimum
        /// 0.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum",
            typeof(int), typeof(NumbericUpDown), new PropertyMetadata(2000, fixMinMax));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum",
            typeof(int), typeof(NumbericUpDown), new PropertyMetadata(1, fixMinMax));

        /// <summary>
        /// When IsStrictMinimum is false, typed values below Minimum are kept but flagged invalid,
        /// and only values below StrictMinimumValue are raised to it.
        /// </summary>
        public static readonly DependencyProperty IsStrictMinimumProperty = DependencyProperty.Register(
            "IsStrictMinimum", typeof(bool), typeof(NumbericUpDown), new PropertyMetadata(true));

        public static readonly DependencyProperty StrictMinimumValueProperty = DependencyProperty.Register(
            "StrictMinimumValue", typeof(int), typeof(NumbericUpDown), new PropertyMetadata(1));

        public static readonly DependencyProperty IsValueValidProperty = DependencyProperty.Register("IsValueValid",
            typeof(bool), typeof(NumbericUpDown), new PropertyMetadata(true));

        public static readonly DependencyProperty TextboxWidthProperty = DependencyProperty.Register("TextboxWidth",
            typeof(int), typeof(NumbericUpDown), new PropertyMetadata(40));

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(string),
            typeof(NumbericUpDown), new PropertyMetadata("0"));

        /// <summary>
        /// Holds the parsed number; the TextChanged handler writes it directly, bypassing the
        /// NumValue setter.
        /// </summary>
        private int numValue;

        public NumbericUpDown()
        {
            InitializeComponent();
        }

        private void cmdUp_Click(object sender, RoutedEventArgs e)
        {
            NumValue++;
        }

        private void cmdDown_Click(object sender, RoutedEventArgs e)
        {
            NumValue--;
        }

        private void txtNum_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Validity is reset on every edit, and only the empty-text and non-strict minimum
            // branches clear it again.
            IsValueValid = true;
            // prevent empty string values in the control
            if (string.IsNullOrEmpty(txtNum.Text))
            {
                // The text stays empty, but the number is recorded as Minimum so later arithmetic
                // starts from a value in range.
                IsValueValid = false;
                numValue = Minimum;
                MinimumHit?.Invoke(this, new EventArgs());
                return;
            }

            // remove leading zeros from the control
            while (txtNum.Text.StartsWith("0") && txtNum.Text.Length > 1)
                txtNum.Text = txtNum.Text.Substring(1);

            // verify if the value is numeric and store the value if true, otherwise show the previous value
            var previousNnumValue = numValue;
            // TryParse stores 0 in numValue on failure, and restoring the old text raises this
            // handler again with that text; for example, with 12 stored, typing "12a" puts "12"
            // back in the box.
            if (!int.TryParse(txtNum.Text, out numValue))
                txtNum.Text = previousNnumValue.ToString();

            // check if maximum value is hit and try to x the problem by setting it to maximum
            if (Maximum > 0 && numValue > Maximum)
            {
                // A Maximum of 0 or less turns off the upper clamp; with Maximum 2000, typing 2500
                // rewrites the text to 2000.
                Console.WriteLine(numValue + ">" + Maximum);
                NumValue = Maximum;
                MaximumHit?.Invoke(this, new EventArgs());
                return;
            }

            // check if minimum value is hit and fix the problem by setting it to minimum
            if (Minimum >= 0 && numValue < Minimum)
            {
                // Zero or negative input is raised to Minimum without raising MinimumHit; for
                // example, typing -3 with Minimum 5 gives 5.
                if (numValue <= 0)
                {
                    NumValue = Minimum;
                }
                else if (IsStrictMinimum)
                {
                    NumValue = Minimum;
                    MinimumHit?.Invoke(this, new EventArgs());
                }
                else
                {
                    // For example, with Minimum 10 and StrictMinimumValue 3, typing 2 becomes 3
                    // and is marked invalid, while typing 7 stays 7 and is marked invalid.
                    if (NumValue < StrictMinimumValue)
                        NumValue = StrictMinimumValue;
                    IsValueValid = false;
                    MinimumHit?.Invoke(this, new EventArgs());
                }
            }
        }

        public void ReceiveFocus()
        {
            Keyboard.Focus(txtNum);
        }

        public int Maximum
        {
            get => (int) GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>
        /// Returns false and leaves the value unchanged when the value is outside Minimum..Maximum;
        /// otherwise the assignment still passes through the TextChanged handler.
        /// </summary>
        internal bool SetValueManually(int value)
        {
            if (value <= Maximum && value >= Minimum)
                NumValue = value;
            else
                return false;
            return true;
        }

        public int Minimum
        {
            get => (int) GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        /// <summary>
        /// Only Minimum is adjusted, so the most recent Maximum always wins when the two conflict.
        /// </summary>
        private static void fixMinMax(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is NumbericUpDown nud))
                return;
            if (nud.Minimum > nud.Maximum)
                nud.Minimum = nud.Maximum;
        }

        public event EventHandler MaximumHit;

        public event EventHandler MinimumHit;

        public bool IsStrictMinimum
        {
            get => (bool) GetValue(IsStrictMinimumProperty);
            set => SetValue(IsStrictMinimumProperty, value);
        }

        public int StrictMinimumValue
        {
            get => (int) GetValue(StrictMinimumValueProperty);
            set => SetValue(StrictMinimumValueProperty, value);
        }

        public bool IsValueValid
        {
            get => (bool) GetValue(IsValueValidProperty);
            set => SetValue(IsValueValidProperty, value);
        }

        public int TextboxWidth
        {
            get => (int) GetValue(TextboxWidthProperty);
            set => SetValue(TextboxWidthProperty, value);
        }

        public string Value
        {
            get => (string) GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        /// <summary>
        /// The setter does no range checking; writing the text triggers TextChanged, which clamps.
        /// For example, pressing Up at 2000 sets 2001, which the handler turns back into 2000
        /// before raising MaximumHit.
        /// </summary>
        public int NumValue
        {
            get => numValue;
            set
            {
                Console.WriteLine(numValue + "=" + value);
                numValue = value;
                // Invariant culture keeps the text in a form that int.TryParse in the handler
                // reads back.
                txtNum.Text = value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        private void TxtNum_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta == 0)
                return;
            // Marking the event handled stops the wheel from also scrolling a parent; each notch
            // moves the value by 5.
            e.Handled = true;
            NumValue += e.Delta > 0 ? 5 : -5;
        }

        private void TxtNum_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Up and Down are consumed, before the text box sees them, so the caret does not
            // move; all other keys pass through.
            switch (e.Key)
            {
                case Key.Up:
                    e.Handled = true;
                    NumValue++;
                    break;
                case Key.Down:
                    e.Handled = true;
                    NumValue--;
                    break;
            }
        }
    }
}
