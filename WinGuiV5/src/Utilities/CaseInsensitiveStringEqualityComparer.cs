/*
 * Compares strings ignoring case under the invariant culture, with a matching hash; Equals returns
 * false whenever x is null, even when y is null too.
 */
using System;
using System.Collections.Generic;

namespace WinGuiV5.Utilities
{
    public class CaseInsensitiveStringEqualityComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return x?.Equals(y, StringComparison.InvariantCultureIgnoreCase) ?? false;
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(obj);
        }
    }
}
