/*
 * Tells whether a time lies before the current local time.
 */
using System;

namespace WinGuiV5.Utilities.CSharpExtensions
{
    public static class DateTimeExtensions
    {
        public static bool IsPast(this DateTime dateTime) => dateTime < DateTime.Now;
    }
}
