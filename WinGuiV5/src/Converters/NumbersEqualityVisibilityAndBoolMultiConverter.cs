/*
 * Tests numbers for equality whatever form they arrive in, returning a bool for single and multi
 * bindings alike. Integers of the same type compare exactly, and floats or doubles of the same
 * type compare within Tolerance. Anything else is compared through its text, first as int and then
 * as double.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Windows.Data;

namespace WinGuiV5.Converters {
    public class NumbersEqualityVisibilityAndBoolMultiConverter : IMultiValueConverter, IValueConverter {
        /// <summary>
        /// Float and double values closer than this count as equal, so 1.0005 and 1.0 match.
        /// </summary>
        const double Tolerance = 0.001;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            return ConvertInner(value, parameter);
        }
        /// <summary>
        /// Returns the same comparison of value against parameter as Convert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Convert(value, targetType, parameter, culture);
        }
        // .Net can only pass object array to IMultiValueConverter
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Every value is checked against the first, the first included, so {2, 2.0, "2"} gives
            // true. Fewer than two values give false.
            return values.Length >= 2 && values.All(x => ConvertInner(values.First(), x));
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            throw new NotImplementedException();
        }
        private static bool ConvertInner(object firstValue, object secondValue) {
            // Equality comparison
            switch (firstValue) {
                case uint a when secondValue is uint b:
                    return a == b;
                case int a when secondValue is int b:
                    return a == b;
                case ulong a when secondValue is ulong b:
                    return a == b;
                case long a when secondValue is long b:
                    return a == b;
                case float a when secondValue is float b:
                    return Math.Abs(a - b) < Tolerance;
                case double a when secondValue is double b:
                    return Math.Abs(a - b) < Tolerance;
            }

            // Example: int 5 and string "5" both parse as int and match. The double step uses the
            // current culture, so a comma may be read as a decimal or thousands separator.
            int intFirstValue;
            int intSecondValue;
            if (int.TryParse(firstValue.ToString(), out intFirstValue) &&
                int.TryParse(secondValue.ToString(), out intSecondValue))
                return intFirstValue == intSecondValue; // type Int

            double doubleFirstValue;
            double doubleSecondValue;
            if (double.TryParse(firstValue.ToString(), out doubleFirstValue) &&
                double.TryParse(secondValue.ToString(), out doubleSecondValue))
                return Math.Abs(doubleFirstValue - doubleSecondValue) < Tolerance; // type Double (may have comma floating)
            

            return false;
        }
    }
}
