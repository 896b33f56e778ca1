/*
 * Combines two bound booleans with AND or OR and maps the outcome to Visibility, optionally
 * inverted.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Controls;

namespace WinGuiV5.Converters
{
    public class DataClassMultiValueConverter : IMultiValueConverter
    {
        /// <summary>
        /// True shows the element when the combined condition holds; false hides it then and shows
        /// it otherwise.
        /// </summary>
        public bool VisibilityCondition { get; set; }
        public bool IsAnd { get; set; }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A first value that is not a bool makes the result the bool false rather than a
            // Visibility. Only the first two values are read.
            if (!(values[0] is Boolean))
                return false;

            bool firstVal = (Boolean)values[0];
            // A non-boolean second value counts as false: with OR the first value alone decides,
            // and with AND the condition is false.
            bool secondVal = values[1] is Boolean ? (Boolean)values[1] : false;
            if (this.VisibilityCondition)
            {
                if (this.IsAnd)
                {
                    return firstVal && secondVal ? Visibility.Visible : Visibility.Collapsed;
                }
                else // THIS IS OR
                {
                    return firstVal || secondVal ? Visibility.Visible : Visibility.Collapsed;
                }
            }
            else
            {
                if (this.IsAnd)
                {
                    // Inverted case: for example, true and true with IsAnd gives Collapsed.
                    return firstVal && secondVal ? Visibility.Collapsed : Visibility.Visible;
                }
                else // THIS IS OR
                {
                    return firstVal || secondVal ? Visibility.Collapsed : Visibility.Visible;
                }
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
