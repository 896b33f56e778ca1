/*
 * A multi-binding converter that formats text with SmartFormat, using the first value as the
 * format string and the rest as its arguments. All values must be strings, otherwise the result is
 * an empty string. At least one value is needed.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;
using SmartFormat;

namespace WinGuiV5.Converters {
    [System.Windows.Data.ValueConversion(typeof(string), typeof(string))]
    class StringFormatter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {

            var strings = values.OfType<string>().ToList();
            if (strings.Count != values.Length)
                return "";
            var formatString = strings[0];
            var objects = strings.Skip(1).ToArray();

            return formatString.FormatSmart(objects);

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
    }
}
