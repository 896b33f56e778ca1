/*
 * Sorts users by shared tresor count, largest first, with users whose list is null placed before
 * all others. Example: counts 2 and 5 compare as 1, so the user with 5 sorts first.
 */
using System.Collections.Generic;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    class MyUserTresorCountComparer : IComparer<UserViewModel>
    {
        #region IComparer<UserViewModel> Members

        public int Compare(UserViewModel x, UserViewModel y)
        {
            if (x.SharedTresors == null && y.SharedTresors == null) return 0;
            if (x.SharedTresors == null) return -1;
            if (y.SharedTresors == null) return 1;
            if (y.SharedTresors.Count == x.SharedTresors.Count) return 0;
            if (y.SharedTresors.Count > x.SharedTresors.Count) return 1;
            return -1;
        }

        #endregion
    }
}
