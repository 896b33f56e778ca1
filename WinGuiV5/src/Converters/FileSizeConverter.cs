/*
 * Formats a byte count as a size with a unit suffix, for display through a WPF binding.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace WinGuiV5.Converters
{
    public class FileSizeConverter : IValueConverter
    {
        public static string GetAsString(long sizeInBytes, SizeUnit minRange = SizeUnit.B, SizeUnit maxRange = SizeUnit.EiB, string format = "{0:0.#} {1}")
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
            int order = 0;
            decimal size = sizeInBytes;
            // Divides by 1024 while the value is at least 100 or still below minRange, and never
            // beyond maxRange; the unit enum's integer value is the index into sizes. Example with
            // minimum B: 500 becomes 0.488, printed "0.5 KB" by the default format.
            while ((size >= 100 || order < (int)minRange) && order < (int)maxRange)
            {
                order++;
                size = size / 1024;
            }
            return string.Format(format, size, sizes[order]);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            long longValue;
            
            // Null or non-integer input gives null.
            if(!long.TryParse((value ?? "").ToString(), out longValue))
                return null;

            // A string parameter replaces the format; {0} receives the scaled size and {1} the
            // suffix.
            var format = parameter != null && parameter is string ? (string)parameter : "{0:0.#} {1}";

            // With GiB as the minimum, division continues until order reaches that unit's value,
            // even for small sizes.
            return GetAsString(longValue, SizeUnit.GiB, SizeUnit.EiB, format);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }
    }
}
