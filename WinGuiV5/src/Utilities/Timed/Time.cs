/*
 * Milliseconds since system start; it wraps, so compare values by subtraction.
 */
using System;

namespace WinGuiV5.Utilities.Timed
{
    public static class Time
    {
        public static int GetTime()
        {
            return Environment.TickCount;
        }
    }
}
