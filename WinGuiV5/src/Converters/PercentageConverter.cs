using System;
using System.Globalization;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    /// <summary>
    /// A fraction (0.31) as a whole percentage text ("31%") in the given or current culture.
    /// </summary>
    [ValueConversion(typeof(double), typeof(string))]
    public class PercentageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is double fraction)) return "";
            return fraction.ToString("P0", culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
