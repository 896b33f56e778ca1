using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    public class SelectiveSyncItemViewModel : TreeViewItemViewModelBase
    {
        #region Fields

        private bool isChecked;

        #endregion

        #region Constructors

        public SelectiveSyncItemViewModel(string name, TresorId tresorId, SelectiveSyncItemViewModel parent, bool setParentCheckState) : base(parent, tresorId, name, BuildRelPath(name, parent))
        {
            IsEnabled = true;
            IsInitiallySelected = true;
            IsExpanded = false;
            OnlyName = name;
            Children = SetLoadingChildren();

            // This writes the field directly, so the inherited state is neither propagated nor
            // notified.
            if (setParentCheckState && Parent != null)
                isChecked = parent.IsChecked;
        }

        // ctor: create load indicator child
        public SelectiveSyncItemViewModel() : base(null, new TresorId(), Resources.ELC_Loading, Resources.ELC_Loading)
        {
            IsEnabled = true;
            OnlyName = Resources.ELC_Loading;
            Children = null;

            IsInitiallySelected = true;
            IsExpanded = false;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets/sets the state of the associated UI toggle (ie. CheckBox).
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;

                // With updateParent false, setting this property does not recheck the parent.
                this.SetIsChecked(value, updateChildren: true, updateParent: false);
                this.NotifyPropertyChanged("IsChecked");
            }
        }


        // this dangerous method only to be used for very large amount of state setting, must explicitly double check values afterwards
        public void SilentSetIsChecked(bool value)
        {
            // No propagation and no change notification happen here.
            isChecked = value;
        }

        private void SetIsChecked(bool value, bool updateChildren, bool updateParent)
        {
            if (this.ItemIsLoadingItem()) return;

            try
            {
                if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                    throw new Exception("Tree item check requires STA thread!");
            }
            catch { }

            // Recursive calls reach this point without the setter's check. A child already in the
            // target state still passes that state down to its own subtree.
            if (value == isChecked && !updateChildren)
                return;

            isChecked = value;

            // even if no change was applied to childrens, still need to update before parent check!
            if (((Control.ModifierKeys & Keys.Control) == 0) & updateChildren && !IsLoading && Children != null)
            {
                // ToArray iterates a copy of the children rather than the live collection.
                foreach (var child in Children.ToArray())
                {
                    // if not SelectiveViewModel, it's supposed to be "LOANDING..." which has no children and check state, skip
                    if (child is SelectiveSyncItemViewModel) (child as SelectiveSyncItemViewModel).SetIsChecked(this.isChecked, true, false);
                }
            }

            if (updateParent && this.Parent is SelectiveSyncItemViewModel) (this.Parent as SelectiveSyncItemViewModel).VerifyCheckState();

            NotifyPropertyChanged(nameof(IsChecked));
        }

        private void VerifyCheckState()
        {
            var newCheckedState = IsChecked;
            if (!IsLoading)
            {
                // The parent counts as ticked only if every child is a ticked
                // SelectiveSyncItemViewModel. A loading placeholder child makes this false, and an
                // empty child list makes it true.
                bool ifAllChildrenSet = Children.All((x) => x is SelectiveSyncItemViewModel && (x as SelectiveSyncItemViewModel).IsChecked);

                newCheckedState = ifAllChildrenSet;
            }
            // This does not push the state back down to the siblings, but it does keep rechecking
            // upward to the root.
            SetIsChecked(newCheckedState, updateChildren: false, updateParent: true);
        }

        #endregion


        #region ToString

        public override string ToString()
        {
            if (Children == null)
            {
                if (this.IsChecked == false)
                    return "X " + RelPath;
                else
                    return "/ ";
            }
            else
            {
                // Unchecked with 3 children gives "X a/b(3 children)", and "(- children)" while
                // loading.
                if (this.IsChecked == false)
                    return "X " + RelPath + "(" + (IsLoading ? "-" : Children.Count.ToString(CultureInfo.InvariantCulture)) + " children)";
                else
                    return "/ ";
            }
        }


        #endregion


        public override bool ItemIsLoadingItem() => false;
    }
}
