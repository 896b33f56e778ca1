/*
 * Combines several bindings with a logical OR and returns a Visibility whatever the target type;
 * it converts one way only.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    /// <summary>
    /// Visible ha legalább 1 elem true.
    /// </summary>
    public class BooleanOrVisibilityConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-bool and null inputs count as false, so with no true input, including an empty
            // array, the result is Collapsed.
            bool result = values.Any(x => x is bool b && b);
            return result ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("BooleanAndConverter is a OneWay converter.");
        }
    }
}
