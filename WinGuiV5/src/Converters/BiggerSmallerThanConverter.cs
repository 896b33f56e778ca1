/*
 * Compares a bound integer with an integer given as the parameter and returns either a bool or a
 * Visibility, as chosen by the two flags.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;

namespace WinGuiV5.Converters
{
    public class BiggerSmallerThanConverter : IValueConverter
    {
        /// <summary>
        /// True tests value &gt; parameter; false tests value &lt;= parameter, so the two settings
        /// are exact complements.
        /// </summary>
        public bool IsBiggerThan { get; set; }
        /// <summary>
        /// When set, a true comparison becomes Visibility.Visible and a false one
        /// Visibility.Collapsed.
        /// </summary>
        public bool IsVisibility { get; set; }
        public object Convert(object valueObj, Type targetType, object parameter, CultureInfo culture)
        {
            int parsedIndex = 0, parsedValue = 0;
            if (int.TryParse(parameter.ToString(), out parsedIndex) && int.TryParse(valueObj.ToString(), out parsedValue))
            {
                if (this.IsBiggerThan)
                {
                    if (this.IsVisibility)
                        return parsedValue > parsedIndex ? Visibility.Visible : Visibility.Collapsed;
                    else
                        return parsedValue > parsedIndex;
                }
                else
                {
                    if (this.IsVisibility)
                        return parsedValue <= parsedIndex ? Visibility.Visible : Visibility.Collapsed;
                    else
                        return parsedValue <= parsedIndex;
                }
            }
            else
            {
                // If either side is not integer text, such as "3.5" or "", the result counts as
                // false.
                return this.IsVisibility ? Visibility.Collapsed : false;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack runs the same comparison on the target value.
            return this.Convert(value, targetType, parameter, culture);
        }
    }
}
