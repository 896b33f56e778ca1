using System;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    public static class ValueExtensions
    {
        /// <summary>
        /// The metrics spelling of a flag: "yes" or "no".
        /// </summary>
        public static string ToMetricsBool(this bool self) => self ? "yes" : "no";

        /// <summary>
        /// Unix seconds (as the engine's messages carry dates) to local time, or to UTC with useUtc.
        /// </summary>
        public static DateTime ToDateTime(this long unixSeconds, bool useUtc = false)
        {
            var dateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(unixSeconds);
            return useUtc ? dateTimeOffset.UtcDateTime : dateTimeOffset.LocalDateTime;
        }

        /// <summary>
        /// A local or unspecified time counts as local; a UTC time as UTC.
        /// </summary>
        public static long ToUnixTime(this DateTime dateTime) => new DateTimeOffset(dateTime).ToUnixTimeSeconds();

        /// <summary>
        /// The inverse of ToUnixTime: unix seconds as a local time.
        /// </summary>
        public static DateTime FromUnixTime(this long unixSeconds) => unixSeconds.ToDateTime();

        public static bool HasMoreThanOneElement<T>(this ICollection<T> self) => self.Count > 1;
    }
}
