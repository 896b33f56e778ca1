/*
 * Combines several bindings with a logical OR and returns the result as a bool or as
 * Visible/Collapsed, chosen by the binding's target type; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    public class BooleanOrVisibilityAndBoolMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only values that are boxed true count; null, false and non-bool values are ignored,
            // and an empty array yields false.
            return ToReturnType(values.Any(x => x is bool b && b), targetType);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private static object ToReturnType(bool result, Type targetType)
        {
            if (targetType == typeof(bool))
            {
                return result;
            }

            if (targetType == typeof(Visibility))
            {
                return result ? Visibility.Visible : Visibility.Collapsed;
            }

            return null;
        }

    }
}
