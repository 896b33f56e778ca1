/*
 * Maps a bound value to a Visibility, or maps a Visibility input back to one of two configured
 * values. VisibleValue and NonVisibleValue say which inputs mean shown and not shown, and Hide
 * chooses Hidden over Collapsed for the not-shown result. TriBool and bool inputs are checked
 * first. Any other input goes through equality and string matching. ConvertBack calls Convert,
 * relying on the Visibility branch to reverse the mapping.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    public class VisibilityConverter : IValueConverter 
    {
        public VisibilityConverter()
        {
            VisibleValue = null;
            NonVisibleValue = null;
            Hide = false;
        }

        public object VisibleValue { get; set; }
        public object NonVisibleValue { get; set; }
        public bool Hide { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Hidden and Collapsed both map to NonVisibleValue.
            if (value is Visibility)
            {
                Visibility bVal = (Visibility)value;

                if (bVal == Visibility.Visible)
                    return VisibleValue;
                else
                    return NonVisibleValue;
            }

            Visibility visible = Visibility.Visible;
            Visibility invisible = Hide ? Visibility.Hidden : Visibility.Collapsed;

            object result = null;

            if (value is TriBool)
            {
                TriBool triBool = (TriBool)value;

                // Undefined is not shown, whatever the configured values are.
                if (triBool == TriBool.Undefined)
                    return invisible;

                // If VisibleValue is not a bool, a TriBool input falls through to the equality
                // checks below.
                if ((VisibleValue is Boolean) && (Boolean)VisibleValue == true)
                    return (triBool == TriBool.True) ? visible : invisible;
                else if ((VisibleValue is Boolean) && (Boolean)VisibleValue == false)
                    return (triBool == TriBool.True) ? invisible : visible;
            }

            // VisibleValue wins when both values are bools. E.g. VisibleValue true with input
            // false leaves result null rather than hidden.
            if (value is Boolean && (VisibleValue is Boolean || NonVisibleValue is Boolean))
            {
                var triBool = (bool)value;

                if (VisibleValue is Boolean)
                {
                    if (VisibleValue != null && (Boolean)VisibleValue == triBool)
                        result = visible;
                }
                else if (NonVisibleValue is Boolean)
                {
                    if (NonVisibleValue != null && (Boolean)NonVisibleValue == triBool)
                        result = invisible;
                }

                return result;
            }

            //legacy cases
            if (VisibleValue != null && Equals(value, VisibleValue))
                result = visible;
            else if (NonVisibleValue != null && Equals(value, NonVisibleValue))
                result = invisible;
            else if (VisibleValue != null && Equals((value ?? "null").ToString(), VisibleValue))
                result = visible;
            else if (NonVisibleValue != null && Equals((value ?? "null").ToString(), NonVisibleValue))
                result = invisible;
            else if (VisibleValue == null)
                result = visible;
            else if (NonVisibleValue == null)
                result = invisible;

            // The legacy chain tries exact equality, then the input's string ("null" for null),
            // then treats an unset value as matching everything. E.g. VisibleValue "Open",
            // NonVisibleValue null and input "Closed" give the hidden value. If both values are
            // set and neither matches, null is returned.
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
