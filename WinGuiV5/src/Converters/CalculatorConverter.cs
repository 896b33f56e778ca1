/*
 * A one-way value converter that multiplies the bound number by the ConverterParameter when
 * Calculation is Multiply.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    public class CalculatorConverter : IValueConverter
    {
        public enum CalculationType
        {
            Multiply
        }

        public CalculationType Calculation { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Calculation == CalculationType.Multiply)
                return Multiply(value, targetType, parameter);

            // Reached only for a Calculation value outside the enum.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Value and target type must both be double or both be int, and the parameter text must
        /// parse as that type using the current culture. Otherwise it throws ArgumentException.
        /// Example: value 12.5 with target double and parameter "2" gives 25.0.
        /// </summary>
        private static object Multiply(object value, Type targetType, object parameter)
        {
            if (targetType == typeof(double) && value is double)
            {
                double convertedValue = (double)value;
                double convertedParameter;
                if (double.TryParse(parameter.ToString(), out convertedParameter))
                    return convertedValue * convertedParameter;
            }
            else if (targetType == typeof(int) && value is int)
            {
                int convertedValue = (int)value;
                int convertedParameter;
                if (int.TryParse(parameter.ToString(), out convertedParameter))
                    return convertedValue * convertedParameter;
            }

            throw new ArgumentException();
        }
    }
}
