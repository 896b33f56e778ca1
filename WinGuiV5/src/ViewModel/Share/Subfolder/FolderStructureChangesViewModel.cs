/*
 * Supplies the list of folder-structure change items shown by a dialog, copied into an observable
 * collection when the view model is constructed. Items count as equal when both their TresorId and
 * SubtresorId match, and the hash code is built from the same pair. The design-time subclass uses
 * the parameterless constructor, so its list stays empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class FolderStructureChangesViewModel : DialogViewModel
    {
        public ObservableCollection<FolderStructureChangeItem> FolderStructureChanges { get; } = new ObservableCollection<FolderStructureChangeItem>();

        public FolderStructureChangesViewModel()
        {

        }

        /// <summary>
        /// Items are copied in enumeration order with no duplicate filtering, and a null sequence
        /// throws in the foreach.
        /// </summary>
        public FolderStructureChangesViewModel(IEnumerable<FolderStructureChangeItem> folderStructureChanges)
        {
            foreach (var item in folderStructureChanges)
            {
                FolderStructureChanges.Add(item);
            }

        }

        public class FolderStructureChangeItem : IEquatable<FolderStructureChangeItem>
        {
            public string SubtresorName { get; set; }
            public string TresorName { get; set; }
            /// <summary>
            /// Only TresorName is used: for TresorName "Docs" this yields "Docs / ... / ", and a
            /// null TresorName yields " / ... / ".
            /// </summary>
            public string SubtresorPath => TresorName + " / ... / ";

            public TresorId TresorId { get; set; }
            public TresorId SubtresorId { get; set; }

            /// <summary>
            /// Names are ignored, so two items with the same id pair are equal even when their
            /// display names differ.
            /// </summary>
            public bool Equals(FolderStructureChangeItem other)
            {
                return this.TresorId == other.TresorId && this.SubtresorId == other.SubtresorId;
          }
            public override bool Equals(object obj)
            {
                if (!(obj is FolderStructureChangeItem item))
                {
                    return false;
                }

                return this.Equals(item);
            }

            /// <summary>
            /// Hashes the same two ids that Equals compares, so equal items get equal hash codes;
            /// unchecked lets the multiplications wrap around instead of throwing.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hashCode = -1073931482 * -1521134295 + TresorId.GetHashCode();
                    hashCode = hashCode * -1521134295 + SubtresorId.GetHashCode();
                    return hashCode;
                }
            }
        }
    }

    /// <summary>
    /// Used for design-time data, so it leaves FolderStructureChanges empty.
    /// </summary>
    public class FolderStructureChangesViewModelDesignTime : FolderStructureChangesViewModel
    {
        public FolderStructureChangesViewModelDesignTime()
        {

        }
    }
}
