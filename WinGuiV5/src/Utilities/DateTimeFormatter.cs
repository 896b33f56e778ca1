using System;
using System.Globalization;
using System.Linq;
using SmartFormat;
using WinGuiV5.Properties;

namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Formats dates and times for display in the current culture: "WithNumbers" uses the short
    /// (numeric) patterns, "WithString" the long patterns with month names, "WithShortString" the
    /// abbreviated month names; "ButWithoutDayName" drops the weekday from a long pattern.
    /// </summary>
    public static class DateTimeFormatter
    {
        private static DateTimeFormatInfo Format => CultureInfo.CurrentCulture.DateTimeFormat;

        private static string WithoutDayName(string pattern)
        {
            // Drops "dddd"/"ddd" and the separator that follows or precedes it.
            var parts = pattern.Split(new[] { "dddd", "ddd" }, StringSplitOptions.None);
            return string.Join("", parts).Trim(' ', ',', '.').Replace(" ,", ",").Replace("  ", " ");
        }

        private static string Shortened(string pattern) => pattern.Replace("MMMM", "MMM");

        public static string ToYearMonthDayWithNumbers(this DateTime dt) => dt.ToString(Format.ShortDatePattern);

        public static string ToYearMonthDayHourMinuteWithNumbers(DateTime dt) => dt.ToString(Format.ShortDatePattern + " " + Format.ShortTimePattern);

        public static string ToHourMinute(DateTime dt) => dt.ToString(Format.ShortTimePattern);

        public static string ToMonthDayWithString(DateTime dt) => dt.ToString(Format.MonthDayPattern);

        public static string ToYearMonthDayHourMinuteWithString(DateTime dt) => dt.ToString(Format.LongDatePattern + " " + Format.ShortTimePattern);

        public static string ToYearMonthDayWithStringButWithoutDayName(DateTime dt) => dt.ToString(WithoutDayName(Format.LongDatePattern));

        public static string ToYearMonthDayWithShortStringButWithoutDayName(DateTime dt) => dt.ToString(Shortened(WithoutDayName(Format.LongDatePattern)));

        public static string ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(DateTime dt) =>
            dt.ToString(Shortened(WithoutDayName(Format.LongDatePattern)) + " " + Format.ShortTimePattern);

        public static string ToMonthDayHourMinuteWithShortString(DateTime dt) => dt.ToString(Shortened(Format.MonthDayPattern) + " " + Format.ShortTimePattern);

        /// <summary>"Today 14:00", "Tomorrow 14:00", else the date and time in numbers.</summary>
        public static string ToTodayOrTomorrowTime(DateTime dt)
        {
            if (dt.Date == DateTime.Today)
                return Resources.DateTime_Today + " " + ToHourMinute(dt);
            if (dt.Date == DateTime.Today.AddDays(1))
                return Resources.DateTime_Tomorrow + " " + ToHourMinute(dt);
            return ToYearMonthDayHourMinuteWithNumbers(dt);
        }

        /// <summary>The time from now until the given moment, in minutes, hours or days.</summary>
        public static string GetDateDiffInText(DateTime dt)
        {
            var diff = dt - DateTime.Now;
            if (diff.TotalMinutes < 1)
                return Resources.Misc_LessThanOneMinute;
            if (diff.TotalHours < 1)
                return Smart.Format(Resources.Misc_Minutes, (int)diff.TotalMinutes);
            if (diff.TotalDays < 1)
                return Smart.Format(Resources.Misc_Hours, (int)diff.TotalHours);
            return Smart.Format(Resources.RecentlyChanged_Days, (int)diff.TotalDays);
        }

        public static bool IsSundayFirstWeek() => Format.FirstDayOfWeek == DayOfWeek.Sunday;

        /// <summary>The weekday names from Monday to Sunday; abbreviated, or cut to maxLength characters when given.</summary>
        public static string[] GetWeekdays(int maxLength = 0)
        {
            var names = maxLength > 0 ? Format.DayNames : Format.AbbreviatedDayNames;
            return Enumerable.Range(1, 7)
                .Select(i => names[i % 7])
                .Select(n => maxLength > 0 && n.Length > maxLength ? n.Substring(0, maxLength) : n)
                .ToArray();
        }
    }
}
