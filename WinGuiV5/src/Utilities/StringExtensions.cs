/*
 * Small string helpers: zero padding, file names without extensions, replacement under a chosen
 * StringComparison, and joining with the receiver as the separator.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    public static class StringExtensions
    {
        /// <summary>
        /// Pads with leading zeroes to at least <paramref name="length"/> characters, e.g. "7" -> "07".
        /// </summary>
        public static string ZeroesUp(this string source, int length)
        {
            // PadLeft leaves a string already at or above length unchanged, so "123" with length 2
            // stays "123".
            return source.PadLeft(length, '0');
        }

        public static string ZeroesUp(this int number, int length)
        {
            return number.ToString().ZeroesUp(length);
        }

        /// <summary>
        /// The last path element without its extension, e.g. "a\report.pdf" -> "report".
        /// </summary>
        public static string GetFileNameWithoutExtension(this string path)
        {
            return MyPath.GetFileNameWithoutExtension(path);
        }

        public static string Replace(this string source, string oldValue, string newValue, StringComparison comparison)
        {
            // Each search restarts after the inserted text, so a newValue that contains oldValue
            // is not replaced again. For example, replacing "x" with "yy" while ignoring case
            // turns "aXbx" into "ayybyy".
            for (int index = source.IndexOf(oldValue, comparison);
                 index > -1;
                 index = source.IndexOf(oldValue, index + newValue.Length, comparison))
            {
                source = source.Remove(index, oldValue.Length);
                source = source.Insert(index, newValue);
            }

            return source;
        }

        public static string Join(this string @this, IEnumerable<string> values)
        {
            return string.Join(@this, values);
        }
    }
}
