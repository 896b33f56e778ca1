using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Globalization;
using System.Reflection;

namespace WinGuiV5.Converters
{
    class LocalizedEnumConverter : IValueConverter
    {
        public bool IsLowercase { get; set; }

        /// <summary>
        /// When the Description key has no resource text, the key itself is shown instead of the enum name.
        /// </summary>
        public bool IsReturningDescriptionIfNoTranslationIsAvailable { get; set; }

        String GetEnumDescription(Enum enumObj)
        {
            // Reads only the first custom attribute on the enum field; an undefined numeric value
            // has no field, so GetField returns null and this line throws.
            var attrs = enumObj.GetType().GetField(enumObj.ToString()).GetCustomAttributes(false); 

            if (attrs.Length == 0)
                return IsLowercase ? enumObj.ToString().ToLower() : enumObj.ToString();

            DescriptionAttribute attrDes = attrs[0] as DescriptionAttribute;
            if (attrDes != null)
            {
                try
                {
                    // The Description text is a resource key and is looked up in the current UI
                    // culture; a missing key is logged and the enum name (or, if so set, the key) is used instead.
                    string result = Properties.Resources.ResourceManager.GetString(attrDes.Description);
                    if (result == null)
                        App.Current.Logger.Log("An enum value is not localized. Enum: " + enumObj + " Description: " + attrDes.Description);
                    if (result == null && IsReturningDescriptionIfNoTranslationIsAvailable)
                        result = attrDes.Description;
                    
                    return IsLowercase ? (result == null ? enumObj.ToString().ToLower() : result.ToLower()) : (result ?? enumObj.ToString());
                }
                catch
                {
                    // A failed lookup returns null, which Convert turns back into the enum name.
                    return null;
                }
            }
            else
            {
                // If the first attribute is not a DescriptionAttribute, the result is null and
                // Convert falls back to the enum name.
                return null;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var enumValue = value as Enum;

            if (enumValue == null)
                return "";

            var description = GetEnumDescription(enumValue);
            
            // Lowercasing happens again here; doing it twice changes nothing.
            return IsLowercase ? (description == null ? enumValue.ToString().ToLower() : description.ToLower()) : (description ?? enumValue.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return this.Convert(value, targetType, parameter, culture);
        }
    }
}
