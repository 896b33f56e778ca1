/*
 * Turns a DateTime into display text whose form depends on the Target setting. Most targets use
 * fixed date layouts from DateTimeFormatter, while PastInterval builds a localized "how long ago"
 * phrase with SmartFormat.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using WinGuiV5;

namespace WinGuiV5.Converters
{
    [ValueConversion(typeof(DateTime), typeof(String))]
    class IntelligentDateTimeToStringConverter : IValueConverter
    {
        public DateTimeTarget Target { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Non-DateTime input, including null, gives an empty string.
            if (!(value is DateTime)) return "";
            var dt = (DateTime)value;
            // MinValue and MaxValue act as "no date" markers and show the unknown-date text.
            if (dt == DateTime.MinValue || dt == DateTime.MaxValue) return Properties.Resources.DateTime_Unknow;
            switch (Target)
            {
                case DateTimeTarget.CloudBrowser:
                    return WinGuiV5.Utilities.DateTimeFormatter.ToYearMonthDayHourMinuteWithNumbers(dt);
                case DateTimeTarget.FileVersion:
                    return WinGuiV5.Utilities.DateTimeFormatter.ToYearMonthDayHourMinuteWithString(dt);
                case DateTimeTarget.EncryptedLinkPast:
                    return WinGuiV5.Utilities.DateTimeFormatter.ToYearMonthDayWithStringButWithoutDayName(dt);
                case DateTimeTarget.EncryptedLinkFuture:
                    return WinGuiV5.Utilities.DateTimeFormatter.ToYearMonthDayWithStringButWithoutDayName(dt);
                case DateTimeTarget.PastInterval:
                    // Elapsed time is measured from local DateTime.Now; a time at or after now
                    // shows the future text.
                    if (dt >= DateTime.Now) return Properties.Resources.DateTime_Future;
                    var ts = DateTime.Now - dt;
                    if (ts.TotalMinutes < 1.0) return SmartFormat.Smart.Format(Properties.Resources.RecentlyChanged_Seconds, (int)ts.TotalSeconds);
                    if (ts.TotalHours < 1.0) return SmartFormat.Smart.Format(Properties.Resources.RecentlyChanged_Minutes, (int)ts.TotalMinutes);
                    if (ts.TotalDays < 1.0) return SmartFormat.Smart.Format(Properties.Resources.RecentlyChanged_Hours, (int)ts.TotalHours);
                    // Days is the whole-day part, so 1 day 23 hours counts as yesterday, while
                    // anything under 24 hours was already shown in hours.
                    if (ts.Days == 1) return Properties.Resources.RecentlyChanged_Yesterday;
                    // Up to 31 whole days are shown as a day count.
                    if (ts.Days < 32) return SmartFormat.Smart.Format(Properties.Resources.RecentlyChanged_Days, (int)ts.TotalDays);
                    // The cast comes before the integer division, so 45 days gives 45 / 31 = 1
                    // month, and 61 days also gives 1.
                    return SmartFormat.Smart.Format(Properties.Resources.RecentlyChanged_Months, (int)ts.TotalDays / 31);
                case DateTimeTarget.CreditCardExpiration:
                    // The year is shown only when it differs from the current year.
                    if (DateTime.Now.Year != dt.Year) return WinGuiV5.Utilities.DateTimeFormatter.ToYearMonthDayWithStringButWithoutDayName(dt);
                    return WinGuiV5.Utilities.DateTimeFormatter.ToMonthDayWithString(dt);
                default:
                    return Properties.Resources.DateTime_Unknow;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack formats the value again.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
