/*
 * Treats users as equal when their emails match after ToLower, and hashes the lowered email so
 * equal users get equal hash codes.
 */
using System.Collections.Generic;
using WinGuiV5.ViewModel;

namespace WinGuiV5.ViewModel
{
    internal class MyUserEqualityComparer : IEqualityComparer<UserViewModel>
    {
        public bool Equals(UserViewModel x, UserViewModel y)
        {
            if (!x.Email.ToLower().Equals(y.Email.ToLower())) return false;
            return true;
        }

        public int GetHashCode(UserViewModel obj)
        {
            return obj.Email.ToLower().GetHashCode();
        }
    }
}
