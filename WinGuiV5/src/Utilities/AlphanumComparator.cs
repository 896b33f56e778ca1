/*
 * Orders objects of type T for a non-generic sort in three stages: an optional pinned-first flag,
 * then an integer group from selectorType, then the selectorString text compared by the base
 * class's static Compare. The group stage is always ascending, and only the text stage is flipped
 * for a descending sort.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace WinGuiV5.Utilities
{
    public class AlphanumComparator<T> : AlphanumComparatorFast, IComparer
    {
        private readonly Func<T, string> selectorString;
        private readonly Func<T, int> selectorType;
        private readonly Func<T, bool> selectorIsFirst;

        public AlphanumComparator(Func<T, string> selectorString, Func<T, int> selectorType, ListSortDirection sortDirection) : base(sortDirection)
        {
            this.selectorString = selectorString;
            this.selectorType = selectorType;
        }

        /// <summary>
        /// Items for which selectorIsFirst is true come before all others, in either direction.
        /// </summary>
        public AlphanumComparator(Func<T, string> selectorString, Func<T, int> selectorType, Func<T, bool> selectorIsFirst, ListSortDirection sortDirection)
            : this(selectorString, selectorType, sortDirection)
        {
            this.selectorIsFirst = selectorIsFirst;
        }

        public int Compare(object x, object y)
        {
            // Values that are not T compare as equal to anything, so their relative order is left
            // to the sort.
            if (!(x is T obj1)) return 0;
            if (!(y is T obj2)) return 0;

            if (selectorIsFirst != null)
            {
                // The operands are swapped so that true sorts first: with obj1 pinned and obj2
                // not, false.CompareTo(true) gives -1 and obj1 comes before.
                var first = selectorIsFirst(obj2).CompareTo(selectorIsFirst(obj1));
                if (first != 0) return first;
            }

            var a = selectorType(obj1);
            var b = selectorType(obj2);

            var result = a.CompareTo(b);
            if (result != 0) return result;

            // reverse sortDirection as the unwanted positions (desc) must go to the bottom
            var sortDirectionVal = SortDirection == ListSortDirection.Ascending ? +1 : -1;

            // now compare the items again by alphanum
            var s1 = selectorString(obj1);
            var s2 = selectorString(obj2);

            // A null text on either side makes the pair equal at this stage.
            if (s1 == null) return 0;
            if (s2 == null) return 0;

            result = AlphanumComparatorFast.Compare(s1, s2) * sortDirectionVal;

            return result;
        }
    }
}
