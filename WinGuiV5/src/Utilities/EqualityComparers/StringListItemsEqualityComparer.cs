using System.Collections.Generic;
using System.Linq;

namespace WinGuiV5.Utilities.EqualityComparers
{
    /// <summary>
    /// Treats lists as equal when they have the same count and hold the same items the same
    /// number of times, ignoring case and order.
    /// </summary>
    class StringListItemsEqualityComparer : IEqualityComparer<List<string>>
    {
        public bool Equals(List<string> x, List<string> y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null)
                return false;
            if (y == null)
                return false;
            if (x.GetType() != y.GetType())
                return false;
            if (x.Count != y.Count)
                return false;
            // Sorts both lists case-insensitively and compares them item by item, so duplicates count.
            return x.OrderBy(s => s, System.StringComparer.OrdinalIgnoreCase)
                .SequenceEqual(y.OrderBy(s => s, System.StringComparer.OrdinalIgnoreCase),
                    System.StringComparer.OrdinalIgnoreCase);
        }

        public int GetHashCode(List<string> obj)
        {
            // Summing keeps the hash independent of item order, matching the order-blind Equals.
            var hc = 0;
            foreach (var item in obj)
            {
                hc += System.StringComparer.OrdinalIgnoreCase.GetHashCode(item);
            }
            return hc;
        }
    }
}
