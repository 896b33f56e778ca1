/*
 * Same matching as SoftActivityComparer, except that groups are compared by end date instead of
 * count, so a group whose activity count grew still matches. All other types need the same runtime
 * type, action and modifier, plus equal file paths or equal permission subject and transitions.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
	public class SoftCountlessActivityComparer : IEqualityComparer<ActivityBaseViewModel>
	{
		public Boolean Equals(ActivityBaseViewModel first, ActivityBaseViewModel second)
		{
			if (first.GetType() != second.GetType()) return false;
			if (ReferenceEquals(first, second)) return true;
			if (first.ActivityActionType == second.ActivityActionType)
			{
				if (first.ModifierUserEmail == second.ModifierUserEmail)
				{
					if (first is ActivityGroupViewModel && second is ActivityGroupViewModel)
					{
						var firstGroup  = first as ActivityGroupViewModel;
						var secondGroup = second as ActivityGroupViewModel;
						// Groups with 3 and 5 activities but the same end date are equal here.
						if (firstGroup.EndDate == secondGroup.EndDate) return true;
						return false;
					}
					if (first is DetailedFileActivityViewModel &&  second is DetailedFileActivityViewModel)
					{
						var firstFile = first as DetailedFileActivityViewModel;
						var secondFile = second as DetailedFileActivityViewModel;
						if (firstFile.FileRelPath == secondFile.FileRelPath) return true;
						return false;
					}
					if (first is DetailedPermissionActivityViewModel && second is DetailedPermissionActivityViewModel)
					{
						var firstPermission = first as DetailedPermissionActivityViewModel;
						var secondPermission = second as DetailedPermissionActivityViewModel;
						if (firstPermission.SubjectUserEmail == secondPermission.SubjectUserEmail &&
						    firstPermission.FromPermission == secondPermission.FromPermission &&
						    firstPermission.ToPermission == secondPermission.ToPermission)
							return true;
						return false;
					}
					return false;
				}
			    return false;
			}
			return false;
		}
		/// <summary>
		/// The hash comes from the object itself and not from the end date or paths used by Equals.
		/// </summary>
		public Int32 GetHashCode(ActivityBaseViewModel obj)
		{
			return obj.GetHashCode();
		}
	}
}
