/*
 * Treats two activities as equal when their ObjectPath strings match ordinally and hashes that
 * path, so a hash-based set keeps one activity per object path.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.ViewModel
{
    internal class RecentItemNameComparer : IEqualityComparer<ActivityGroup.Types.Activity>
    {
        public Boolean Equals(ActivityGroup.Types.Activity x, ActivityGroup.Types.Activity y)
        {
            return String.Equals(x.ObjectPath, y.ObjectPath);
        }
        public Int32 GetHashCode(ActivityGroup.Types.Activity obj)
        {
            return obj.ObjectPath.GetHashCode( );
        }
    }
}
