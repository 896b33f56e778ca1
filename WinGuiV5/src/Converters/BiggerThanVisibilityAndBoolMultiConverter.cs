/*
 * Compares two integer bindings and reports whether the first is greater than the second. The
 * result is a bool or Visible/Collapsed, chosen by the binding's target type; ToReturnType does
 * that mapping for every path through Convert.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    public class BiggerThanVisibilityAndBoolMultiConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input other than exactly two boxed ints, such as a null or unset binding value,
            // yields the false result rather than throwing.
            if (values.Length != 2 || values.Any(x => !(x is int)))
            {
                return ToReturnType(false, targetType);
            }

            int value1 = (int)values[0];
            int value2 = (int)values[1];
            
            // A strict comparison: 5 and 3 gives true (Visible), while 3 and 3 gives false
            // (Collapsed).
            return ToReturnType(value1 > value2, targetType);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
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

            // Target types other than bool and Visibility get null.
            return null;
        }

    }
}
