using System.Collections;
using System.ComponentModel;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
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

            var desc = (int)SortDirection == 0 ? 1 : -1;
            // Tresor type grouping ignores the sort direction; only names within a type are
            // reversed.
            var sortType = vm1.TresorVmType.CompareTo(vm2.TresorVmType);
            sortType = sortType != 0 ? sortType : AlphanumComparatorFast.Compare(vm1.Name, vm2.Name) * desc;

            return sortType;
        }
    }
}
