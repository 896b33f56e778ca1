/*
 * Equality comparer for activity view models that first requires the same runtime type, action
 * type and modifier email, then compares a type-specific key: the activity count for groups, the
 * relative path for files, and the subject user and both permissions for permission changes. Any
 * other type returns false unless both arguments are the same reference.
 */
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
	public class SoftActivityComparer : IEqualityComparer<ActivityBaseViewModel>
	{
		public Boolean Equals(ActivityBaseViewModel first, ActivityBaseViewModel second)
		{
			// The type check comes first, so a group never equals a file activity; both arguments
			// are dereferenced without a null check.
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
						// Two groups with the same action and modifier and counts of 3 and 3
						// match, whatever their dates.
						if (firstGroup.Count == secondGroup.Count) return true;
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
		/// The hash is the object's own GetHashCode and is not built from the fields Equals
		/// compares.
		/// </summary>
		public Int32 GetHashCode(ActivityBaseViewModel obj)
		{
			return obj.GetHashCode();
		}
	}
}
