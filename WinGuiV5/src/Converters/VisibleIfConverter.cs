/*
 * Turns a value into Visible or a hidden state. A SolidColorBrush with a string parameter is
 * tested by color. "White" matches pure white, "Gray" matches any equal-channel color strictly
 * between black and white, and any other brush and string pair is Collapsed. Other inputs go to
 * SwitchConverter.AcceptableValue with the parameter. IfNotMatch inverts that result, and Hide
 * picks Hidden over Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace WinGuiV5.Converters
{
    public class VisibleIfConverter : IValueConverter
    {
        public VisibleIfConverter()
        {
            Hide = false;
        }

        public bool IfNotMatch { get; set; }
        public bool Hide { get; set; }
        public Visibility NonVisValue
        {
            get
            {
                return Hide ? Visibility.Hidden : Visibility.Collapsed;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush brush;
            string str = null;

            // Alpha is ignored. E.g. (128,128,128) with "Gray" is Visible, while (0,0,0) with
            // "Gray" is Collapsed, and neither Hide nor IfNotMatch applies.
            if
            (
                ((brush = (value as SolidColorBrush)) != null) &&
                ((str = (parameter as string)) != null) &&
                (
                    (brush.Color.R == 255 && brush.Color.G == 255 && brush.Color.B == 255 && str == "White") ||
                    (
                        (
                            brush.Color.R == brush.Color.G
                            &&
                            brush.Color.G == brush.Color.B
                        )
                        &&
                        (
                            brush.Color.B > 0 && brush.Color.B < 255
                        )
                        &&
                        (
                            str == "Gray"
                        )
                    )
                )
            )
                return Visibility.Visible;
            else if (brush != null && str != null)
                return Visibility.Collapsed;

            // Reached only when the input is not a SolidColorBrush or the parameter is not a
            // string.
            bool operationResult = SwitchConverter.AcceptableValue(parameter, value);

            if (IfNotMatch)
                operationResult = !operationResult;

            return operationResult ? Visibility.Visible : NonVisValue;
        }

        /// <summary>
        /// One-way only; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
