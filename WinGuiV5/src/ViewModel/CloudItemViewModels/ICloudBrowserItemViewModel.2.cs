/*
 * Defines one row in a cloud browser list: its identity, its group, one sort key per sortable
 * column, and selection and drop-hover state. It extends ISelectedContentOperator, so each item
 * also meets whatever that interface requires.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.ViewModel.Files;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public interface ICloudBrowserItemViewModel : ISelectedContentOperator
    {
        TresorId TresorId { get; }
        String RelPath { get; }
        String Name { get; }
        bool IsTrash { get; }

        CloudBrowserGroupType GroupType { get; }

        /// <summary>
        /// Each Sorting member exposes a comparable value (string, integer or bool) that is used to
        /// order rows for one column.
        /// </summary>
        String NameSorting { get; }
        String PathSorting { get; }
        Int64 ModificationDateSorting { get;}
        UInt32 SharingSorting { get; }
        UInt64 SizeSorting { get; }
        Boolean LockSorting { get; }
        string DataLocationSorting { get; }

        /// <summary>
        /// These two are settable, unlike the other members, so the view writes selection and
        /// drop-hover state back to the item.
        /// </summary>
        Boolean IsSelected { get; set; }
        Boolean IsDropHovered { get; set; }
        Boolean CanBeSelected { get; }

        void HandleDoubleClick();
    }
}
