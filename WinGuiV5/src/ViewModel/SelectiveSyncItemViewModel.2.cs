using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using WinGuiV5;
using WinGuiV5.DTO;
using WinGuiV5.Model;
using WinGuiV5.Properties;
using WinGuiV5.Utilities;
using Keys = System.Windows.Forms.Keys;

namespace WinGuiV5.ViewModel
{
	/// <summary>
	/// http://www.codeproject.com/Articles/26288/Simplifying-the-WPF-TreeView-by-Using-the-ViewMode
	/// </summary>
	public class SelectiveSyncItemViewModel : TreeViewItemViewModelBase
	{
		private bool isChecked;

		/// <summary>
		/// Each new item starts with a loading placeholder as its child until its real children are
		/// filled in.
		/// </summary>
		public SelectiveSyncItemViewModel(string name, SelectiveSyncItemViewModel parent, bool setParentCheckState) : base(name, BuildRelPath(name, parent), parent)
		{
			IsEnabled = true;
			IsInitiallySelected = true;
			IsExpanded = false;

			OnlyName = name;

			Children = SetLoadingChildren();

			// The newly created item should have the check state as the parent item, only if the parent is not null, and the constructor said to set the check state
			if (setParentCheckState && Parent != null)
				isChecked = parent.IsChecked;
		}

		/// <summary>
		/// This constructor builds the loading placeholder item, which has no children.
		/// </summary>
		public SelectiveSyncItemViewModel() : base(Resources.ELC_Loading, Resources.ELC_Loading, null)
		{
			IsEnabled = true;
			OnlyName = Resources.ELC_Loading;
			Children = null;
			IsInitiallySelected = true;
			IsExpanded = false;
		}

		public bool IsChecked
		{
			get { return isChecked; }
			set
			{
				if (isChecked == value) return;
				SetIsChecked(value, true, false);
				NotifyPropertyChanged("IsChecked");
			}
		}

		public void SilentSetIsChecked(bool value)
		{
			// Sets the field only, with no notification and no update of parent or children.
			isChecked = value;
		}

		/// <summary>
		/// Sets the check state, and possibly updates parent and children as well.
		/// Ctrl-clicking a check only changes the checkmark of the item, not the childen
		/// </summary>
		/// <param name="value">The check state</param>
		/// <param name="updateChildren">Change the check state of the children.</param>
		/// <param name="updateParent">Recalculate the check state of the parent.</param>
		private void SetIsChecked(bool value, bool updateChildren, bool updateParent)
		{
			if (ItemIsLoadingItem())
				return; // Loadingitems have nothing to do with all this

			/*
			 * We should not call this function from other thread (or at least not with this update mechnism).
			 * Since we are updating UI values which might be changing at the same moment.
			 * This results in unvalid results at that time.
			 */
			try
			{
				// The exception is caught straight away, so this check never stops a call from a
				// non-STA thread.
				if (System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA) throw new Exception("Tree item check requires STA thread!");
			}
			catch
			{
			}

			// A child already in the target state still passes it down to its own subtree.
			if (value == isChecked && !updateChildren)
				return;

			isChecked = value;

			// Holding Ctrl while clicking changes only this item; otherwise the new state is
			// pushed down to loaded children.
			if ((Control.ModifierKeys & Keys.Control) == 0
				& updateChildren
				&& !IsLoading && Children != null)
			{
				// We must explicilty bake an array, because we are changing the input dynamically.
				foreach (var child in Children.ToArray())
				{
					if (child is SelectiveSyncItemViewModel)
						(child as SelectiveSyncItemViewModel).SetIsChecked(isChecked, true, false);
				}
			}

			if (updateParent && Parent is SelectiveSyncItemViewModel)
				(Parent as SelectiveSyncItemViewModel).VerifyCheckState();

			NotifyPropertyChanged("IsChecked");
		}

		/// <summary>
		/// Determines if this item is a folder, and might have other items widthin it.
		/// If this is a folder improve recursivly upwards in order to update the checkboxes.
		/// NOTE: Should be called when all children have the corrct check state!
		/// </summary>
		private void VerifyCheckState()
		{
			bool state = IsChecked;

			// A parent counts as checked only if every child is a checked tree item; while loading
			// it keeps its own state.
			if (!IsLoading)
				state = Children.All(x => x is SelectiveSyncItemViewModel && (x as SelectiveSyncItemViewModel).IsChecked);

			// Passing updateParent true here carries the recalculation up to the root.
			SetIsChecked(state, false, true);
		}

		public override string ToString()
		{
			if (Children == null)
			{
				if (!IsChecked) return "X " + NameAndRelPath;
				return "/ ";
			}
			if (!IsChecked) return "X " + NameAndRelPath + "(" + (IsLoading ? "-" : Children.Count.ToString(CultureInfo.InvariantCulture)) + " children)";

			return "/ ";
		}

		public override bool ItemIsLoadingItem()
		{
			return false;
		}
	}
}
