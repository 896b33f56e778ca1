using System;
using System.Collections;
using System.ComponentModel;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    public abstract class AlphanumComparatorFast
    {
        public AlphanumComparatorFast(ListSortDirection sortDirection)
        {
            SortDirection = sortDirection;
        }

        protected ListSortDirection SortDirection { get; }

        /// <summary>
        /// Natural order: splits both strings into runs of digits and non-digits and compares run
        /// by run, so "file2" sorts before "file10".
        /// </summary>
        public static int Compare(object x, object y)
        {
            try
            {
                // Non-string arguments compare as equal rather than throwing.
                if (!(x is string s1))
                    return 0;

                if (!(y is string s2))
                    return 0;

                var len1 = s1.Length;
                var len2 = s2.Length;
                var marker1 = 0;
                var marker2 = 0;
              
                while (marker1 < len1 && marker2 < len2)
                {
                    var ch1 = s1[marker1];
                    var ch2 = s2[marker2];
                   
                    // Each run buffer is sized to the full string; unused slots stay '\0' and are
                    // included when the buffer becomes a string.
                    var space1 = new char[len1];
                    var loc1 = 0;

                    var space2 = new char[len2];
                    var loc2 = 0;
                
                    do
                    {
                        space1[loc1++] = ch1;
                        marker1++;

                        if (marker1 >= len1) break;
                        ch1 = s1[marker1];
                    } while (char.IsDigit(ch1) == char.IsDigit(space1[0]));
                   
                    do
                    {
                        space2[loc2++] = ch2;
                        marker2++;

                        if (marker2 >= len2) break;
                        ch2 = s2[marker2];
                    } while (char.IsDigit(ch2) == char.IsDigit(space2[0]));
                
                    var str1 = new string(space1);
                    var str2 = new string(space2);

                    var result = 0;
                    
                    var couldNotParse = true;
                    if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
                    {
                        // Runs too long for int fail to parse and fall back to case-insensitive
                        // text comparison.
                        var thisNumericChunk = int.TryParse(str1, out var thisNumericValue);
                        thisNumericChunk = int.TryParse(str2, out var thatNumericValue) && thisNumericChunk;

                        if (!thisNumericChunk)
                        {
                            couldNotParse = true;
                        }
                        else
                        {
                            couldNotParse = false;
                            result = thisNumericValue.CompareTo(thatNumericValue);
                        }
                    } 
                    
                    if (couldNotParse)
                    {
                        result = string.Compare(str1, str2, StringComparison.InvariantCultureIgnoreCase);
                    }
                    if (result != 0)
                        return result;
                }
                // When all compared runs match, the shorter string sorts first, e.g. "a1" before
                // "a1b".
                return len1 - len2;
            }
            catch (Exception)
            {
                // Fallback ordering if comparison throws: null sorts first, then ordinal
                // comparison of ToString.
                if (x == null && y == null)
                    return 0;

                if (x == null || y == null)
                    return x == null ? -1 : 1;

                try { return x.Equals(y) ? 0 : string.Compare(x.ToString(), y.ToString(), StringComparison.Ordinal); }
                catch { return -1; }
            }
        }
    }

    public class AlphanumComparatorFsEntry: AlphanumComparatorFast, IComparer
    {
        public AlphanumComparatorFsEntry(ListSortDirection sortDirection) : base(sortDirection)
        {}

        public int Compare(object x, object y)
        {
            if (!(x is FsEntryViewModel vm1))
                return 0;

            if (!(y is FsEntryViewModel vm2))
                return 0;

            // desc is 1 for Ascending (enum value 0) and -1 for Descending.
            var desc = SortDirection == ListSortDirection.Ascending ? 1 : -1;
            // Type order is inverted relative to name order, so in ascending view the higher Type
            // value comes first.
            var sortType = vm1.Type.CompareTo(vm2.Type) * desc * -1;
            sortType = sortType != 0 ? sortType : AlphanumComparatorFast.Compare(vm1.Name, vm2.Name) * desc;

            return sortType;
        }
    }

    // Left out of the build: it sorts the older generation's CommonTresorViewModel, which is left out (README),
    // and nothing built uses it. OLDER_GENERATION is never defined.
#if OLDER_GENERATION
    public class AlphanumComparatorTresor : AlphanumComparatorFast, IComparer
    {
        public AlphanumComparatorTresor(ListSortDirection sortDirection) : base(sortDirection)
        {}

        public int Compare(object x, object y)
        {
            if (!(x is CommonTresorViewModel vm1))
                return 0;

            if (!(y is CommonTresorViewModel vm2))
                return 0;

            var desc = SortDirection == ListSortDirection.Ascending ? 1 : -1;
            // Tresor type grouping ignores the sort direction; only names within a type are
            // reversed.
            var sortType = vm1.TresorVmType.CompareTo(vm2.TresorVmType);
            sortType = sortType != 0 ? sortType : AlphanumComparatorFast.Compare(vm1.Name, vm2.Name) * desc;

            return sortType;
        }
    }
#endif

    public class AlphanumComparatorLink : AlphanumComparatorFast, IComparer
    {
        public AlphanumComparatorLink(ListSortDirection sortDirection) : base(sortDirection)
        { }

        public int Compare(object x, object y)
        {
            if (!(x is LinkViewModel vm1))
                return 0;

            if (!(y is LinkViewModel vm2))
                return 0;

            var desc = SortDirection == ListSortDirection.Ascending ? 1 : -1;

            // Groups by link type, then by invitation flag, both fixed; only file names follow the
            // sort direction.
            var sortType = vm1.LinkType.CompareTo(vm2.LinkType);
            sortType = sortType != 0 ? sortType : vm1.IsInvitationLink.CompareTo(vm2.IsInvitationLink);
            sortType = sortType != 0 ? sortType : AlphanumComparatorFast.Compare(vm1.FileName, vm2.FileName) * desc;

            return sortType;
        }

    }
}
