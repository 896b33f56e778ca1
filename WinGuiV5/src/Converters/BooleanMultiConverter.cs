/*
 * Reduces several bound values to one bool, as a logical AND or OR chosen by the parameter string,
 * with non-boolean values counting against the result.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace WinGuiV5.Converters
{
    public class BooleanMultiConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string parameter, including null, falls through to the AND loop at the end.
            if (parameter is string)
            {
                if (parameter.ToString() == "AND")
                {
                    // AND: any false or non-boolean value gives false; all true, or no values at
                    // all, gives true.
                    foreach (object boolValue in values)
                    {
                        if (boolValue is Boolean && (Boolean)boolValue == false)
                        {
                            return false;
                        }
                        else if (!(boolValue is Boolean))
                        {
                            return false;
                        }
                    }

                    return true;
                }
                else if (parameter.ToString() == "OR")
                {
                    // OR: values are checked in order, so a true seen before a non-boolean value
                    // gives true, while a non-boolean value seen first gives false; an empty list
                    // gives false.
                    foreach (object boolValue in values)
                    {
                        if (boolValue is Boolean && (Boolean)boolValue == true)
                        {
                            return true;
                        }
                        else if (!(boolValue is Boolean))
                        {
                            return false;
                        }
                    }

                    return false;
                }
                else
                {
                    // Any string other than exactly "AND" or "OR" (case-sensitive) gives false.
                    return false;
                }
            }
            else
            {
                foreach (object boolValue in values)
                {
                    if (boolValue is Boolean && (Boolean)boolValue == false)
                    {
                        return false;
                    }
                    else if (!(boolValue is Boolean))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // ConvertBack returns an empty array, so no value flows back to the sources.
            return new object[0];
        }

        #endregion
    }
}
