/*
 * Decides when two activity view models count as the same entry, for any API that takes an
 * IEqualityComparer. Two items match only if their exact runtime types, action types and modifier
 * emails agree, plus a key that depends on the type. The hash mixes only those three shared parts,
 * so any two items that Equals accepts also hash alike.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel
{
   public class ActivityComparer : IEqualityComparer<ActivityBaseViewModel>
    {
        public bool Equals(ActivityBaseViewModel first, ActivityBaseViewModel second)
        {
            // Exact runtime types must agree, so a derived type never equals its base type even
            // when all its fields match.
            if (first.GetType() != second.GetType()) return false;

            // The same instance is always equal, which also covers types that have no branch
            // below.
            if (ReferenceEquals(first, second)) return true;

            // only the activities with same type could be the same
            if (first.ActivityActionType == second.ActivityActionType && first.ModifierUserEmail == second.ModifierUserEmail)
            {
                // Groups match on Count and EndDate, in addition to the shared action and
                // modifier.
                if (first is ActivityGroupViewModel && second is ActivityGroupViewModel)
                {
                    var firstGroup = first as ActivityGroupViewModel;
                    var secondGroup = second as ActivityGroupViewModel;

                    if (firstGroup.Count == secondGroup.Count && firstGroup.EndDate == secondGroup.EndDate)
                    {
                        return true;
                    }
                    return false;
                }
                else if (first is DetailedFileActivityViewModel && second is DetailedFileActivityViewModel)
                {
                    // File entries match on timestamp and relative path, so the same file edited
                    // at two moments gives two entries.
                    var firstFile = first as DetailedFileActivityViewModel;
                    var secondFile = second as DetailedFileActivityViewModel;

                    if (firstFile.Timestamp == secondFile.Timestamp && firstFile.FileRelPath == secondFile.FileRelPath)
                    {
                        return true;
                    }
                    return false;
                }
                else if (first is DetailedPermissionActivityViewModel && second is DetailedPermissionActivityViewModel)
                {
                    var firstPermission = first as DetailedPermissionActivityViewModel;
                    var secondPermission = second as DetailedPermissionActivityViewModel;

                    if (firstPermission.Timestamp == secondPermission.Timestamp &&
                        firstPermission.SubjectUserEmail == secondPermission.SubjectUserEmail &&
                        firstPermission.FromPermission == secondPermission.FromPermission &&
                        firstPermission.ToPermission == secondPermission.ToPermission)
                    {
                        return true;
                    }
                    return false;
                }
            }
            // Reached when action or modifier differ, or for distinct instances of a type that has
            // no branch above.
            return false;
        }

        public int GetHashCode(ActivityBaseViewModel obj)
        {
            if (obj == null) return 0;
            // Every part used here is also required by each Equals branch, which keeps equal items
            // in one hash bucket; null hashes to 0.
            return obj.GetType().GetHashCode() ^ obj.ActivityActionType.GetHashCode() ^ (obj.ModifierUserEmail?.GetHashCode() ?? 0);
        }
    }
}
