/*
 * Turns a bool into a group header for the list of sign requests: false gives the closed-requests
 * title and true gives the open-requests title.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class HeaderTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isOpen;

            // Any value that is not a bool, null included, gives null instead of a header.
            if (value is bool instand)
            {
                isOpen = instand;
            }
            else
            {
                return null;
            }

            if (isOpen == false)
            {
                return Properties.Resources.SignRequest_GroupHeaders_ClosedRequests;
            }
            else
            {
                return Properties.Resources.SignRequest_GroupHeaders_OpenRequests;
            }
        }

        /// <summary>
        /// One-way only. Using this converter in a binding that writes back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
