/*
 * Turns enum values into display text. It uses the text of a DescriptionAttribute on the enum
 * member when one is present and non-empty, and the member name otherwise; both the binding path
 * and the static EnumToString helper go through the same Enum overload.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Data;

namespace WinGuiV5.Converters
{
    public class EnumDescriptionConverter : IValueConverter
    {
        public string Convert(System.Enum enumObj)
        {
            FieldInfo fieldInfo = enumObj.GetType().GetField(enumObj.ToString());

            // Only the first custom attribute is examined; if the member carries a different
            // attribute first, the name is used.
            object[] attribArray = fieldInfo.GetCustomAttributes(false);

            if (attribArray.Length == 0)
            {
                return enumObj.ToString();
            }
            else
            {
                DescriptionAttribute attrib = attribArray[0] as DescriptionAttribute;
                if (attrib == null || string.IsNullOrEmpty(attrib.Description))
                {
                    return enumObj.ToString();
                }

                return attrib.Description;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-enum values fall back to their ToString text and null becomes an empty string,
            // so the binding always receives a string.
            return (value is System.Enum enumObj) ? Convert(enumObj) : value?.ToString() ?? string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public static string EnumToString(System.Enum value)
        {
            return new EnumDescriptionConverter().Convert(value);
        }
    }
}
