using System;

namespace WinGuiV5
{
    /// <summary>
    /// Shared helpers for throwaway values (random ids, file-name suffixes, design-time picks).
    /// </summary>
    public static class Dummies
    {
        public static readonly Random R = new Random();
    }
}
