/*
 * Returns a bound numeric value as a double, negated when the parameter begins with '-'.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using WinGuiV5;

namespace WinGuiV5.Converters
{
    public class SingleArithmeticConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter_obj, CultureInfo culture)
        {
            var arithmeticStr = parameter_obj as string;

            if (arithmeticStr == null) return 0.0;
            try
            {
                // "-x", or any longer text starting with '-', negates the value; a one-character
                // parameter returns it unchanged; an empty parameter gives 0.0.
                if (arithmeticStr.Length > 1)
                {
                    if (arithmeticStr[0] == '-')
                    {
                        return -1.0 * Double.Parse(value.ToString());
                    }
                }
                else if(arithmeticStr.Length == 1)
                {
                    return Double.Parse(value.ToString());
                }
                else
                {
                    return 0.0;
                }
            }
            catch (Exception ex)
            {
                // Value text that does not parse as a double is logged and gives 0.0.
                App.Current.Logger.LogError("Cannot convert SINGLE arithmetic value, where param is: " + parameter_obj, ex);
                return 0.0;
            }
            // A parameter of two or more characters that does not start with '-', such as "+x",
            // also ends here with 0.0.
            return 0.0;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack always gives 0.0.
            return 0.0;
        }
    }
}
