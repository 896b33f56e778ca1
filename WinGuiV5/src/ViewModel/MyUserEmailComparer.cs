/*
 * Orders users by email, ignoring case under invariant culture rules; a null user makes Compare
 * throw.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel
{
    class MyUserEmailComparer : IComparer<UserViewModel>
    {
        #region IComparer<UserViewModel> Members

        public int Compare(UserViewModel x, UserViewModel y)
        {
            return string.Compare(x.Email, y.Email, System.StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
