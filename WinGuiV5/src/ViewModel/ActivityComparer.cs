/*
 * Decides whether two activity view models describe the same activity. Equality needs an identical
 * runtime type, a shared action type and modifier email, and then matching fields for group, file
 * or permission activities.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel
{
	public class ActivityComparer : IEqualityComparer<ActivityBaseViewModel>
    {
        public bool Equals(ActivityBaseViewModel first, ActivityBaseViewModel second)
        {
            // Exact runtime types must match, so a subclass instance never equals a base-type
            // instance even when their shared fields agree.
            if (first.GetType() != second.GetType())
            {
                return false;
            }

            if (ReferenceEquals(first, second))
            {
                return true;
            }

            // Every kind of activity is compared on these two fields before any type-specific
            // check.
            if (first.ActivityActionType != second.ActivityActionType
                || first.ModifierUserEmail != second.ModifierUserEmail)
            {
                return false;
            }

            // Groups match on count and end date; no timestamp is compared.
            if (first is ActivityGroupViewModel && second is ActivityGroupViewModel)
            {
                var f = first as ActivityGroupViewModel;
                var s = second as ActivityGroupViewModel;
                return f.Count == s.Count && f.EndDate == s.EndDate;
            }

            if (first is DetailedFileActivityViewModel && second is DetailedFileActivityViewModel)
            {
                var f = first as DetailedFileActivityViewModel;
                var s = second as DetailedFileActivityViewModel;
                return f.Timestamp == s.Timestamp && f.FileRelPath == s.FileRelPath;
            }

            if (first is DetailedPermissionActivityViewModel && second is DetailedPermissionActivityViewModel)
            {
                var f = first as DetailedPermissionActivityViewModel;
                var s = second as DetailedPermissionActivityViewModel;
                return f.Timestamp == s.Timestamp && f.SubjectUserEmail == s.SubjectUserEmail
                    && f.FromPermission == s.FromPermission && f.ToPermission == s.ToPermission;
            }

            // Any other type is equal only to the same reference, which the earlier check already
            // caught.
            return false;
        }

        /// <summary>
        /// Returns the object's own hash rather than one built from the fields Equals compares.
        /// </summary>
        public int GetHashCode(ActivityBaseViewModel obj)
        {
            return obj.GetHashCode();
        }
    }
}
