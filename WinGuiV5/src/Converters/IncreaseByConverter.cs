/*
 * Adds an integer parameter to a bound int; for example, value 4 with parameter "-1" gives 3.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using WinGuiV5;

namespace WinGuiV5.Converters
{
    public class IncreaseByConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter_obj, CultureInfo culture)
        {
            int param;

            // An unparsable parameter gives 0.
            if (!int.TryParse(parameter_obj.ToString(), out param))
                return 0;

            try
            {
                // The value must be a boxed int; any other type, including a boxed long, throws
                // InvalidCastException, which is logged and gives 0.
                return ((int)value) + param;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Cannot increase/decrease value by converter, where param is: " + parameter_obj + " and value: " + value, ex);
                return 0;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack also adds the parameter.
            return this.Convert(value, targetType, parameter, culture);
        }
    }
}
