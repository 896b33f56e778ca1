/*
 * Implements an integer spin box in WPF: a text box plus up/down buttons. The buttons, the arrow
 * keys and the mouse wheel each change the number by writing NumValue, which puts the number into
 * the text box. The TextChanged handler is the single place that parses the text, clamps it to
 * Minimum and Maximum, sets IsValueValid, raises MaximumHit or MinimumHit and copies the result
 * into the string Value property. A bound Value string that parses as an int flows the other way,
 * in through NumValue. Assigning txtNum.Text raises TextChanged again, so most corrections
 * re-enter the handler before the outer call finishes.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WinGuiV5.Controls
{
    /// <summary>
    /// Interaction logic for NumbericUpDown.xaml
    /// </summary>
    public partial class NumbericUpDown : UserControl
    {
        /// <summary>
        /// Backing field of NumValue. The text handler also writes it directly, through the
        /// TryParse output and the empty-text reset, without touching the text box, so it can
        /// differ from what is shown while the box is empty.
        /// </summary>
        private int numValue;

        /// <summary>
        /// Maximum defaults to 2000. A value of 0 or less switches off the upper clamp in the text
        /// handler.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(int), typeof(NumbericUpDown), new PropertyMetadata(2000));

        /// <summary>
        /// Minimum defaults to 1, and FixMin pulls it down to Maximum when it is set above a
        /// nonzero Maximum.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(int), typeof(NumbericUpDown),
                new PropertyMetadata(1, FixMin));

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
            // Validity is reset here and then cleared again by the empty-text branch and the
            // non-strict minimum branch below.
            IsValueValid = true;
            if (string.IsNullOrEmpty(txtNum.Text))
            {
                IsValueValid = false;
                // An empty box keeps its empty text, but numValue reads as Minimum and Value is
                // not updated.
                numValue = Minimum;
                MinimumHit?.Invoke(this, new EventArgs());
                return;
            }

            // Each strip assigns the text, which re-runs this handler on the shorter string; a
            // lone "0" is kept. Example: "007" ends as "7".
            while (txtNum.Text.StartsWith("0") && txtNum.Text.Length > 1)
            {
                txtNum.Text = txtNum.Text.Substring(1);
            }

            var oldNumValue = numValue;
            // When parsing fails, TryParse leaves numValue at 0. Restoring the old text re-runs
            // this handler, which parses the old number back into numValue before the checks below
            // use it.
            if (!int.TryParse(txtNum.Text, out numValue))
            {
                txtNum.Text = oldNumValue.ToString();
            }

            // Example: with Maximum 2000, typing 2500 sets NumValue to 2000, which rewrites the
            // text to "2000" and raises MaximumHit. The lower check below runs only when Minimum
            // is 0 or more.
            if (Maximum > 0 && numValue > Maximum)
            {
                Console.WriteLine(numValue + ">" + Maximum);
                NumValue = Maximum;
                MaximumHit?.Invoke(this, new EventArgs());
            }
            else
                if (Minimum >= 0 && numValue < Minimum)
                {
                    // Zero or negative input is snapped to Minimum without raising MinimumHit.
                    if (numValue <= 0)
                    {
                        NumValue = Minimum;
                    }
                    else
                    {
                        // In strict mode, the default, a positive value below Minimum is replaced
                        // by Minimum. Otherwise the value is kept but marked invalid, and it is
                        // lifted only if it is below StrictMinimumValue. Example: with Minimum 10
                        // and strict mode off, a typed 5 stays 5, IsValueValid becomes false and
                        // MinimumHit is raised.
                        if (IsStrictMinimum)
                        {
                            NumValue = Minimum;
                            MinimumHit?.Invoke(this, new EventArgs());
                        }
                        else
                        {
                            if (NumValue < StrictMinimumValue)
                            {
                                NumValue = StrictMinimumValue;
                            }

                            IsValueValid = false;
                            MinimumHit?.Invoke(this, new EventArgs());
                        }
                    }
                }
            // Value mirrors the final number as an invariant-culture string; the Value callback
            // then leaves it alone because the text already matches.
            Value = numValue.ToString(CultureInfo.InvariantCulture);
        }

        public void ReceiveFocus()
        {
            Keyboard.Focus(txtNum);
        }

        public void SelectAll()
        {
            txtNum.SelectAll();
        }

        public int Maximum
        {
            get { return (int) GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Returns false and leaves the value untouched when it falls outside the inclusive Minimum
        /// to Maximum range. Here a Maximum of 0 is not treated as unbounded.
        /// </summary>
        internal bool SetValueManually(int value)
        {
            if (value>Maximum || value<Minimum)
            {
                return false;
            }
            else
            {
                NumValue = value;
            }
            return true;
        }

        public int Minimum
        {
            get { return (int) GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Runs only when Minimum changes, not when Maximum does. The corrective assignment
        /// re-enters this callback, which then finds Minimum equal to Maximum and stops.
        /// </summary>
        private static void FixMin(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numericUpDown = d as NumbericUpDown;
            if (numericUpDown == null)
            {
                return;
            }

            if (numericUpDown.Maximum != 0 && numericUpDown.Minimum > numericUpDown.Maximum)
            {
                numericUpDown.Minimum = numericUpDown.Maximum;
            }
        }

        public event EventHandler MaximumHit;

        public event EventHandler MinimumHit;

        public int NumValue
        {
            get { return numValue; }
            // Writing the text raises TextChanged, so every change made through NumValue is
            // validated and clamped there. Example: at Maximum 2000, NumValue++ writes 2001, and
            // the handler sets it back to 2000 and raises MaximumHit.
            set
            {
                Console.WriteLine(numValue + "=" + value);
                numValue = value;
                txtNum.Text = value.ToString(CultureInfo.InvariantCulture);
            }
        }

        public static readonly DependencyProperty IsStrictMinimumProperty =
            DependencyProperty.Register("IsStrictMinimum", typeof(bool), typeof(NumbericUpDown),
                new PropertyMetadata(true));

        public bool IsStrictMinimum
        {
            get { return (bool) GetValue(IsStrictMinimumProperty); }
            set { SetValue(IsStrictMinimumProperty, value); }
        }

        public static readonly DependencyProperty StrictMinimumValueProperty =
            DependencyProperty.Register("StrictMinimumValue", typeof(int), typeof(NumbericUpDown),
                new PropertyMetadata(1));

        public int StrictMinimumValue
        {
            get { return (int) GetValue(StrictMinimumValueProperty); }
            set { SetValue(StrictMinimumValueProperty, value); }
        }

        public static readonly DependencyProperty IsValueValidProperty =
            DependencyProperty.Register("IsValueValid", typeof(bool), typeof(NumbericUpDown), new PropertyMetadata(true));

        public bool IsValueValid
        {
            get { return (bool) GetValue(IsValueValidProperty); }
            set { SetValue(IsValueValidProperty, value); }
        }

        public static readonly DependencyProperty TextboxWidthProperty =
            DependencyProperty.Register("TextboxWidth", typeof(int), typeof(NumbericUpDown),
                new PropertyMetadata(40));

        public int TextboxWidth
        {
            get { return (int) GetValue(TextboxWidthProperty); }
            set { SetValue(TextboxWidthProperty, value); }
        }

        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(NumbericUpDown),
                new PropertyMetadata(null, (d, e) =>
                {
                    // A bound value reaches the text box, 0 included (the default is null); the text handler writes it back.
                    var numericUpDown = (NumbericUpDown)d;
                    // A string that is not an int is ignored. The equality test keeps the
                    // handler's own write-back of Value from assigning NumValue a second time.
                    if (int.TryParse((string)e.NewValue, out var value) && numericUpDown.txtNum.Text != (string)e.NewValue)
                        numericUpDown.NumValue = value;
                }));

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private void TxtNum_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta == 0)
            {
                return;
            }
            else
            {
                // Each wheel event moves the value by 5, whatever the size of Delta. Marking it
                // handled stops it from bubbling to ancestors such as a scroll viewer.
                e.Handled = true;
                NumValue += (e.Delta > 0) ? 5 : -5;
            }
        }

        private void TxtNum_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handling the arrow keys in the preview phase makes them step the value by 1 instead
            // of reaching the text box.
            if (e.Key==Key.Down)
            {
                e.Handled = true;
                NumValue--;
            }
            else
            {
                if (e.Key==Key.Up)
                {
                    e.Handled = true;
                    NumValue++;
                }
            }
        }
    }
}
