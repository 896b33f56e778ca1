using System;
using System.Globalization;
using System.Linq;

namespace WinGuiV5.Utilities
{
    public static class StringTestExtensions
    {
        public static bool IsNullOrEmpty(this string self) => string.IsNullOrEmpty(self);

        public static bool IsNotNullOrEmpty(this string self) => !string.IsNullOrEmpty(self);

        /// <summary>
        /// Two null strings compare equal; a null and a non-null string do not.
        /// </summary>
        public static bool EqualsInvariantCultureIgnoreCase(this string self, string other) =>
            string.Equals(self, other, StringComparison.InvariantCultureIgnoreCase);

        /// <summary>
        /// A count of zero gives an empty string and a negative count throws; a null self repeats
        /// as empty, so it also gives an empty string.
        /// </summary>
        public static string Repeat(this string self, int count) => string.Concat(Enumerable.Repeat(self, count));

        /// <summary>
        /// Upper-cases only the first character (current culture); null and "" are returned as they are.
        /// </summary>
        public static string CapitalizeFirstCharacter(this string self) =>
            string.IsNullOrEmpty(self) ? self : char.ToUpper(self[0], CultureInfo.CurrentCulture) + self.Substring(1);
    }
}
