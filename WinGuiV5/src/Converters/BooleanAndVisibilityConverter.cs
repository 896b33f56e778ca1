/*
 * A multi-binding converter that returns Visible only when every bound value is a bool true. Any
 * false, null or non-bool value collapses the element, and an empty value list yields Visible.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters {
    public class BooleanAndVisibilityConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            return values.All(x => x is bool && (bool)x) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotSupportedException("BooleanAndConverter is a OneWay converter.");
        }
    }
}
